-- Seed of the catalog database: the templates that the program asks for by name and the definitions that their code reads.
-- Links below 1000 (the sequence content_link starts at 1000); running it again changes nothing, and on a database of an older
-- seed it adds the new rows and updates the changed ones (ON CONFLICT DO UPDATE).
-- Contexts (VPAccessorDataContext.EVPDataSourceBaseContext): Item 65536, Modul 131072, Component 196608, Element 327680,
-- Template 720896, ComponentTemplate 2097152, ElementTemplate 3145728.
-- Values as the program stores them (VPDataConvertFunction): STRING (4) UTF-16LE, INT32 (107) big-endian.

CREATE FUNCTION pg_temp.utf16(t text) RETURNS bytea LANGUAGE sql IMMUTABLE AS $$
    SELECT coalesce(string_agg(set_byte(set_byte('\x0000'::bytea, 0, ascii(c) & 255), 1, ascii(c) >> 8), '' ORDER BY i), '\x'::bytea)
    FROM unnest(string_to_array(t, NULL)) WITH ORDINALITY AS u(c, i)
$$;

-- Items: the default solution with its project, the document folder and document templates, and the Documents folder of the
-- project (the root folder of its documents, VPProject.DocumentFolderRoot).
INSERT INTO element (link, id, context, name, parent, class, base_type, type, category, "group", sort) VALUES
    (1, md5('catalog/1')::uuid, 65536, 'defaultsolution', 0, 'item', 'projectSolution', 'projectSolution', '', '', 'template'),
    (2, md5('catalog/2')::uuid, 65536, 'Project', 1, 'item', 'project', 'project', '', '', ''),
    (3, md5('catalog/3')::uuid, 65536, 'Documents', 0, 'item', 'documents', 'documents', 'elementCollection', '', 'template'),
    (4, md5('catalog/4')::uuid, 65536, 'Document', 0, 'item', 'documents', 'documents', 'document', '', 'template'),
    (5, md5('catalog/5')::uuid, 65536, 'Documents', 2, 'item', 'documents', 'documents', 'elementCollection', '', '')
ON CONFLICT (link) DO NOTHING;

-- The CPU 300 of the default project and its CPU component.
INSERT INTO component (link, id, context, name, owner_link, class, base_type, type, category, "group", sort, catalog_id, order_no, version) VALUES
    (10, md5('catalog/10')::uuid, 131072, 'CPU 315-2 PN/DP', 2, 'device', 'cpu300', 'cpu300Device', 'cpuDevice', 'SYSTEM300', '', 'CPU315', '6ES7 315-2EH14-0AB0', 'V3.2'),
    (11, md5('catalog/11')::uuid, 196608, 'CPU 315-2 PN/DP', 10, 'component', 'componentCPU', 'CPU 315-2 PN/DP', 'componentCPU', 'SYSTEM300', '', 'CPU315', '6ES7 315-2EH14-0AB0', 'V3.2')
ON CONFLICT (link) DO NOTHING;

-- The on-board elements of the CPU (the port hangs at the PROFINET interface) and the symbol table of the device.
INSERT INTO element (link, id, context, name, owner_link, parent, class, base_type, type, category, "group", sort) VALUES
    (20, md5('catalog/20')::uuid, 327680, 'MPI/DP', 11, 0, 'element', 'cpElement', 'dpInterface', 'onBoardElement', 'SYSTEM300', ''),
    (21, md5('catalog/21')::uuid, 327680, 'PN-IO', 11, 0, 'element', 'cpElement', 'pnInterface', 'onBoardElement', 'SYSTEM300', ''),
    (22, md5('catalog/22')::uuid, 327680, 'Port 1', 11, 21, 'element', 'portElement', 'pnPort', 'onBoardElement', 'SYSTEM300', ''),
    (23, md5('catalog/23')::uuid, 327680, 'Symbol table', 10, 0, 'element', 'symbolTable', 'symbolTable', 'elementCollection', '', '')
