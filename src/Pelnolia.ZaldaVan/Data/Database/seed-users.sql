-- Seed of the user management (project database): rights, a security role, a function profile and the user admin.
-- The ids of the rights are the values of EVPUserRightPermissionIdents; running it again changes nothing.

INSERT INTO usermgm_right (id, guid, name, type) VALUES
    (1, md5('right/1')::uuid, 'AllowRolesCreate', 0),
    (2, md5('right/2')::uuid, 'AllowProjectOpen', 0),
    (3, md5('right/3')::uuid, 'AllowProjectDelete', 0),
    (4, md5('right/4')::uuid, 'AllowTopologyEdit', 0)
ON CONFLICT (id) DO NOTHING;

INSERT INTO usermgm_security_role (id, guid, name) VALUES (1, md5('role/1')::uuid, 'Administrator') ON CONFLICT (id) DO NOTHING;
INSERT INTO usermgm_profile (id, guid, name) VALUES (1, md5('profile/1')::uuid, 'Engineering') ON CONFLICT (id) DO NOTHING;

INSERT INTO usermgm_role2right (id, role_link, right_link) VALUES (1, 1, 1), (2, 1, 3) ON CONFLICT (id) DO NOTHING;
INSERT INTO usermgm_profile2right (id, profile_link, right_link) VALUES (1, 1, 2), (2, 1, 4) ON CONFLICT (id) DO NOTHING;

INSERT INTO usermgm_user (id, guid, name, full_name, profile_link, security_link) VALUES
    (1, md5('user/1')::uuid, 'admin', 'Administrator', 1, 1)
ON CONFLICT (id) DO NOTHING;

-- The password of admin is "admin". A password is stored as a 16-byte random salt followed by the PBKDF2 key
-- (HMAC-SHA-256, 100000 iterations, 32 bytes) of its UTF-8 text with that salt (VPUserManagement); the older seed's
-- SHA-256 hash of <user guid><password> is replaced.
INSERT INTO usermgm_password (id, user_link, password) VALUES
    (1, 1, '\x4a44cc9d4fc2e6df36a98dda528316ff96eaa9da79a16b065467d151155ade18dd970e60598e0d5adba12db0ad24be2c')
ON CONFLICT (id) DO UPDATE SET password = EXCLUDED.password
    WHERE usermgm_password.password = sha256(convert_to(md5('user/1')::uuid::text || 'admin', 'UTF8'));
UPDATE usermgm_user SET password_link = 1 WHERE id = 1 AND password_link = 0;

-- New rows get ids from 100 on.
DO $$
DECLARE t text;
BEGIN
    FOREACH t IN ARRAY ARRAY['usermgm_right', 'usermgm_security_role', 'usermgm_profile', 'usermgm_role2right', 'usermgm_profile2right', 'usermgm_user', 'usermgm_password'] LOOP
        EXECUTE format('SELECT setval(pg_get_serial_sequence(%L, ''id''), greatest(100, (SELECT max(id) FROM %I)))', t, t);
    END LOOP;
END $$;
