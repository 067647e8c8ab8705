using System;
using System.IO;
using OfficeOpenXml;
using Xunit;

namespace gensalary2019.Tests
{
    /// <summary>Employees imported from an Excel workbook through the payroll menu.</summary>
    public class ImportTests
    {
        readonly main_form f;
        readonly string book = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "import.xlsx");

        public ImportTests()
        {
            Start.behind_gate();
            Start.fresh();
            Start.signed_in();
            f = new main_form();
            f.Show();
            // Sheet1 as the import reads it: a title row (the header), the captions, then one
            // employee a row: 0 number, 1-4 names, 7 grade, 8 job title, 10 salary, 14 the
            // marriage item, 15 the children's, 34 the IBAN.
            using (ExcelPackage x = new ExcelPackage())
            {
                ExcelWorksheet s = x.Workbook.Worksheets.Add("Sheet1");
                s.Cells[1, 1].Value = "الموظفون";
                s.Cells[2, 1].Value = "الرقم الوظيفي";
                employee(s, 3, "2001", "سعد", "جاسم", "IQ98RAFB001000000099999", "الدرجة السابعة", 302000);
                employee(s, 4, "2002", "هدى", "سالم", "IQ98", "الدرجة العاشرة", 170000);
                employee(s, 5, "2003", "كاظم", "ناصر", "", "الدرجة العشرون", 100000);
                employee(s, 6, "2004", "منى", "كريم", "", "الدرجة العاشرة", 170000);
                s.Cells[6, 15].Value = "خمسون";
                x.SaveAs(new FileInfo(book));
            }
        }

        static void employee(ExcelWorksheet s, int row, string number, string name, string father, string iban, string grade, int salary)
        {
            s.Cells[row, 1].Value = number;
            s.Cells[row, 2].Value = name;
            s.Cells[row, 3].Value = father;
            s.Cells[row, 4].Value = "علي";
            s.Cells[row, 5].Value = "الحسني";
            s.Cells[row, 8].Value = grade;
            s.Cells[row, 9].Value = "مهندس";
            s.Cells[row, 11].Value = salary;
            s.Cells[row, 15].Value = 50000;
            s.Cells[row, 16].Value = 0;
            s.Cells[row, 35].Value = iban;
        }

        // Each good row becomes an employee with its items, pension and totals, the swift code
        // taken from a valid IBAN (a bank already there is not added again); a row with an
        // unknown grade, or with an item that is no number, is reported by its number and left out. Employee 1, already there, keeps its totals
        // with a salary difference (salary1) and a stopped line.
        [Fact]
        public void employees_and_their_items_are_imported()
        {
            Start.local_exec("insert into count_dtalis (emp_no,usr_id,cod_id,mc_money,tab_no,rec_stut) values (1,1,16,-20000,1,0)");
            Start.local_exec("update count_dtalis set stop_cod=1 where emp_no=1 and cod_id=26");
            Ui.choose_file(book);
            using (Ui.Messages shown = new Ui.Messages())
            {
                Ui.menu(f, "mnu_import");
                Assert.Contains("3,4,", string.Join(" ", shown.texts));
            }
            f.Close();
            Assert.Equal("3 سعد جاسم علي الحسني RAFBIQB1001 7 302000 321800|4 هدى سالم علي الحسني  10 170000 203000",
                Start.local("select group_concat(emp_no||' '||emp_nam||' '||swft_cod||' '||deg_id||' '||cast(salary as int)||' '||cast(end_salary as int), '|') from main_info where emp_no>2"));
            Assert.Equal("426600 395800 RAFBIQB1001 RSHBIQBA002 TRIQIQBA003", Start.local("select cast(all_salary as int)||' '||cast(end_salary as int) from main_info where emp_no=1") + " " + Start.local("select group_concat(swft_cod, ' ') from swft"));
            Assert.Equal("1:-30200 25:50000", Start.local("select group_concat(cod_id||':'||cast(mc_money as int), ' ') from (select * from count_dtalis where emp_no=3 order by cod_id)"));
        }

        // Stopping the import puts back the copy of salarydb made before it.
        [Fact]
        public void a_stopped_import_leaves_salarydb_as_it_was()
        {
            Ui.choose_file(book);
            project_functions.cacel_import = true;
            Ui.menu(f, "mnu_import");
            f.Close();
            Assert.Equal(2L, Start.local("select count(*) from main_info"));
            Assert.False(File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "sxxx.sqlite")));
        }
    }
}
