-- The clinic database: tables, procedures and seed rows. Loaded as root, again on every start:
-- tables and seed rows stay, procedures are made anew.
CREATE DATABASE IF NOT EXISTS pkham CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pkham'@'localhost' IDENTIFIED BY 'pkham';
GRANT ALL ON pkham.* TO 'pkham'@'localhost';
USE pkham;

CREATE TABLE IF NOT EXISTS DONVI (
  Madvi VARCHAR(20) PRIMARY KEY, Ten VARCHAR(100), Mact VARCHAR(20), Diachi VARCHAR(100), Sdt VARCHAR(15),
  Giamdoc VARCHAR(50), Ktt VARCHAR(50), Active CHAR(1), Url VARCHAR(200));
-- Matkhau holds SHA2(password, 256).
CREATE TABLE IF NOT EXISTS NSD (
  nsd VARCHAR(200) PRIMARY KEY, Matkhau CHAR(64), Tenhienthi VARCHAR(100), sdt VARCHAR(15), email VARCHAR(100),
  ID_ns VARCHAR(20), Active CHAR(1), Madvi VARCHAR(20) REFERENCES DONVI(Madvi));

INSERT IGNORE INTO DONVI VALUES ('PK01', 'Phòng khám số 1', '', 'Hà Nội', '0240000000', 'Giám đốc', 'Kế toán trưởng', 'C', '');
INSERT IGNORE INTO NSD VALUES ('admin', SHA2('admin', 256), 'Quản trị', '', '', '', 'C', 'PK01');

CREATE OR REPLACE PROCEDURE Dangnhaphethong(user VARCHAR(200), pw VARCHAR(200))
  SELECT n.nsd, n.Tenhienthi, n.sdt, n.email, n.ID_ns, n.Active, d.Madvi, d.Ten, d.Giamdoc, d.Ktt
  FROM NSD n JOIN DONVI d ON d.Madvi = n.Madvi
  WHERE n.nsd = user AND n.Matkhau = SHA2(pw, 256);

CREATE OR REPLACE PROCEDURE PDONVI_LKE()
  SELECT Madvi, Ten, Mact, Diachi, Sdt, Giamdoc, Ktt, Active, Url FROM DONVI ORDER BY Madvi;
CREATE OR REPLACE PROCEDURE HT_DONVI_NHAP(nsd VARCHAR(200), p_madvi VARCHAR(20), p_ten VARCHAR(100), p_mact VARCHAR(20),
    p_diachi VARCHAR(100), p_sdt VARCHAR(15), p_giamdoc VARCHAR(50), p_ktt VARCHAR(50), p_active CHAR(1), p_url VARCHAR(200))
  INSERT INTO DONVI VALUES (p_madvi, p_ten, p_mact, p_diachi, p_sdt, p_giamdoc, p_ktt, p_active, p_url)
  ON DUPLICATE KEY UPDATE Ten = p_ten, Mact = p_mact, Diachi = p_diachi, Sdt = p_sdt, Giamdoc = p_giamdoc, Ktt = p_ktt,
    Active = p_active, Url = p_url;
CREATE OR REPLACE PROCEDURE PDONVI_XOA(nsd VARCHAR(200), p_madvi VARCHAR(20))
  DELETE FROM DONVI WHERE Madvi = p_madvi;

-- Every catalogue in one table, told apart by Loai; Madvi is '' for those shared by all branches.
-- Each catalogue's procedures hand on to DM_LKE, DM_NH and DM_XOA.
CREATE TABLE IF NOT EXISTS DANHMUC (
  Loai VARCHAR(20), Madvi VARCHAR(20), Ma VARCHAR(20), Ten VARCHAR(200), Ghichu VARCHAR(500),
  PRIMARY KEY (Loai, Madvi, Ma));
-- The price of a service at each save.
CREATE TABLE IF NOT EXISTS DICHVU_LS (
  Id INT AUTO_INCREMENT PRIMARY KEY, Madvi VARCHAR(20), Ma VARCHAR(20), Gia DOUBLE, Ngayad INT);

CREATE OR REPLACE PROCEDURE DM_LKE(p_loai VARCHAR(20), p_madvi VARCHAR(20))
  SELECT Ma, Ten, Ghichu FROM DANHMUC WHERE Loai = p_loai AND Madvi = p_madvi ORDER BY Ma;
