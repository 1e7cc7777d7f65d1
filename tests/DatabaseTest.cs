using System;
using System.Data;
using System.IO;
using Torvoza.Fgs.Agent;
using Xunit;

// AgentDatabase.FileName is process-wide, so the classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Tests
{
    /// <summary>
    /// A temp SQLite file with the framework's schema (made by AgentDatabase.Open) and the given rows.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "torvoza-test-" + Guid.NewGuid().ToString("N") + ".db");

        protected DatabaseTest(string inserts)
        {
            AgentDatabase.FileName = file;
            Scalar(inserts);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        protected static object Scalar(string sql)
        {
            using (var cn = AgentDatabase.Open())
            using (var cmd = cn.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// A condition set with only its list table, e.g. "__customer__$customer_id$".
        /// </summary>
        protected static DataSet Condition(string listTable, string column, params string[] ids)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add(listTable);
            dt.Columns.Add(column);
            foreach (string id in ids) dt.Rows.Add(id);
            return ds;
        }

        protected static DataTable Table(DataSet ds, string name, string columns, params object[][] rows)
        {
            DataTable dt = ds.Tables.Add(name);
            foreach (string c in columns.Split(',')) dt.Columns.Add(c);
            foreach (object[] row in rows) dt.Rows.Add(row);
            return dt;
        }
    }
}
