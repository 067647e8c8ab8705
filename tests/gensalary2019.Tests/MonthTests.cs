using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>The payroll menu: the next month, and the reports of the month.</summary>
    public class MonthTests : IDisposable
    {
        readonly main_form f;

        public MonthTests()
        {
            Start.behind_gate();
            Start.fresh();
            Start.signed_in();
            f = new main_form();
            f.Show();
        }

        // The program keeps the payroll month in memory: the tests after these find it as it was.
        public void Dispose()
        {
            Start.contr_var(13, "2024-01-01");
        }

        static object field(string name)
        {
            return typeof(project_functions).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // Only "نعم" moves the payroll month on and runs the month's batch: a debt of 90000 by
        // 30000 has one instalment taken off what is left (60000 to 30000), the children's
        // allowance, off in February (m02), leaves employee 1's totals, and a 2-month half-pay
        // leave in its second month takes its deduction and ends, while employee 1's one-month
        // study leave, charged in January, just ends. Employee 2's salary difference of 70000
        // by 30000 (lines 30000 and -3000) pays the 10000 left, 10000 and -1000; employee 1's,
        // 40000 left, keeps 10000. Employee 1, due at level 6 of the top degree, gets one
        // promotion, employee 2 one. "كلا" leaves all, and the connection closed.
        [Theory]
        [InlineData("b_yes", "2024-02-01 30000 415800 425300 0 10000 -1000 0 10000 2")]
        [InlineData("b_cancel", "2024-01-01 60000 435800 597300 2 30000 -3000 10000 40000 0")]
        public void the_month_moves_on_only_when_confirmed(string answer, string after)
        {
            Start.local_exec("insert into dept (emp_no,usr_id,cod_id,d_mount,d_part_mount,d_rest,dpt_of_id,rec_stut) values (1,1,20,90000,30000,60000,5,0)");
            Start.local_exec("update coding set m02=0 where cod_id=26");
            Start.local_exec("insert into vacations (emp_no,usr_id,vac_cod,vac_from,cur_mon,mon_num,rec_stut) values (2,1,13,'2024-01-01',1,2,0)");
            Start.local_exec("insert into vacations (emp_no,usr_id,vac_cod,vac_from,rec_stut) values (1,1,12,'2024-01-01',0)");
            Start.local_exec("insert into diff_emp (emp_no,usr_id,cod_id,diff_mount,diff_part_mount,diff_rest,rec_stut) values (2,1,16,70000,30000,10000,0), (1,1,16,70000,30000,40000,0)");
            Start.local_exec("update main_info set deg_id=2, lev_id=6, nxtupg_da='2024-02-01' where emp_no=1");
            Start.local_exec("insert into count_dtalis (id_sal,emp_no,usr_id,cod_id,mc_money,tab_no,rec_stut) values (6,2,1,16,30000,8,0), (7,2,1,1,-3000,8,0)");
            Ui.Answer<msgForm>(answer);
            Ui.menu(f, "mnu_next_month");
            f.Close();
            Assert.Equal(ConnectionState.Closed, ((SQLiteConnection)field("sqlit_con")).State);
            Assert.Equal(after, Start.local("select var_val from contr_var where var_id=13") + " " + Start.local("select cast(d_rest as int) from dept") + " "
                + Start.local("select group_concat(cast(end_salary as int), ' ') from main_info") + " " + Start.local("select count(*) from vacations") + " "
                + Start.local("select group_concat(cast(mc_money as int), ' ') from count_dtalis where tab_no=8") + " " + Start.local("select group_concat(cast(diff_rest as int), ' ') from diff_emp")
                + " " + Start.local("select count(*) from upgrd_emp"));
        }

        // A debt below its instalment (20000 by 50000, entered on the employee file) is taken
        // whole in the month and leaves nothing, so the month move removes it and its line.
        [Fact]
        public void a_debt_below_its_instalment_is_paid_off_in_the_month()
        {
            Ui.menu(f, "mnu_emp");
            DataGridView debts = Ui.new_row_in(f, "dept");
            Ui.edit(debts, 0, "mon_d_mount", "20000");
            Ui.edit(debts, 0, "mon_d_part_mount", "50000");
            Ui.Answer<msgForm>("b_cancel");
            Ui.press(f, "but_save");
            string month = Start.local("select cast(d_rest as int) from dept") + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1");
            Ui.Answer<msgForm>("b_yes");
            Ui.menu(f, "mnu_next_month");
            f.Close();
            Assert.Equal("0 415800 0 435800", month + " " + Start.local("select count(*) from dept") + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1"));
        }

        // The reports land in the payroll month's folder: the detailed PDF (numbered "page /
        // pages", an item of 0.4 among the amounts), the Excel list of rep_typ 1 with its total,
        // a bank's transfer file and the direct payments' with their notes. A report grouped on
        // three fields, with column sums or without, starts a page where the outer group changes
        // and the inner ones stay, heads it with the new group, and keeps the rows after its
        // subtotal whole.
        [Fact]
        public void the_reports_of_the_month_are_made_in_its_folder()
        {
            Start.local_exec("insert into count_dtalis (id_sal,emp_no,usr_id,cod_id,mc_money,tab_no,rec_stut) values (8,1,1,5,0.4,1,0)");
            Start.local_exec("insert into emp_fees (emp_no,money_amount,notes) values (2,5000,'مكافأة')");
            string rows = "select * from (values ('X1','Y','Z','n1',10),('X2','Y','Z','n2',20),('X2','Y','Z','n3',30))";
            Start.local_exec("insert into report_tab (rep_no,rep_nam,sel_rep,numgrp,csum,rep_typ) values (20,'groups1',@p0,3,1,0), (21,'groups0',@p0,3,0,0)", rows);
            Start.local_exec("insert into report_field (rep_no,f_caption,fwidth,forder) select r.column1, f.column1, 100, f.column2 from (values (20),(21)) r join (values ('g1',1),('g2',2),('g3',3),('n',4),('s',5)) f");
            DateTime before = DateTime.Now;
            using (new Ui.Messages())
                Ui.menu(f, "mnu_make_reports");
            DateTime after = DateTime.Now;
            f.Close();
            string month = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reports", "شهر_1_2024");
            string detail = Start.pdf_text(Path.Combine(month, "pdf_rep", "رواتب_الموظفين_تفصيلي.pdf"));
            Assert.Contains("435,800", detail);
            // The pages are numbered "page / pages", each number on a line of its own.
            Assert.Equal(new[] { "1/2", "2/2" }, detail.Split('\n').Select(l => l.Trim('\u202a', '\u202b', '\u202c')).Where(l => Regex.IsMatch(l, @"^\d+/\d+$")));
            // Each grade's page is headed with its own grade; the print stamp is the time of printing,
            // the day before or after the reports were made (the culture comparison passes over the
            // direction marks pdftotext writes).
            string[] pages = detail.Normalize(NormalizationForm.FormKC).Split('\f');
            Assert.Contains("زينب", pages[0]);
            Assert.Contains("الدرجة السادسة", pages[0]);
            Assert.Contains("الدرجة السابعة", pages[1]);
            Assert.Contains(new[] { before, after }, t => pages[1].IndexOf("طبع " + t.Year + "/" + t.Month + "/" + t.Day, StringComparison.CurrentCulture) >= 0);
            using (ExcelPackage x = new ExcelPackage(new FileInfo(Path.Combine(month, "excl_rep", "الرواتب الكلية.xlsx"))))
                Assert.Equal("احمد محمد علي الجبوري 466600 1100100", x.Workbook.Worksheets[1].Cells["B3"].Text + " " + x.Workbook.Worksheets[1].Cells["C3"].Text + " " + x.Workbook.Worksheets[1].Cells["C5"].Text);
            string[] transfer = File.ReadAllLines(Directory.GetFiles(Path.Combine(month, "excl_rep"), "مصرف الرافدين_*.csv")[0]);
            Assert.Equal("435800 RAFBIQB1001 IQ98RAFB001000000012345", string.Join(" ", transfer[1].Split('|')[4], transfer[1].Split('|')[6], transfer[1].Split('|')[8]));
            Assert.Equal("5000 مكافأة", string.Join(" ", File.ReadAllLines(Directory.GetFiles(Path.Combine(month, "excl_rep"), "المبالغ المباشرة_دفع مباشر_*.csv")[0])[1].Split('|').Where((v, i) => i == 4 || i == 9)));
            foreach (string grouped in new[] { "groups1", "groups0" })
            {
                string[] gpages = Start.pdf_text(Path.Combine(month, "pdf_rep", grouped + ".pdf")).Split('\f');
                Assert.Equal(3, gpages.Length);
                Assert.Contains("X2", gpages[1]);
                Assert.Contains("n3 3", gpages[1]);
            }
        }

        // Opening the month's reports looks in the payroll month's folder, and says when there
        // is none (a folder found is handed to the desktop's file manager, which this machine
        // lacks).
        [Fact]
        public void opening_reports_not_made_says_so()
        {
            string month = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reports", "شهر_1_2024");
            if (Directory.Exists(month))
                Directory.Delete(month, true);
            using (Ui.Messages shown = new Ui.Messages())
            {
                Ui.menu(f, "mnu_open_reports");
                Assert.Equal("التقارير غير موجودة", string.Join(" ", shown.texts));
            }
            f.Close();
        }

        // A payroll year after 2024 stops the program, says so and opens the register form,
        // and the month stays.
        [Fact]
        public void a_payroll_year_after_2024_stops_the_program()
        {
            Start.contr_var(13, "2025-01-01");
            Ui.When<register>(r => r.Close());
            try
            {
                using (Ui.Messages shown = new Ui.Messages())
                {
                    Ui.menu(f, "mnu_next_month");
                    Assert.Equal("انتهت صلاحية الاستخدام يرجى تجديد الصلاحية", string.Join(" ", shown.texts));
                }
                Assert.Equal("2025-01-01 1", Start.local("select var_val from contr_var where var_id=13") + " " + Start.local("select var_val from contr_var where var_id=20"));
            }
            finally
            {
                // The stop would hold for the rest of this run's process.
                typeof(project_functions).GetField("stop_sys", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
                f.Close();
            }
        }
    }
}
