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
            Start.signed_in();
            f = new main_form();
            f.Show();
            Ui.menu(f, "mnu_emp");
        }

        void click(string button)
        {
            Ui.press(f, button);
        }

        DataGridView new_row_in(string grid)
        {
            return Ui.new_row_in(f, grid);
        }

        /// <summary>Enters the days of a new cut row for the first employee and saves.</summary>
        DataGridView cut_saved(string days)
        {
            DataGridView cuts = new_row_in("cut_sal");
            Ui.edit(cuts, 0, "num_cut_days", days);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            return cuts;
        }

        /// <summary>Marks a row of the grid for deletion (delete mode, a click on its image) and saves.</summary>
        void delete_saved(DataGridView g, int row)
        {
            g.Focus();
            click("but_del");
            Ui.click_cell(g, row, g.Columns[0].Name);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
        }

        // A new step raises the salary from the pay scale, and the allowances, the pension and
        // the totals follow it: 45 % certificate, 10 000 a child and 10 % pension.
        [Fact]
        public void a_new_step_is_priced_and_saved()
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "4");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            Assert.Equal("314000 475300 443900",
                Start.local("select cast(salary as int)||' '||cast(all_salary as int)||' '||cast(end_salary as int) from main_info where emp_no=1"));
            // The next raise falls a year after the last, written as the month move reads it.
            Assert.Equal(1L, Start.local("select count(*) from main_info where emp_no=1 and nxtupg_da=date(upgrad_da, '+1 year')"));
            f.Close();
        }

        // A new employee takes the next number and this office, and is priced from the pay scale
        // once entered: grade 7 step 2 is 296000 and one raise of 6000. The fields are typed in
        // the order the strips show them, the names first; combo boxes are picked by name.
        [Fact]
        public void a_new_employee_is_numbered_priced_and_saved()
        {
            click("but_add");
            Ui.edit(Ui.grid("info_ma"), 2, "arb_nam1", "علي");
            Ui.edit(Ui.grid("info_ma"), 2, "arb_nam2", "كريم");
            Ui.edit(Ui.grid("info_ma"), 2, "dat_birth_dat", "1990-04-05");
            Ui.edit(Ui.grid("raises"), 2, "com_job_id", "مهندس");
            Ui.edit(Ui.grid("raises"), 2, "com_cert_no", "بكالوريوس");
            Ui.edit(Ui.grid("raises"), 2, "com_deg_id", "الدرجة السابعة");
            Ui.edit(Ui.grid("raises"), 2, "num_lev_id", "2");
            Ui.edit(Ui.grid("raises"), 2, "dat_upgrad_da", "2024-03-01");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal("1 علي كريم 2 7 7 2 302000 302000 2025-03-01",
                Start.local("select usr_id||' '||trim(emp_nam)||' '||job_id||' '||cert_no||' '||deg_id||' '||lev_id||' '||cast(salary as int)||' '||cast(end_salary as int)||' '||nxtupg_da from main_info where emp_no=3"));
        }

        // A debt takes its monthly part from the salary under its deduction method (tab 5), and
        // what is left of it is kept.
        [Fact]
        public void a_new_debt_takes_its_part_from_the_salary()
        {
            DataGridView debts = new_row_in("dept");
            Ui.edit(debts, 0, "mon_d_mount", "600000");
            Ui.edit(debts, 0, "mon_d_part_mount", "50000");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal("-50000 385800 550000", Start.local("select cast(mc_money as int) from count_dtalis where emp_no=1 and cod_id=20 and tab_no=5")
                + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1") + " " + Start.local("select cast(d_rest as int) from dept where emp_no=1"));
        }

        // A vacation kind's rules act on the first employee's items (pension -30800, certificate
        // 138600, children 20000) under the vacation's own tab once its start month is reached:
        // study leave takes all of them from the first month, sick leave half from the fourth,
        // and leave without pay is left to the month move; half-pay leave takes half the salary.
        [Theory]
        [InlineData("اجازة دراسية", "2024-01-01", 12, -127800, 308000)]
        [InlineData("اجازة مرضية", "2024-01-01", 10, 0, 435800)]
        [InlineData("اجازة مرضية", "2023-10-01", 10, -63900, 371900)]
        [InlineData("اجازة بدون راتب", "2023-10-01", 14, 0, 435800)]
        [InlineData("اجازة بنصف راتب", "2024-01-01", 13, -154000, 281800)]
        public void a_vacation_acts_on_the_items_by_its_kind(string kind, string from, int tab_no, long lines, long end_salary)
        {
            DataGridView vacations = new_row_in("vacations");
            Ui.edit(vacations, 0, "dat_vac_from", from);
            Ui.edit(vacations, 0, "com_vac_cod", kind);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal(lines + " " + end_salary, Start.local("select cast(total(mc_money) as int) from count_dtalis where emp_no=1 and tab_no=@p0", tab_no)
                + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1"));
        }

        // A raise is proposed from one month before it falls due (a year after the last; the
        // payroll month is 2024-01): the first employee's next step, 4, shown in one row. It can
        // be applied once due, and then prices him at 314000; before that it is refused with a
        // message.
        [Theory]
        [InlineData("2023-03-01", "", "", 3, 308000)]
        [InlineData("2023-02-01", "7 4", "لا يمكن التفعيل قبل تاريخ الاستحقاق", 3, 308000)]
        [InlineData("2023-01-01", "7 4", "", 4, 314000)]
        public void a_raise_is_proposed_near_its_date_and_applied_once_due(string upgrad_da, string proposal, string message, long lev_id, long salary)
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "dat_upgrad_da", upgrad_da);
            DataGridView raises = Ui.grid("upgrd_emp");
            Assert.Equal(proposal == "" ? 0 : 1, raises.Rows.Count);
            // The row is drawn as shown, with no error.
            ((TabControl)raises.Parent.Parent).SelectedTab = (TabPage)raises.Parent;
            Application.DoEvents();
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            using (Ui.Messages shown = new Ui.Messages())
            {
                if (((DataView)raises.DataSource).Count > 0)
                {
                    Ui.edit(raises, 0, "apply", "True");
                    Ui.Answer<msgForm>("b_cancel");
                    click("but_save");
                }
                Application.DoEvents();
                Assert.Equal(message, string.Join(" ", shown.texts));
            }
            f.Close();
            Assert.Equal(proposal + " " + lev_id + " " + salary, Start.local("select ifnull(group_concat(deg_id||' '||lev_id), '') from upgrd_emp where emp_no=1")
                + " " + Start.local("select lev_id||' '||cast(salary as int) from main_info where emp_no=1"));
        }

        // A commendation brings the first employee's next raise (2024-07-01) forward by its
        // months, and a penalty puts it back by its own.
        [Theory]
        [InlineData("thanks", "com_thnk_cod", "كتاب شكر من الوزير", "2024-06-01")]
        [InlineData("penalty", "com_pnlty_cod", "انذار", "2025-01-01")]
        public void commendations_and_penalties_move_the_next_raise(string grid, string column, string kind, string nxtupg_da)
        {
            DataGridView g = new_row_in(grid);
            Ui.edit(g, 0, column, kind);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal(nxtupg_da, Start.local("select nxtupg_da from main_info where emp_no=1"));
        }

        // A difference pays its monthly part under the code's own sign (tab 8), or takes it when
        // its kind is a deduction (6), and what is left of it is kept.
        [Theory]
        [InlineData(false, 30000, 465800)]
        [InlineData(true, -30000, 405800)]
        public void a_difference_pays_or_takes_its_part(bool deduction, long line, long end_salary)
        {
            DataGridView differences = new_row_in("diff_emp");
            Ui.edit(differences, 0, "com_cod_id", "مخصصات النقل");
            Ui.edit(differences, 0, "mon_diff_mount", "90000");
            Ui.edit(differences, 0, "mon_diff_part_mount", "30000");
            if (deduction)
                Ui.edit(differences, 0, "com_diff_typ", "استقطاع");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal(line + " " + end_salary + " 60000", Start.local("select cast(mc_money as int) from count_dtalis where emp_no=1 and cod_id=17 and tab_no=8")
                + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1") + " " + Start.local("select cast(diff_rest as int) from diff_emp where emp_no=1"));
        }

        // Positive cut days take a thirtieth of the salary and of each item per day under tab 6;
        // zero or negative days go under tab 7 as given. The first employee earns 308000, 138600
        // certificate, 20000 children, -30800 pension: 3 days are 43580.
        [Theory]
        [InlineData("3", 6, -30800, 392220)]
        [InlineData("-3", 7, -30800, 392220)]
        public void cut_days_are_priced_on_the_salary_and_the_items(string days, long tab_no, long salary_line, long end_salary)
        {
            cut_saved(days);
            f.Close();
            Assert.Equal(salary_line, Start.local("select cast(mc_money as int) from count_dtalis where emp_no=1 and cod_id=16 and tab_no=@p0", tab_no));
            Assert.Equal(end_salary, Start.local("select cast(end_salary as int) from main_info where emp_no=1"));
            Assert.Equal(System.Convert.ToInt64(days), Start.local("select cut_days from cut_sal where emp_no=1"));
        }

        [Fact]
        public void a_row_marked_for_deletion_is_deleted_on_saving()
        {
            DataGridView cuts = cut_saved("3");
            Assert.Equal(1L, Start.local("select count(*) from cut_sal where emp_no=1"));
            delete_saved(cuts, 0);
            f.Close();
            Assert.Equal(0L, Start.local("select count(*) from cut_sal where emp_no=1 and rec_stut<>3"));
            Assert.Equal(435800L, Start.local("select cast(end_salary as int) from main_info where emp_no=1"));
        }

        [Fact]
        public void an_employee_marked_for_deletion_is_deleted_on_saving()
        {
            click("but_edit");
            delete_saved(Ui.grid("info_ma"), 1);
            f.Close();
            Assert.Equal(3L, Start.local("select rec_stut from main_info where emp_no=2"));
        }

        // Deleting the first employee leaves the grids on the next one, which the combo shows:
        // her new step is priced with her lines (step 2 is 368000, her 75 % item 276000 and the
        // pension -36800). The last employee deleted with خزن الجدول is saved and said so, and
        // the grids follow the one shown before it.
        [Fact]
        public void deleting_an_employee_leaves_the_grids_on_the_one_shown()
        {
            Start.local_exec("insert into main_info (emp_no,usr_id,emp_nam,job_id,cert_no,deg_id,lev_id,rec_stut) values (3,1,'سعاد كريم',3,5,6,1,0)");
            Ui.menu(f, "mnu_emp");
            click("but_edit");
            delete_saved(Ui.grid("info_ma"), 0);
            ComboBox combo = (ComboBox)f.Controls.Find("comboBox1", true)[0];
            string shown = combo.Text + " " + ((DataView)Ui.grid("count_dtalis").DataSource).Count;
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "2");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            Assert.Equal("زينب حسن كاظم العبيدي 2 368000 644000 607200", shown + " " + Start.local("select cast(salary as int)||' '||cast(all_salary as int)||' '||cast(end_salary as int) from main_info where emp_no=2"));
            string said = "";
            Ui.When<msgForm>(m => { said = m.Controls.Find("textBox1", true)[0].Text.Trim(); Ui.click(m, "b_cancel"); });
            Ui.grid("info_ma").Focus();
            click("but_del");
            Ui.click_cell(Ui.grid("info_ma"), 1, Ui.grid("info_ma").Columns[0].Name);
            click("but_savall");
            Assert.Equal("تم الخزن 3 False زينب حسن كاظم العبيدي 2", said + " " + Start.local("select rec_stut from main_info where emp_no=3") + " " + project_functions.stop_evnt
                + " " + combo.Text + " " + ((DataView)Ui.grid("count_dtalis").DataSource).Count);
            f.Close();
        }

        // خزن الجدول saves the employee after one deleted as well.
        [Fact]
        public void the_employee_after_one_deleted_is_saved_with_the_table()
        {
            click("but_edit");
            Ui.grid("info_ma").Focus();
            click("but_del");
            Ui.click_cell(Ui.grid("info_ma"), 0, Ui.grid("info_ma").Columns[0].Name);
            click("but_del");
            Ui.edit(Ui.grid("raises"), 1, "num_lev_id", "4");
            Ui.Answer<msgForm>("b_cancel");
            click("but_savall");
            Assert.Equal("3 4", Start.local("select rec_stut from main_info where emp_no=1") + " " + Start.local("select lev_id from main_info where emp_no=2"));
            f.Close();
        }

        // On the items grid a minus after digits typed over an amount (the certificate's 138600)
        // makes them negative; an add there, which takes no rows, is cancelled, and the file
        // works on: a new step is priced and saved.
        [Fact]
        public void an_amount_typed_negative_then_an_add_cancelled_on_the_items_grid()
        {
            click("but_edit");
            DataGridView items = Ui.grid("count_dtalis");
            ((TabControl)items.Parent.Parent).SelectedTab = (TabPage)items.Parent;
            Ui.keys(items, 1, "mon_mc_money", "5000-");
            object typed = items.Rows[1].Cells["mon_mc_money"].Value;
            click("but_add");
            click("but_cancel");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "4");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            Assert.Equal("-5000 314000", typed + " " + Start.local("select cast(salary as int) from main_info where emp_no=1"));
            f.Close();
        }

        // A click on a lower grid, then on a strip's cell, makes the strip the grid edited: the
        // step typed there prices the employee.
        [Fact]
        public void a_strip_clicked_after_a_lower_grid_is_edited()
        {
            click("but_edit");
            Ui.click_cell(Ui.grid("count_dtalis"), 0, Ui.grid("count_dtalis").Columns[1].Name);
            Ui.click_cell(Ui.grid("raises"), 0, "num_lev_id");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "4");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal(314000L, Start.local("select cast(salary as int) from main_info where emp_no=1"));
        }

        // A saved cut row edited again (3 days, then 5) is priced anew, and an item is repriced
        // on its own line beside the cut line of its code: 3 children are 30000, less 5000.
        [Fact]
        public void an_item_beside_a_cut_edited_again_is_repriced()
        {
            DataGridView cuts = cut_saved("3");
            Ui.edit(cuts, 0, "num_cut_days", "5");
            Ui.edit(Ui.grid("info_prs"), 0, "num_child_no", "3");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal("5 30000 -5000", Start.local("select cut_days from cut_sal where emp_no=1") + " "
                + Start.local("select group_concat(cast(mc_money as int), ' ') from count_dtalis where emp_no=1 and cod_id=26"));
        }

        // A commendation on an employee whose raise is applied (step 4, 314000) brings it a month
        // forward, to 2023-12-01, and keeps his totals, with a month of arrears (8700 and -600);
        // a later edit keeps that month.
        [Fact]
        public void a_commendation_keeps_the_totals_and_its_month()
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "dat_upgrad_da", "2023-01-01");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            DataGridView raises = Ui.grid("upgrd_emp");
            ((TabControl)raises.Parent.Parent).SelectedTab = (TabPage)raises.Parent;
            Ui.edit(raises, 0, "apply", "True");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            click("but_edit");
            DataGridView thanks = new_row_in("thanks");
            Ui.edit(thanks, 0, "com_thnk_cod", "كتاب شكر من الوزير");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            Assert.Equal("314000 484000 452000", Start.local("select cast(salary as int)||' '||cast(all_salary as int)||' '||cast(end_salary as int) from main_info where emp_no=1"));
            Ui.edit(Ui.grid("info_prs"), 0, "num_child_no", "3");
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal("2023-12-01 1", Start.local("select nxtupg_da||' '||monupg from main_info where emp_no=1"));
        }

        [Fact]
        public void cancelling_the_record_brings_back_what_is_stored()
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "5");
            click("but_cancel");
            DataView v = (DataView)Ui.grid("raises").DataSource;
            Assert.Equal("3 308000", v[0]["lev_id"] + " " + System.Convert.ToInt32(v[0]["salary"]));
            f.Close();
        }

        [Fact]
        public void cancelling_the_table_brings_back_every_changed_row()
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "5");
            Ui.edit(Ui.grid("raises"), 1, "num_lev_id", "4");
            click("but_cancel_all");
            DataView v = (DataView)Ui.grid("raises").DataSource;
            Assert.Equal("3 1", v[0]["lev_id"] + " " + v[1]["lev_id"]);
            f.Close();
        }

        // The row editor opens from a row's header. الغاء closes it; what it takes is priced and
        // saved as a cell edit: a third child is 10000 more.
        [Fact]
        public void the_row_editor_writes_the_row_back()
        {
            click("but_edit");
            DataGridView g = Ui.grid("info_prs");
            bool closed = false;
            Ui.When<edit_data>(d =>
            {
                Ui.press(d, "button2");
                closed = !d.Visible;
                d.Close();
            });
            Ui.click_row_header(g, 0);
            Ui.When<edit_data>(d =>
            {
                Ui.type(d, "a" + (g.Columns["num_child_no"].Index - 1), "3");
                Ui.click(d, "button1");
            });
            Ui.click_row_header(g, 0);
            Ui.Answer<msgForm>("b_cancel");
            click("but_save");
            f.Close();
            Assert.Equal("True True 3 30000 445800", g.RowHeadersVisible + " " + closed + " " + Start.local("select child_no from main_info where emp_no=1")
                + " " + Start.local("select cast(mc_money as int) from count_dtalis where emp_no=1 and cod_id=26") + " " + Start.local("select cast(end_salary as int) from main_info where emp_no=1"));
        }

        // Leaving a section with changes asks what to do with them: save them all and go, go
        // back to the screen, or cancel them all and go.
        [Theory]
        [InlineData("b_save", "jobtitle", 5L)]
        [InlineData("b_save_all", "info_ma", 3L)]
        [InlineData("b_cancel", "jobtitle", 3L)]
        public void leaving_with_changes_does_what_is_answered(string answer, string section_grid, long stored_step)
        {
            click("but_edit");
            Ui.edit(Ui.grid("raises"), 0, "num_lev_id", "5");
            Ui.Answer<msgForm>(answer);
            Ui.menu(f, "mnu_lookup");
            Assert.Equal(section_grid, project_functions.grids[0].Name);
            Assert.Equal(stored_step, Start.local("select lev_id from main_info where emp_no=1"));
            if (section_grid == "info_ma")
                click("but_cancel_all");
            f.Close();
        }
    }
}
