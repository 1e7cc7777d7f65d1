/*
 * Data access over a SQLite database: it builds the stock grid, saves bills, and loads, stores,
 * lists and deletes drafts. Condition DataSets from the query controls are read through
 * ConditionIDs, and an empty ID list means no filter on that side. Quantities are gathered into a
 * dictionary keyed by source, party kind, party ID and SKU (goods, colour, long, size index); each
 * grid cell is a lookup that gives 0 when the key is absent. Each write method begins one
 * transaction and commits it at the end. A draft stores one detail row per non-zero size, and
 * loading rebuilds the S1..Sn list rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using Torvoza.Core;
using static Torvoza.Core.ConvertService;
using static Torvoza.Fgs.Agent.AgentDatabase;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// 扁平调货: the stock grid, the saved bills and the drafts.
    /// </summary>
    public static class AdjustGoodsFlat
    {
        /// <summary>
        /// These columns are shared by the draft schema, draft detail saving and draft loading, so
        /// all three must stay in step.
        /// </summary>
        private static readonly string[] BillColumns = { "ID", "BillType", "BillName", "OutItem", "OutAbbrev", "InItem", "InAbbrev", "Goods_No", "Goods_Name", "ColorID", "Color", "Long" };
        /// <summary>
        /// These names are both the draft's condition table names and the values stored in
        /// SmartSortingCondition.Condition.
        /// </summary>
        private static readonly string[] Conditions = { "CustomerCondition", "GoodsCondition", "WarehouseCondition" };
        /// <summary>
        /// This order is the order DeleteByID deletes in, with the SmartSorting head last.
        /// </summary>
        private static readonly string[] DraftTables = { "SmartSortingOptions", "SmartSortingFilter", "SmartSortingFlatDetail", "SmartSortingCondition", "SmartSorting" };

        /// <summary>
        /// The stock grid: one row per SKU and size of the chosen goods with a band per chosen party, plus the
        /// tables Customer, Warehouse and GoodsInformation (receipt dates and SKU counts per party).
        /// </summary>
        public static DataSet SelectAdjustData(DataSet warehouseCond, DataSet customerCond, DataSet goodsCond, DateTime from, DateTime to)
        {
            List<string> goodsIDs = ConditionIDs(goodsCond, "__goods__", "Goods_No");
            // An OutSelectItem table in the goods condition asks for extra Goods columns in the
            // output.
            DataTable outSelect = goodsCond != null && goodsCond.Tables.Contains("OutSelectItem") ? goodsCond.Tables["OutSelectItem"] : null;
            DataSet ds = new DataSet("AdjustData");
            DataTable customers, warehouses, skus;
            Dictionary<string, int> qty = new Dictionary<string, int>();
            Dictionary<string, DateTime[]> receipts = new Dictionary<string, DateTime[]>();
            List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
            using (SqliteConnection cn = Open())
            {
                List<object> args = new List<object>();
                // args collects the parameter values for each query and is cleared between them,
                // because every query numbers its placeholders from @p0. An empty ID list adds no
                // WHERE clause, so every customer is read.
                customers = Fill(cn, "SELECT Customer_ID, Abbrev FROM Customer" + InFilter(" WHERE Customer_ID", ConditionIDs(customerCond, "__customer__", "Customer_ID"), args) + " ORDER BY Customer_ID", args.ToArray());
                args.Clear();
                warehouses = Fill(cn, "SELECT Warehouse_No, Warehouse_Na FROM Warehouse" + InFilter(" WHERE Warehouse_No", ConditionIDs(warehouseCond, "__warehouse__", "Warehouse_No"), args) + " ORDER BY Warehouse_No", args.ToArray());

                // Output items "G.<Goods column>", taken only for real Goods columns and named by their caption.
                Dictionary<string, string> goodsColumns = Fill(cn, "PRAGMA table_info(Goods)").Rows.Cast<DataRow>()
                    .Select(r => ConvertToString(r["name"])).ToDictionary(n => n, n => n, StringComparer.OrdinalIgnoreCase);
                HashSet<string> used = new HashSet<string>(new[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "FieldName", "Supply_No", "DpPrice" }, StringComparer.OrdinalIgnoreCase);
                foreach (DataRow row in Rows(outSelect))
                {
                    string id = Text(row, "ID").Trim(), caption = Text(row, "Caption").Trim();
                    if (id.StartsWith("G.", StringComparison.OrdinalIgnoreCase) && goodsColumns.ContainsKey(id.Substring(2)) && caption != "" && used.Add(caption))
                        items.Add(new KeyValuePair<string, string>(goodsColumns[id.Substring(2)], caption));
                }

                args.Clear();
                // The goods IDs occupy @p0 onwards once. Every later goodsIn call reuses the same
                // placeholder list, so the values are not added again.
                string inList = goodsIDs.Count == 0 ? null : Params(args, goodsIDs);
                Func<string, string> goodsIn = column => inList == null ? "1 = 1" : column + " IN (" + inList + ")";
                // There is one row per goods, colour/long and size of the goods' size group. The
                // inner joins leave out goods with no GoodsColor rows or no size group, and the
                // extra items are aliased O0, O1 and so on.
                skus = Fill(cn, "SELECT g.Goods_No, g.Goods_Name, gc.ColorID, IFNULL(c.Color, '') AS Color, gc.Long, s.Size, s.SizeIndex, g.Supply_No, g.DpPrice"
                    + string.Concat(items.Select((item, i) => ", g.\"" + item.Key + "\" AS O" + i))
                    + " FROM GoodsColor gc JOIN Goods g ON g.Goods_No = gc.Goods_No JOIN SizeGroup s ON s.SizeGroup = g.SizeGroup LEFT JOIN Color c ON c.ColorID = gc.ColorID"
                    + " WHERE " + goodsIn("g.Goods_No") + " ORDER BY g.Goods_No, gc.ColorID, gc.Long, s.SizeIndex", args.ToArray());

                string keys = "Goods_No, ColorID, Long, SizeIndex";
                // The date placeholders follow the goods ones. With 3 goods IDs they are @p3 and
                // @p4.
                string range = " AND datetime(SaleDate) BETWEEN datetime(@p" + args.Count + ") AND datetime(@p" + (args.Count + 1) + ")";
                args.Add(from);
                args.Add(to);
                // Sources are tagged S for stock, F for in transit and Q for sales in the date
                // range. Sales are counted for customers only, under kind 'C'. Grouping makes each
                // key unique within its source.
                DataTable quantities = Fill(cn,
                    "SELECT 'S' AS Src, Kind, Party_ID, " + keys + ", SUM(Quantity) AS Qty FROM Stock WHERE " + goodsIn("Goods_No") + " GROUP BY Kind, Party_ID, " + keys
                    + " UNION ALL SELECT 'F', Kind, Party_ID, " + keys + ", SUM(Quantity) FROM ForWay WHERE " + goodsIn("Goods_No") + " GROUP BY Kind, Party_ID, " + keys
                    + " UNION ALL SELECT 'Q', 'C', Customer_ID, " + keys + ", SUM(Quantity) FROM Sale WHERE " + goodsIn("Goods_No") + range + " GROUP BY Customer_ID, " + keys, args.ToArray());
                foreach (DataRow r in quantities.Rows)
                {
                    // Example key: source S, kind C, party C001, goods G1, colour 01, long L, size
                    // 3 gives "S\nC\nC001\nG1\n01\nL\n3".
                    qty[Key(r["Src"], r["Kind"], r["Party_ID"], r)] = ConvertToInt(r["Qty"]);
                }
                // The two date values are removed so the receipt query's parameters are just the
                // goods IDs.
                args.RemoveRange(args.Count - 2, 2);
                DataTable dates = Fill(cn, "SELECT Kind, Party_ID, " + keys + ", MIN(datetime(ReceiptDate)) AS FirstDate, MAX(datetime(ReceiptDate)) AS LastDate FROM Receipt WHERE "
                    + goodsIn("Goods_No") + " GROUP BY Kind, Party_ID, " + keys, args.ToArray());
                foreach (DataRow r in dates.Rows)
                {
                    // Receipt dates are stored under source "R" per party and SKU: [0] is the
                    // first date and [1] the last.
                    receipts[Key("R", r["Kind"], r["Party_ID"], r)] = new[] { ConvertToDateTime(r["FirstDate"]), ConvertToDateTime(r["LastDate"]) };
                }
            }

            Func<string, string, string, DataRow, int> q = (src, kind, id, r) =>
            {
                int n;
                return qty.TryGetValue(Key(src, kind, id, r), out n) ? n : 0;
            };
            List<DataRow> rows = skus.Rows.Cast<DataRow>().ToList();
            // Shops without stock and sales on every row go first; then rows without stock and sales at every party left.
            if (Flag(customerCond, "CustomerZeroStockSaleFilter"))
            {
                foreach (DataRow c in customers.Rows.Cast<DataRow>().ToList())
                {
                    string id = ConvertToString(c["Customer_ID"]);
                    // The loop runs over a copy because rows are removed from the same collection.
                    if (!rows.Any(r => q("S", "C", id, r) != 0 || q("Q", "C", id, r) != 0)) customers.Rows.Remove(c);
                }
            }
            List<string> shopIDs = customers.Rows.Cast<DataRow>().Select(c => ConvertToString(c["Customer_ID"])).ToList();
            List<string> warehouseNos = warehouses.Rows.Cast<DataRow>().Select(w => ConvertToString(w["Warehouse_No"])).ToList();
            if (Flag(goodsCond, "GoodsZeroStockSaleFilter"))
            {
                // A row stays if any remaining shop has stock or sales, or any warehouse has
                // stock. In-transit quantities are not considered.
                rows = rows.Where(r => shopIDs.Any(id => q("S", "C", id, r) != 0 || q("Q", "C", id, r) != 0) || warehouseNos.Any(no => q("S", "W", no, r) != 0)).ToList();
            }
            // Shops come first, then warehouses, each as [kind, ID]. This order sets the column
            // order and so the band order.
            List<string[]> parties = shopIDs.Select(id => new[] { "C", id }).Concat(warehouseNos.Select(no => new[] { "W", no })).ToList();

            DataTable main = ds.Tables.Add("AdjustData");
            foreach (string name in new[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "FieldName", "Supply_No" }) main.Columns.Add(name, typeof(string));
            main.Columns.Add("DpPrice", typeof(decimal));
            foreach (KeyValuePair<string, string> item in items) main.Columns.Add(item.Value, typeof(string));
            foreach (string[] p in parties)
            {
                // A name such as "C+C001$SaleQt" puts "C+C001" before the "$" separator that
                // BandGridControl groups on. Shops get three columns and warehouses two.
                foreach (string kind in p[0] == "C" ? new[] { "SaleQt", "ForWay", "StockQt" } : new[] { "ForWay", "StockQt" }) main.Columns.Add(p[0] + "+" + p[1] + "$" + kind, typeof(int));
            }
            foreach (DataRow r in rows)
            {
                DataRow row = main.NewRow();
                foreach (string name in new[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "Supply_No" }) row[name] = ConvertToString(r[name]);
                // Size index 3 gives "S3", the same naming SizeColumns reads from a bill list.
                row["FieldName"] = "S" + ConvertToInt(r["SizeIndex"]);
                row["DpPrice"] = ConvertToDecimal(r["DpPrice"]);
                for (int i = 0; i < items.Count; i++) row[items[i].Value] = ConvertToString(r["O" + i]);
                foreach (string[] p in parties)
                {
                    string band = p[0] + "+" + p[1] + "$";
                    if (p[0] == "C") row[band + "SaleQt"] = q("Q", "C", p[1], r);
                    // In-transit and stock look up the party's own kind; only shops have a sales
                    // column.
                    row[band + "ForWay"] = q("F", p[0], p[1], r);
                    row[band + "StockQt"] = q("S", p[0], p[1], r);
                }
                main.Rows.Add(row);
            }

            // The tables are renamed before being added so the caller can find them under fixed
            // names.
            customers.TableName = "Customer";
            warehouses.TableName = "Warehouse";
            ds.Tables.Add(customers);
            ds.Tables.Add(warehouses);
            // This is built from the filtered rows and the remaining parties, so it matches the
            // grid row for row.
            ds.Tables.Add(GoodsInformation(rows, parties, q, receipts));
            return ds;
        }

        /// <summary>
        /// Per SKU and size the rows FirstReceiptDate, LastReceiptDate (dates) and SKUQuantity (colours of the
        /// goods in stock) with a column per party; Quantity is the SKU count over all parties.
        /// </summary>
        private static DataTable GoodsInformation(List<DataRow> rows, List<string[]> parties, Func<string, string, string, DataRow, int> q, Dictionary<string, DateTime[]> receipts)
        {
            DataTable info = new DataTable("GoodsInformation");
            foreach (string name in new[] { "ItemKey", "ItemName", "Goods_No", "ColorID", "Long", "Size" }) info.Columns.Add(name, typeof(string));
            info.Columns.Add("Quantity", typeof(int));
            // The party columns are object-typed because date rows hold DateTime values and the
            // SKU row holds counts.
            foreach (string[] p in parties) info.Columns.Add(p[0] + "+" + p[1], typeof(object));
            Dictionary<string, HashSet<string>> colours = new Dictionary<string, HashSet<string>>();
            foreach (DataRow r in rows)
            {
                // Only positive stock counts. Each colour is added under goods+party and under
                // goods+"*" for all parties. Example: G1 colours 01 and 02 stocked at C001 gives 2
                // for C001 on every G1 row.
                foreach (string[] p in parties.Where(p => q("S", p[0], p[1], r) > 0))
                {
                    foreach (string key in new[] { r["Goods_No"] + "\n" + p[0] + "+" + p[1], r["Goods_No"] + "\n*" })
                    {
                        if (!colours.ContainsKey(key)) colours[key] = new HashSet<string>();
                        colours[key].Add(ConvertToString(r["ColorID"]));
                    }
                }
            }
            string[,] itemKeys = { { "FirstReceiptDate", "首次到货日期" }, { "LastReceiptDate", "最后到货日期" }, { "SKUQuantity", "SKU数" } };
            foreach (DataRow r in rows)
            {
                string goods = ConvertToString(r["Goods_No"]);
                // Each grid row yields three rows, in the order of itemKeys.
                for (int k = 0; k < 3; k++)
                {
                    DataRow row = info.NewRow();
                    row["ItemKey"] = itemKeys[k, 0];
                    row["ItemName"] = itemKeys[k, 1];
                    foreach (string name in new[] { "Goods_No", "ColorID", "Long", "Size" }) row[name] = ConvertToString(r[name]);
                    HashSet<string> set;
                    // Quantity is filled only on the SKUQuantity row and stays null on the two
                    // date rows.
                    if (k == 2) row["Quantity"] = colours.TryGetValue(goods + "\n*", out set) ? set.Count : 0;
                    foreach (string[] p in parties)
                    {
                        DateTime[] d;
                        // On date rows, k = 0 takes the first date and k = 1 the last. Parties
                        // with no receipt for the SKU stay null.
                        if (k == 2) row[p[0] + "+" + p[1]] = colours.TryGetValue(goods + "\n" + p[0] + "+" + p[1], out set) ? set.Count : 0;
                        else if (receipts.TryGetValue(Key("R", p[0], p[1], r), out d)) row[p[0] + "+" + p[1]] = d[k];
                    }
                    info.Rows.Add(row);
                }
            }
            return info;
        }

        /// <summary>
        /// Saves the bill list as bills: one per BillType/OutItem/InItem, its rows as details per non-zero size,
        /// and the Accounting rows on the bill holding the list row they name. Returns the new bill IDs.
        /// </summary>
        public static string[] Save(DataSet bills, string userID, DataSet parameters)
        {
            // The bill list is always the first table; the Accounting table is optional.
            DataTable list = bills.Tables[0];
            DataTable accounting = bills.Tables.Contains("Accounting") ? bills.Tables["Accounting"] : null;
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The parameters are Name/Value rows matched case-insensitively, and a repeated name
            // keeps its last value.
            foreach (DataRow r in Rows(parameters != null && parameters.Tables.Count > 0 ? parameters.Tables[0] : null))
            {
                values[Text(r, "Name")] = r.Table.Columns.Contains("Value") ? r["Value"] : null;
            }
            Func<string, object> value = name => values.ContainsKey(name) ? values[name] : null;
            // A blank or missing BillDate is stored as NULL.
            object billDate = ConvertToString(value("BillDate")).Trim() == "" ? (object)DBNull.Value : ConvertToDateTime(value("BillDate"));
            List<KeyValuePair<string, int>> sizes = SizeColumns(list);
            Dictionary<string, long> billOf = new Dictionary<string, long>();
            Dictionary<string, long> billOfRow = new Dictionary<string, long>();
            DateTime now = DateTime.Now;
            using (SqliteConnection cn = Open())
            using (SqliteTransaction tr = cn.BeginTransaction())
            {
                foreach (DataRow row in Rows(list))
                {
                    string type = Text(row, "BillType").Trim(), outItem = Text(row, "OutItem").Trim(), inItem = Text(row, "InItem").Trim();
                    // Rows with the same type, out item and in item share one bill. Two rows of
                    // type T from W01 to C001 give one AdjustBill with both rows' details.
                    string key = type + "\n" + outItem + "\n" + inItem;
                    long billID;
                    if (!billOf.TryGetValue(key, out billID))
                    {
                        billID = Insert(cn, "INSERT INTO AdjustBill (BillType, BillName, OutItem, InItem, BillDate, Type, Manual_ID, Remark, Posted, Operator, Input_Time) "
                            + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                            type, Text(row, "BillName"), outItem, inItem, billDate, ConvertToString(value("Type")), ConvertToString(value("Manual_ID")),
                            ConvertToString(value("Remark")), ConvertToInt(value("Posted")), userID ?? "", now);
                        billOf.Add(key, billID);
                    }
                    string rowID = Text(row, "ID");
                    // The first bill for each list row ID is recorded twice: under type + ID and
                    // under the bare ID as a fallback for accounting rows.
                    if (!billOfRow.ContainsKey(type + "\n" + rowID)) billOfRow[type + "\n" + rowID] = billID;
                    if (!billOfRow.ContainsKey("\n" + rowID)) billOfRow["\n" + rowID] = billID;
                    foreach (KeyValuePair<string, int> size in sizes)
                    {
                        // Zero sizes are skipped. Column S3 is written with SizeIndex 3.
                        int n = ConvertToInt(row[size.Key]);
                        if (n != 0) Execute(cn, "INSERT INTO AdjustBillDetail (BillID, Goods_No, ColorID, Long, SizeIndex, Quantity) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                            billID, Text(row, "Goods_No"), Text(row, "ColorID"), Text(row, "Long"), size.Value, n);
                    }
                }
                // An accounting row names a list row by ID (and its bill type by ModuleID).
                foreach (DataRow a in Rows(accounting))
                {
                    long billID;
                    string rowID = Text(a, "BillID");
                    // The lookup tries ModuleID + row ID first, then the bare row ID. An
                    // accounting row that matches neither is skipped.
                    if (billOfRow.TryGetValue(Text(a, "ModuleID").Trim() + "\n" + rowID, out billID) || billOfRow.TryGetValue("\n" + rowID, out billID))
                    {
                        Execute(cn, "INSERT INTO AdjustBillAccounting (BillID, ModuleID, RegistrationID, AccountingType, PriceType) VALUES (@p0, @p1, @p2, @p3, @p4)",
                            billID, Text(a, "ModuleID"), Text(a, "RegistrationID").Trim(), ConvertToInt(a["AccountingType"]), Text(a, "PriceType"));
                    }
                }
                // If anything throws before this, the transaction is disposed uncommitted and none
                // of the bills are kept.
                tr.Commit();
            }
            // The bill IDs are returned in ascending numeric order, as strings.
            return billOf.Values.OrderBy(id => id).Select(id => id.ToString()).ToArray();
        }

        /// <summary>
        /// The draft with all its tables; "" gives them empty (the schema of a new draft); an unknown ID gives null.
        /// </summary>
        public static DataSet SelectSmartSortingByID(string tempID)
        {
            string id = (tempID ?? "").Trim();
            // An empty ID gives the empty schema with CacheManager.MaxSizeCount size columns.
            if (id == "") return CreateDraftSet(CacheManager.MaxSizeCount);
            using (SqliteConnection cn = Open())
            {
                // The ID is cast to text to fit the draft schema's string column.
                DataTable head = Fill(cn, "SELECT CAST(SmartSortingID AS TEXT) AS SmartSortingID, BillDate, Manual_ID, Remark, Operator, Type, OrderBeginDate, OrderEndDate, "
                    + "Input_Time, Warehouse_No, BillType FROM SmartSorting WHERE SmartSortingID = @p0", id);
                if (head.Rows.Count == 0) return null;
                DataTable detail = Fill(cn, "SELECT RowNo, " + string.Join(", ", BillColumns) + ", SizeIndex, Quantity FROM SmartSortingFlatDetail WHERE SmartSortingID = @p0 ORDER BY RowNo, SizeIndex", id);
                // The width is the larger of the configured count and the highest stored size
                // index. MaxSizeCount 10 with a stored index 12 gives S1..S12.
                int maxSize = Math.Max(CacheManager.MaxSizeCount,
                    detail.Rows.Cast<DataRow>().Select(r => ConvertToInt(r["SizeIndex"])).DefaultIfEmpty(0).Max());
                DataSet ds = CreateDraftSet(maxSize);
                Copy(head, ds.Tables["SmartSorting"]);
                Copy(Fill(cn, "SELECT Name, Data FROM SmartSortingOptions WHERE SmartSortingID = @p0 ORDER BY rowid", id), ds.Tables["SmartSortingOptions"]);
                Copy(Fill(cn, "SELECT FieldName, Data FROM SmartSortingFilter WHERE SmartSortingID = @p0 ORDER BY rowid", id), ds.Tables["SmartSortingFilter"]);
                foreach (string condition in Conditions)
                {
                    Copy(Fill(cn, "SELECT TableName, RowNo, FieldName, Data FROM SmartSortingCondition WHERE SmartSortingID = @p0 AND Condition = @p1 ORDER BY rowid", id, condition), ds.Tables[condition]);
                }
                // Back from one row per size to the bill-list row with S1..Sn.
                DataTable flat = ds.Tables["SmartSortingFlatDetail"];
                DataRow last = null;
                object lastRowNo = null;
                foreach (DataRow r in detail.Rows)
                {
                    // Details are ordered by RowNo, so each list row's sizes are consecutive; a
                    // new list row starts whenever RowNo changes.
                    if (last == null || !Equals(lastRowNo, r["RowNo"]))
                    {
                        last = flat.Rows.Add();
                        lastRowNo = r["RowNo"];
                        foreach (string c in BillColumns) last[c] = r[c];
                        last["Quantity"] = 0;
                    }
                    string size = "S" + ConvertToInt(r["SizeIndex"]);
                    // Example: RowNo 0 with size 2 quantity 5 and size 4 quantity 3 gives S2 = 5,
                    // S4 = 3 and Quantity 8.
                    last[size] = ConvertToInt(last[size]) + ConvertToInt(r["Quantity"]);
                    last["Quantity"] = ConvertToInt(last["Quantity"]) + ConvertToInt(r["Quantity"]);
                }
                return ds;
            }
        }

        /// <summary>
        /// Stores a new draft (tables as SelectSmartSortingByID gives them) and returns its ID.
        /// </summary>
        public static string SaveSmartSorting(DataSet ds)
        {
            DataRow head = Rows(ds.Tables["SmartSorting"]).FirstOrDefault();
            if (head == null) throw new ArgumentException("The draft has no SmartSorting row.");
            using (SqliteConnection cn = Open())
            using (SqliteTransaction tr = cn.BeginTransaction())
            {
                // Input_Time is set to the current time, and the new ID becomes SmartSortingID for
                // every child row.
                long id = Insert(cn, "INSERT INTO SmartSorting (BillDate, Manual_ID, Remark, Operator, Type, OrderBeginDate, OrderEndDate, Input_Time, Warehouse_No, BillType) "
                    + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    Date(head, "BillDate"), Text(head, "Manual_ID"), Text(head, "Remark"), Text(head, "Operator"), Text(head, "Type"),
                    Date(head, "OrderBeginDate"), Date(head, "OrderEndDate"), DateTime.Now, Text(head, "Warehouse_No"), Text(head, "BillType"));
                foreach (DataRow r in Rows(ds.Tables["SmartSortingOptions"]))
                {
                    Execute(cn, "INSERT INTO SmartSortingOptions (SmartSortingID, Name, Data) VALUES (@p0, @p1, @p2)", id, NullableText(r, "Name"), NullableText(r, "Data"));
                }
                foreach (DataRow r in Rows(ds.Tables["SmartSortingFilter"]))
                {
                    Execute(cn, "INSERT INTO SmartSortingFilter (SmartSortingID, FieldName, Data) VALUES (@p0, @p1, @p2)", id, NullableText(r, "FieldName"), NullableText(r, "Data"));
                }
                foreach (string condition in Conditions.Where(c => ds.Tables.Contains(c)))
                {
                    foreach (DataRow r in Rows(ds.Tables[condition]))
                    {
                        Execute(cn, "INSERT INTO SmartSortingCondition (SmartSortingID, Condition, TableName, RowNo, FieldName, Data) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                            id, condition, NullableText(r, "TableName"), ConvertToInt(Text(r, "RowNo")), NullableText(r, "FieldName"), NullableText(r, "Data"));
                    }
                }
                DataTable flat = ds.Tables["SmartSortingFlatDetail"];
                List<KeyValuePair<string, int>> sizes = flat == null ? new List<KeyValuePair<string, int>>() : SizeColumns(flat);
                // Rows are renumbered from 0 in table order. A row whose sizes are all zero writes
                // no detail, so it does not come back on load.
                int rowNo = 0;
                foreach (DataRow r in Rows(flat))
                {
                    foreach (KeyValuePair<string, int> size in sizes.Where(s => ConvertToInt(r[s.Key]) != 0))
                    {
                        // Values follow the column list: ID, row number, the 12 BillColumns,
                        // SizeIndex and Quantity, giving 16 placeholders @p0..@p15 built from the
                        // count.
                        List<object> args = new List<object> { id, rowNo };
                        args.AddRange(BillColumns.Select(c => (object)Text(r, c)));
                        args.Add(size.Value);
                        args.Add(ConvertToInt(r[size.Key]));
                        Execute(cn, "INSERT INTO SmartSortingFlatDetail (SmartSortingID, RowNo, " + string.Join(", ", BillColumns) + ", SizeIndex, Quantity) VALUES ("
                            + string.Join(", ", args.Select((a, i) => "@p" + i)) + ")", args.ToArray());
                    }
                    rowNo++;
                }
                tr.Commit();
                return id.ToString();
            }
        }

        /// <summary>
        /// The user's drafts, newest first.
        /// </summary>
        public static DataSet SelectSmartSortingList(string userID)
        {
            DataTable dt = Fill("SELECT CAST(s.SmartSortingID AS TEXT) AS SmartSortingID, s.Manual_ID, s.BillDate, s.OrderBeginDate, s.OrderEndDate, s.Warehouse_No, "
                + "IFNULL(w.Warehouse_Na, '') AS Warehouse_Na, s.Remark, s.Input_Time, s.Operator, IFNULL(u.UserName, '') AS UserName, s.Type, s.BillType "
                + "FROM SmartSorting s LEFT JOIN Warehouse w ON w.Warehouse_No = s.Warehouse_No LEFT JOIN Users u ON u.UserID = s.Operator "
                + "WHERE s.Operator = @p0 ORDER BY s.SmartSortingID DESC", userID ?? "");
            dt.TableName = "SmartSorting";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Deletes the draft and all its rows.
        /// </summary>
        public static void DeleteByID(string tempID)
        {
            using (SqliteConnection cn = Open())
            using (SqliteTransaction tr = cn.BeginTransaction())
            {
                // Every draft table is cleared for the ID in one transaction. An unknown ID
                // deletes nothing.
                foreach (string table in DraftTables) Execute(cn, "DELETE FROM " + table + " WHERE SmartSortingID = @p0", (tempID ?? "").Trim());
                tr.Commit();
            }
        }

        private static DataSet CreateDraftSet(int maxSizeCount)
        {
            DataSet ds = new DataSet("SmartSorting");
            AddTable(ds, "SmartSorting", "SmartSortingID,BillDate:o,Manual_ID,Remark,Operator,Type,OrderBeginDate:o,OrderEndDate:o,Input_Time:o,Warehouse_No,BillType");
            AddTable(ds, "SmartSortingOptions", "Name,Data");
            AddTable(ds, "SmartSortingFilter", "FieldName,Data");
            // maxSizeCount 3 gives "...,Long,S1:i,S2:i,S3:i,Quantity:i".
            AddTable(ds, "SmartSortingFlatDetail", string.Join(",", BillColumns) + string.Concat(Enumerable.Range(1, maxSizeCount).Select(i => ",S" + i + ":i")) + ",Quantity:i");
            foreach (string condition in Conditions) AddTable(ds, condition, "TableName,RowNo:i,FieldName,Data");
            return ds;
        }

        /// <summary>
        /// Adds a table from "Name,Name:i,Name:o" (string, int, object columns). The draft's dates are object
        /// columns holding DateTime, so that an empty date editor's null can be stored.
        /// </summary>
        private static void AddTable(DataSet ds, string name, string columns)
        {
            DataTable dt = ds.Tables.Add(name);
            foreach (string[] c in columns.Split(',').Select(c => c.Split(':')))
            {
                // Any suffix other than "i" makes an object column.
                dt.Columns.Add(c[0], c.Length == 1 ? typeof(string) : c[1] == "i" ? typeof(int) : typeof(object));
            }
        }

        private static void Copy(DataTable source, DataTable target)
        {
            foreach (DataRow r in source.Rows)
            {
                DataRow row = target.NewRow();
                foreach (DataColumn c in source.Columns)
                {
                    // Only columns the target has are copied, and DBNull values are skipped, so
                    // the target cell keeps its default.
                    if (target.Columns.Contains(c.ColumnName) && !(r[c] is DBNull)) row[c.ColumnName] = r[c];
                }
                target.Rows.Add(row);
            }
        }

        private static object NullableText(DataRow row, string column)
        {
            // A missing column and DBNull both become DBNull; anything else is converted to a
            // string.
            return row.Table.Columns.Contains(column) && !(row[column] is DBNull) ? (object)ConvertToString(row[column]) : DBNull.Value;
        }

        /// <summary>
        /// The size columns S1..Sn of a bill list with their SizeIndex.
        /// </summary>
        private static List<KeyValuePair<string, int>> SizeColumns(DataTable dt)
        {
            // Only "S" followed by digits matches: "S12" gives (S12, 12), while "Size" and "S1a"
            // are ignored.
            return dt.Columns.Cast<DataColumn>().Select(c => Regex.Match(c.ColumnName, @"^S(\d+)$")).Where(m => m.Success)
                .Select(m => new KeyValuePair<string, int>(m.Value, int.Parse(m.Groups[1].Value))).ToList();
        }

        /// <summary>
        /// The IDs of a condition set's list table: its name starts with header + "$" (any "$" table for a null
        /// header), the one with the column first. Empty when there is none: no filter on that side.
        /// </summary>
        internal static List<string> ConditionIDs(DataSet ds, string header, string column)
        {
            // With header "__goods__", the table "__goods__$goods_no$" qualifies and "__goods__"
            // does not. A null header accepts any table whose name contains "$".
            List<DataTable> lists = ds == null ? new List<DataTable>() : ds.Tables.Cast<DataTable>().Where(t => t.Columns.Count > 0
                && (header == null ? t.TableName.Contains("$") : t.TableName.StartsWith(header + "$", StringComparison.OrdinalIgnoreCase))).ToList();
            DataTable dt = lists.FirstOrDefault(t => column != null && t.Columns.Contains(column)) ?? lists.FirstOrDefault();
            if (dt == null) return new List<string>();
            DataColumn col = column != null && dt.Columns.Contains(column) ? dt.Columns[column] : dt.Columns[0];
            // IDs are trimmed, blanks are removed and duplicates dropped, keeping first-seen
            // order.
            return Rows(dt).Select(r => ConvertToString(r[col]).Trim()).Where(s => s != "").Distinct().ToList();
        }

        private static string InFilter(string prefix, List<string> ids, List<object> args)
        {
            return ids.Count == 0 ? "" : prefix + " IN (" + Params(args, ids) + ")";
        }

        private static bool Flag(DataSet ds, string table)
        {
            // Only the first row's FilterZeroStockSale is read. A missing table or a null set
            // gives false.
            return ds != null && ds.Tables.Contains(table) && Rows(ds.Tables[table]).Select(r => ConvertToBool(Text(r, "FilterZeroStockSale"))).FirstOrDefault();
        }

        private static string Key(object src, object kind, object party, DataRow r)
        {
            // SizeIndex is converted to int so that keys built from different queries' rows
            // compare equal.
            return string.Join("\n", src, kind, party, r["Goods_No"], r["ColorID"], r["Long"], ConvertToInt(r["SizeIndex"]));
        }
    }
}