ON CONFLICT (link) DO NOTHING;

-- The hardware configuration of the CPU (VPElemS7HardwareConfiguration: address and connection manager, SDB parameters).
INSERT INTO element (link, id, context, name, owner_link, parent, class, base_type, type, category, "group", sort) VALUES
    (24, md5('catalog/24')::uuid, 327680, 'Hardware configuration', 11, 0, 'element', 's7HardwareProject', 's7HardwareProject', 'configurationProject', 'SYSTEM300', '')
ON CONFLICT (link) DO NOTHING;

-- The SLIO coupler 053-1PN00: a device template whose items are the coupler and a few SLIO I/O modules.
INSERT INTO template (link, id, context, name, class, base_type, type, category, "group", sort, catalog_id, order_no, version,
                      template_id, template_data_link, template_name) VALUES
    (30, md5('catalog/30')::uuid, 720896, 'IM 053PN', 'device', 'slio', 'couplerDevice', 'slioDevice', 'SLIO', 'template', 'IM053PN', '053-1PN00', 'V1.0',
     md5('catalog/30')::uuid, 30, 'IM 053PN')
ON CONFLICT (link) DO NOTHING;

INSERT INTO component (link, id, context, name, class, base_type, type, category, "group", sort, catalog_id, order_no, version) VALUES
    (31, md5('catalog/31')::uuid, 196608, 'IM 053PN', 'component', 'componentIM', 'componentCoupler', 'componentSLIO', 'SLIO', '', 'IM053PN', '053-1PN00', 'V1.0'),
    (32, md5('catalog/32')::uuid, 196608, 'DI 8xDC24V', 'component', 'componentSM', 'componentDI', 'ioComponent', 'SLIO', '', 'SM021', '021-1BF00', 'V1.0'),
    (33, md5('catalog/33')::uuid, 196608, 'DO 8xDC24V 0.5A', 'component', 'componentSM', 'componentDO', 'ioComponent', 'SLIO', '', 'SM022', '022-1BF00', 'V1.0'),
    (34, md5('catalog/34')::uuid, 196608, 'AI 4x12Bit 0(4)...20mA', 'component', 'componentSM', 'componentAI', 'ioComponent', 'SLIO', '', 'SM031', '031-1BD40', 'V1.0')
ON CONFLICT (link) DO NOTHING;

INSERT INTO template_item (link, template_data_link, component_data_link) VALUES
    (40, 30, 31), (41, 30, 32), (42, 30, 33), (43, 30, 34)
ON CONFLICT (link) DO NOTHING;

-- The IM 361 of the catalog (VPDevice.CompleteImStructur asks for it by order number; VPCpu300Device.TestAddItem reads its group).
INSERT INTO component (link, id, context, name, class, base_type, type, category, "group", sort, catalog_id, order_no, version) VALUES
    (50, md5('catalog/50')::uuid, 2097152, 'IM 361', 'component', 'componentIM', 'IM 361', 'component300V', 'IM361', 'template', 'IM361', '6ES7 361-3CA01-0AA0', 'V1.0')
ON CONFLICT (link) DO UPDATE SET "group" = excluded."group" WHERE component."group" IS DISTINCT FROM excluded."group";

-- The template of the variables element (VPElementVariables.CreateTemplateItem).
INSERT INTO element (link, id, context, name, class, base_type, type, category, "group", sort) VALUES
    (60, md5('catalog/60')::uuid, 3145728, 'variablesElement', 'element', 'variablesElement', 'variablesElement', 'elementCollection', '', 'template')
ON CONFLICT (link) DO NOTHING;

