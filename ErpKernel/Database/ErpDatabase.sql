-- ErpDatabase.sql: the database of the program, at version 1.
-- The SQL Server stand-in (stubs/SqlServerStub) runs this script to create a new,
-- empty database, as restoring a blank database would.  Every table and column was
-- inferred from the SQL in the code (*/src/**/*.cs), file:line references point at it.
-- Version 1 means: SystemInfo 'VERSION' row with S_0001=1, no INVI17, no ACTI08,
-- INVI94 without IB008 and COPI03 with a primary key on MF001, so that
-- frmUpdateDatabase (ErpKernel/src/frmUpdateDatabase.cs) upgrades it to 2 once.
-- Format: plain T-SQL that SQL Server accepts and SQLite runs, one statement per
-- line group, each ending with ';' at the end of a line, comments on their own lines.
-- Types: text columns default '', numeric columns default 0 (the code adds to them in
-- SQL and parses them with int.Parse/double.Parse).  Dates are varchar: the code
-- writes them as 'yyyy-MM-dd' (or 'yyyy-MM-dd HH:mm:ss') text and compares them as text.
-- 0/1 flags are int, not bit, because the code compares their ToString() with "1".

-- ===================================================================
-- System tables
-- ===================================================================

-- Settings, one row per S_CLASS.  'VERSION': S_0001 = database version (frmUpdateDatabase.cs:213).
-- 'ALL_SETTING': S_0001 backup folder, S_0002..S_0006 company name/address/contact/tel/fax,
-- N_0001..N_0006 flags (inserted by frmPrintPreview.cs:1230 when missing).
-- 'POS_SETTING': S_0003..S_0006 receipt lines, N_0003/N_0005 paper index, N_0006 pixel adjust (frmPrintPreview.cs:1245).
-- 'INTEGRAL': N_0001 sales amount per point, N_0002 (COPI16.cs:254, no row means no points).
CREATE TABLE SystemInfo (
    S_CLASS varchar(50) NOT NULL,
    S_0001 nvarchar(255) DEFAULT '',
    S_0002 nvarchar(255) DEFAULT '',
    S_0003 nvarchar(255) DEFAULT '',
    S_0004 nvarchar(255) DEFAULT '',
    S_0005 nvarchar(255) DEFAULT '',
    S_0006 nvarchar(255) DEFAULT '',
    N_0001 int DEFAULT 0,
    N_0002 int DEFAULT 0,
    N_0003 int DEFAULT 0,
    N_0004 int DEFAULT 0,
    N_0005 int DEFAULT 0,
    N_0006 int DEFAULT 0,
    PRIMARY KEY (S_CLASS)
);

-- Backups made by DatabaseFactory.DatabaseBackup (DatabaseFactory.cs:204, 232).
-- S_CREATEDATETIME is written as 'yyyy-MM-dd HH:mm:ss' text.
CREATE TABLE BackupLog (
    S_AccountName nvarchar(100) DEFAULT '',
    S_FILENAME nvarchar(255) DEFAULT '',
    S_CREATEDATETIME varchar(20) DEFAULT '',
    S_FILEPATH nvarchar(255) DEFAULT '',
    S_WhoBackup nvarchar(50) DEFAULT ''
);

-- ===================================================================
-- Operators and rights (AdmPlugins/src/ADMI01.cs)
-- ===================================================================

-- Operators.  MD001 login id, MD002 name, MD003 password in plain text (MsSql.LogonSystem
-- compares MD003=@loginPwd, MsSqlAndOracle.cs:299), MD008 0 = may log in.
CREATE TABLE ADMI03 (
    MD001 varchar(32) NOT NULL,
    MD002 nvarchar(50) DEFAULT '',
    MD003 varchar(64) DEFAULT '',
    MD008 int NOT NULL DEFAULT 0,
    PRIMARY KEY (MD001)
);

-- Menu (function) catalogue shown as the tree in ADMI01 (ADMI01.cs:213-218, 257-273).
-- MG001 sort order within the parent, MG002 menu id = the class that rights are checked for
-- (ADMI02.MF002, the class of GetClassQuanXian), MG003 caption, MG005 parent: 'TOPLEVEL' for the
-- single top node (MG002='ROOT'), 'ROOT' for the groups, the MG002 of a group for its items,
-- MG007 ';'-separated ADMI00.MJ002 codes of the detail rights shown for this menu,
-- MG008 1 = hidden when SystemClass is 11 or 22 (MG008<>1, so NOT NULL DEFAULT 0).
CREATE TABLE ADMI01 (
    MG001 int DEFAULT 0,
    MG002 varchar(50) NOT NULL,
    MG003 nvarchar(100) DEFAULT '',
    MG005 varchar(50) DEFAULT '',
    MG007 varchar(255) DEFAULT '',
    MG008 int NOT NULL DEFAULT 0,
    PRIMARY KEY (MG002)
);

-- Detail-right catalogue (ADMI01.cs:807, PURI09.cs:248, PURI14.cs:134).  MJ001 sort, MJ002 right code
-- (VIEW, ADD, MODIFY, ...), MJ003 caption, MJ004 default when an operator has no own row (1 = granted).
CREATE TABLE ADMI00 (
    MJ001 int DEFAULT 0,
    MJ002 varchar(50) NOT NULL,
    MJ003 nvarchar(100) DEFAULT '',
    MJ004 int DEFAULT 0,
    PRIMARY KEY (MJ002)
);

-- Rights per operator, exactly five columns in this order: ADMI01.cs:1018 copies rights with
-- INSERT INTO ADMI02 SELECT '<to>' AS MF001,MF002,MF003,MF004,MF005 (no column list).
-- MF001 operator (ADMI03.MD001), MF002 menu id (ADMI01.MG002), MF003 0 = menu row, 1 = detail row,
-- MF004 detail right code (ADMI00.MJ002), NULL on menu rows, MF005 1 = granted, 0 = refused.
CREATE TABLE ADMI02 (
    MF001 varchar(50) NOT NULL,
    MF002 varchar(50) NOT NULL,
    MF003 int NOT NULL DEFAULT 0,
    MF004 varchar(50),
    MF005 int NOT NULL DEFAULT 0
);

-- ===================================================================
-- Settings of the CMS plugin (CmsPlugins)
-- ===================================================================

-- Numbering rule per document type (frmCodingPrinciple.cs:39-393).  MJ001 document type (PURI09, COPI09, ...),
-- MJ002 mode 0..6, MJ003 fixed prefix, MJ004 text before the serial, MJ005 1 = use MJ004,
-- MJ006 minimum serial width, MJ007 last serial used in the period, MJ008 period key
-- (yyyyMMdd / yyyyMM / yyyy).  The INSERTs leave MJ007 and MJ008 to their defaults.
-- No rows are seeded: without a rule GETCODING answers '' and the document windows let the
-- user type the number, the CODING window and INITCODE insert rules themselves.
CREATE TABLE CMSI02 (
    MJ001 varchar(50) NOT NULL,
    MJ002 int NOT NULL DEFAULT 0,
    MJ003 nvarchar(50) DEFAULT '',
    MJ004 nvarchar(50) DEFAULT '',
    MJ005 int NOT NULL DEFAULT 0,
    MJ006 int NOT NULL DEFAULT 3,
    MJ007 int NOT NULL DEFAULT 0,
    MJ008 varchar(20) NOT NULL DEFAULT '',
    PRIMARY KEY (MJ001)
);

-- Membership levels (CMSI03.cs:49-269, frmUpdateDatabase.cs:110-133).  MK001 level name (COPI01.MA010),
-- MK002 discount rate in percent, MK003 note, MK004 level order 0..3.
CREATE TABLE CMSI03 (
    MK001 nvarchar(50) NOT NULL,
    MK002 float DEFAULT 100,
    MK003 nvarchar(255) DEFAULT '',
    MK004 int DEFAULT 0,
    PRIMARY KEY (MK001)
);

