using System;
using System.IO;
using System.Linq;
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

        /// <summary>Clicks the header of a page: the tabs take the focus, then the page is shown.</summary>
        static void page(Form c, string tab)
        {
            TabControl t = find<TabControl>(c, "tabControl2");
            t.Focus();
            t.SelectedTab = t.TabPages[tab];
        }

        /// <summary>Opens the form and runs the conversion by the saved mapping.</summary>
        void convert_saved()
        {
            Ui.When<convert_data>(c =>
            {
                page(c, "tabPage6");
                Ui.press(c, "button1");
                c.Close();
            });
            using (new Ui.Messages())
                Ui.menu(f, "mnu_convert");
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
        // listed, then the month's reports are made. Opened again, the form runs the saved mapping.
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
            Start.local_exec("delete from main_info");
            convert_saved();
            f.Close();
            Assert.Equal("1 3001 سعد جاسم علي الحسني IQ98RAFB001000000099999 RAFBIQB1001 302000 302000|2 3002 هدى سالم علي الحسني IQ98 - 170000 150000",
                Start.local("select group_concat(emp_no||' '||main_no||' '||emp_nam||' '||iban||' '||case when length(swft_cod)=11 then swft_cod else '-' end||' '||cast(salary as int)||' '||cast(end_salary as int), '|') from (select * from main_info order by emp_no)"));
            Assert.StartsWith("1 هدى سالم علي الحسني", listed);
            Assert.Contains("|2 هدى سالم علي الحسني تفاصيل الراتب غير متطابقة|", listed);
            Assert.Equal(0L, Start.local("select count(*) from count_dtalis"));
            Assert.Equal(2L, Start.local("select count(*) from emp_fees"));
            Assert.Contains("472,000", Start.pdf_text(Path.Combine(month, "pdf_rep", "قائمة الرواتب.pdf")));
        }

        // The connection page keeps the user while the source can't be reached, at each try, and
        // says why: no provider (label13), no path (label9), or an OLE DB provider that this
        // machine lacks, as a Windows machine without it does (Access offers its download,
        // Oracle shows the error).
        [Theory]
        [InlineData("", "", "label13", "")]
        [InlineData("MicroSoft Excel", "", "label9", "")]
        [InlineData("MicroSoft Access", "/tmp/pay.accdb", "", "تأكد من وجود الاتصال بالانترنيت")]
        [InlineData("ORACLE", "payroll", "", "'OraOLEDB.Oracle' provider is not registered")]
        public void the_connection_page_stays_until_the_source_answers(string provider, string path, string label, string message)
        {
            string shown = "", stays_on = "", warning = "";
            Ui.When<convert_data>(c =>
            {
                if (provider != "")
                    find<ComboBox>(c, "comboBox1").SelectedItem = provider;
                find<TextBox>(c, "textBox1").Text = path;
                for (int tries = 0; tries < 2; tries++)
                {
                    for (int i = 0; i < (provider == "MicroSoft Access" ? 2 : 1); i++)
                        Ui.When<msgForm>(m =>
                        {
                            shown += (find<TextBox>(m, "textBox1").Visible ? find<TextBox>(m, "textBox1").Text : "") + "|";
                            Ui.click(m, "b_cancel");
                        });
                    page(c, "tabPage4");
                }
                stays_on = find<TabControl>(c, "tabControl2").SelectedTab.Name;
                if (label != "")
                    warning = find<Label>(c, label).Visible ? label : "";
                c.Close();
            });
            using (Ui.Messages boxes = new Ui.Messages())
            {
                Ui.menu(f, "mnu_convert");
                shown += string.Join("|", boxes.texts);
            }
            f.Close();
            Assert.Equal("tabPage2", stays_on);
            Assert.Equal(label, warning);
            Assert.Contains("تأكد من صحة معلومات الاتصال بقاعدة البيانات", shown);
            Assert.Contains(message, shown);
        }

        /// <summary>
        /// The stand-in's database hr, its employees and their items, as the saved source;
        /// movements "1" when they are columns of the employees' tables.
        /// </summary>
        static void hr(string movements)
        {
            Start.server();
            Start.server_exec("hr", "drop table if exists employees; drop table if exists items; drop table if exists pay; drop table if exists codes;" +
                " create table employees (emp_id INTEGER, first TEXT, iban TEXT, salary INTEGER, sex TEXT, job TEXT);" +
                " insert into employees values (7, 'سعد', 'IQ98RAFB001000000099999', 300000, 'M', 'eng'), (8, 'هدى', 'IQ27TRIQ003000000067890', 200000, 'F', 'acc');" +
                " create table items (emp_id INTEGER, code TEXT, kind TEXT, amount INTEGER, sign TEXT, note TEXT);" +
                " insert into items values (7, 'T', 'F', 25000, '+', 'a'), (7, 'P', 'F', 30000, '-', 'b'), (8, 'T', 'F', 10000, '+', 'a');" +
                " create table pay (emp_id INTEGER, net INTEGER); create table codes (id INTEGER, name TEXT);");
            string[] vars = { "MicroSoft SQL SERVER", "localhost", "1", "sa", "secret", "hr", movements };
            for (int i = 0; i < vars.Length; i++)
                Start.local_exec("update conv_contr_var set var_val=@p0 where var_id=@p1", vars[i], i);
        }

        // A row deleted from the tables or the coded fields takes its lists with it (the rows
        // after it list their own fields and values) and, its key empty, its count of empty
        // fields; with no row left the delete does nothing. The code table of a movement field
        // lists its own fields.
        [Fact]
        public void deleted_rows_take_their_lists_with_them()
        {
            hr("1");
            Start.local_exec("insert into conv_tab values ('pay', '', ''), ('employees', 'emp_id', '');" +
                " insert into conv_cod_fld values ('sex', '', '', '', 'employees', ''), ('job', '', '', '', 'employees', 'job_id');" +
                " insert into conv_mov_cod values ('code', 'الحركة', 'codes', 'id', 'name', 'employees', 'sorc_cod_id')");
            string picked = "", shown = "";
            Ui.When<convert_data>(c =>
            {
                page(c, "tabPage3");
                DataGridView coded = find<DataGridView>(c, "grd_cod_fld"), tables = find<DataGridView>(c, "grd_main_tab");
                coded.Focus();
                Ui.press(c, "but_del");
                page(c, "tabPage4");
                foreach (DataGridViewRow r in find<DataGridView>(c, "grd_cod_data").Rows)
                    if (r.Cells["cod_des_dsply"].Value.Equals("مهندس"))
                    {
                        pick(c, "grd_cod_data", r.Index, "cod_sorc_dsply", "eng");
                        picked = r.Cells["cod_sorc_dsply"].Value + " ";
                    }
                page(c, "tabPage3");
                coded.Focus();
                Ui.press(c, "but_del");
                DataGridView movs = find<DataGridView>(c, "grd_mov_cod");
                movs.CurrentCell = movs.Rows[0].Cells["f_mov_val_nam"];
                pick(c, "grd_mov_cod", 0, "f_mov_val_nam", "name");
                picked += movs.Rows[0].Cells["f_mov_val_nam"].Value + " ";
                tables.Focus();
                Ui.press(c, "but_del");
                pick(c, "grd_main_tab", 0, "fld_key", "first");
                picked += tables.Rows[0].Cells["fld_key"].Value;
                tables.Focus();
                Ui.press(c, "but_del");
                Ui.press(c, "but_del");
                Ui.Answer<msgForm>("b_cancel");
                page(c, "tabPage6");
                c.Close();
            });
            using (Ui.Messages boxes = new Ui.Messages())
            {
                Ui.menu(f, "mnu_convert");
                shown = string.Join("|", boxes.texts);
            }
            f.Close();
            Assert.Equal("eng name first", picked);
            Assert.Equal("", shown);
        }

        // Items kept in a table of their own, one row an item, under a saved mapping: each item
        // comes once into count_dtalis, with or without notes and a sign mapped; the kind gives
        // the item's event and the sign, where mapped, the amount's.
        [Theory]
        [InlineData("نوع الحركة|مبلغ الحركة|الحركة", "7:1:30000:1: 7:17:25000:1: 8:17:10000:1:")]
        [InlineData("نوع الحركة|مبلغ الحركة|الحركة|قطع او اضافة", "7:1:-30000:1: 7:17:25000:1: 8:17:10000:1:")]
        [InlineData("الملاحضات|نوع الحركة|مبلغ الحركة|الحركة", "7:1:30000:1:b 7:17:25000:1:a 8:17:10000:1:a")]
        [InlineData("الملاحضات|نوع الحركة|مبلغ الحركة|الحركة|قطع او اضافة", "7:1:-30000:1:b 7:17:25000:1:a 8:17:10000:1:a")]
        public void items_come_from_a_table_of_items(string captions, string items)
        {
            hr("0");
            Start.local_exec("insert into conv_tab values ('employees', 'emp_id', ''), ('items', 'emp_id', '');" +
                " update conv_fld_main_info set mtab_sorc_nam='employees', fsorc_nam=case fdes_nam when 'nam1' then 'first' when 'iban' then 'iban' else 'salary' end where fdes_nam in ('nam1', 'iban', 'salary');" +
                " insert into conv_cod_data_moves (cmov_sorc_cod_id_dsply, cmov_def_caption, cmov_des_cod_id_dsply, cmov_sorc_cod_id_val, cmov_des_cod_id_val, cmov_des_tab_no_val) values" +
                " ('T', 'الحركة', 'النقل', 'T', '17', '1'), ('P', 'الحركة', 'التقاعد', 'P', '1', '1'), ('F', 'نوع الحركة', 'ثابتة', 'F', '1', ''), ('+', 'قطع او اضافة', 'اضافة', '+', '1', '')," +
                " ('-', 'قطع او اضافة', 'قطع', '-', '-1', ''), ('a', 'الملاحضات', 'a', 'a', 'a', ''), ('b', 'الملاحضات', 'b', 'b', 'b', '')");
            foreach (string caption in captions.Split('|'))
                Start.local_exec("insert into conv_mov_cod (f_mov_sorc_nam, def_caption, tab_mov_cod_nam, mov_tab_sorc_nam, f_mov_des_nam) select @p0, def_caption, '', 'items', def_f_des_nam from conv_fld_deftion where def_caption=@p1",
                    new[] { "code", "kind", "amount", "sign", "note" }[new[] { "الحركة", "نوع الحركة", "مبلغ الحركة", "قطع او اضافة", "الملاحضات" }.ToList().IndexOf(caption)], caption);
            convert_saved();
            f.Close();
            Assert.Equal(items, Start.local("select group_concat(emp_no||':'||cod_id||':'||ifnull(cast(mc_money as int),'-')||':'||tab_no||':'||ifnull(descrp,''), ' ') from (select * from count_dtalis order by emp_no, cod_id)"));
            Assert.Equal("7:325000 8:210000", Start.local("select group_concat(emp_no||':'||cast(all_salary as int), ' ') from (select * from main_info order by emp_no)"));
        }

        // A SQL Server database (the stand-in's afrad) read through its catalogs: two tables joined
        // by the employee's number, the sex and the job title mapped code by code, two pay
        // columns made items of the payroll's codes (the pension a deduction). The IBAN gives the
        // swift code, and the totals are made from the items. From afrad, the personnel
        // database, the salary strip is made beside the month's reports.
        [Fact]
        public void employees_come_from_a_sql_server_database()
        {
            Start.server();
            Start.server_exec("afrad", "drop table if exists employees; drop table if exists pay;" +
                " create table employees (emp_id INTEGER, first TEXT, father TEXT, sex TEXT, job TEXT, iban TEXT, salary INTEGER);" +
                " create table pay (emp_id INTEGER, net INTEGER, transport INTEGER, pension INTEGER);" +
                " insert into employees values (7, 'سعد', 'جاسم', 'M', 'eng', 'IQ98RAFB001000000099999', 300000), (8, 'هدى', 'سالم', 'F', 'acc', 'IQ27TRIQ003000000067890', 200000);" +
                " insert into pay values (7, 295000, 25000, 30000), (8, 180000, 0, 20000);");
            string shown_texts = "";
            Ui.When<convert_data>(c =>
            {
                find<ComboBox>(c, "comboBox1").SelectedItem = "MicroSoft SQL SERVER";
                find<TextBox>(c, "textBox1").Text = "localhost";
                find<RadioButton>(c, "radioButton1").Checked = true;
                find<TextBox>(c, "textBox2").Text = "sa";
                find<TextBox>(c, "textBox3").Text = "secret";
                ComboBox databases = find<ComboBox>(c, "comboBox2");
                databases.Focus();
                databases.SelectedItem = "afrad";
                page(c, "tabPage3");
                DataGridView tables = find<DataGridView>(c, "grd_main_tab");
                foreach (string table in new[] { "employees", "pay" })
                {
                    Ui.press(c, "but_add");
                    pick(c, "grd_main_tab", tables.Rows.Count - 1, "tab_nam", table);
                    pick(c, "grd_main_tab", tables.Rows.Count - 1, "fld_key", "emp_id");
                }
                Ui.click_cell(tables, 0, "cond");
                DataGridView coded = find<DataGridView>(c, "grd_cod_fld");
                coded.Focus();
                foreach (string field in new[] { "sex", "job" })
                {
                    Ui.press(c, "but_add");
                    pick(c, "grd_cod_fld", coded.Rows.Count - 1, "f_sorc_nam", field);
                }
                Ui.edit(coded, 1, "f_des_nam", "job_id");
                page(c, "tabPage4");
                pick(c, "grd_main_data", 1, "fsorc_nam", "first");
                pick(c, "grd_main_data", 2, "fsorc_nam", "father");
                pick(c, "grd_main_data", 12, "fsorc_nam", "iban");
                pick(c, "grd_main_data", 13, "fsorc_nam", "salary");
                DataGridView codes = find<DataGridView>(c, "grd_cod_data");
                foreach (string[] m in new[] { new[] { "0", "ذكر", "M" }, new[] { "0", "انثى", "F" }, new[] { "1", "مهندس", "eng" }, new[] { "1", "محاسب", "acc" } })
                {
                    find<ComboBox>(c, "comboBox4").SelectedIndex = int.Parse(m[0]);
                    foreach (DataGridViewRow r in codes.Rows)
                        if (r.Cells["cod_des_dsply"].Value.Equals(m[1]))
                            pick(c, "grd_cod_data", r.Index, "cod_sorc_dsply", m[2]);
                }
                find<ComboBox>(c, "comboBox3").SelectedIndex = 1;
                pick(c, "grd_main_data", 14, "fsorc_nam", "net");
                page(c, "tabPage5");
                DataGridView items = find<DataGridView>(c, "grd_mov_data_mf");
                foreach (DataGridViewRow r in items.Rows)
                    if (r.Cells["fdes_val_mf"].Value.Equals("17") || r.Cells["fdes_val_mf"].Value.Equals("1"))
                        pick(c, "grd_mov_data_mf", r.Index, "fsorc_nam_mf", r.Cells["fdes_val_mf"].Value.Equals("17") ? "transport" : "pension");
                Ui.Answer<msgForm>("b_cancel");
                Ui.press(c, "but_save");
                page(c, "tabPage6");
                Ui.press(c, "button1");
                c.Close();
            });
            using (Ui.Messages shown = new Ui.Messages())
            {
                Ui.menu(f, "mnu_convert");
                // The month's reports that the conversion makes say, past 2026, that the use
                // has expired (mak_repots); the conversion itself says nothing.
                shown_texts = string.Join(" ", shown.texts.Where(t => t != "انتهت صلاحية الاستخدام يرجى تجديد الصلاحية"));
            }
            f.Close();
            Assert.Equal("", shown_texts);
            Assert.Equal("7 سعد جاسم  1 2 RAFBIQB1001 300000 25000 -30000 325000 295000|8 هدى سالم  0 3 TRIQIQBA003 200000 0 -20000 200000 180000",
                Start.local("select group_concat(emp_no||' '||emp_nam||' '||sex_no||' '||job_id||' '||swft_cod||' '||cast(salary as int)||' '||cast(mot_sum as int)||' '||cast(cut_sum as int)||' '||cast(all_salary as int)||' '||cast(end_salary as int), '|') from (select * from main_info order by emp_no)"));
            Assert.Equal("7:1:-30000 7:17:25000 8:1:-20000", Start.local("select group_concat(emp_no||':'||cod_id||':'||cast(mc_money as int), ' ') from (select * from count_dtalis order by emp_no, cod_id)"));
            FileInfo strip = new FileInfo(Path.Combine(Directory.GetCurrentDirectory(), "reports", "شهر_1_2024", "excl_rep", "شريط الراتب.xlsx"));
            using (ExcelPackage x = new ExcelPackage(strip))
            {
                ExcelWorksheet w = x.Workbook.Worksheets[1];
                Assert.Equal("مخصصات الشهادة احمد محمد علي الجبوري 138600", w.Cells[1, 8].Value + " " + w.Cells[2, 2].Value + " " + w.Cells[2, 8].Value);
            }
        }
    }
}
