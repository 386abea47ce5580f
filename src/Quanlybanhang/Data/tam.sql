-- tam.mdb: the scratch database of the statistics screens. OleDbDataAccessBase.OpenProtectedConnection opens pool
-- 105638 "provider=...;data source=tam.mdb;..." and the OleDb stand-in takes a relative file beside the program
-- (AppDomain BaseDirectory) with FailIfMissing=True: the build must create tam.mdb there from this file (sqlite3 CLI,
-- only when it is missing, as for vidu.sql); the test project copies it beside the test assembly.
-- Every report empties its table first (DELETE), fills it row by row while it reads the ledger, then reads it back
-- grouped. Column ORDER is part of the schema: the INSERTs give every value without a column list.
-- Numbers are the C# double/long ToString() texts (culture decimal '.', set by LocaleOverride.Main); NUMERIC keeps
-- whole numbers as integers, so Convert.ToInt64 of a sum works.

-- Revenue by product (doanh số theo hàng hóa). One row per invoice line (returns with negative numbers), one row
-- per warranty-fee document (type 8: name = its HangHoa text, quantity 1).
-- Writers: pool 85511 "DELETE FROM DoanhSo"; 85550 "INSERT INTO DoanhSo VALUES('" + name + 2848 "'," + qty + 1765
-- "," + amount + 85607 ")" and 85550 + name + 85610 "',1," + amount + 85607 (Form1.SalesStatistics.cs LoadDetailedReport,
-- Form1.SalesStatsByCustomerProduct.cs LoadDetailGrid).
-- Readers: pool 85619 (sorted by quantity, cboDetailSort 0) / 85847 (by amount): [0] name, [1] quantity (rows
-- with [1] > 0 are listed; dgvDetail column 2 "Số lượng", txtDetailSum), [2] amount (column 3 "Doanh số").
CREATE TABLE DoanhSo (
    Ten TEXT NOT NULL DEFAULT '',          -- [0] product (HangHoa.Ma = line field 2) or the fee text
    SoLuong NUMERIC NOT NULL DEFAULT 0,    -- [1] quantity sold (negative for a returned line)
    ThanhTien NUMERIC NOT NULL DEFAULT 0   -- [2] line amount qty x price, discount rate applied (negative for returns)
);

-- Profit by staff member / by customer (lợi nhuận theo nhân viên / khách hàng). One row per invoice line.
-- Writers: pool 87211 "DELETE FROM LoiNhuan"; 87278 "INSERT INTO LoiNhuan VALUES('" + key + 2848 + qty + 1765 +
-- price + 1765 + cost price + 1765 + revenue + 1765 + cost + 1765 + profit + 85607, and 87278 + key + 85610 + fee +
-- 82574 ",0," + fee + 82574 + fee + 85607 for a warranty fee (Form1.ProfitByCustomerStaff.cs RefreshSalesByDate: key =
-- MaNV; RefreshSalesByDateAndType: key = MaKH).
-- Reader: pool 88127 [0] key (looked up with 2583 users / 73596 KhachHang), [1] revenue, [2] cost, [3] profit
-- (each Convert.ToInt64).
CREATE TABLE LoiNhuan (
    Ma TEXT NOT NULL DEFAULT '',           -- [0] MaNV or MaKH
    SoLuong NUMERIC NOT NULL DEFAULT 0,    -- [1] quantity (negative for returns)
    GiaBan NUMERIC NOT NULL DEFAULT 0,     -- [2] unit price (line field 5)
    GiaVon NUMERIC NOT NULL DEFAULT 0,     -- [3] purchase price at sale time (line field 6)
    DoanhThu NUMERIC NOT NULL DEFAULT 0,   -- [4] qty x price, minus the invoice's discount amount on its first line
    TienVon NUMERIC NOT NULL DEFAULT 0,    -- [5] (qty + free qty) x purchase price
    LoiNhuan NUMERIC NOT NULL DEFAULT 0    -- [6] DoanhThu - TienVon
);

-- Profit by year / by month (lợi nhuận theo thời gian). Same layout keyed by the document date; the key column must
-- be called Ngay because the month statement ends with the shared pool 84181 " AND strftime('%Y',Ngay)+0=".
-- Writers: pool 89186 "DELETE FROM LoiNhuan_TG"; 89233 "INSERT INTO LoiNhuan_TG VALUES('" + Ngay + ... as above
-- (Form1.ProfitByPeriod.cs BuildYearlyReport, BuildMonthlyReport).
-- Readers: pool 89298 + year + 89514 (yearly), 90040 + month + 84181 + year + 89514 (monthly): [0] revenue,
-- [1] cost, [2] profit (reportGrid4 "Doanh thu", "Tiền vốn", "Lợi nhuận").
CREATE TABLE LoiNhuan_TG (
    Ngay TEXT NOT NULL DEFAULT '',         -- [0] BangHoaDon.Ngay 'yyyy-MM-dd'
    SoLuong NUMERIC NOT NULL DEFAULT 0,
    GiaBan NUMERIC NOT NULL DEFAULT 0,
    GiaVon NUMERIC NOT NULL DEFAULT 0,
    DoanhThu NUMERIC NOT NULL DEFAULT 0,
    TienVon NUMERIC NOT NULL DEFAULT 0,
    LoiNhuan NUMERIC NOT NULL DEFAULT 0
);

-- The printing area's scratch table: lines of a sales slip merged by product name (Print.DebtStatement.cs: pool
-- 137599 DELETE, 137644 INSERT (name, unit, quantity, amount), 137707 grouped read, 137936 the unit of a name).
CREATE TABLE TamGopHang (TenHang TEXT NOT NULL DEFAULT '', DonViTinh TEXT NOT NULL DEFAULT '', SoLuong REAL NOT NULL DEFAULT 0, ThanhTien INTEGER NOT NULL DEFAULT 0);

-- Not here, on purpose: taptin (profit by product, Form1.ProfitByProduct.cs RefreshReport2) is created by the
-- code as a TEMP table on its own connection: mahang, soluong, thulai, giavon, thanhtien, tienvon, loinhuan.