-- ===================================================================
-- Products, warehouses and stock (InvPlugins, GlobalFunction, PurPlugins, DalveRa)
-- ===================================================================

-- Products.  MB001 code, MB002 name, MB003 spec, MB004 quick code, MB005 main (package) unit,
-- MB006 1 = has a second (small) unit, MB007 small unit, MB008 small units per main unit (int.Parse,
-- divided by in SQL, so default 1), MB009 barcode, MB010/MB011 category 1/2, MB012 note,
-- MB013 retail price, MB014 wholesale price, MB015 lowest sale price, MB016 default purchase price,
-- MB017 last purchase price, MB018 default warehouse, MB019 stock-alert level, MB020 last stocktake
-- date, MB021/MB022 last stock-in/stock-out dates, MB023 1 = stopped, MB027 stock quantity,
-- MB028 stock value, MB029 quantity sold, MB030 amount sold.
-- (frmQueryInv.cs:516, 702-724, PURI09.LinesAndVerify.cs:113, 558-571, copi09_add.cs:215-226, GlobalFunction.cs:75-683, PURI09G.cs:143-376)
CREATE TABLE INVI15 (
    MB001 varchar(50) NOT NULL,
    MB002 nvarchar(100) DEFAULT '',
    MB003 nvarchar(100) DEFAULT '',
    MB004 nvarchar(50) DEFAULT '',
    MB005 nvarchar(20) DEFAULT '',
    MB006 int DEFAULT 0,
    MB007 nvarchar(20) DEFAULT '',
    MB008 int DEFAULT 1,
    MB009 varchar(50) DEFAULT '',
    MB010 nvarchar(50) DEFAULT '',
    MB011 nvarchar(50) DEFAULT '',
    MB012 nvarchar(255) DEFAULT '',
    MB013 float DEFAULT 0,
    MB014 float DEFAULT 0,
    MB015 float DEFAULT 0,
    MB016 float DEFAULT 0,
    MB017 float DEFAULT 0,
    MB018 nvarchar(50) DEFAULT '',
    MB019 float DEFAULT 0,
    MB020 varchar(20) DEFAULT '',
    MB021 varchar(20) DEFAULT '',
    MB022 varchar(20) DEFAULT '',
    MB023 int DEFAULT 0,
    MB027 float DEFAULT 0,
    MB028 float DEFAULT 0,
    MB029 float DEFAULT 0,
    MB030 float DEFAULT 0,
    PRIMARY KEY (MB001)
);

-- Warehouses (Invi99System.cs:58).  MR001 warehouse name (INVI99.MC002), MR003 sort order.
CREATE TABLE INVI12 (
    MR001 nvarchar(50) NOT NULL,
    MR003 int DEFAULT 0,
    PRIMARY KEY (MR001)
);

-- Stock per product, warehouse and unit.  MC001 product, MC002 warehouse, MC003 quantity,
-- MC004 value, MC005 unit, MC006 date of the last change.  Rows come from Invi99System (APTI99,
-- Invi99System.cs:31-41) and are updated with MC003=MC003+n (copi09_add.cs:161, PURI09.LinesAndVerify.cs:514).
CREATE TABLE INVI99 (
    MC001 varchar(50) NOT NULL,
    MC002 nvarchar(50) NOT NULL,
    MC003 float DEFAULT 0,
    MC004 float DEFAULT 0,
    MC005 nvarchar(20) DEFAULT '',
    MC006 varchar(20) DEFAULT ''
);

-- Price-label (标价签) print rows (frmPrintPreview.cs:800-828, frmUpdateDatabase.cs:80, 154-160).
-- MC001 product key, MC003..MC006, MC017, MC019, MC021 label texts (NULL turned into '' by the old
-- upgrade), MC013, MC014 amounts, MC015 copies to print (int.Parse), MC024 1 = enabled.
CREATE TABLE INVI999 (
    MC001 varchar(50) NOT NULL,
    MC003 nvarchar(100) DEFAULT '',
    MC004 nvarchar(100) DEFAULT '',
    MC005 nvarchar(100) DEFAULT '',
    MC006 nvarchar(100) DEFAULT '',
    MC013 float DEFAULT 0,
    MC014 float DEFAULT 0,
    MC015 int DEFAULT 1,
    MC017 nvarchar(100) DEFAULT '',
    MC019 nvarchar(100) DEFAULT '',
    MC021 nvarchar(100) DEFAULT '',
    MC024 int DEFAULT 0
);

-- Loss report (报损单), header.  IA001 document number, IA003 clerk (ADMI03.MD001), IA005 'Y' verified / 'N' / 'V' void,
-- IA008 verifier (ADMI03.MD001), IA002 date and IA004 warehouse (InvPlugins InvBill.cs).  (frmPrintPreview.cs:848-962, GlobalFunction.cs:587-629)
CREATE TABLE INVI89 (
    IA001 varchar(50) NOT NULL,
    IA002 varchar(20) DEFAULT '',
    IA003 varchar(50) DEFAULT '',
    IA004 nvarchar(50) DEFAULT '',
    IA005 varchar(10) DEFAULT '',
    IA008 varchar(50) DEFAULT '',
    PRIMARY KEY (IA001)
);

-- Loss report, lines.  IB001 document number, IB002 product, IB003 unit, IB004 quantity, IB005 line order
-- (ORDER BY IB005 in frmPrintPreview.cs:848-923, SUM(IB004) in GlobalFunction.cs:587, 608).
CREATE TABLE INVI90 (
    IB001 varchar(50) NOT NULL,
    IB002 varchar(50) DEFAULT '',
    IB003 nvarchar(20) DEFAULT '',
    IB004 float DEFAULT 0,
    IB005 int DEFAULT 0
);

-- Surplus report (报溢单), header.  IA001 document number, IA003 clerk (ADMI03.MD001), IA005 'Y' verified / 'N' / 'V' void,
-- IA008 verifier (ADMI03.MD001), IA002 date and IA004 warehouse (InvPlugins InvBill.cs).  (frmPrintPreview.cs:848-962, GlobalFunction.cs:587-629)
CREATE TABLE INVI91 (
    IA001 varchar(50) NOT NULL,
    IA002 varchar(20) DEFAULT '',
    IA003 varchar(50) DEFAULT '',
    IA004 nvarchar(50) DEFAULT '',
    IA005 varchar(10) DEFAULT '',
    IA008 varchar(50) DEFAULT '',
    PRIMARY KEY (IA001)
);

-- Surplus report, lines.  IB001 document number, IB002 product, IB003 unit, IB004 quantity, IB005 line order
-- (ORDER BY IB005 in frmPrintPreview.cs:848-923, SUM(IB004) in GlobalFunction.cs:587, 608).
CREATE TABLE INVI92 (
    IB001 varchar(50) NOT NULL,
    IB002 varchar(50) DEFAULT '',
    IB003 nvarchar(20) DEFAULT '',
    IB004 float DEFAULT 0,
    IB005 int DEFAULT 0
);

-- Stocktake (盘点单), header.  IA001 document number, IA003 clerk (ADMI03.MD001), IA005 'Y' verified / 'N' / 'V' void,
-- IA008 verifier (ADMI03.MD001), IA002 date and IA004 warehouse (InvPlugins InvBill.cs).  (frmPrintPreview.cs:848-962, GlobalFunction.cs:587-629)
CREATE TABLE INVI93 (
    IA001 varchar(50) NOT NULL,
    IA002 varchar(20) DEFAULT '',
    IA003 varchar(50) DEFAULT '',
    IA004 nvarchar(50) DEFAULT '',
    IA005 varchar(10) DEFAULT '',
    IA008 varchar(50) DEFAULT '',
    PRIMARY KEY (IA001)
);