CREATE OR REPLACE PROCEDURE DM_XOA(p_loai VARCHAR(20), p_madvi VARCHAR(20), p_ma VARCHAR(20))
  DELETE FROM DANHMUC WHERE Loai = p_loai AND Madvi = p_madvi AND Ma = p_ma;
DELIMITER //
-- Inserts or updates by code; with no code, the next number is the new code.
CREATE OR REPLACE PROCEDURE DM_NH(p_loai VARCHAR(20), p_madvi VARCHAR(20), INOUT p_ma VARCHAR(20), p_ten VARCHAR(200), p_ghichu VARCHAR(500))
BEGIN
  IF IFNULL(p_ma, '') = '' THEN
    SELECT IFNULL(MAX(CAST(Ma AS UNSIGNED)), 0) + 1 INTO p_ma FROM DANHMUC
    WHERE Loai = p_loai AND Madvi = p_madvi AND Ma REGEXP '^[0-9]+$';
  END IF;
  INSERT INTO DANHMUC VALUES (p_loai, p_madvi, p_ma, p_ten, p_ghichu)
  ON DUPLICATE KEY UPDATE Ten = p_ten, Ghichu = p_ghichu;
END //
CREATE OR REPLACE PROCEDURE DM_DICHVU_NH(nsd VARCHAR(200), p_madvi VARCHAR(20), INOUT MA VARCHAR(20), p_ten VARCHAR(200),
    p_gia DOUBLE, p_ngayad INT)
BEGIN
  CALL DM_NH('DICHVU', p_madvi, MA, p_ten, NULL);
  INSERT INTO DICHVU_LS (Madvi, Ma, Gia, Ngayad) VALUES (p_madvi, MA, p_gia, p_ngayad);
END //
-- A deleted service takes its price history with it, so a new service given the same code starts anew.
CREATE OR REPLACE PROCEDURE DM_DICHVU_XOA(nsd VARCHAR(200), p_madvi VARCHAR(20), p_ma VARCHAR(20))
BEGIN
  CALL DM_XOA('DICHVU', p_madvi, p_ma);
  DELETE FROM DICHVU_LS WHERE Madvi = p_madvi AND Ma = p_ma;
END //
DELIMITER ;
CREATE OR REPLACE PROCEDURE DM_CHUCVU_LKE() CALL DM_LKE('CHUCVU', '');
CREATE OR REPLACE PROCEDURE DM_CHUCVU_NH(nsd VARCHAR(200), INOUT MA VARCHAR(20), ten VARCHAR(200)) CALL DM_NH('CHUCVU', '', MA, ten, NULL);
CREATE OR REPLACE PROCEDURE DM_CHUCVU_XOA(nsd VARCHAR(200), ma VARCHAR(20)) CALL DM_XOA('CHUCVU', '', ma);
CREATE OR REPLACE PROCEDURE DM_DANTOC_LKE() CALL DM_LKE('DANTOC', '');
CREATE OR REPLACE PROCEDURE DM_DANTOC_NH(nsd VARCHAR(200), INOUT MA VARCHAR(20), ten VARCHAR(200)) CALL DM_NH('DANTOC', '', MA, ten, NULL);
CREATE OR REPLACE PROCEDURE DM_DANTOC_XOA(nsd VARCHAR(200), ma VARCHAR(20)) CALL DM_XOA('DANTOC', '', ma);
CREATE OR REPLACE PROCEDURE DM_TONGIAO_LKE() CALL DM_LKE('TONGIAO', '');
CREATE OR REPLACE PROCEDURE DM_TONGIAO_NH(nsd VARCHAR(200), INOUT MA VARCHAR(20), ten VARCHAR(200)) CALL DM_NH('TONGIAO', '', MA, ten, NULL);
CREATE OR REPLACE PROCEDURE DM_TONGIAO_XOA(nsd VARCHAR(200), ma VARCHAR(20)) CALL DM_XOA('TONGIAO', '', ma);
CREATE OR REPLACE PROCEDURE DM_DVT_LKE() CALL DM_LKE('DVT', '');
CREATE OR REPLACE PROCEDURE DM_DVT_NH(nsd VARCHAR(200), INOUT MA VARCHAR(20), ten VARCHAR(200), ghichu VARCHAR(500)) CALL DM_NH('DVT', '', MA, ten, ghichu);
CREATE OR REPLACE PROCEDURE DM_DVT_XOA(nsd VARCHAR(200), ma VARCHAR(20)) CALL DM_XOA('DVT', '', ma);
CREATE OR REPLACE PROCEDURE DM_LOAITHUOC_LKE(MADVI VARCHAR(20)) CALL DM_LKE('LOAITHUOC', MADVI);
CREATE OR REPLACE PROCEDURE DM_LOAITHUOC_NH(nsd VARCHAR(200), INOUT MA VARCHAR(20), madvi VARCHAR(20), ten VARCHAR(200), ghichu VARCHAR(500))
  CALL DM_NH('LOAITHUOC', madvi, MA, ten, ghichu);
