using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gensalary2019.Tests
{
    /// <summary>
    /// The program's start behind the licence gate, once a test run: a new database made from
    /// salarydb.sql, a user admin/admin in contr_var, loadcontr_var.
    /// </summary>
    static class Start
    {
        static bool started;

        public static void behind_gate()
        {
            if (started) return;
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "salarydb.sqlite"));
            Program.work_folder();
            using (SQLiteConnection con = project_functions.local_con())
            {
                con.Open();
                new SQLiteCommand("update contr_var set var_val='admin' where var_id in (1,3)", con).ExecuteNonQuery();
            }
            project_functions.loadcontr_var();
            started = true;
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