-- Stocktake, lines.  IB001 document number, IB002 product, IB003 unit, IB004 book quantity,
-- IB005 difference counted - book (SUM in GlobalFunction.cs:629), IB006 line order (ORDER BY,
-- frmPrintPreview.cs:958), IB007 counted quantity (int.Parse, frmPrintPreview.cs:188); InvBill.cs.
-- Version 1: no IB008 (unit), frmUpdateDatabase.cs:215 adds it.
CREATE TABLE INVI94 (
    IB001 varchar(50) NOT NULL,
    IB002 varchar(50) DEFAULT '',
    IB003 nvarchar(20) DEFAULT '',
    IB004 float DEFAULT 0,
    IB005 float DEFAULT 0,
    IB006 int DEFAULT 0,
    IB007 float DEFAULT 0
);

-- Warehouse transfer (调库单), header.  IA001 document number, IA003 clerk (ADMI03.MD001), IA005 'Y' verified / 'N' / 'V' void,
-- IA008 verifier (ADMI03.MD001), IA002 date and IA004 warehouse (InvPlugins InvBill.cs).  (frmPrintPreview.cs:848-962, GlobalFunction.cs:587-629)
-- IA007 warehouse the goods move to (IA004 the one they leave).
CREATE TABLE INVI95 (
    IA001 varchar(50) NOT NULL,
    IA002 varchar(20) DEFAULT '',
    IA003 varchar(50) DEFAULT '',
    IA004 nvarchar(50) DEFAULT '',
    IA005 varchar(10) DEFAULT '',
    IA007 nvarchar(50) DEFAULT '',
    IA008 varchar(50) DEFAULT '',
    PRIMARY KEY (IA001)
);

-- Warehouse transfer, lines.  IB001 document number, IB002 product, IB003 unit, IB004 quantity, IB005 line order
-- (ORDER BY IB005 in frmPrintPreview.cs:848-923, SUM(IB004) in GlobalFunction.cs:587, 608).
CREATE TABLE INVI96 (
    IB001 varchar(50) NOT NULL,
    IB002 varchar(50) DEFAULT '',
    IB003 nvarchar(20) DEFAULT '',
    IB004 float DEFAULT 0,
    IB005 int DEFAULT 0
);

-- Opening stock (库存期初, window INVI98), header.  IA001 document number, IA003 clerk (ADMI03.MD001), IA005 'Y' verified / 'N' / 'V' void,
-- IA008 verifier (ADMI03.MD001), IA002 date and IA004 warehouse (InvPlugins InvBill.cs).  (frmPrintPreview.cs:848-962, GlobalFunction.cs:587-629)
CREATE TABLE INVI97 (
    IA001 varchar(50) NOT NULL,
    IA002 varchar(20) DEFAULT '',
    IA003 varchar(50) DEFAULT '',
    IA004 nvarchar(50) DEFAULT '',
    IA005 varchar(10) DEFAULT '',
    IA008 varchar(50) DEFAULT '',
    PRIMARY KEY (IA001)
);

-- Opening stock, lines.  IB001 document number, IB002 product, IB003 unit, IB004 quantity, IB005 line order
-- (ORDER BY IB005 in frmPrintPreview.cs:848-923, SUM(IB004) in GlobalFunction.cs:587, 608).
CREATE TABLE INVI98 (
    IB001 varchar(50) NOT NULL,
    IB002 varchar(50) DEFAULT '',
    IB003 nvarchar(20) DEFAULT '',
    IB004 float DEFAULT 0,
    IB005 int DEFAULT 0
);

-- ===================================================================
-- Customers and sales (DalveRa, PrintPlugins, CopForm)
-- ===================================================================
-- The document tables come in pairs with one layout for sales (COPI) and purchasing (PURI):
-- quotation TA/TB, order TC/TD, note TG/TH, return TI/TJ, template TL/TM.  Each table has the
-- union of the columns that the code uses in either of the pair (the file:line references
-- may point at the other one).  Likewise the inventory headers INVI89/91/93/95/97 share the IA
-- columns and their lines INVI90/92/96/98 the IB columns (INVI94 has a line layout of its own).

-- Customers.  MA001 code, MA002 name, MA003/MA005/MA006/MA008 further texts shown in lists and
-- prints (meaning not in the code), MA004 quick code, MA010 membership level (CMSI03.MK001),
-- MA012 accumulated sales, MA013 points, MA014 date of the last sale, MA015 1 = member
-- (points), MA016 1 = may owe, MA017 1 = stopped, MA018 flag (是/否), MA023 1 = deleted.
-- (frmSelectVerifyCopIn.cs:289-333, copi09_add.cs:261-265, COPI16.cs:435-439, frmPrintPreview.cs:418-422)
CREATE TABLE COPI01 (
    MA001 varchar(50) NOT NULL,
    MA002 nvarchar(100) DEFAULT '',
    MA003 nvarchar(100) DEFAULT '',
    MA004 nvarchar(50) DEFAULT '',
    MA005 nvarchar(100) DEFAULT '',
    MA006 nvarchar(255) DEFAULT '',
    MA008 nvarchar(100) DEFAULT '',
    MA010 nvarchar(50) DEFAULT '',
    MA012 float DEFAULT 0,
    MA013 float DEFAULT 0,
    MA014 varchar(20) DEFAULT '',
    MA015 int DEFAULT 0,
    MA016 int DEFAULT 0,
    MA017 int DEFAULT 0,
    MA018 int DEFAULT 0,
    MA023 int DEFAULT 0,
    PRIMARY KEY (MA001)
);

-- Customer extra data, joined on COPI02.MI001 = COPI01.MA001 and printed as COPI02.*
-- (frmPrintPreview.cs:418).  No other column is named in the code.
CREATE TABLE COPI02 (
    MI001 varchar(50) NOT NULL
);

-- Promotions (GlobalFunction.cs:683).  MF001 product, MF002 unit, MF003 promotion price,
-- MF004/MF005 first/last day ('yyyy-MM-dd' text).  Version 1 keeps the primary key on MF001,
-- frmUpdateDatabase.cs:237-249 drops it (found through exec sp_pkeys 'COPI03').
CREATE TABLE COPI03 (
    MF001 varchar(50) NOT NULL,
    MF002 nvarchar(20) DEFAULT '',
    MF003 float DEFAULT 0,
    MF004 varchar(20) DEFAULT '',
    MF005 varchar(20) DEFAULT '',
    PRIMARY KEY (MF001)
);

-- Sales quotation, header (PURI14.cs:566-1852, frmPrintPreview.cs:580, 677).  TA001 number, TA002 partner
-- (COPI01/PURI01.MA001), TA003 quoted by, TA004 date, TA005 'N' open / 'Y' verified / 'V' void,
-- TA006 currency ('RMB'), TA007 'N', TA008 verifier (ADMI03.MD001), TA009 verify date, TA010 remark.
CREATE TABLE COPI14 (
    TA001 varchar(50) NOT NULL,
    TA002 varchar(50) DEFAULT '',
    TA003 nvarchar(50) DEFAULT '',
    TA004 varchar(20) DEFAULT '',
    TA005 varchar(10) DEFAULT '',
    TA006 varchar(10) DEFAULT '',
    TA007 varchar(10) DEFAULT '',
    TA008 varchar(50) DEFAULT '',
    TA009 varchar(20) DEFAULT '',
    TA010 nvarchar(255) DEFAULT '',
    PRIMARY KEY (TA001)
);

