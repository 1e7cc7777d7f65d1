-- Demo data of the example: three shops (S03 a franchise billed at S02), two warehouses (W02
-- owned by S01), goods in two size groups, stock, sales, goods in transit and receipts. Dates are
-- relative to today, so the default order dates (last month to today) find the sales.
INSERT INTO Users (UserID, UserName, SuperPower) VALUES ('U001', '演示用户', 0);

INSERT INTO Customer (Customer_ID, Abbrev, Mathod, AccountCustomer_ID) VALUES
    ('S01', '旗舰店', '自营', ''),
    ('S02', '加盟总店', '加盟', ''),
    ('S03', '加盟分店', '加盟', 'S02');
INSERT INTO Warehouse (Warehouse_No, Warehouse_Na, Customer_ID) VALUES
    ('W01', '总仓', ''),
    ('W02', '旗舰店仓', 'S01');
INSERT INTO ChannelOption (Customer_ID, Name, Value) VALUES ('S02', 'Cust_LeagueNoProduceAccountPrice', '0');

INSERT INTO Supply (Supply_No, Supply_Abv, Supply_Na) VALUES ('SP1', '华服', '华服制衣厂');
INSERT INTO SizeGroup (SizeGroup, SizeIndex, Size) VALUES
    ('A', 1, 'S'), ('A', 2, 'M'), ('A', 3, 'L'), ('A', 4, 'XL'),
    ('B', 1, '28'), ('B', 2, '30'), ('B', 3, '32');
INSERT INTO Color (ColorID, Color) VALUES ('BK', '黑色'), ('WH', '白色'), ('BL', '蓝色'), ('RD', '红色');
INSERT INTO Goods (Goods_No, Goods_Name, Supply_No, SizeGroup, DpPrice, Brand, Season, Year) VALUES
    ('G001', '圆领T恤', 'SP1', 'A', 99, '华服', '夏', '2026'),
    ('G002', '长袖衬衫', 'SP1', 'A', 199, '华服', '春', '2026'),
    ('G003', '直筒牛仔裤', 'SP1', 'B', 299, '华服', '秋', '2026'),
    ('G004', '连帽卫衣', '', 'A', 259, '华服', '冬', '2026'),
    ('G005', '外购夹克', 'SPX', 'A', 399, '外购', '冬', '2026');
INSERT INTO GoodsColor (Goods_No, ColorID, Long) VALUES
    ('G001', 'BK', ''), ('G001', 'WH', ''),
    ('G002', 'BL', ''),
    ('G003', 'BL', '32'), ('G003', 'BL', '34'),
    ('G004', 'RD', ''),
    ('G005', 'BK', '');
INSERT INTO GoodsPicture (Goods_No, ColorID, Url) VALUES
    ('G001', 'BK', 'pictures/BK.png'), ('G001', 'WH', 'pictures/WH.png'),
    ('G002', 'BL', 'pictures/BL.png'), ('G003', 'BL', 'pictures/BL.png'),
    ('G004', 'RD', 'pictures/RD.png');

INSERT INTO Stock (Kind, Party_ID, Goods_No, ColorID, Long, SizeIndex, Quantity) VALUES
    ('W', 'W01', 'G001', 'BK', '', 1, 20), ('W', 'W01', 'G001', 'BK', '', 2, 30), ('W', 'W01', 'G001', 'BK', '', 3, 25),
    ('W', 'W01', 'G001', 'WH', '', 2, 12), ('W', 'W01', 'G001', 'WH', '', 3, 0),
    ('W', 'W01', 'G002', 'BL', '', 1, 8), ('W', 'W01', 'G002', 'BL', '', 2, 10),
    ('W', 'W01', 'G003', 'BL', '32', 2, 6), ('W', 'W01', 'G003', 'BL', '34', 3, 4),
    ('W', 'W01', 'G005', 'BK', '', 2, 9),
    ('W', 'W02', 'G001', 'BK', '', 2, 5), ('W', 'W02', 'G002', 'BL', '', 3, 3),
    ('C', 'S01', 'G001', 'BK', '', 2, 4), ('C', 'S01', 'G001', 'WH', '', 1, 2), ('C', 'S01', 'G003', 'BL', '32', 1, 3),
    ('C', 'S02', 'G001', 'BK', '', 3, 6), ('C', 'S02', 'G002', 'BL', '', 2, 2),
    ('C', 'S03', 'G001', 'BK', '', 1, 0), ('C', 'S03', 'G003', 'BL', '34', 2, 5);
INSERT INTO ForWay (Kind, Party_ID, Goods_No, ColorID, Long, SizeIndex, Quantity) VALUES
    ('C', 'S01', 'G001', 'BK', '', 3, 2), ('C', 'S02', 'G002', 'BL', '', 1, 1), ('W', 'W02', 'G001', 'BK', '', 1, 4);
INSERT INTO Sale (Customer_ID, SaleDate, Goods_No, ColorID, Long, SizeIndex, Quantity) VALUES
    ('S01', datetime('now', 'localtime', '-3 days'), 'G001', 'BK', '', 2, 3),
    ('S01', datetime('now', 'localtime', '-10 days'), 'G001', 'WH', '', 1, 1),
    ('S02', datetime('now', 'localtime', '-5 days'), 'G001', 'BK', '', 3, 2),
    ('S03', datetime('now', 'localtime', '-2 days'), 'G001', 'BK', '', 1, 1),
    ('S02', datetime('now', 'localtime', '-90 days'), 'G002', 'BL', '', 2, 4);
INSERT INTO Receipt (Kind, Party_ID, Goods_No, ColorID, Long, SizeIndex, ReceiptDate) VALUES
    ('C', 'S01', 'G001', 'BK', '', 2, datetime('now', 'localtime', '-40 days')),
    ('C', 'S01', 'G001', 'BK', '', 2, datetime('now', 'localtime', '-12 days')),
    ('C', 'S02', 'G001', 'BK', '', 3, datetime('now', 'localtime', '-20 days')),
    ('W', 'W01', 'G001', 'BK', '', 2, datetime('now', 'localtime', '-60 days'));
