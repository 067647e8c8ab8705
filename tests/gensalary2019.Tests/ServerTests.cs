using System.IO;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>The jobs that talk to the central SQL Server, run against its stand-in.</summary>
    public class ServerTests
    {
        public ServerTests()
        {
            Start.behind_gate();
            Start.server();
        }

        [Fact]
        public void the_first_sign_in_asks_the_server_and_stores_the_user()
        {
            // Emptying slots 1 and 3, which fresh fills with admin, makes the next sign-in a first
            // one.
            Start.contr_var(1, "");
            Start.contr_var(3, "");
            // Zeroing the role first means the later check of 3 can only pass if the sign-in set
            // it.
            project_functions.rul_id = 0;
            // The answer is queued on a timer before the modal sign-in opens, because ShowDialog
            // blocks until the form closes.
            Ui.Answer<msgForm>("b_cancel");
            Assert.True(Start.sign_in("admin", "admin"));
            Assert.Equal(3, project_functions.rul_id);
            Assert.Equal("admin", Start.local("select var_val from contr_var where var_id=1"));
            Assert.Equal("1", Start.local("select var_val from contr_var where var_id=0"));
            Assert.Equal("3", Start.local("select var_val from contr_var where var_id=27"));
        }

        [Fact]
        public void a_first_sign_in_that_the_server_does_not_know_is_refused()
        {
            Start.contr_var(1, "");
            Start.contr_var(3, "");
            project_functions.rul_id = 0;
            Ui.Answer<msgForm>("b_cancel");
            using (Ui.Messages m = new Ui.Messages())
            {
                Assert.False(Start.sign_in("admin", "wrong"));
                Assert.Contains(m.texts, t => t.Contains("خطا في اسم المستخدم"));
            }
            // A refused sign-in stores no user, so the slots are put back to admin for the tests
            // after this one.
            Assert.Equal("", Start.local("select var_val from contr_var where var_id=1"));
            Start.contr_var(1, "admin");
            Start.contr_var(3, "admin");
        }

        [Fact]
        public void the_licence_server_refuses_a_registration()
        {
            using (Ui.Messages m = new Ui.Messages())
            {
                // The timer acts inside the dialog's own message loop. If a button is hidden or
                // disabled, Ui.click closes the form instead, so ShowDialog still returns.
                Ui.When<register>(f =>
                {
                    Ui.type(f, "txt_key", "1234-5678");
                    Ui.click(f, "but_reg");
                    Ui.click(f, "but_close");
                });
                // The Messages timer closes each message box and keeps its text for the assertion.
                new register().ShowDialog();
                Assert.Contains("رمز التسجيل خاطئ", m.texts);
            }
        }

        [Fact]
        public void the_upload_registers_the_office_and_sends_the_changed_rows()
        {
            main_form f = new main_form();
            f.Show();
            Ui.When<ofice_form>(o =>
            {
                Ui.type(o, "txt_mintry", "وزارة المالية");
                Ui.type(o, "txt_univ", "دائرة الرواتب");
                Ui.type(o, "txt_colge", "قسم الحسابات");
                Ui.click(o, "but_save");
            });
            Ui.menu(f, "mnu_ofice");
            // The office saved through the form is read back at once from the program's copy.
            Assert.Equal("دائرة الرواتب", project_functions.unvr1());
            // Employee 2 gets rec_stut 2 and employee 1 gets 0. The later server checks find only
            // employee 2, so only the changed row is sent.
            Start.local_exec("update main_info set rec_stut=case when emp_no=2 then 2 else 0 end");
            Ui.menu(f, "mnu_upload");
            f.Close();

            object ofice = Start.server_value("BELNORIA", "select id from offices where mistry='وزارة المالية' and ofice='دائرة الرواتب' and sub_ofice='قسم الحسابات'");
            Assert.NotNull(ofice);
            // The office id found above ties the uploaded employee to that office through own_usr.
            Assert.Equal("زينب حسن كاظم العبيدي", Start.server_value("BELNORIA", "select emp_nam from main_info where emp_no=2 and own_usr=@p0", ofice));
            Assert.Null(Start.server_value("BELNORIA", "select emp_nam from main_info where emp_no=1"));
        }

        // The month's reports are made first; the server report is written beside them, and
        // Mono, which can't open their folder, has the program ask for the connection again.
        [Fact]
        public void the_server_report_is_written_from_the_servers_rows()
        {
            main_form f = new main_form();
            f.Show();
            // The month's reports say, past 2026, that the use has expired: the server report's
            // own messages are those that count.
            using (new Ui.Messages())
                Ui.menu(f, "mnu_make_reports");
            using (Ui.Messages shown = new Ui.Messages())
            {
                Ui.menu(f, "mnu_serv_rep");
                f.Close();
                // Both connection messages are expected, in this order.
                Assert.Equal(new[] { "تأكد من وجود الاتصال بالانترنيت ثم اضغط ok ", "تأكد من وجود اتصال بالانترنيت وحاول مرة اخرى " }, shown.texts);
            }
            string pdf = Path.Combine(Directory.GetCurrentDirectory(), "reports", "شهر_1_2024", "pdf_rep", "الرواتب الصافية.pdf");
            // Commas are removed because amounts print with thousands separators, as 512,000.
            Assert.Contains("512000", Start.pdf_text(pdf).Replace(",", ""));
        }

        [Fact]
        public void a_download_after_a_version_stop_runs_the_servers_new_statements_once()
        {
            // Two statements are queued for user 1: an extra line of 25000 for employee 1, and a
            // mark on his main row. The doubled quotes escape the N'' literal inside the outer
            // string.
            Start.server_exec("IQFIN", "insert into changes(usr_id, instr) values(1, 'insert into count_dtalis(emp_no, usr_id, cod_id, mc_money, descrp) values(1, 1, 17, 25000, N''BONUS PLAN''); update main_info set rec_stut=-1 where emp_no=1;')");
            // Values captured before the download serve as baselines for the deltas below.
            object lines = Start.local("select count(*) from count_dtalis"), end = Start.local("select end_salary from main_info where emp_no=1");
            string totals = "select mot_sum || ' ' || cut_sum || ' ' || all_salary || ' ' || end_salary from main_info where emp_no=2";
            object other = Start.local(totals);
            Start.contr_var(20, "5");
            // An update's last part, its first two not saved here: the update stops unfinished.
            Start.server_exec("<DATABASE>", "create table if not exists exe_chunks(rec_id integer primary key, chunk blob, seq integer, modf_da text default (datetime('now', 'localtime'))); insert into exe_chunks(chunk, seq) values(x'00', 3)");
            main_form f = new main_form();
            f.Show();
            // The download runs twice. One extra line afterwards shows the queued statements ran
            // once.
            for (int i = 0; i < 2; i++)
                using (new Ui.Messages())
                    Ui.menu(f, "mnu_download");
            f.Close();
            Assert.Equal((long)lines + 1, Start.local("select count(*) from count_dtalis"));
            // A value that ends in N keeps it: only the N of a literal's prefix goes.
            Assert.Equal("BONUS PLAN", Start.local("select descrp from count_dtalis where cod_id=17 and mc_money=25000"));
            // Employee 1's end salary rises by exactly the 25000, so his totals are recomputed.
            Assert.Equal(System.Convert.ToInt64(end) + 25000, System.Convert.ToInt64(Start.local("select end_salary from main_info where emp_no=1")));
            // Employee 2's totals string must match exactly, so he is untouched.
            Assert.Equal(other, Start.local(totals));
            Assert.Equal("", Start.local("select var_val from contr_var where var_id=24"));
            Assert.False(File.Exists("d1xw2er.exe"));
        }
    }
}