-- Sales quotation, lines (PURI14.cs:784-1369).  TB001 number, TB002 product, TB003 unit, TB004 price,
-- TB005 line order.
CREATE TABLE COPI15 (
    TB001 varchar(50) NOT NULL,
    TB002 varchar(50) DEFAULT '',
    TB003 nvarchar(20) DEFAULT '',
    TB004 float DEFAULT 0,
    TB005 int DEFAULT 0
);

-- Sales order, header (copi09_add.cs:182, PURI09.LinesAndVerify.cs:532, frmPrintPreview.cs:604, 701).  TC001 number,
-- TC002 partner, TC008 'Y' verified / 'N' / 'V' void, TC009 clerk, TC010 verifier (ADMI03.MD001);
-- as in the note header TG: TC003 time written, TC004 order date, TC006 salesperson, TC007 remark,
-- TC011 verify date (DalveRa COPI07.cs, frmSelectVerifyCop.cs, the note takes TC006/TC007).
CREATE TABLE COPI07 (
    TC001 varchar(50) NOT NULL,
    TC002 varchar(50) DEFAULT '',
    TC003 varchar(20) DEFAULT '',
    TC004 varchar(20) DEFAULT '',
    TC006 nvarchar(50) DEFAULT '',
    TC007 nvarchar(255) DEFAULT '',
    TC008 varchar(10) DEFAULT '',
    TC009 varchar(50) DEFAULT '',
    TC010 varchar(50) DEFAULT '',
    TC011 varchar(20) DEFAULT '',
    PRIMARY KEY (TC001)
);

-- Sales order, lines (copi09_add.cs:197-199, 439-442, 759, PURI09.LinesAndVerify.cs:543-545, 754-757).  TD001 number,
-- TD002 line number (compared unquoted and quoted), TD003 product, TD004 unit, TD005 quantity ordered,
-- TD006 quantity delivered (TD006=TD006+n), TD007 price, TD008 amount, TD009 read but not used
-- (type not shown by the code), TD010 warehouse, TD011 'Y' = fully delivered, TD012 'GIFT' = gift line.
CREATE TABLE COPI08 (
    TD001 varchar(50) NOT NULL,
    TD002 int DEFAULT 0,
    TD003 varchar(50) DEFAULT '',
    TD004 nvarchar(20) DEFAULT '',
    TD005 float DEFAULT 0,
    TD006 float DEFAULT 0,
    TD007 float DEFAULT 0,
    TD008 float DEFAULT 0,
    TD009 float DEFAULT 0,
    TD010 nvarchar(50) DEFAULT '',
    TD011 varchar(10) DEFAULT '',
    TD012 varchar(10) DEFAULT ''
);

-- Sales delivery (销售出库单, also the POS sale COPI05) note, header (copi09_add.cs:430, 545, 1033, PURI09.LinesAndVerify.cs:609, 747, frmPrintPreview.cs:516-560, 726).
-- TG001 number, TG002 customer (COPI01.MA001), TG003 document date and time (DateTime.Parse, oldest one checked),
-- TG004 date, TG005 ticket number, TG006 salesperson, TG007 remark, TG008 'N' / 'Y' verified / 'V' void,
-- TG009 clerk, TG010 verifier (ADMI03.MD001), TG011 verify date, TG012 'Y' paid, TG015 status before
-- the last change, TG016 total, TG017 amount paid, TG018/TG019 further amounts (read, not used here).
CREATE TABLE COPI09 (
    TG001 varchar(50) NOT NULL,
    TG002 varchar(50) DEFAULT '',
    TG003 varchar(20) DEFAULT '',
    TG004 varchar(20) DEFAULT '',
    TG005 nvarchar(50) DEFAULT '',
    TG006 nvarchar(50) DEFAULT '',
    TG007 nvarchar(255) DEFAULT '',
    TG008 varchar(10) DEFAULT '',
    TG009 varchar(50) DEFAULT '',
    TG010 varchar(50) DEFAULT '',
    TG011 varchar(20) DEFAULT '',
    TG012 varchar(10) DEFAULT '',
    TG015 varchar(10) DEFAULT '',
    TG016 float DEFAULT 0,
    TG017 float DEFAULT 0,
    TG018 float DEFAULT 0,
    TG019 float DEFAULT 0,
    PRIMARY KEY (TG001)
);

-- Sales delivery (销售出库单, also the POS sale COPI05) note, lines (copi09_add.cs:48, 296, 682, PURI09.LinesAndVerify.cs:442, 638, GlobalFunction.cs:541).  TH001 number,
-- TH002 line number, TH003 product, TH004 unit, TH005 quantity, TH006 quantity returned, TH007 price,
-- TH008 amount, TH009 not read (kept as in the template lines TM009), TH010 warehouse, TH011 package
-- unit, TH012 order number, TH013 order line (COPI08/PURI08.TD002), TH018 'Y' paid, TH023 date
-- copied to INVI15.MB021/MB022, TH025 'GIFT' = gift line.
CREATE TABLE COPI10 (
    TH001 varchar(50) NOT NULL,
    TH002 int DEFAULT 0,
    TH003 varchar(50) DEFAULT '',
    TH004 nvarchar(20) DEFAULT '',
    TH005 float DEFAULT 0,
    TH006 float DEFAULT 0,
    TH007 float DEFAULT 0,
    TH008 float DEFAULT 0,
    TH009 float DEFAULT 0,
    TH010 nvarchar(50) DEFAULT '',
    TH011 nvarchar(20) DEFAULT '',
    TH012 varchar(50) DEFAULT '',
    TH013 int DEFAULT 0,
    TH018 varchar(10) DEFAULT '',
    TH023 varchar(20) DEFAULT '',
    TH025 varchar(10) DEFAULT ''
);

-- Sales return, header (frmSelectVerifyCopIn.cs:105, PURI09G.cs:143, GlobalFunction.cs:565, frmPrintPreview.cs:628, 751).
-- TI001 number, TI002 partner, TI004 date, TI008 'Y' verified / 'N' / 'V' void, TI010 verifier,
-- TI012 'Y' refunded; as in the note header TG: TI006 salesperson, TI007 remark, TI009 clerk,
-- TI011 verify date (DalveRa COPI11.cs).
CREATE TABLE COPI11 (
    TI001 varchar(50) NOT NULL,
    TI002 varchar(50) DEFAULT '',
    TI004 varchar(20) DEFAULT '',
    TI006 nvarchar(50) DEFAULT '',
    TI007 nvarchar(255) DEFAULT '',
    TI008 varchar(10) DEFAULT '',
    TI009 varchar(50) DEFAULT '',
    TI010 varchar(50) DEFAULT '',
    TI011 varchar(20) DEFAULT '',
    TI012 varchar(10) DEFAULT '',
    PRIMARY KEY (TI001)
);

-- Sales return, lines.  TJ001 number, TJ003 product, TJ004 unit, TJ005 quantity, TJ006 price (read, not
-- used by frmSelectVerifyCopIn), TJ007 amount, TJ011 source delivery note, TJ012 source line (COPI10.TH002);
-- TJ002 line number and TJ010 warehouse the goods go back to (DalveRa COPI11.cs).
CREATE TABLE COPI12 (
    TJ001 varchar(50) NOT NULL,
    TJ002 int DEFAULT 0,
    TJ003 varchar(50) DEFAULT '',
    TJ004 nvarchar(20) DEFAULT '',
    TJ005 float DEFAULT 0,
    TJ006 float DEFAULT 0,
    TJ007 float DEFAULT 0,
    TJ010 nvarchar(50) DEFAULT '',
    TJ011 varchar(50) DEFAULT '',
    TJ012 int DEFAULT 0
);

