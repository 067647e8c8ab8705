using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gensalary2019.Tests
{
    /// <summary>
    /// The program's start behind the licence gate, once a test run: a new database made from
    /// salarydb.sql, a user admin/admin in contr_var, loadcontr_var. Mono runs project_functions'
    /// static initialisers, which open the font, when it compiles a method that reads its
    /// fields: a test class reads them only after behind_gate, in a method of its own.
    /// </summary>
    static class Start
    {
        static bool started;

        public static void behind_gate()
        {
            if (started) return;
            fresh();
            project_functions.loadcontr_var();
            started = true;
        }

        /// <summary>The user admin, signed in with the role stored for it (3).</summary>
        public static void signed_in()
        {
            project_functions.rul_id = 3;
        }

        /// <summary>The database as the program makes it, with the user admin/admin and two employees stored.</summary>
        public static void fresh()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "salarydb.sqlite"));
            Program.work_folder();
            local_exec("update contr_var set var_val='admin' where var_id in (1,3)");
            local_exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "employees.sql")));
        }

        /// <summary>Reads again the cuts, promotions and leaves that the program reads as it starts.</summary>
        public static void views()
        {
            typeof(project_functions).GetMethod("v_chos_coding", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>The SQL Server stand-in, started once a test run with a new data folder.</summary>
        public static void server()
        {
            if (server_started) return;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server_data");
            if (Directory.Exists(data)) Directory.Delete(data, true);
            sqlserver.Server.start(data);
            server_started = true;
        }

        static bool server_started;

        /// <summary>Sets a slot of contr_var, in the database and in the program's copy of it.</summary>
        public static void contr_var(int slot, string value)
        {
            using (SQLiteConnection con = project_functions.local_con())
            {
                con.Open();
                SQLiteCommand cmd = new SQLiteCommand("update contr_var set var_val=@v where var_id=@id", con);
                cmd.Parameters.AddWithValue("@v", value);
                cmd.Parameters.AddWithValue("@id", slot);
                cmd.ExecuteNonQuery();
            }
            DataView dv = (DataView)typeof(project_functions).GetField("contr_var", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            dv[slot][1] = value;
        }

        /// <summary>The text of a PDF, as pdftotext reads it.</summary>
        public static string pdf_text(string pdf)
        {
            System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>A command on the connection, with the values bound to @p0, @p1, …</summary>
        static SQLiteCommand command(string sql, SQLiteConnection con, object[] values)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        /// <summary>A value that a database of the stand-in holds.</summary>
        public static object server_value(string db, string sql, params object[] values)
        {
            using (SQLiteConnection con = sqlserver.Server.open(db))
                return command(sql, con, values).ExecuteScalar();
        }

        /// <summary>Runs sql on a database of the stand-in.</summary>
        public static void server_exec(string db, string sql)
        {
            using (SQLiteConnection con = sqlserver.Server.open(db))
                new SQLiteCommand(sql, con).ExecuteNonQuery();
        }

        /// <summary>Runs sql on the program's database.</summary>
        public static void local_exec(string sql, params object[] values)
        {
            using (SQLiteConnection con = project_functions.local_con())
            {
                con.Open();
                command(sql, con, values).ExecuteNonQuery();
            }
        }

        /// <summary>A value that the program's database holds.</summary>
        public static object local(string sql, params object[] values)
        {
            using (SQLiteConnection con = project_functions.local_con())
            {
                con.Open();
                return command(sql, con, values).ExecuteScalar();
            }
        }

        /// <summary>Signs in through the sign-in form; true when it let the user in.</summary>
        public static bool sign_in(string user, string pass)
        {
            Ui.When<login>(f =>
            {
                Ui.type(f, "txt_user", user);
                Ui.type(f, "txt_pass", pass);
                Ui.click(f, "but_ok");
                if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
                    Ui.click(f, "but_cancel");
            });
            return new login().ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }
    }
}