CREATE OR REPLACE PROCEDURE DM_LOAITHUOC_XOA(nsd VARCHAR(200), madvi VARCHAR(20), ma VARCHAR(20)) CALL DM_XOA('LOAITHUOC', madvi, ma);
CREATE OR REPLACE PROCEDURE DM_DICHVU_LKE(MADVI VARCHAR(20)) CALL DM_LKE('DICHVU', MADVI);
CREATE OR REPLACE PROCEDURE DM_DICHVU_LS_LKE(p_madvi VARCHAR(20), p_ma VARCHAR(20))
  SELECT Ma, Gia, Ngayad FROM DICHVU_LS WHERE Madvi = p_madvi AND Ma = p_ma ORDER BY Id;

-- Menus: a module has Cha = ''; its items have Cha = the module's Ma. QUYEN names the modules a user may open.
CREATE TABLE IF NOT EXISTS MENU (Ma VARCHAR(20) PRIMARY KEY, Cha VARCHAR(20), Ten VARCHAR(100), Url VARCHAR(200));
CREATE TABLE IF NOT EXISTS QUYEN (nsd VARCHAR(200), Ma VARCHAR(20), PRIMARY KEY (nsd, Ma));
INSERT IGNORE INTO MENU VALUES
  ('Hethong', '', 'Hệ thống', '/Hethong'), ('Madonvi', 'Hethong', 'Đơn vị', '/Hethong/Madonvi'),
  ('Backup', 'Hethong', 'Sao lưu', '/Hethong/Backup'), ('Doimatkhau', 'Hethong', 'Đổi mật khẩu', '/Hethong/Doimatkhau'),
  ('Nguoisudung', 'Hethong', 'Người sử dụng', '/Hethong/Nguoisudung'),
  ('Danhmuc', '', 'Danh mục', '/Danhmuc'), ('Chucvu', 'Danhmuc', 'Chức vụ', '/Danhmuc/Chucvu'),
  ('Dantoc', 'Danhmuc', 'Dân tộc', '/Danhmuc/Dantoc'), ('Tongiao', 'Danhmuc', 'Tôn giáo', '/Danhmuc/Tongiao'),
  ('Loaithuoc', 'Danhmuc', 'Loại thuốc', '/Danhmuc/Loaithuoc'), ('Donvitinh', 'Danhmuc', 'Đơn vị tính', '/Danhmuc/Donvitinh'),
  ('Dichvu', 'Danhmuc', 'Dịch vụ', '/Danhmuc/Dichvu');
INSERT IGNORE INTO QUYEN VALUES ('admin', 'Hethong'), ('admin', 'Danhmuc');
CREATE OR REPLACE PROCEDURE pht_menu_ngang(p_nsd VARCHAR(200))
  SELECT m.Ma, m.Ten, m.Url FROM MENU m JOIN QUYEN q ON q.Ma = m.Ma WHERE q.nsd = p_nsd AND m.Cha = '' ORDER BY m.Ma;
CREATE OR REPLACE PROCEDURE pht_load_modun(p_nsd VARCHAR(200), p_modun VARCHAR(20))
  SELECT m.Ma, m.Ten, m.Url FROM MENU m JOIN QUYEN q ON q.Ma = m.Cha WHERE q.nsd = p_nsd AND m.Cha = p_modun ORDER BY m.Ma;
