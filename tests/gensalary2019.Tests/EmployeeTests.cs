using System.Data;
using System.Windows.Forms;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>The employee file on the main window: edits, the calculation behind them, saving.</summary>
    public class EmployeeTests
    {
        readonly main_form f;

        public EmployeeTests()
        {
            Start.behind_gate();
            Start.fresh();
            project_functions.rul_id = 3;
            f = new main_form();
            f.Show();
            Ui.menu(f, "mnu_emp");
        }

        void click(string button)
        {
            ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        DataGridView grid(string name)
        {
            return project_functions.grids.Find(g => g.Name == name);
        }

        // A new step raises the salary from the pay scale, and the allowances, the pension and
        // the totals follow it: 45 % certificate, 10 000 a child and 10 % pension for the first,
        // 75 % certificate and 10 % pension for the second.
        [Theory]
        [InlineData(0, "4", 314000, 475300, 443900)]
        [InlineData(1, "2", 368000, 644000, 607200)]
        public void a_new_step_is_priced_and_saved(int row, string step, int salary, int all_salary, int end_salary)
        {
            ComboBox combo = (ComboBox)f.Controls.Find("comboBox1", true)[0];
            combo.SelectedIndex = row;
            click("but_edit");
            Ui.edit(grid("raises"), row, "num_lev_id", step);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            object emp_no = ((DataView)grid("info_ma").DataSource)[row]["emp_no"];
            Assert.Equal(salary + " " + all_salary + " " + end_salary,
                Start.local("select cast(salary as int)||' '||cast(all_salary as int)||' '||cast(end_salary as int) from main_info where emp_no=" + emp_no));
            f.Close();
        }
    }
}
