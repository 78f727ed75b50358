-- Sample data for the example, one order for each path of Generator.Generate. Loading it again
-- keeps the numbers already issued.
INSERT IGNORE INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, MODULE_ID, TEMPLATE_CODE, TEMPLATE_DESC, NUMBER_PATTERN) VALUES
	(1, 201, 'ORDER-DOC', 'Generic order document', 'DOC-{LOGIN_NAME}-{NUMBER:00000}'),
	(11, 2, 'ORD-A', 'Order template A', 'A-{LOGIN_NAME}-{NUMBER:0000}'),
	(12, 2, 'ORD-B', 'Order template B', 'B/{NUMBER:000}/{LOGIN_NAME}'),
	(13, 2, 'PRJ-FIXED', 'Project template, fixed', 'PF-{NUMBER:0000}-{LOGIN_NAME}'),
	(14, 2, 'PRJ-OPEN', 'Project template, changeable', 'PC-{NUMBER:0000}-{LOGIN_NAME}'),
	(15, 2, 'DOC-LEVEL', 'Document level template', 'DL-{LOGIN_NAME}-{NUMBER:000000}');

INSERT IGNORE INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING) VALUES
	(1, 'PRJ1'), (2, 'PRJ2'), (3, 'PRJ3'), (10, 'PRJ3/DOC10');

INSERT IGNORE INTO DP_LEVEL_PROJECT (GENO_KEY, PROJECT_NUM_TMPL_ID, CAN_CHANGE_NUM_LOGIC) VALUES
	(1, 13, 0), (2, 14, 1);

INSERT IGNORE INTO DP_LEVEL_DOC (GENO_KEY, DOC_NUM_TMPL_ID, CAN_CHANGE_NUM_LOGIC) VALUES
	(10, 15, 0);

-- 101 owns templates; 102 and 103 have a project template (fixed, changeable); 104 has none but
-- its document genealogy has one; 105 has none of these.
INSERT IGNORE INTO ORDER_MASTER (ORDER_ID, GENO_KEY) VALUES
	(101, 3), (102, 1), (103, 2), (104, 3), (105, 3);

INSERT IGNORE INTO ORDER_DOC_NUM_TEMPLATE (ORDER_ID, DOC_NUM_TEMPLATE_ID) VALUES
	(101, 11), (101, 12);
