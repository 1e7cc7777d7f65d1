using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Torvoza.Core;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// The SQLite file that stands in for the application server's database.
    /// </summary>
    public static class AgentDatabase
    {
        private static readonly object SchemaLock = new object();

        /// <summary>
        /// The database file. The host sets it once at start.
        /// </summary>
        public static string FileName { get; set; }

        /// <summary>
        /// Opens a connection to FileName; a new or empty file first gets the embedded schema.
        /// </summary>
        public static SqliteConnection Open()
        {
            if (string.IsNullOrEmpty(FileName)) throw new InvalidOperationException("AgentDatabase.FileName is not set.");
            SqliteConnection cn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FileName, Version = 3 }.ToString());
            cn.Open();
            lock (SchemaLock)
            {
                if (Convert.ToInt64(Scalar(cn, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table'")) == 0)
                {
                    using (SqliteTransaction tr = cn.BeginTransaction())
                    {
                        using (Stream s = typeof(AgentDatabase).Assembly.GetManifestResourceStream("Torvoza.schema.sql"))
                        using (StreamReader reader = new StreamReader(s))
                        {
                            Execute(cn, reader.ReadToEnd());
                        }
                        tr.Commit();
                    }
                }
            }
            return cn;
        }

        /// <summary>
        /// A command with the values bound in order as @p0, @p1, ...
        /// </summary>
        internal static SqliteCommand Command(SqliteConnection cn, string sql, IList<object> values)
        {
            SqliteCommand cmd = cn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; values != null && i < values.Count; i++)
            {
                object v = values[i];
                if (v == null) v = DBNull.Value;
                else if (v is DateTime) v = ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                else if (v is bool) v = (bool)v ? 1 : 0;
                cmd.Parameters.Add(new SqliteParameter("@p" + i, v));
            }
            return cmd;
        }

        /// <summary>
        /// Runs a query and returns its rows; column types follow the first row.
        /// </summary>
        internal static DataTable Fill(SqliteConnection cn, string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(cn, sql, values))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                DataTable dt = new DataTable();
                for (int i = 0; i < r.FieldCount; i++) dt.Columns.Add(r.GetName(i), r.GetFieldType(i));
                object[] row = new object[r.FieldCount];
                while (r.Read())
                {
                    r.GetValues(row);
                    dt.Rows.Add(row);
                }
                return dt;
            }
        }

        internal static DataTable Fill(string sql, params object[] values)
        {
            using (SqliteConnection cn = Open()) return Fill(cn, sql, values);
        }

        internal static int Execute(SqliteConnection cn, string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(cn, sql, values)) return cmd.ExecuteNonQuery();
        }

        internal static object Scalar(SqliteConnection cn, string sql, params object[] values)
        {
            using (SqliteCommand cmd = Command(cn, sql, values)) return cmd.ExecuteScalar();
        }

        internal static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection cn = Open()) return Scalar(cn, sql, values);
        }

        /// <summary>
        /// Inserts a row and returns its new rowid.
        /// </summary>
        internal static long Insert(SqliteConnection cn, string sql, params object[] values)
        {
            Execute(cn, sql, values);
            return Convert.ToInt64(Scalar(cn, "SELECT last_insert_rowid()"));
        }

        /// <summary>
        /// Appends the values to args and returns their placeholders, e.g. "@p3, @p4".
        /// </summary>
        internal static string Params(List<object> args, IEnumerable<object> values)
        {
            List<string> names = new List<string>();
            foreach (object v in values)
            {
                names.Add("@p" + args.Count);
                args.Add(v);
            }
            return string.Join(", ", names);
        }

        /// <summary>
        /// The rows of a table that are not deleted; none for null.
        /// </summary>
        internal static IEnumerable<DataRow> Rows(DataTable dt)
        {
            return dt == null ? Enumerable.Empty<DataRow>() : dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);
        }

        /// <summary>
        /// A cell as text; "" where the column is missing.
        /// </summary>
        internal static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? ConvertService.ConvertToString(row[column]) : "";
        }

        /// <summary>
        /// A cell as a date, or DBNull where it is missing or blank.
        /// </summary>
        internal static object Date(DataRow row, string column)
        {
            if (Text(row, column).Trim() == "") return DBNull.Value;
            return ConvertService.ConvertToDateTime(row[column]);
        }
    }
}
