using System.Data;
using System.Windows.Forms;
using Xunit;

namespace gensalary2019.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            Start.behind_gate();
        }

        [Fact]
        public void sign_in_with_the_stored_user_opens_the_employee_file()
        {
            Assert.True(Start.sign_in("admin", "admin"));
            Assert.Equal(3, project_functions.rul_id);

            main_form f = new main_form();
            f.Show();
            Ui.menu(f, "mnu_emp");

            ComboBox combo = (ComboBox)f.Controls.Find("comboBox1", true)[0];
            DataView employees = (DataView)project_functions.grids[0].DataSource;
            Assert.Equal("info_ma", project_functions.grids[0].Name);
            Assert.True(employees.Count >= 2);
            Assert.Equal(employees.Count, combo.Items.Count);
            Assert.Contains(project_functions.grids, g => g.Name == "count_dtalis");

            // Choosing the second employee moves the strips and refills the detail grids with that employee's rows.
            combo.SelectedIndex = 1;
            DataGridView strip = project_functions.grids[0];
            Assert.Equal(1, strip.CurrentRow.Index);
            object emp_no = employees[1]["emp_no"];
            DataGridView items = project_functions.grids.Find(g => g.Name == "count_dtalis");
            foreach (DataRowView r in (DataView)items.DataSource)
                Assert.Equal(emp_no, r["emp_no"]);
            f.Close();
        }
    }
}
