using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>The sections of codes, of each employee's codes and of the lookup tables.</summary>
    public class SectionTests
    {
        readonly main_form f;

        public SectionTests()
        {
            Start.behind_gate();
            Start.fresh();
            Start.signed_in();
            f = new main_form();
            f.Show();
        }

        void click(string button)
        {
            Ui.press(f, button);
        }

        void save(string button)
        {
            Ui.Answer<msgForm>("b_cancel");
            click(button);
        }


        static int row_of(DataGridView g, string column, object value)
        {
            DataView v = (DataView)g.DataSource;
            for (int i = 0; i < v.Count; i++)
                if (Convert.ToString(v[i][column]) == Convert.ToString(value))
                    return i;
            return -1;
        }

        // The totals are summed again for every employee from his lines that are neither stopped
        // nor deleted (the second employee's code 5, as the employee file leaves it).
        [Fact]
        public void a_code_stopped_for_the_payroll_month_leaves_every_employees_totals()
        {
            Start.local_exec("update count_dtalis set rec_stut=3 where emp_no=2 and cod_id=5");
            Ui.menu(f, "mnu_coding");
            click("but_edit");
            DataGridView coding = Ui.grid("coding");
            Ui.edit(coding, row_of(coding, "cod_id", 26), "m01", "False");
            save("but_save");
            f.Close();
            Assert.Equal(1L, Start.local("select stop_cod from count_dtalis where cod_id=26 and emp_no=1"));
            Assert.Equal(2L, Start.local("select count(*) from main_info m where end_salary=all_salary+cut_sum and mot_sum=(select total(mc_money) from count_dtalis c join coding d on c.cod_id=d.cod_id where c.emp_no=m.emp_no and codtyp=1 and stop_cod=0 and c.rec_stut<>3)"));
        }

        [Fact]
        public void ticking_a_code_gives_the_employee_its_line()
        {
            Ui.menu(f, "mnu_emp_cod");
            click("but_edit");
            DataGridView coding = Ui.grid("coding");
            ((TabControl)coding.Parent.Parent).SelectedTab = (TabPage)coding.Parent;
            long end_salary = Convert.ToInt64(Start.local("select end_salary from main_info where emp_no=1"));
            Ui.click_cell(coding, row_of(coding, "cod_id", 44), "add_cod");
            save("but_save");
            f.Close();
            Assert.Equal(30000L, Start.local("select cast(mc_money as int) from count_dtalis where cod_id=44 and emp_no=1"));
            Assert.Equal(end_salary + 30000, Convert.ToInt64(Start.local("select end_salary from main_info where emp_no=1")));
        }

        // Beside a cut, the children's code refused to the second employee, who has none, gets
        // no cut line; ticked again after it was unticked (the first employee's), it gets one.
        [Fact]
        public void a_code_ticked_beside_a_cut_gets_a_cut_line_only_when_taken()
        {
            Start.local_exec("insert into cut_sal (cut_id,emp_no,usr_id,cut_days,cut_typ,rec_stut) values (1,1,1,3,6,0),(2,2,1,3,6,0)");
            Start.views();
            Ui.menu(f, "mnu_emp_cod");
            click("but_edit");
            DataGridView coding = Ui.grid("coding");
            ((TabControl)coding.Parent.Parent).SelectedTab = (TabPage)coding.Parent;
            ComboBox combo = (ComboBox)f.Controls.Find("comboBox1", true)[0];
            // The children's code alone is listed: Xvfb's window shows few rows.
            ((DataView)coding.DataSource).RowFilter = "cod_id=26";
            combo.SelectedIndex = 1;
            Ui.click_cell(coding, 0, "add_cod");
            save("but_save");
            combo.SelectedIndex = 0;
            // Mono shows the untick only once it is taken into the cell.
            Ui.click_cell(coding, 0, "add_cod");
            Ui.edit(coding, 0, "add_cod", "False");
            Ui.click_cell(coding, 0, "add_cod");
            save("but_save");
            f.Close();
            string lines = Start.local("select group_concat(emp_no||':'||tab_no) from count_dtalis where cod_id=26") + "";
            Start.local_exec("delete from cut_sal");
            Start.views();
            Assert.Equal("1:1,1:6", lines);
        }

        // An employee chosen while the codes tab is shown gets his own ticks: the codes he has lines of.
        [Fact]
        public void the_ticks_follow_the_employee_chosen()
        {
            Ui.menu(f, "mnu_emp_cod");
            DataGridView coding = Ui.grid("coding");
            ((TabControl)coding.Parent.Parent).SelectedTab = (TabPage)coding.Parent;
            ((ComboBox)f.Controls.Find("comboBox1", true)[0]).SelectedIndex = 1;
            DataView v = (DataView)coding.DataSource;
            v.Sort = "cod_id";
            string ticked = string.Join(",", Enumerable.Range(0, v.Count).Where(i => Convert.ToBoolean(v[i]["add_cod"])).Select(i => v[i]["cod_id"]));
            f.Close();
            Assert.Equal(Start.local("select group_concat(cod_id) from (select distinct c.cod_id from count_dtalis c join coding d on c.cod_id=d.cod_id where emp_no=(select emp_no from main_info order by emp_nam limit 1 offset 1)"
                + " and c.rec_stut<>3 and stop_cod<>1 and hide<>1 and ctr_cod<>1 and amount<>-1 order by 1)"), ticked);
        }

        // Income tax, from the first employee's 308000 a month, married: a year less 10 % is
        // 3326400; less 2500000 and 200000 a child it is taxed 3 % up to 250000, then 5 %.
        [Theory]
        [InlineData(2, -1360)]
        [InlineData(3, -566)]
        public void the_tax_line_follows_the_brackets(int children, long tax)
        {
            Start.local_exec("update main_info set child_no=@p0 where emp_no=1", children);
            Ui.menu(f, "mnu_emp_cod");
            click("but_edit");
            DataGridView coding = Ui.grid("coding");
            ((TabControl)coding.Parent.Parent).SelectedTab = (TabPage)coding.Parent;
            Ui.click_cell(coding, row_of(coding, "cod_id", 15), "add_cod");
            save("but_save");
            f.Close();
            Assert.Equal(tax, Start.local("select cast(round(mc_money) as int) from count_dtalis where cod_id=15 and emp_no=1"));
        }

        // A code applied to a job makes its lines while the payroll has none yet (after a
        // conversion): engineering, 35 % of the engineer's 308000.
        [Fact]
        public void a_code_applied_to_a_job_makes_the_first_lines()
        {
            Start.local_exec("delete from count_dtalis");
            Ui.menu(f, "mnu_coding");
            click("but_edit");
            DataGridView jobs = Ui.grid("job_coding");
            ((TabControl)jobs.Parent.Parent).SelectedTab = (TabPage)jobs.Parent;
            Ui.edit(jobs, row_of(jobs, "jcod_id", 4), "add_cod", "True");
            save("but_save");
            f.Close();
            Assert.Equal("1 107800", Start.local("select group_concat(emp_no||' '||cast(mc_money as int)) from count_dtalis where cod_id=38"));
        }

        // A job title may be saved without a name, and named later; a certificate is renamed.
        [Fact]
        public void a_job_title_is_added_then_named_and_a_certificate_renamed()
        {
            Ui.menu(f, "mnu_lookup");
            DataGridView jobs = Ui.grid("jobtitle");
            jobs.Focus();
            click("but_add");
            int row = ((DataView)jobs.DataSource).Count - 1;
            Ui.edit(jobs, row, "num_job_c_id", "2");
            save("but_savall");
            Assert.Equal(1L, Start.local("select count(*) from jobtitle where job_id=5 and usr_id=1 and job_nam is null"));
            Ui.edit(jobs, row, "arb_job_nam", "مبرمج");
            save("but_savall");
            DataGridView certs = Ui.grid("cert_cod");
            ((TabControl)certs.Parent.Parent).SelectedTab = (TabPage)certs.Parent;
            Ui.edit(certs, row_of(certs, "cer_id", 8), "arb_cer_nam", "دبلوم فني");
            save("but_savall");
            f.Close();
            Assert.Equal("مبرمج دبلوم فني", Start.local("select job_nam from jobtitle where job_id=5") + " " + Start.local("select cer_nam from cert_cod where cer_id=8"));
        }
    }
}