-- Sales delivery template, header.  COPI16.cs is copi09_add.cs with TL for TG: TL001 number, TL008 status,
-- TL010 verifier, TL011 verify date, TL015 status before the last change (COPI16.cs:556), the other
-- columns follow the TG layout of the note header (TL002 partner, TL004 date, TL016 total, ...).
CREATE TABLE COPI16 (
    TL001 varchar(50) NOT NULL,
    TL002 varchar(50) DEFAULT '',
    TL003 varchar(20) DEFAULT '',
    TL004 varchar(20) DEFAULT '',
    TL005 nvarchar(50) DEFAULT '',
    TL006 nvarchar(50) DEFAULT '',
    TL007 nvarchar(255) DEFAULT '',
    TL008 varchar(10) DEFAULT '',
    TL009 varchar(50) DEFAULT '',
    TL010 varchar(50) DEFAULT '',
    TL011 varchar(20) DEFAULT '',
    TL012 varchar(10) DEFAULT '',
    TL015 varchar(10) DEFAULT '',
    TL016 float DEFAULT 0,
    TL017 float DEFAULT 0,
    TL018 float DEFAULT 0,
    TL019 float DEFAULT 0,
    PRIMARY KEY (TL001)
);

-- Sales delivery template, lines, the TH layout with TM (COPI09.cs:96, COPI16.cs:299, 462, 679, PURI16.cs:32).
CREATE TABLE COPI17 (
    TM001 varchar(50) NOT NULL,
    TM002 int DEFAULT 0,
    TM003 varchar(50) DEFAULT '',
    TM004 nvarchar(20) DEFAULT '',
    TM005 float DEFAULT 0,
    TM006 float DEFAULT 0,
    TM007 float DEFAULT 0,
    TM008 float DEFAULT 0,
    TM009 float DEFAULT 0,
    TM010 nvarchar(50) DEFAULT '',
    TM011 nvarchar(20) DEFAULT '',
    TM012 varchar(50) DEFAULT '',
    TM013 int DEFAULT 0,
    TM018 varchar(10) DEFAULT '',
    TM023 varchar(20) DEFAULT '',
    TM025 varchar(10) DEFAULT ''
);

-- Sales statement lines printed by SCOPI09 (frmPrintPreview.cs:472-476) and used by the old cost
-- calculation (frmUpdateDatabase.cs:57-59).  TG001 number, TG002 product, TG003/TG004 texts printed as
-- TG003（TG004), TG014 quantity, TG015 price, TG016 amount = TG015*TG014*TG017/100-TG020-TG019,
-- TG017 discount percent, TG019/TG020/TG022 deductions, TG023 profit = TG016-TG014*TG032,
-- TG031 grouping number, TG032 unit cost.
CREATE TABLE SCOPI09 (
    TG001 varchar(50) DEFAULT '',
    TG002 varchar(50) DEFAULT '',
    TG003 nvarchar(100) DEFAULT '',
    TG004 nvarchar(100) DEFAULT '',
    TG014 float DEFAULT 0,
    TG015 float DEFAULT 0,
    TG016 float DEFAULT 0,
    TG017 float DEFAULT 0,
    TG019 float DEFAULT 0,
    TG020 float DEFAULT 0,
    TG022 float DEFAULT 0,
    TG023 float DEFAULT 0,
    TG031 varchar(50) DEFAULT '',
    TG032 float DEFAULT 0
);

-- ===================================================================
-- Suppliers and purchasing (PurPlugins)
-- ===================================================================

-- Suppliers (PURI09.cs:670, PURI09.LinesAndVerify.cs:230, 585-586, PURI14.cs:988, frmPrintPreview.cs:653-755).
-- MA001 code, MA002 short name, MA003 name, MA005/MA006/MA010 printed texts, MA020 date of the
-- last receipt, MA022 running amount (MA022=MA022+n), MA023 1 = stopped, MA031 1 = default supplier.
CREATE TABLE PURI01 (
    MA001 varchar(50) NOT NULL,
    MA002 nvarchar(100) DEFAULT '',
    MA003 nvarchar(100) DEFAULT '',
    MA005 nvarchar(100) DEFAULT '',
    MA006 nvarchar(255) DEFAULT '',
    MA010 nvarchar(50) DEFAULT '',
    MA020 varchar(20) DEFAULT '',
    MA022 float DEFAULT 0,
    MA023 int DEFAULT 0,
    MA031 int DEFAULT 0,
    PRIMARY KEY (MA001)
);

-- Supplier quotation, header (PURI14.cs:566-1852, frmPrintPreview.cs:580, 677).  TA001 number, TA002 partner
-- (COPI01/PURI01.MA001), TA003 quoted by, TA004 date, TA005 'N' open / 'Y' verified / 'V' void,
-- TA006 currency ('RMB'), TA007 'N', TA008 verifier (ADMI03.MD001), TA009 verify date, TA010 remark.
CREATE TABLE PURI14 (
    TA001 varchar(50) NOT NULL,
    TA002 varchar(50) DEFAULT '',
    TA003 nvarchar(50) DEFAULT '',
    TA004 varchar(20) DEFAULT '',
    TA005 varchar(10) DEFAULT '',
    TA006 varchar(10) DEFAULT '',
    TA007 varchar(10) DEFAULT '',
    TA008 varchar(50) DEFAULT '',
    TA009 varchar(20) DEFAULT '',
    TA010 nvarchar(255) DEFAULT '',
    PRIMARY KEY (TA001)
);

-- Supplier quotation, lines (PURI14.cs:784-1369).  TB001 number, TB002 product, TB003 unit, TB004 price,
-- TB005 line order.
CREATE TABLE PURI15 (
    TB001 varchar(50) NOT NULL,
    TB002 varchar(50) DEFAULT '',
    TB003 nvarchar(20) DEFAULT '',
    TB004 float DEFAULT 0,
    TB005 int DEFAULT 0
);

-- Purchase order, header (copi09_add.cs:182, PURI09.LinesAndVerify.cs:532, frmPrintPreview.cs:604, 701).  TC001 number,
-- TC002 partner, TC008 'Y' verified / 'N' / 'V' void, TC009 clerk, TC010 verifier (ADMI03.MD001).
-- PURI07.cs: TC003 entry date and time, TC004 order date, TC005 supplier's number, TC006 purchaser,
-- TC007 remark, TC011 verify date, TC016 total.
CREATE TABLE PURI07 (
    TC001 varchar(50) NOT NULL,
    TC002 varchar(50) DEFAULT '',
    TC003 varchar(20) DEFAULT '',
    TC004 varchar(20) DEFAULT '',
    TC005 nvarchar(50) DEFAULT '',
    TC006 nvarchar(50) DEFAULT '',
    TC007 nvarchar(255) DEFAULT '',
    TC008 varchar(10) DEFAULT '',
    TC009 varchar(50) DEFAULT '',
    TC010 varchar(50) DEFAULT '',
    TC011 varchar(20) DEFAULT '',
    TC016 float DEFAULT 0,
    PRIMARY KEY (TC001)
);

-- Purchase order, lines (copi09_add.cs:197-199, 439-442, 759, PURI09.LinesAndVerify.cs:543-545, 754-757).  TD001 number,
-- TD002 line number (compared unquoted and quoted), TD003 product, TD004 unit, TD005 quantity ordered,
-- TD006 quantity delivered (TD006=TD006+n), TD007 price, TD008 amount, TD009 read but not used
-- (type not shown by the code), TD010 warehouse, TD011 'Y' = fully delivered, TD012 'GIFT' = gift line.
CREATE TABLE PURI08 (
    TD001 varchar(50) NOT NULL,
    TD002 int DEFAULT 0,
    TD003 varchar(50) DEFAULT '',
    TD004 nvarchar(20) DEFAULT '',
    TD005 float DEFAULT 0,
    TD006 float DEFAULT 0,
    TD007 float DEFAULT 0,
    TD008 float DEFAULT 0,
    TD009 float DEFAULT 0,
    TD010 nvarchar(50) DEFAULT '',
    TD011 varchar(10) DEFAULT '',
    TD012 varchar(10) DEFAULT ''
);

