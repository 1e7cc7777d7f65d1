using System.Collections.Generic;
using System.Data;
using System.Linq;
using static Torvoza.Core.ConvertService;
using static Torvoza.Fgs.Agent.AgentDatabase;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// Shops and their billing channels.
    /// </summary>
    public static class Customer
    {
        internal const string Increase = "应收增加";
        internal const string Decrease = "应收减少";

        /// <summary>
        /// The registration party of each FromID/ToID pair: rows OldFrom_ID, OldCustomer_ID, AccountingName
        /// and the asked fields of the party's account channel (alias cus). billType 1 and 2: the ToID side
        /// (应收增加 / 应收减少); 3: the ToID side 应收增加 and the FromID side 应收减少.
        /// </summary>
        public static DataTable SelectParentChannelByBatch(DataSet fromTo, int billType, string fields)
        {
            return ParentChannels(fromTo, fields, false, billType == 2 ? Decrease : Increase, billType == 3 ? Decrease : null);
        }

        /// <summary>
        /// The shop's Mathod (自营/专柜/加盟), or "".
        /// </summary>
        public static string GetCustomerMathod(string customerID)
        {
            return ConvertToString(Scalar("SELECT Mathod FROM Customer WHERE Customer_ID = @p0", customerID));
        }

        /// <summary>
        /// Registration rows for the pairs: the ToID side named toName and, unless fromName is null, the FromID
        /// side named fromName. A party is a shop, or with viaWarehouse a warehouse standing for its owning
        /// channel; it registers at its AccountCustomer_ID, or at itself where that is empty.
        /// </summary>
        internal static DataTable ParentChannels(DataSet fromTo, string fields, bool viaWarehouse, string toName, string fromName)
        {
            List<object> args = new List<object>();
            List<string> pairs = new List<string>();
            DataTable dt = fromTo != null && fromTo.Tables.Count > 0 ? fromTo.Tables[0] : null;
            foreach (DataRow row in Rows(dt))
            {
                pairs.Add("SELECT " + Params(args, new object[] { Text(row, "FromID").Trim(), Text(row, "ToID").Trim() }));
            }
            string party = viaWarehouse
                ? "SELECT w.Warehouse_No AS PartyID, c.Customer_ID AS ChannelID, c.AccountCustomer_ID AS AccountID FROM Warehouse w JOIN Customer c ON c.Customer_ID = w.Customer_ID"
                : "SELECT Customer_ID AS PartyID, Customer_ID AS ChannelID, AccountCustomer_ID AS AccountID FROM Customer";
            string side = "SELECT p.FromID AS OldFrom_ID, p.ToID AS OldCustomer_ID, @p{0} AS AccountingName, {1} AS Seq, "
                + "CASE WHEN IFNULL(TRIM(a.AccountID), '') = '' THEN a.ChannelID ELSE TRIM(a.AccountID) END AS RegID "
                + "FROM p JOIN a ON a.PartyID = p.{2} COLLATE NOCASE";
            string sides = string.Format(side, args.Count, 0, "ToID");
            args.Add(toName);
            if (fromName != null)
            {
                sides += " UNION ALL " + string.Format(side, args.Count, 1, "FromID");
                args.Add(fromName);
            }
            string sql = "WITH p (FromID, ToID) AS (" + (pairs.Count == 0 ? "SELECT NULL, NULL WHERE 0" : string.Join(" UNION ALL ", pairs)) + "), "
                + "a AS (" + party + ") "
                + "SELECT x.OldFrom_ID, x.OldCustomer_ID, x.AccountingName" + (string.IsNullOrWhiteSpace(fields) ? "" : ", " + fields)
                + " FROM (" + sides + ") x JOIN Customer cus ON cus.Customer_ID = x.RegID COLLATE NOCASE ORDER BY x.Seq, x.OldFrom_ID, x.OldCustomer_ID";
            DataTable result = Fill(sql, args.ToArray());
            result.TableName = "ParentChannel";
            return result;
        }
    }

    /// <summary>
    /// Warehouse transfers (仓库调出).
    /// </summary>
    public static class ApplyOut
    {
        /// <summary>
        /// As Customer.SelectParentChannelByBatch type 3, through each warehouse's owning channel;
        /// a warehouse without one gives no row.
        /// </summary>
        public static DataSet SelectParentChannelByBatch(DataSet fromTo, string fields)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(Customer.ParentChannels(fromTo, fields, true, Customer.Increase, Customer.Decrease));
            return ds;
        }
    }

    /// <summary>
    /// Credit of the channels (used by the form's unused credit check).
    /// </summary>
    public static class SmartSorting
    {
        /// <summary>
        /// Rows ItemName 累计应收 / 信用额度 with ItemValue from Credit.
        /// </summary>
        public static DataSet GetCreditInformation(string customerID)
        {
            DataTable dt = Fill("SELECT @p1 AS ItemName, Receivable AS ItemValue FROM Credit WHERE Customer_ID = @p0 "
                + "UNION ALL SELECT @p2, CreditLimit FROM Credit WHERE Customer_ID = @p0", customerID, "累计应收", "信用额度");
            dt.TableName = "Credit";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// One row per distinct Customer_ID of table 0: Customer_ID, Abbrev, Receivable, CreditLimit.
        /// </summary>
        public static DataSet GetCreditInformationForMultipleCustomer(DataSet customers)
        {
            List<object> args = new List<object>();
            DataTable list = customers != null && customers.Tables.Count > 0 ? customers.Tables[0] : null;
            IEnumerable<object> ids = Rows(list).Select(r => (object)Text(r, "Customer_ID").Trim()).Distinct();
            string inList = Params(args, ids);
            DataTable dt = Fill("SELECT c.Customer_ID, c.Abbrev, IFNULL(cr.Receivable, 0) AS Receivable, IFNULL(cr.CreditLimit, 0) AS CreditLimit "
                + "FROM Customer c LEFT JOIN Credit cr ON cr.Customer_ID = c.Customer_ID WHERE c.Customer_ID IN (" + (inList == "" ? "NULL" : inList) + ") ORDER BY c.Customer_ID", args.ToArray());
            dt.TableName = "Credit";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