-- The SLIO CPU 015PN (VPCpuSlioDevice), the CPU 214PG of the System 200V (VPCpu200Device) and the 200V coupler IM 253DP
-- (VP200VCouplerDevice): device templates whose item is their CPU (VPComponentCpu) or coupler (VPComponent200VCoupler).
INSERT INTO template (link, id, context, name, class, base_type, type, category, "group", sort, catalog_id, order_no, version,
                      template_id, template_data_link, template_name) VALUES
    (70, md5('catalog/70')::uuid, 720896, 'CPU 015PN', 'device', 'cpuSlio', 'cpuSlioDevice', 'cpuDevice', 'SLIO', 'template', 'CPU015PN', '015-CEFPR00', 'V1.0',
     md5('catalog/70')::uuid, 70, 'CPU 015PN'),
    (80, md5('catalog/80')::uuid, 720896, 'CPU 214PG', 'device', 'cpu200', 'cpu200Device', 'cpuDevice', 'SYSTEM200V', 'template', 'CPU214PG', '214-2BE03', 'V1.0',
     md5('catalog/80')::uuid, 80, 'CPU 214PG'),
    (90, md5('catalog/90')::uuid, 720896, 'IM 253DP', 'device', 'system200Device', 'coupler200Device', 'couplerDevice', 'SYSTEM200V', 'template', 'IM253DP', '253-1DP00', 'V1.0',
     md5('catalog/90')::uuid, 90, 'IM 253DP')
ON CONFLICT (link) DO NOTHING;

INSERT INTO component (link, id, context, name, class, base_type, type, category, "group", sort, catalog_id, order_no, version) VALUES
    (71, md5('catalog/71')::uuid, 196608, 'CPU 015PN', 'component', 'componentCPU', 'CPU 015PN', 'componentCPU', 'SLIO', '', 'CPU015PN', '015-CEFPR00', 'V1.0'),
    (81, md5('catalog/81')::uuid, 196608, 'CPU 214PG', 'component', 'componentCPU', 'CPU 214PG', 'componentCPU', 'SYSTEM200V', '', 'CPU214PG', '214-2BE03', 'V1.0'),
    (91, md5('catalog/91')::uuid, 196608, 'IM 253DP', 'component', 'componentIM', 'componentCoupler', 'component200V', 'SYSTEM200V', '', 'IM253DP', '253-1DP00', 'V1.0')
ON CONFLICT (link) DO NOTHING;

INSERT INTO template_item (link, template_data_link, component_data_link) VALUES
    (72, 70, 71), (82, 80, 81), (92, 90, 91)
ON CONFLICT (link) DO NOTHING;