-- Purchase receipt (采购进货单) note, header (copi09_add.cs:430, 545, 1033, PURI09.LinesAndVerify.cs:609, 747, frmPrintPreview.cs:516-560, 726).
-- TG001 number, TG002 supplier (PURI01.MA001), TG003 document date and time (DateTime.Parse, oldest one checked),
-- TG004 date, TG005 ticket number, TG006 salesperson, TG007 remark, TG008 'N' / 'Y' verified / 'V' void,
-- TG009 clerk, TG010 verifier (ADMI03.MD001), TG011 verify date, TG012 'Y' paid, TG015 status before
-- the last change, TG016 total, TG017 amount paid, TG018/TG019 further amounts (read, not used here).
CREATE TABLE PURI09 (
    TG001 varchar(50) NOT NULL,
    TG002 varchar(50) DEFAULT '',
    TG003 varchar(20) DEFAULT '',
    TG004 varchar(20) DEFAULT '',
    TG005 nvarchar(50) DEFAULT '',
    TG006 nvarchar(50) DEFAULT '',
    TG007 nvarchar(255) DEFAULT '',
    TG008 varchar(10) DEFAULT '',
    TG009 varchar(50) DEFAULT '',
    TG010 varchar(50) DEFAULT '',
    TG011 varchar(20) DEFAULT '',
    TG012 varchar(10) DEFAULT '',
    TG015 varchar(10) DEFAULT '',
    TG016 float DEFAULT 0,
    TG017 float DEFAULT 0,
    TG018 float DEFAULT 0,
    TG019 float DEFAULT 0,
    PRIMARY KEY (TG001)
);

-- Purchase receipt (采购进货单) note, lines (copi09_add.cs:48, 296, 682, PURI09.LinesAndVerify.cs:442, 638, GlobalFunction.cs:541).  TH001 number,
-- TH002 line number, TH003 product, TH004 unit, TH005 quantity, TH006 quantity returned, TH007 price,
-- TH008 amount, TH009 not read (kept as in the template lines TM009), TH010 warehouse, TH011 package
-- unit, TH012 order number, TH013 order line (COPI08/PURI08.TD002), TH018 'Y' paid, TH023 date
-- copied to INVI15.MB021/MB022, TH025 'GIFT' = gift line.
CREATE TABLE PURI10 (
    TH001 varchar(50) NOT NULL,
    TH002 int DEFAULT 0,
    TH003 varchar(50) DEFAULT '',
    TH004 nvarchar(20) DEFAULT '',
    TH005 float DEFAULT 0,
    TH006 float DEFAULT 0,
    TH007 float DEFAULT 0,
    TH008 float DEFAULT 0,
    TH009 float DEFAULT 0,
    TH010 nvarchar(50) DEFAULT '',
    TH011 nvarchar(20) DEFAULT '',
    TH012 varchar(50) DEFAULT '',
    TH013 int DEFAULT 0,
    TH018 varchar(10) DEFAULT '',
    TH023 varchar(20) DEFAULT '',
    TH025 varchar(10) DEFAULT ''
);

-- Purchase return, header (frmSelectVerifyCopIn.cs:105, PURI09G.cs:143, GlobalFunction.cs:565, frmPrintPreview.cs:628, 751).
-- TI001 number, TI002 partner, TI004 date, TI008 'Y' verified / 'N' / 'V' void, TI010 verifier,
-- TI012 'Y' refunded.  PURI11.Edit.cs, frmPayment02.cs: the TG layout of PURI09 (TI003 entry date and time,
-- TI005 supplier's number, TI006 purchaser, TI007 remark, TI009 clerk, TI011 verify date,
-- TI015 status before the last change, TI016 total, TI017 amount refunded).
CREATE TABLE PURI11 (
    TI001 varchar(50) NOT NULL,
    TI002 varchar(50) DEFAULT '',
    TI003 varchar(20) DEFAULT '',
    TI004 varchar(20) DEFAULT '',
    TI005 nvarchar(50) DEFAULT '',
    TI006 nvarchar(50) DEFAULT '',
    TI007 nvarchar(255) DEFAULT '',
    TI008 varchar(10) DEFAULT '',
    TI009 varchar(50) DEFAULT '',
    TI010 varchar(50) DEFAULT '',
    TI011 varchar(20) DEFAULT '',
    TI012 varchar(10) DEFAULT '',
    TI015 varchar(10) DEFAULT '',
    TI016 float DEFAULT 0,
    TI017 float DEFAULT 0,
    PRIMARY KEY (TI001)
);

-- Purchase return, lines.  TJ001 number, TJ003 product, TJ004 unit, TJ005 quantity, TJ006 read, not used
-- (typed like TH006), TJ007 amount, TJ011 source delivery note, TJ012 source line (COPI10.TH002).
-- PURI11.Edit.cs: TJ002 line number, TJ006 price, TJ010 warehouse, TJ025 'GIFT' = gift line.
CREATE TABLE PURI12 (
    TJ001 varchar(50) NOT NULL,
    TJ002 int DEFAULT 0,
    TJ003 varchar(50) DEFAULT '',
    TJ004 nvarchar(20) DEFAULT '',
    TJ005 float DEFAULT 0,
    TJ006 float DEFAULT 0,
    TJ007 float DEFAULT 0,
    TJ010 nvarchar(50) DEFAULT '',
    TJ011 varchar(50) DEFAULT '',
    TJ012 int DEFAULT 0,
    TJ025 varchar(10) DEFAULT ''
);

-- Purchase receipt template, header.  COPI16.cs is copi09_add.cs with TL for TG: TL001 number, TL008 status,
-- TL010 verifier, TL011 verify date, TL015 status before the last change (COPI16.cs:556), the other
-- columns follow the TG layout of the note header (TL002 partner, TL004 date, TL016 total, ...).
CREATE TABLE PURI16 (
    TL001 varchar(50) NOT NULL,
    TL002 varchar(50) DEFAULT '',
    TL003 varchar(20) DEFAULT '',
    TL004 varchar(20) DEFAULT '',
    TL005 nvarchar(50) DEFAULT '',
    TL006 nvarchar(50) DEFAULT '',
    TL007 nvarchar(255) DEFAULT '',
    TL008 varchar(10) DEFAULT '',
    TL009 varchar(50) DEFAULT '',
    TL010 varchar(50) DEFAULT '',
    TL011 varchar(20) DEFAULT '',
    TL012 varchar(10) DEFAULT '',
    TL015 varchar(10) DEFAULT '',
    TL016 float DEFAULT 0,
    TL017 float DEFAULT 0,
    TL018 float DEFAULT 0,
    TL019 float DEFAULT 0,
    PRIMARY KEY (TL001)
);

-- Purchase receipt template, lines, the TH layout with TM (COPI09.cs:96, COPI16.cs:299, 462, 679, PURI16.cs:32).
CREATE TABLE PURI17 (
    TM001 varchar(50) NOT NULL,
    TM002 int DEFAULT 0,
    TM003 varchar(50) DEFAULT '',
    TM004 nvarchar(20) DEFAULT '',
    TM005 float DEFAULT 0,
    TM006 float DEFAULT 0,
    TM007 float DEFAULT 0,
    TM008 float DEFAULT 0,
    TM009 float DEFAULT 0,
    TM010 nvarchar(50) DEFAULT '',
    TM011 nvarchar(20) DEFAULT '',
    TM012 varchar(50) DEFAULT '',
    TM013 int DEFAULT 0,
    TM018 varchar(10) DEFAULT '',
    TM023 varchar(20) DEFAULT '',
    TM025 varchar(10) DEFAULT ''
);

