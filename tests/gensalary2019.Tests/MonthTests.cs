using System.Data;
using System.Data.SQLite;
using System.Reflection;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>The payroll menu: the next month, and the reports of the month.</summary>
    public class MonthTests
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

        static object field(string name)
        {
            return typeof(project_functions).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        // Only "نعم" moves the payroll month on and runs the month's batch, which takes a debt's
        // instalment off what is left of it; "كلا" leaves both, and the connection closed.
        [Theory]
        [InlineData("b_yes", "2024-02-01", 500000)]
        [InlineData("b_cancel", "2024-01-01", 550000)]
        public void the_month_moves_on_only_when_confirmed(string answer, string month, long rest)
        {
            Start.local_exec("insert into dept (emp_no,usr_id,cod_id,d_mount,d_part_mount,d_rest,dpt_of_id,rec_stut) values (1,1,20,600000,50000,550000,5,0)");
            Ui.Answer<msgForm>(answer);
            Ui.menu(f, "mnu_next_month");
            f.Close();
            Assert.Equal(ConnectionState.Closed, ((SQLiteConnection)field("sqlit_con")).State);
            Assert.Equal(month + " " + rest, Start.local("select var_val from contr_var where var_id=13") + " " + Start.local("select cast(d_rest as int) from dept"));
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
                // The stop and the year would hold for the rest of this run's process: the tests
                // after this one start again from a fresh database.
                typeof(project_functions).GetField("stop_sys", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
                f.Close();
                Start.fresh();
                Start.contr_var(13, "2024-01-01");
            }
        }
    }
}
