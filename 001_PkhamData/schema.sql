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