-- ===================================================================
-- Money (ActPlugins)
-- ===================================================================

-- Income and expense categories (ACTI01.cs:88-346).  IK001 '收入' or '支出', IK002 name, IK003 note,
-- IK004 sort order.
CREATE TABLE ACTI01 (
    IK001 nvarchar(20) NOT NULL,
    IK002 nvarchar(100) NOT NULL,
    IK003 nvarchar(255) DEFAULT '',
    IK004 int DEFAULT 0,
    PRIMARY KEY (IK001, IK002)
);

-- Money accounts and assets (ACTI100.cs:287).  MD001 type '100' cash, '101' bank, '102' fixed asset,
-- MD002 type name, MD003 account name (ACTI100.MI003), MD004 sort order.
CREATE TABLE INVI100 (
    MD001 varchar(10) DEFAULT '',
    MD002 nvarchar(50) DEFAULT '',
    MD003 nvarchar(100) DEFAULT '',
    MD004 int DEFAULT 0
);

-- Cash-flow ledger (ACTI100.cs:177-184, frmPrintPreview.cs:516, 1026-1062).  MI001 entry number,
-- MI002 date, MI003 account (INVI100.MD003, '现金', '固定资产'), MI004 type code ('100'..'505'),
-- MI005 category (ACTI01.IK002) or the other account of a transfer, MI007 source document number,
-- MI008 income, MI009 expense, MI010 handler, MI011 'Y' / 'V' void, MI012 reviewer (ADMI03.MD001),
-- MI017 note, MI019 balance, MI020 printed with sales notes (meaning not shown), MI022 customer or
-- supplier code.  SID orders entries of one day (ORDER BY only, whoever inserts must set it,
-- e.g. max(SID)+1, since no column is an identity here).
CREATE TABLE ACTI100 (
    MI001 varchar(50) DEFAULT '',
    MI002 varchar(20) DEFAULT '',
    MI003 nvarchar(100) DEFAULT '',
    MI004 varchar(10) DEFAULT '',
    MI005 nvarchar(100) DEFAULT '',
    MI007 varchar(50) DEFAULT '',
    MI008 float DEFAULT 0,
    MI009 float DEFAULT 0,
    MI010 nvarchar(50) DEFAULT '',
    MI011 varchar(10) DEFAULT '',
    MI012 varchar(50) DEFAULT '',
    MI017 nvarchar(255) DEFAULT '',
    MI019 float DEFAULT 0,
    MI020 nvarchar(100) DEFAULT '',
    MI022 varchar(50) DEFAULT '',
    SID int DEFAULT 0
);

-- ===================================================================
-- Seed rows
-- ===================================================================

-- Database version 1, frmUpdateDatabase sets S_0001 to 2.
INSERT INTO SystemInfo (S_CLASS, S_0001) VALUES ('VERSION', '1');

-- The one operator: login admin, password 123 (plain text, as LogonSystem compares it).
INSERT INTO ADMI03 (MD001, MD002, MD003, MD008) VALUES ('admin', '系统管理员', '123', 0);

