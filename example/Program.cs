/*
 * Starts the demo by pointing the agent database at demo.db beside the executable and filling a
 * new file from demo.sql. It then sets the same user ID for the core globals and for saved report
 * choices, and runs the goods adjustment form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Torvoza.Core;
using Torvoza.Eip;
using Torvoza.Fgs.Agent;

namespace Torvoza.Example
{
    /// <summary>
    /// Does the shell's part: opens the demo database, logs the demo user in and shows the form.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string fileName = Path.Combine(folder, "demo.db");
            // Checked before the connection is opened, so the script runs only for a file that was
            // absent at start.
            bool isNew = !File.Exists(fileName);
            AgentDatabase.FileName = fileName;
            using (SqliteConnection cn = AgentDatabase.Open())
            {
                if (isNew)
                {
                    using (SqliteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = File.ReadAllText(Path.Combine(folder, "demo.sql"));
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            GlobalObject.UserID = "U001";
            Regent.Report.Define.ReportHelper.Operator = "U001";

            Application.EnableVisualStyles();
            Application.Run(new AdjustGoodsFlatForm());
        }
    }
}
