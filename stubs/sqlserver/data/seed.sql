-- A few rows to start from (run once, right after schema.sql, on a new database file).
INSERT INTO CM_SERVER_CONFIG VALUES ('SVR01', 'C:\ERPiU\App', 'http://127.0.0.1/assembly', 'http://127.0.0.1/business', 'Y');
INSERT INTO CM_SERVER_CONFIG VALUES ('SVR02', 'D:\ERPiU\App', 'http://127.0.0.2/assembly', 'http://127.0.0.2/business', 'Y');
INSERT INTO CM_SERVER_CONFIG VALUES ('SVR03', 'E:\ERPiU\App', 'http://127.0.0.3/assembly', 'http://127.0.0.3/business', 'N');
INSERT INTO UG_UPINFO VALUES ('1', 'UG20261201', 'W', 'N');
INSERT INTO UG_UPINFO VALUES ('2', 'UG20261202', 'W', 'N');
INSERT INTO UG_UPINFO VALUES ('3', 'UG20261203', 'D', 'N');
INSERT INTO MA_N_BASEMENU VALUES ('MENU001', '1', 'Sample.Menu.dll', 'Sample.Menu.Form1', 'P', '샘플 메뉴 1', 'N');
INSERT INTO MA_N_BASEMENU VALUES ('MENU002', '1', 'Sample.Menu.dll', 'Sample.Menu.Form2', 'P', '샘플 메뉴 2', 'N');
INSERT INTO MA_N_COMMENU VALUES ('MENU001', '0001');
INSERT INTO MA_N_COMMENU VALUES ('MENU002', '0002');
INSERT INTO MA_COMPANY VALUES ('1000', 'Y');
INSERT INTO MA_CLIENT_OSINFO VALUES ('Windows 10', 'Intel Core i5', '8GB', '1920x1080');
INSERT INTO MA_CLIENT_OSINFO VALUES ('Windows 11', 'Intel Core i7', '16GB', '2560x1440');