-- Detail-right catalogue: every right code that the code checks (PURI09.cs:248-392,
-- PURI14.cs:134-, evGetUserQuanXian/GetClassQuanXian calls).  MJ004 is the default for an
-- operator who has the menu but no row of his own for the right.
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (1, 'VIEW', '查看', 1);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (2, 'ADD', '新增', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (3, 'MODIFY', '修改', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (4, 'DELETE', '删除', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (5, 'PRINT', '打印', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (6, 'VERIFY', '审核', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (7, 'VERIFYCANCEL', '撤销审核', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (8, 'FREEZE', '作废', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (9, 'PAYMENT', '收付款', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (10, 'GIFT', '赠品', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (11, 'LOWERCOST', '查看成本价', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (12, 'LOWPRICES', '查看最低售价', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (13, 'VIEWPRICES', '查看进货单价', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (14, 'SETTING', '设置', 0);
INSERT INTO ADMI00 (MJ001, MJ002, MJ003, MJ004) VALUES (15, 'QADMIN', '全部权限(管理员)', 0);

-- Menu catalogue, three levels as ADMI01.LoadADMI01 reads them: the one 'TOPLEVEL' row
-- (MG002='ROOT', its detail right QADMIN answers evGetUserQuanXian("", "QADMIN")), the
-- groups under 'ROOT', and one item per plugin window under its group.  MG002 of an item is
-- the class that the code checks for that window, the window it stands for is
-- noted as plugin/FormIndex.  Where the code checks a class other than the FormIndex:
-- INVI99 = InvPlugin/QINVI99, INVI99A = InvPlugin/INVI01, INVI01 = InvPlugin/INVI12,
-- CMSI02 = CmsPlugin/CODING, COPI04 = CopPlugin/COPI04 and (SETTING) CopPlugin/COPI20,
-- INVI100 = ActPlugin/INVI100 (the ACTI100 window).
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'ROOT', '全部功能', 'TOPLEVEL', 'QADMIN', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'CMS', '基础资料', 'ROOT', '', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'PUR', '采购管理', 'ROOT', '', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'COP', '销售管理', 'ROOT', '', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'INV', '库存管理', 'ROOT', '', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'ACT', '财务管理', 'ROOT', '', 0);
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'ADM', '系统管理', 'ROOT', '', 0);
-- 基础资料 (CMS)
-- INVI15: InvPlugin/INVI15
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'INVI15', '商品资料', 'CMS', 'VIEW;ADD;MODIFY;DELETE;PRINT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- INVI15Q: InvPlugin/INVI15Q
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'INVI15Q', '商品查询', 'CMS', 'VIEW;PRINT', 0);
-- INVI15MX: InvPlugin/INVI15MX
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'INVI15MX', 'INVI15MX', 'CMS', 'VIEW;PRINT', 0);
-- IMPORT_DATA: InvPlugin/IMPORT_DATA
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'IMPORT_DATA', '导入商品资料', 'CMS', 'VIEW;ADD', 0);
-- PURI01: PurPlugin/PURI01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'PURI01', '供应商资料', 'CMS', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- COPI01: CopPlugin/COPI01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'COPI01', '客户资料', 'CMS', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- CMSI03: CmsPlugin/CMSI03
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (7, 'CMSI03', '会员级别', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- INVI14: InvPlugin/INVI14
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (8, 'INVI14', 'INVI14', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- INVI11: InvPlugin/INVI11
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (9, 'INVI11', 'INVI11', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- INVI10: InvPlugin/INVI10
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (10, 'INVI10', 'INVI10', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- INVI13: InvPlugin/INVI13
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (11, 'INVI13', 'INVI13', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- CMSI09: InvPlugin/CMSI09
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (12, 'CMSI09', 'CMSI09', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- CMSI08: InvPlugin/CMSI08
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (13, 'CMSI08', 'CMSI08', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- CMSI04: InvPlugin/CMSI04
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (14, 'CMSI04', 'CMSI04', 'CMS', 'VIEW;ADD;MODIFY;DELETE', 0);
-- 采购管理 (PUR)
-- PURI14: PurPlugin/PURI14
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'PURI14', '供应商报价单', 'PUR', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- PURI07: PurPlugin/PURI07
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'PURI07', '采购订单', 'PUR', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- PURI09: PurPlugin/PURI09
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'PURI09', '采购进货单', 'PUR', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- PURI11: PurPlugin/PURI11
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'PURI11', '采购退货单', 'PUR', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- PURI09Q: PurPlugin/PURI09Q
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'PURI09Q', '采购进货查询', 'PUR', 'VIEW;PRINT', 0);
-- PURI09G: PurPlugin/PURI09G
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'PURI09G', '采购计划', 'PUR', 'VIEW;ADD;PRINT', 0);
-- PURICALC: PurPlugin/PURICALC
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (7, 'PURICALC', 'PURICALC', 'PUR', 'VIEW', 0);
-- 销售管理 (COP)
-- COPI14: CopPlugin/COPI14
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'COPI14', '销售报价单', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI07: CopPlugin/COPI07
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'COPI07', '销售订单', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI09: CopPlugin/COPI09
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'COPI09', '销售出库单', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI16: CopPlugin/COPI16
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'COPI16', '销售出库单模版', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI11: CopPlugin/COPI11
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'COPI11', '销售退货单', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI05: CopPlugin/COPI05
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'COPI05', 'POS销售', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE;PAYMENT;GIFT;LOWERCOST;LOWPRICES;VIEWPRICES', 0);
-- COPI03: CopPlugin/COPI03
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (7, 'COPI03', '促销管理', 'COP', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- COPI04: CopPlugin/COPI04 (SETTING: COPI20)
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (8, 'COPI04', '积分兑现', 'COP', 'VIEW;SETTING', 0);
-- 库存管理 (INV)
-- INVI99: InvPlugin/QINVI99
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'INVI99', '库存查询', 'INV', 'VIEW;PRINT', 0);
-- INVI99A: InvPlugin/INVI01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'INVI99A', '库存预警查询', 'INV', 'VIEW;PRINT', 0);
-- INVI01: InvPlugin/INVI12
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'INVI01', '仓库设置', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- INVI98: InvPlugin/INVI98
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'INVI98', '库存期初', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- INVI95: InvPlugin/INVI95
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'INVI95', '调库单', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- INVI93: InvPlugin/INVI93
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'INVI93', '盘点单', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- INVI91: InvPlugin/INVI91
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (7, 'INVI91', '报溢单', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- INVI89: InvPlugin/INVI89
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (8, 'INVI89', '报损单', 'INV', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- CALCPRICE: ActPlugin/CALCPRICE
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (9, 'CALCPRICE', '计算商品成本价', 'INV', 'VIEW', 0);
-- 财务管理 (ACT)
-- INVI100: ActPlugin/INVI100
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'INVI100', '资金流水帐', 'ACT', 'VIEW;PRINT', 0);
-- ACTI98: ActPlugin/ACTI98
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'ACTI98', 'ACTI98', 'ACT', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- ACTI97: ActPlugin/ACTI97
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'ACTI97', 'ACTI97', 'ACT', 'VIEW;ADD;MODIFY;DELETE;PRINT;VERIFY;VERIFYCANCEL;FREEZE', 0);
-- ACTI03: ActPlugin/ACTI03
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'ACTI03', 'ACTI03', 'ACT', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- ACTI04: ActPlugin/ACTI04
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (5, 'ACTI04', 'ACTI04', 'ACT', 'VIEW;ADD;MODIFY;DELETE;PRINT', 0);
-- ACTQ01: ActPlugin/ACTQ01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (6, 'ACTQ01', 'ACTQ01', 'ACT', 'VIEW;PRINT', 0);
-- ACTQ02: ActPlugin/ACTQ02
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (7, 'ACTQ02', 'ACTQ02', 'ACT', 'VIEW;PRINT', 0);
-- ACTI01: ActPlugin/ACTI01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (8, 'ACTI01', '收支种类设置', 'ACT', 'VIEW;ADD;MODIFY;DELETE', 0);
-- ACTI02: ActPlugin/ACTI02
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (9, 'ACTI02', 'ACTI02', 'ACT', 'VIEW;ADD;MODIFY;DELETE', 0);
-- ACTI08: ActPlugin/ACTI08
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (10, 'ACTI08', '交接班', 'ACT', 'VIEW', 0);
-- 系统管理 (ADM)
-- ADMI01: AdmPlugin/ADMI01
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (1, 'ADMI01', '权限设置', 'ADM', 'VIEW;MODIFY', 0);
-- CMSI02: CmsPlugin/CODING
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (2, 'CMSI02', '各单据编码原则', 'ADM', 'VIEW;MODIFY', 0);
-- SET_ALL: CmsPlugin/SET_ALL
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (3, 'SET_ALL', '系统设置', 'ADM', 'VIEW;MODIFY', 0);
-- CMSI10: CmsPlugin/CMSI10
INSERT INTO ADMI01 (MG001, MG002, MG003, MG005, MG007, MG008) VALUES (4, 'CMSI10', 'CMSI10', 'ADM', 'VIEW', 0);

-- Rights of admin, stored as ADMI01 writes them: a menu row (MF003=0, MF004 NULL, MF005=1)
-- for every menu node, and a detail row (MF003=1, MF004=right, MF005=1) for every right in
-- the MG007 of the node.
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ROOT', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMS', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PUR', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COP', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INV', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACT', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ADM', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15Q', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15MX', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'IMPORT_DATA', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI03', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI14', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI11', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI10', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI13', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI09', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI08', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI04', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09Q', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09G', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURICALC', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI04', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99A', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CALCPRICE', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI100', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ02', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI02', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI08', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ADMI01', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI02', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'SET_ALL', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI10', 0, NULL, 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ROOT', 1, 'QADMIN', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15Q', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15Q', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15MX', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI15MX', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'IMPORT_DATA', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'IMPORT_DATA', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI01', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI01', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI03', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI03', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI03', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI03', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI14', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI14', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI14', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI14', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI11', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI11', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI11', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI11', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI10', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI10', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI10', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI10', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI13', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI13', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI13', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI13', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI09', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI09', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI09', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI09', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI08', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI08', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI08', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI08', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI04', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI04', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI04', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI04', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI14', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI07', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI11', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09Q', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09Q', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09G', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09G', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURI09G', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'PURICALC', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI14', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI07', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI09', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI16', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI11', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'PAYMENT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'GIFT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'LOWERCOST', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'LOWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI05', 1, 'VIEWPRICES', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI03', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI04', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'COPI04', 1, 'SETTING', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99A', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI99A', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI01', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI98', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI95', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI93', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI91', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI89', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CALCPRICE', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI100', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'INVI100', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI98', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'VERIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'VERIFYCANCEL', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI97', 1, 'FREEZE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI03', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI04', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ01', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ02', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTQ02', 1, 'PRINT', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI01', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI01', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI01', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI02', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI02', 1, 'ADD', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI02', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI02', 1, 'DELETE', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ACTI08', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ADMI01', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'ADMI01', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI02', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI02', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'SET_ALL', 1, 'VIEW', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'SET_ALL', 1, 'MODIFY', 1);
INSERT INTO ADMI02 (MF001, MF002, MF003, MF004, MF005) VALUES ('admin', 'CMSI10', 1, 'VIEW', 1);

-- Membership levels: CMSI03 edits these and hides its add and delete buttons, so the database
-- starts with the four levels that frmUpdateDatabase.UpdateVipStep writes.
INSERT INTO CMSI03(MK001,MK002,MK003,MK004) VALUES('普通会员',100,'',0);
INSERT INTO CMSI03(MK001,MK002,MK003,MK004) VALUES('黄金会员',100,'',1);
INSERT INTO CMSI03(MK001,MK002,MK003,MK004) VALUES('白金会员',100,'',2);
INSERT INTO CMSI03(MK001,MK002,MK003,MK004) VALUES('钻石会员',100,'',3);