-- Definitions (context 1) and configurations (context 2).
INSERT INTO parameter (link, id, context, name, owner_link, value_type, value) VALUES
    (100, md5('catalog/100')::uuid, 2, 'author', 1, 4, pg_temp.utf16('')),
    (101, md5('catalog/101')::uuid, 2, 'name', 2, 4, pg_temp.utf16('Project')),
    (102, md5('catalog/102')::uuid, 1, 'orderNo', 10, 4, pg_temp.utf16('6ES7 315-2EH14-0AB0')),
    (103, md5('catalog/103')::uuid, 1, 'shortInfo', 10, 4, pg_temp.utf16('CPU 315-2 PN/DP')),
    (104, md5('catalog/104')::uuid, 1, 'vendor', 10, 4, pg_temp.utf16('Pelnolia')),
    (105, md5('catalog/105')::uuid, 2, 'name', 10, 4, pg_temp.utf16('PLC_1')),
    (106, md5('catalog/106')::uuid, 2, 'comment', 10, 4, pg_temp.utf16('')),
    (107, md5('catalog/107')::uuid, 1, 'orderNo', 11, 4, pg_temp.utf16('6ES7 315-2EH14-0AB0')),
    (108, md5('catalog/108')::uuid, 1, 'templ_name', 11, 4, pg_temp.utf16('CPU 315-2 PN/DP')),
    (109, md5('catalog/109')::uuid, 2, 'mpiAddress', 20, 107, int4send(2)),
    (110, md5('catalog/110')::uuid, 2, 'deviceName', 21, 4, pg_temp.utf16('pn-io')),
    (111, md5('catalog/111')::uuid, 1, 'orderNo', 30, 4, pg_temp.utf16('053-1PN00')),
    (112, md5('catalog/112')::uuid, 1, 'shortInfo', 30, 4, pg_temp.utf16('053-1PN00')),
    (113, md5('catalog/113')::uuid, 1, 'orderNo', 31, 4, pg_temp.utf16('053-1PN00')),
    (114, md5('catalog/114')::uuid, 1, 'currentDemand', 31, 107, int4send(95)),
    (115, md5('catalog/115')::uuid, 1, 'orderNo', 32, 4, pg_temp.utf16('021-1BF00')),
    (116, md5('catalog/116')::uuid, 1, 'currentDemand', 32, 107, int4send(15)),
    (117, md5('catalog/117')::uuid, 1, 'bitSizeInput', 32, 107, int4send(8)),
    (118, md5('catalog/118')::uuid, 1, 'channelCountInput', 32, 107, int4send(8)),
    (119, md5('catalog/119')::uuid, 1, 'orderNo', 33, 4, pg_temp.utf16('022-1BF00')),
    (120, md5('catalog/120')::uuid, 1, 'currentDemand', 33, 107, int4send(20)),
    (121, md5('catalog/121')::uuid, 1, 'bitSizeOutput', 33, 107, int4send(8)),
    (122, md5('catalog/122')::uuid, 1, 'channelCountOutput', 33, 107, int4send(8)),
    (123, md5('catalog/123')::uuid, 1, 'orderNo', 34, 4, pg_temp.utf16('031-1BD40')),
    (124, md5('catalog/124')::uuid, 1, 'currentDemand', 34, 107, int4send(60)),
    (125, md5('catalog/125')::uuid, 1, 'bitSizeInput', 34, 107, int4send(64)),
    (126, md5('catalog/126')::uuid, 1, 'channelCountInput', 34, 107, int4send(4)),
    (127, md5('catalog/127')::uuid, 1, 'orderNo', 50, 4, pg_temp.utf16('6ES7 361-3CA01-0AA0')),
    (128, md5('catalog/128')::uuid, 1, 'orderNo', 60, 4, pg_temp.utf16('variablesElement')),
    (129, md5('catalog/129')::uuid, 1, 'orderNo', 70, 4, pg_temp.utf16('015-CEFPR00')),
    (130, md5('catalog/130')::uuid, 1, 'shortInfo', 70, 4, pg_temp.utf16('CPU 015PN')),
    (131, md5('catalog/131')::uuid, 1, 'orderNo', 71, 4, pg_temp.utf16('015-CEFPR00')),
    (132, md5('catalog/132')::uuid, 1, 'templ_name', 71, 4, pg_temp.utf16('CPU 015PN')),
    (133, md5('catalog/133')::uuid, 1, 'orderNo', 80, 4, pg_temp.utf16('214-2BE03')),
    (134, md5('catalog/134')::uuid, 1, 'shortInfo', 80, 4, pg_temp.utf16('CPU 214PG')),
    (135, md5('catalog/135')::uuid, 1, 'orderNo', 81, 4, pg_temp.utf16('214-2BE03')),
    (136, md5('catalog/136')::uuid, 1, 'templ_name', 81, 4, pg_temp.utf16('CPU 214PG')),
    (137, md5('catalog/137')::uuid, 1, 'orderNo', 90, 4, pg_temp.utf16('253-1DP00')),
    (138, md5('catalog/138')::uuid, 1, 'shortInfo', 90, 4, pg_temp.utf16('253-1DP00')),
    (139, md5('catalog/139')::uuid, 1, 'maxNumberPeripheryModules', 90, 107, int4send(32)),
    (140, md5('catalog/140')::uuid, 1, 'orderNo', 91, 4, pg_temp.utf16('253-1DP00')),
    (141, md5('catalog/141')::uuid, 1, 'maxByteSizeIoRange', 91, 107, int4send(244)),
    (142, md5('catalog/142')::uuid, 1, 'maxNumberAnalogModules', 91, 107, int4send(16)),
    (143, md5('catalog/143')::uuid, 1, 'templ_name', 10, 4, pg_temp.utf16('CPU 315-2 PN/DP')),
    (144, md5('catalog/144')::uuid, 1, 'templ_name', 30, 4, pg_temp.utf16('IM 053PN')),
    (145, md5('catalog/145')::uuid, 1, 'templ_name', 70, 4, pg_temp.utf16('CPU 015PN')),
    (146, md5('catalog/146')::uuid, 1, 'templ_name', 80, 4, pg_temp.utf16('CPU 214PG')),
    (147, md5('catalog/147')::uuid, 1, 'templ_name', 90, 4, pg_temp.utf16('IM 253DP'))
