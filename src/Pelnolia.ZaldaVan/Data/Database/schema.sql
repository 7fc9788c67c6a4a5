-- Schema of the Pelnolia databases (catalog and project alike): one table a row interface.
-- The tables of the content (element, component, template) and their values share the sequence of their links.
-- Written for PostgreSQL; running it again changes nothing.

CREATE SEQUENCE IF NOT EXISTS content_link START 1000;

-- IVPDataElement: items (solution, project, documents) and elements; items and elements hang at their parent.
CREATE TABLE IF NOT EXISTS element (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    context integer NOT NULL,                 -- VPAccessorDataContext.EVPDataSourceBaseContext
    name varchar(255),
    owner_link integer NOT NULL DEFAULT 0,
    parent integer NOT NULL DEFAULT 0,
    base_type varchar(100),
    type varchar(100),
    category varchar(100),
    class varchar(100),
    "group" varchar(100),
    sort varchar(100),
    data_template_link integer NOT NULL DEFAULT 0,
    data_template_guid uuid,
    data_template_group_id uuid,
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPDataComponent: devices (modules) and components; both hang at their owner.
CREATE TABLE IF NOT EXISTS component (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    context integer NOT NULL,
    name varchar(255),
    owner_link integer NOT NULL DEFAULT 0,
    base_type varchar(100),
    type varchar(100),
    category varchar(100),
    class varchar(100),
    "group" varchar(100),
    sort varchar(100),
    catalog_id varchar(100),
    order_no varchar(100),
    version varchar(100),
    data_template_link integer NOT NULL DEFAULT 0,
    data_template_guid uuid,
    data_template_group_id uuid,
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPDataTemplate: device templates of the catalog.
CREATE TABLE IF NOT EXISTS template (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    context integer NOT NULL,
    name varchar(255),
    owner_link integer NOT NULL DEFAULT 0,
    base_type varchar(100),
    type varchar(100),
    category varchar(100),
    class varchar(100),
    "group" varchar(100),
    sort varchar(100),
    catalog_id varchar(100),
    order_no varchar(100),
    version varchar(100),
    data_template_link integer NOT NULL DEFAULT 0,
    data_template_guid uuid,
    data_template_group_id uuid,
    template_id uuid,
    template_data_link integer,
    template_owner integer,
    template_name varchar(255),
    template_timestamp bigint,
    template_info_id uuid,
    template_info_link integer,
    template_info_tag varchar(255),
    template_info_tag_id integer,
    template_info_text text,
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPDataTemplateItem: the components of a device template.
CREATE TABLE IF NOT EXISTS template_item (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    template_data_link integer NOT NULL,
    component_data_link integer NOT NULL DEFAULT 0,
    element_data_link integer NOT NULL DEFAULT 0
);

-- IVPDataParameter: definitions (context 1) and configurations (context 2) of an object (owner_link).
CREATE TABLE IF NOT EXISTS parameter (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    context integer NOT NULL,                 -- VPAccessorDataContext.EVPDataSourceSubContext
    name varchar(255) NOT NULL,
    owner_link integer NOT NULL,
    value_type smallint NOT NULL,             -- VPDataConvertFunction.EVPValueType
    value bytea,
    x_value text,
    "group" varchar(100),
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPDataParameterItem: the items of a configuration (owner_link).
CREATE TABLE IF NOT EXISTS parameter_item (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    name varchar(255) NOT NULL,
    owner_link integer NOT NULL,
    type varchar(100),
    value_type smallint NOT NULL,
    value bytea,
    x_value text,
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPDataAttribut: the attributes of an object (owner_link); parent_context: VPItemDataAttribut.EVPAttributContext.
CREATE TABLE IF NOT EXISTS attribut (
    link integer PRIMARY KEY DEFAULT nextval('content_link'),
    id uuid NOT NULL,
    name varchar(255) NOT NULL,
    owner_link integer NOT NULL,
    parent_context integer NOT NULL DEFAULT 0,
    value_type smallint NOT NULL,
    value bytea,
    x_value text,
    "group" varchar(100),
    info_id uuid,
    info_link integer,
    info_tag varchar(255),
    info_tag_id integer,
    info_text text,
    info_modification timestamp,
    timestamp bigint
);

-- IVPTableDescription
CREATE TABLE IF NOT EXISTS description (
    id serial PRIMARY KEY,
    guid uuid NOT NULL,
    default_text text,
    description_tag varchar(255),
    description_tag_id integer,
    t_last_modified bigint
);

-- IVPTableUserMgmProfile: the function profiles.
CREATE TABLE IF NOT EXISTS usermgm_profile (
    id serial PRIMARY KEY,
    guid uuid NOT NULL,
    name varchar(255) NOT NULL,
    description_link integer NOT NULL DEFAULT 0,
    t_last_modified bigint
);

-- IVPTableUserMgmSecurityRole: the security roles.
CREATE TABLE IF NOT EXISTS usermgm_security_role (
    id serial PRIMARY KEY,
    guid uuid NOT NULL,
    name varchar(255) NOT NULL,
    description_link integer NOT NULL DEFAULT 0,
    t_last_modified bigint
);

-- IVPTableUserMgmRight: the rights; id is the value of EVPUserRightPermissionIdents.
CREATE TABLE IF NOT EXISTS usermgm_right (
    id serial PRIMARY KEY,
    guid uuid NOT NULL,
    name varchar(255) NOT NULL,
    type smallint NOT NULL DEFAULT 0,
    description_link integer NOT NULL DEFAULT 0,
    t_last_modified bigint
);

-- IVPTableUserMgmProfile2Right
CREATE TABLE IF NOT EXISTS usermgm_profile2right (
    id serial PRIMARY KEY,
    profile_link integer NOT NULL,
    right_link integer NOT NULL,
    t_last_modified bigint
);

-- IVPTableUserMgmRole2Right
CREATE TABLE IF NOT EXISTS usermgm_role2right (
    id serial PRIMARY KEY,
    role_link integer NOT NULL,
    right_link integer NOT NULL,
    t_last_modified bigint
);

-- IVPTableUserMgmPassword
CREATE TABLE IF NOT EXISTS usermgm_password (
    id serial PRIMARY KEY,
    user_link integer NOT NULL,
    password bytea,
    changeable_by_user boolean NOT NULL DEFAULT true,
    change_by_next_login boolean NOT NULL DEFAULT false,
    expire boolean NOT NULL DEFAULT false,
    t_expiration_date bigint,
    t_last_modified bigint,
    version integer NOT NULL DEFAULT 0
);

-- IVPTableUserMgmUser
CREATE TABLE IF NOT EXISTS usermgm_user (
    id serial PRIMARY KEY,
    guid uuid NOT NULL,
    name varchar(255) NOT NULL,
    full_name varchar(255),
    personal_number varchar(100),
    b_deleted smallint NOT NULL DEFAULT 0,
    description_link integer NOT NULL DEFAULT 0,
    password_link integer NOT NULL DEFAULT 0,
    profile_link integer NOT NULL DEFAULT 0,
    security_link integer NOT NULL DEFAULT 0,
    t_created bigint,
    t_deleted bigint,
    t_last_modified bigint
);

-- IVPTableLockList: the locks of objects.
CREATE TABLE IF NOT EXISTS lock_list (
    id serial PRIMARY KEY,
    obj_guid uuid NOT NULL,
    obj_class varchar(100),
    obj_base_type varchar(100),
    obj_type varchar(100),
    lock_mode smallint NOT NULL DEFAULT 0,
    lock_time integer,
    computer varchar(255),
    session varchar(255),
    "user" varchar(255),
    user_link integer NOT NULL DEFAULT 0,
    last_modified bigint
);
