-- Schema of the SQLite file that stands in for the application server's database.
-- AgentDatabase.Open runs this script in a new (or empty) file. Dates are DATETIME columns
-- holding 'yyyy-MM-dd HH:mm:ss' text, so that Mono.Data.Sqlite reads them back as DateTime.

-- Parties: shops (Mathod 自营/专柜/加盟; AccountCustomer_ID names the channel that is billed,
-- empty for the shop itself) and warehouses (Customer_ID: the owning channel, may be empty).
CREATE TABLE Customer (
    Customer_ID TEXT NOT NULL PRIMARY KEY,
    Abbrev TEXT NOT NULL DEFAULT '',
    Mathod TEXT NOT NULL DEFAULT '',
    AccountCustomer_ID TEXT NOT NULL DEFAULT '',
    AccountCustomerFlag INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Warehouse (
    Warehouse_No TEXT NOT NULL PRIMARY KEY,
    Warehouse_Na TEXT NOT NULL DEFAULT '',
    Customer_ID TEXT NOT NULL DEFAULT '');
CREATE TABLE Supply (
    Supply_No TEXT NOT NULL PRIMARY KEY,
    Supply_Abv TEXT NOT NULL DEFAULT '',
    Supply_Na TEXT NOT NULL DEFAULT '');

-- Goods: Brand, Season and Year are the attributes offered as output items ("G.Brand", ...).
CREATE TABLE Goods (
    Goods_No TEXT NOT NULL PRIMARY KEY,
    Goods_Name TEXT NOT NULL DEFAULT '',
    Supply_No TEXT NOT NULL DEFAULT '',
    SizeGroup TEXT NOT NULL DEFAULT '',
    DpPrice DECIMAL(18,2) NOT NULL DEFAULT 0,
    Brand TEXT NOT NULL DEFAULT '',
    Season TEXT NOT NULL DEFAULT '',
    Year TEXT NOT NULL DEFAULT '');
CREATE TABLE Color (
    ColorID TEXT NOT NULL PRIMARY KEY,
    Color TEXT NOT NULL DEFAULT '');
CREATE TABLE GoodsColor (
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (Goods_No, ColorID, Long));
-- Sizes of a group, SizeIndex 1..n: size n is the column S{n}.
CREATE TABLE SizeGroup (
    SizeGroup TEXT NOT NULL,
    SizeIndex INTEGER NOT NULL,
    Size TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (SizeGroup, SizeIndex));
-- Url: absolute, or relative to the directory of the database file.
CREATE TABLE GoodsPicture (
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL DEFAULT '',
    Url TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (Goods_No, ColorID));

-- Quantities, one row per size. Kind: 'C' shop (Party_ID = Customer_ID), 'W' warehouse
-- (Party_ID = Warehouse_No).
CREATE TABLE Stock (
    Kind TEXT NOT NULL,
    Party_ID TEXT NOT NULL,
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    Quantity INTEGER NOT NULL DEFAULT 0);
CREATE TABLE ForWay (
    Kind TEXT NOT NULL,
    Party_ID TEXT NOT NULL,
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    Quantity INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Sale (
    Customer_ID TEXT NOT NULL,
    SaleDate DATETIME NOT NULL,
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    Quantity INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Receipt (
    Kind TEXT NOT NULL,
    Party_ID TEXT NOT NULL,
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    ReceiptDate DATETIME NOT NULL);
CREATE INDEX IX_Stock ON Stock (Goods_No);
CREATE INDEX IX_ForWay ON ForWay (Goods_No);
CREATE INDEX IX_Sale ON Sale (Goods_No);
CREATE INDEX IX_Receipt ON Receipt (Goods_No);

-- Users, options, credit, log, saved output items.
CREATE TABLE Users (
    UserID TEXT NOT NULL PRIMARY KEY,
    UserName TEXT NOT NULL DEFAULT '',
    SuperPower INTEGER NOT NULL DEFAULT 0);
CREATE TABLE Options (
    Name TEXT NOT NULL PRIMARY KEY,
    Value TEXT NOT NULL DEFAULT '');
CREATE TABLE ChannelOption (
    Customer_ID TEXT NOT NULL,
    Name TEXT NOT NULL,
    Value TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (Customer_ID, Name));
CREATE TABLE Credit (
    Customer_ID TEXT NOT NULL PRIMARY KEY,
    CreditLimit DECIMAL(18,2) NOT NULL DEFAULT 0,
    Receivable DECIMAL(18,2) NOT NULL DEFAULT 0);
CREATE TABLE OperateLog (
    LogID INTEGER PRIMARY KEY AUTOINCREMENT,
    LogType INTEGER NOT NULL DEFAULT 0,
    UserID TEXT NOT NULL DEFAULT '',
    FileName TEXT NOT NULL DEFAULT '',
    ModuleName TEXT NOT NULL DEFAULT '',
    Action TEXT NOT NULL DEFAULT '',
    Remark1 TEXT NOT NULL DEFAULT '',
    Remark2 TEXT NOT NULL DEFAULT '',
    LogTime DATETIME NOT NULL);
CREATE TABLE OutItemSaved (
    Operator TEXT NOT NULL,
    Module TEXT NOT NULL,
    Seq INTEGER NOT NULL,
    Caption TEXT NOT NULL,
    PRIMARY KEY (Operator, Module, Seq));

-- Drafts (临时单). The flat detail holds one row per bill-list row (RowNo: its position) and size;
-- the three saved conditions (Condition = CustomerCondition/GoodsCondition/WarehouseCondition)
-- one row per cell.
CREATE TABLE SmartSorting (
    SmartSortingID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillDate DATETIME,
    Manual_ID TEXT NOT NULL DEFAULT '',
    Remark TEXT NOT NULL DEFAULT '',
    Operator TEXT NOT NULL DEFAULT '',
    Type TEXT NOT NULL DEFAULT '',
    OrderBeginDate DATETIME,
    OrderEndDate DATETIME,
    Input_Time DATETIME NOT NULL,
    Warehouse_No TEXT NOT NULL DEFAULT '',
    BillType TEXT NOT NULL DEFAULT '');
CREATE TABLE SmartSortingOptions (
    SmartSortingID INTEGER NOT NULL,
    Name TEXT,
    Data TEXT);
CREATE TABLE SmartSortingFilter (
    SmartSortingID INTEGER NOT NULL,
    FieldName TEXT,
    Data TEXT);
CREATE TABLE SmartSortingFlatDetail (
    SmartSortingID INTEGER NOT NULL,
    RowNo INTEGER NOT NULL,
    ID TEXT NOT NULL DEFAULT '',
    BillType TEXT NOT NULL DEFAULT '',
    BillName TEXT NOT NULL DEFAULT '',
    OutItem TEXT NOT NULL DEFAULT '',
    OutAbbrev TEXT NOT NULL DEFAULT '',
    InItem TEXT NOT NULL DEFAULT '',
    InAbbrev TEXT NOT NULL DEFAULT '',
    Goods_No TEXT NOT NULL DEFAULT '',
    Goods_Name TEXT NOT NULL DEFAULT '',
    ColorID TEXT NOT NULL DEFAULT '',
    Color TEXT NOT NULL DEFAULT '',
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    Quantity INTEGER NOT NULL DEFAULT 0);
CREATE TABLE SmartSortingCondition (
    SmartSortingID INTEGER NOT NULL,
    Condition TEXT NOT NULL,
    TableName TEXT,
    RowNo INTEGER,
    FieldName TEXT,
    Data TEXT);

-- Saved bills: one per bill type / out party / in party, details per size, accounting rows.
CREATE TABLE AdjustBill (
    BillID INTEGER PRIMARY KEY AUTOINCREMENT,
    BillType TEXT NOT NULL DEFAULT '',
    BillName TEXT NOT NULL DEFAULT '',
    OutItem TEXT NOT NULL DEFAULT '',
    InItem TEXT NOT NULL DEFAULT '',
    BillDate DATETIME,
    Type TEXT NOT NULL DEFAULT '',
    Manual_ID TEXT NOT NULL DEFAULT '',
    Remark TEXT NOT NULL DEFAULT '',
    Posted INTEGER NOT NULL DEFAULT 0,
    Operator TEXT NOT NULL DEFAULT '',
    Input_Time DATETIME NOT NULL);
CREATE TABLE AdjustBillDetail (
    BillID INTEGER NOT NULL,
    Goods_No TEXT NOT NULL,
    ColorID TEXT NOT NULL,
    Long TEXT NOT NULL DEFAULT '',
    SizeIndex INTEGER NOT NULL,
    Quantity INTEGER NOT NULL);
CREATE TABLE AdjustBillAccounting (
    BillID INTEGER NOT NULL,
    ModuleID TEXT NOT NULL DEFAULT '',
    RegistrationID TEXT NOT NULL DEFAULT '',
    AccountingType INTEGER NOT NULL DEFAULT 0,
    PriceType TEXT NOT NULL DEFAULT '');