ON CONFLICT (link) DO NOTHING;

-- The catalog tree (context ElementGroup 262144, VPCatalogManager): a catalog (class catalog), its groups (parent: the catalog;
-- their ids are the filter ids of the systems, VPCatalogItemFilterIds.Filter300, FilterSLIO and Filter200; their group is the
-- system that VPCatalogManager.GetComponentTemplateByOrder asks for) and the items of a group (parent: the group), each naming
-- its template (data_template_link, data_template_guid).
INSERT INTO element (link, id, context, name, parent, class, "group", data_template_link, data_template_guid) VALUES
    (200, md5('catalog/200')::uuid, 262144, 'Hardware', 0, 'catalog', NULL, 0, NULL),
    (201, 'd7a9ffcc-59c4-4ed8-819c-08031f6fb9c0', 262144, 'SYSTEM 300', 200, 'catalogGroup', 'SYSTEM300', 0, NULL),
    (202, 'fd5af844-ade1-4650-8967-a6f97d720c63', 262144, 'SLIO', 200, 'catalogGroup', 'SLIO', 0, NULL),
    (203, '948a5b7f-47a0-4474-9a6e-90aaa6826e72', 262144, 'SYSTEM 200V', 200, 'catalogGroup', 'SYSTEM200V', 0, NULL)
ON CONFLICT (link) DO UPDATE SET "group" = excluded."group" WHERE element."group" IS DISTINCT FROM excluded."group";

INSERT INTO element (link, id, context, name, parent, class, data_template_link, data_template_guid) VALUES
    (210, md5('catalog/210')::uuid, 262144, 'CPU 315-2 PN/DP', 201, 'catalogItem', 10, md5('catalog/10')::uuid),
    (211, md5('catalog/211')::uuid, 262144, 'IM 361', 201, 'catalogItem', 50, md5('catalog/50')::uuid),
    (212, md5('catalog/212')::uuid, 262144, 'IM 053PN', 202, 'catalogItem', 30, md5('catalog/30')::uuid),
    (213, md5('catalog/213')::uuid, 262144, 'DI 8xDC24V', 202, 'catalogItem', 32, md5('catalog/32')::uuid),
    (214, md5('catalog/214')::uuid, 262144, 'DO 8xDC24V 0.5A', 202, 'catalogItem', 33, md5('catalog/33')::uuid),
    (215, md5('catalog/215')::uuid, 262144, 'AI 4x12Bit 0(4)...20mA', 202, 'catalogItem', 34, md5('catalog/34')::uuid),
    (216, md5('catalog/216')::uuid, 262144, 'CPU 015PN', 202, 'catalogItem', 70, md5('catalog/70')::uuid),
    (217, md5('catalog/217')::uuid, 262144, 'CPU 214PG', 203, 'catalogItem', 80, md5('catalog/80')::uuid),
    (218, md5('catalog/218')::uuid, 262144, 'IM 253DP', 203, 'catalogItem', 90, md5('catalog/90')::uuid)
ON CONFLICT (link) DO NOTHING;
