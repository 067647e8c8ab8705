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
        public void sign_in_with_the_stored_user_lets_the_user_in()
        {
            project_functions.rul_id = 0;
            Assert.True(Start.sign_in("admin", "admin"));
            Assert.Equal(3, project_functions.rul_id);
        }

        [Fact]
        public void a_wrong_password_is_refused()
        {
            project_functions.rul_id = 0;
            using (Ui.Messages m = new Ui.Messages())
            {
                Assert.False(Start.sign_in("admin", "wrong"));
                Assert.Contains(m.texts, t => t.Contains("خطا في اسم المستخدم"));
            }
            Assert.Equal(0, project_functions.rul_id);
        }

        [Fact]
        public void the_employee_file_shows_the_employees_and_the_combo_moves_between_them()
        {
            project_functions.rul_id = 3;
            main_form f = new main_form();
            f.Show();
            Ui.menu(f, "mnu_emp");

            ComboBox combo = (ComboBox)f.Controls.Find("comboBox1", true)[0];
            DataView employees = (DataView)project_functions.grids[0].DataSource;
            Assert.Equal("info_ma", project_functions.grids[0].Name);
            Assert.Equal(2, employees.Count);
            Assert.Equal(2, combo.Items.Count);

            // Choosing the second employee moves the strips and refills the detail grids with that employee's rows.
            combo.SelectedIndex = 1;
            Assert.Equal(1, project_functions.grids[0].CurrentRow.Index);
            DataView items = (DataView)project_functions.grids.Find(g => g.Name == "count_dtalis").DataSource;
            Assert.Equal(2, items.Count);
            foreach (DataRowView r in items)
                Assert.Equal(employees[1]["emp_no"], r["emp_no"]);
            f.Close();
        }
    }
}
