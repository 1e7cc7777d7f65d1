using System;
using System.Data;
using static Torvoza.Core.ConvertService;
using static Torvoza.Fgs.Agent.AgentDatabase;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// Plain table access of the application server.
    /// </summary>
    public static class Generic
    {
        /// <summary>
        /// The database's current local time.
        /// </summary>
        public static DateTime GetServerDate()
        {
            return ConvertToDateTime(Scalar("SELECT datetime('now', 'localtime')"));
        }

        /// <summary>
        /// SELECT fields FROM table WHERE 1 = 1 where; the where fragment ("AND ...") is placed as given.
        /// </summary>
        public static DataSet GetTableData(string table, string fields, string where)
        {
            DataTable dt = Fill(string.Format("SELECT {0} FROM {1} WHERE 1 = 1 {2}", fields, table, where));
            dt.TableName = table;
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// The rows of table whose keyField equals keyValue.
        /// </summary>
        public static DataTable SelectTableDataByID(string table, string fields, string keyField, string keyValue)
        {
            DataTable dt = Fill(string.Format("SELECT {0} FROM {1} WHERE {2} = @p0", fields, table, keyField), keyValue);
            dt.TableName = table;
            return dt;
        }

        /// <summary>
        /// Writes one OperateLog row with the current time.
        /// </summary>
        public static void InsertOperateLog(short logType, string userId, string fileName, string moduleName, string action, string remark1, string remark2)
        {
            using (var cn = Open())
            {
                Execute(cn, "INSERT INTO OperateLog (LogType, UserID, FileName, ModuleName, Action, Remark1, Remark2, LogTime) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                    logType, userId ?? "", fileName ?? "", moduleName ?? "", action ?? "", remark1 ?? "", remark2 ?? "", DateTime.Now);
            }
        }
    }

    /// <summary>
    /// Report settings saved per operator.
    /// </summary>
    public static class Report
    {
        /// <summary>
        /// The operator's saved output items of a module, in order, in column Caption (the item IDs).
        /// </summary>
        public static DataTable GetSavedOutItem(string operatorId, string module)
        {
            DataTable dt = Fill("SELECT Caption FROM OutItemSaved WHERE Operator = @p0 AND Module = @p1 ORDER BY Seq", operatorId ?? "", module ?? "");
            dt.TableName = "OutItem";
            return dt;
        }

        /// <summary>
        /// Replaces the operator's saved output items of a module with the ID values of chosen, in order.
        /// </summary>
        public static void SaveOutItem(string operatorId, string module, DataTable chosen)
        {
            using (var cn = Open())
            using (var tr = cn.BeginTransaction())
            {
                Execute(cn, "DELETE FROM OutItemSaved WHERE Operator = @p0 AND Module = @p1", operatorId ?? "", module ?? "");
                int seq = 0;
                foreach (DataRow row in Rows(chosen))
                {
                    Execute(cn, "INSERT INTO OutItemSaved (Operator, Module, Seq, Caption) VALUES (@p0, @p1, @p2, @p3)",
                        operatorId ?? "", module ?? "", seq++, ConvertToString(row["ID"]));
                }
                tr.Commit();
            }
        }
    }

    /// <summary>
    /// User rights.
    /// </summary>
    public static class Right
    {
        /// <summary>
        /// Whether the user may save past the credit limit (Users.SuperPower).
        /// </summary>
        public static bool HasSuperPowerRight(string userID)
        {
            return ConvertToBool(Scalar("SELECT SuperPower FROM Users WHERE UserID = @p0", userID));
        }
    }
}
