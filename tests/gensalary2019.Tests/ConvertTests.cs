using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OfficeOpenXml;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>
    /// Employees converted from another system's data through the form of the payroll menu. The
    /// conversion replaces the employees: the database is made anew after each test.
    /// </summary>
    public class ConvertTests : IDisposable
    {
        readonly main_form f;

        public ConvertTests()
        {
            Start.behind_gate();
            Start.fresh();
            Start.signed_in();
            f = new main_form();
            f.Show();
        }

        public void Dispose()
        {
            Start.fresh();
        }

        static T find<T>(Form c, string name) where T : Control
        {
            return (T)c.Controls.Find(name, true)[0];
        }

        static void page(Form c, string tab)
        {
            TabControl t = find<TabControl>(c, "tabControl2");
            t.SelectedTab = t.TabPages[tab];
        }

        /// <summary>Clicks a cell of the form's grid, then picks the item of that text in the list it opens.</summary>
        static void pick(Form c, string grid, int row, string column, string item)
        {
            Ui.click_cell(find<DataGridView>(c, grid), row, column);
            ListBox l = find<ListBox>(c, "listBox1");
            l.SelectedIndex = l.FindStringExact(item);
            typeof(ListBox).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l, new object[] { EventArgs.Empty });
        }

        // A workbook's columns mapped to the employee's fields and saved: each row becomes an
        // employee with its swift code; a bad IBAN and a net pay that its parts don't give are
        // listed, then the month's reports are made.
        [Fact]
        public void employees_come_from_an_excel_workbook()
        {
            string book = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "convert.xlsx");
            using (ExcelPackage x = new ExcelPackage())
            {
                ExcelWorksheet s = x.Workbook.Worksheets.Add("Sheet1");
                object[][] rows = {
                    new object[] { "الرقم", "الاسم", "الاب", "الجد", "اللقب", "الايبان", "الراتب", "الصافي" },
                    new object[] { "3001", "سعد", "جاسم", "علي", "الحسني", "IQ98RAFB001000000099999", 302000, 302000 },
                    new object[] { "3002", "هدى", "سالم", "علي", "الحسني", "IQ98", 170000, 150000 } };
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        s.Cells[r + 1, c + 1].Value = rows[r][c];
                x.SaveAs(new FileInfo(book));
            }
            string month = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reports", "شهر_1_2024");
            if (Directory.Exists(month))
                Directory.Delete(month, true);
            string listed = "";
            Ui.When<convert_data>(c =>
            {
                find<ComboBox>(c, "comboBox1").SelectedItem = "MicroSoft Excel";
                Ui.choose_file(book);
                Ui.press(c, "button2");
                page(c, "tabPage4");
                string[] fields = { "الرقم", "الاسم", "الاب", "الجد", "اللقب" };
                for (int i = 0; i < fields.Length; i++)
                    pick(c, "grd_main_data", i, "fsorc_nam", fields[i]);
                pick(c, "grd_main_data", 12, "fsorc_nam", "الايبان");
                pick(c, "grd_main_data", 13, "fsorc_nam", "الراتب");
                pick(c, "grd_main_data", 14, "fsorc_nam", "الصافي");
                Ui.Answer<msgForm>("b_cancel");
                Ui.press(c, "but_save");
                page(c, "tabPage6");
                Ui.press(c, "button1");
                foreach (DataGridViewRow r in find<DataGridView>(c, "dataGridView1").Rows)
                    listed += r.Cells[0].Value + " " + r.Cells[1].Value + " " + r.Cells[2].Value + "|";
                c.Close();
            });
            using (new Ui.Messages())
                Ui.menu(f, "mnu_convert");
            f.Close();
            Assert.Equal("1 3001 سعد جاسم علي الحسني IQ98RAFB001000000099999 RAFBIQB1001 302000 302000|2 3002 هدى سالم علي الحسني IQ98 - 170000 150000",
                Start.local("select group_concat(emp_no||' '||main_no||' '||emp_nam||' '||iban||' '||case when length(swft_cod)=11 then swft_cod else '-' end||' '||cast(salary as int)||' '||cast(end_salary as int), '|') from (select * from main_info order by emp_no)"));
            Assert.StartsWith("1 هدى سالم علي الحسني", listed);
            Assert.Contains("|2 هدى سالم علي الحسني تفاصيل الراتب غير متطابقة|", listed);
            Assert.Equal(0L, Start.local("select count(*) from count_dtalis"));
            Assert.Equal(2L, Start.local("select count(*) from emp_fees"));
            Assert.Contains("472,000", Start.pdf_text(Path.Combine(month, "pdf_rep", "قائمة الرواتب.pdf")));
            Assert.Equal("MicroSoft Excel|" + book, Start.local("select group_concat(var_val,'|') from conv_contr_var where var_id<2"));
        }
    }
}
