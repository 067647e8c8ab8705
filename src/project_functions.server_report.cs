/*
 * Builds two Excel reports with EPPlus and saves them as .xlsx files under rep_path\excl_rep.
 * dirct_excl1 reads the employee name and iban from the local SQLite table main_info and writes
 * them into a bordered four-column sheet, with a running serial and an amount of 0. sql_server_rep
 * first reads a setting from the local SQLite table conv_contr_var and goes on only when it equals
 * "afrad". It then reads the allowance and deduction classes from a SQL Server table,
 * motiv_cut_class. In the same pass it builds the sheet's header row and one SELECT that has a
 * subquery for each class, then runs that SELECT and writes one row per employee. Both methods use
 * local_con, closconn and rep_path, which are members of this partial class.
 */
using System.Data;
namespace gensalary2019
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Data.SQLite;
    using System.Xml.XPath;
    using DevComponents.DotNetBar;
    using iTextSharp.text.xml.xmp;
    using MetroFramework.Controls;
    using MetroFramework;
    using MetroFramework.Forms;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing;
    using System.IO;
    using System.Drawing;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using System.Data.SqlClient;
    using OfficeOpenXml.Style;
    using iTextSharp;
   
    public partial class project_functions
    {
        ///  function dirct_excl


        private static void dirct_excl1()
        {
            // The same text serves as both the file name and the worksheet name.
            string fileName = "الايبانات";


            // The workbook goes to rep_path followed by the excl_rep folder, named after fileName
            // with an .xlsx extension.
            FileInfo newFile = new FileInfo(rep_path + @"\excl_rep\\" + fileName + ".xlsx");



            SQLiteCommand mycomm = new SQLiteCommand();


            mycomm.Connection = local_con();


            // Constructing the package from a FileInfo opens any workbook already at that path, so
            // a sheet with this name must not already be in that file for the Add below to
            // succeed.
            ExcelPackage excel = new ExcelPackage(newFile);
            ExcelWorksheet worksheet = excel.Workbook.Worksheets.Add(fileName);

            worksheet.View.RightToLeft = true;
            worksheet.View.ShowGridLines = true;
            // Freezing at row 2, column 1 keeps the header row in view while scrolling down
            // through the data rows.
            worksheet.View.FreezePanes(2, 1);
            worksheet.HeaderFooter.FirstHeader.CenteredText = "hjhjhjh";

            worksheet.TabColor = Color.Blue;
            // These alignments become the default for every cell; column 1 is then set to right
            // alignment below, which overrides the centring for the serial column.
            worksheet.Cells.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
            worksheet.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;


            // header   for serial
            worksheet.Cells[1, 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Font.Bold = true;
            worksheet.Cells[1, 1].Style.Font.Size = 20;
            worksheet.Column(1).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(1).Width = 8;

            worksheet.Cells[1, 1].Value = "ت";





            // header   for emp name
            worksheet.Cells[1, 2].Style.Border.Top.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 2].Style.Border.Right.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 2].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 2].Style.Border.Left.Style = ExcelBorderStyle.Thick;
            worksheet.Column(2).Width = 60;

            worksheet.Cells[1, 2].Style.Font.Bold = true;
            worksheet.Cells[1, 2].Style.Font.Size = 20;
            worksheet.Cells[1, 2].Value = "الاسم";

            // header   for amount
            worksheet.Cells[1, 3].Style.Border.Top.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 3].Style.Border.Right.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 3].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
           worksheet.Cells[1, 3].Style.Border.Left.Style = ExcelBorderStyle.Thick;
            worksheet.Column(3).Width = 30;
            worksheet.Cells[1, 3].Style.Font.Bold = true;
            worksheet.Cells[1, 3].Style.Font.Size = 20;
            worksheet.Cells[1, 3].Value = "المبلغ" ;


            // header   for iban
            worksheet.Cells[1, 4].Style.Border.Top.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 4].Style.Border.Right.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 4].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 4].Style.Border.Left.Style = ExcelBorderStyle.Thick;
            worksheet.Column(4).Width = 60;
            worksheet.Cells[1, 4].Style.Font.Bold = true;
            worksheet.Cells[1, 4].Style.Font.Size = 20;
            worksheet.Cells[1, 4].Value = "الايبان";




                       // The constant 0 gives the reader three columns, at indexes 0 to 2, which
                       // line up with sheet columns 2 to 4 under the name, amount and iban
                       // headers. Ordering by emp_nam makes the serial numbers follow name order.
                       mycomm.CommandText = "select emp_nam,0,iban from main_info order by emp_nam ";
            if (mycomm.Connection.State == ConnectionState.Closed)
                mycomm.Connection.Open();
            SQLiteDataReader myreader = mycomm.ExecuteReader();
            // a holds the sheet row last written, starting at the header row; it is raised before
            // each data row is written.
            int a = 1;
            // With no rows in main_info, the method returns before Save, so no file is written.
            if (!myreader.HasRows)
            {
                myreader.Close();
                return;
            }

            while (myreader.Read())


            {

                // For the first record a becomes 2, so the data starts below the header and the
                // serial written next is 2 - 1 = 1.
                a = a + 1;




                worksheet.Cells[a, 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[a, 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[a,1 ].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[a, 1 ].Style.Border.Left.Style = ExcelBorderStyle.Thick;

                worksheet.Cells[a, 1 ].Value = (a - 1);


                // ccol runs 1 to 3 and copies reader index ccol-1 into sheet column ccol+1. Every
                // value goes in as a string, so the amount column holds the text "0" rather than a
                // number.
                for (int ccol = 1; ccol < 4; ccol++)
                {
                    worksheet.Cells[a,ccol +1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[a,ccol +1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[a, ccol+ 1 ].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[a, ccol + 1 ].Style.Border.Left.Style = ExcelBorderStyle.Thick;

                    worksheet.Cells[a, ccol + 1].Value =  Convert.ToString(myreader.GetValue(ccol-1));
                }
              
            }

            myreader.Close();
            // The reader is closed first, and then closconn handles the command's connection.
            closconn(mycomm);
             // Save writes the package to the FileInfo path given when the package was created.
             excel.Save();



        }
        // end     function dirct_excl

        // function sql_server_rep  report for access sql server



        public static void sql_server_rep()
        {
            // str1 collects the SELECT list, one expression for each sheet column from column 2
            // onward. An employee whose emp_no appears in stop_sal gets a salary of 0.
            string str1 =
" select emp_nam,job_title_nam,degree,levl, case when emp_no not in (select emp_no from stop_sal) then salary else 0 end as salary,";


            SQLiteDataReader myreader;

            SQLiteCommand mycomm = new SQLiteCommand();


            mycomm.Connection = local_con();
            // The row with var_id 5 acts as a switch. The report runs only when its value is
            // "afrad"; a missing row or any other value returns before any file is touched.
            mycomm.CommandText = "select  var_val from conv_contr_var  where var_id=5";

            if (mycomm.Connection.State == ConnectionState.Closed)
                mycomm.Connection.Open();

            myreader = mycomm.ExecuteReader();

            if (!myreader.HasRows)
            {
                myreader.Close();
                return;
            }

            myreader.Read();
            if (Convert.ToString(myreader.GetValue(0)) != "afrad")
            {
                myreader.Close();
                return;
            }


            myreader.Close();
            // The local SQLite connection is closed here, before any SQL Server work starts.
            mycomm.Connection.Close();

            string fileName = "شريط الراتب";



            FileInfo newFile = new FileInfo(rep_path + @"\excl_rep\\" + fileName + ".xlsx");


            ExcelPackage excel = new ExcelPackage(newFile);
            ExcelWorksheet worksheet = excel.Workbook.Worksheets.Add(fileName);
            SqlDataReader myreader2;

            worksheet.View.RightToLeft = true;
            worksheet.View.ShowGridLines = true;
            worksheet.View.FreezePanes(2, 1);
            worksheet.HeaderFooter.FirstHeader.CenteredText = "hjhjhjh";

            worksheet.TabColor = Color.Blue;
            worksheet.Cells.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
            worksheet.Cells.Style.VerticalAlignment = OfficeOpenXml.Style.ExcelVerticalAlignment.Top;


            // header   for serial
            worksheet.Cells[1, 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;
            worksheet.Cells[1, 1].Style.Font.Bold = true;
            worksheet.Cells[1, 1].Style.Font.Size = 10;
            worksheet.Column(1).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(1).Width = 8;

            worksheet.Cells[1, 1].Value = "ت";

            worksheet.Cells[1, 2].Style.Font.Bold = true;
            worksheet.Cells[1, 2].Style.Font.Size = 10;

            worksheet.Column(2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(2).Width = 40;

            worksheet.Cells[1, 2].Value = "اسم الموظف";


            worksheet.Cells[1, 3].Style.Font.Bold = true;
            worksheet.Cells[1, 3].Style.Font.Size = 10;
            worksheet.Column(3).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(3).Width = 30;
            worksheet.Cells[1, 3].Value = "العنوان الوظيفي";


            worksheet.Cells[1, 4].Style.Font.Bold = true;
            worksheet.Cells[1, 4].Style.Font.Size = 10;
            worksheet.Column(4).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(4).Width = 15;
            worksheet.Cells[1, 4].Value = "الدرجة";



            worksheet.Cells[1, 5].Style.Font.Bold = true;
            worksheet.Cells[1, 5].Style.Font.Size = 10;
            worksheet.Column(5).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(5).Width = 15;
            worksheet.Cells[1, 5].Value = "المرحلة";


            worksheet.Cells[1, 6].Style.Font.Bold = true;
            worksheet.Cells[1, 6].Style.Font.Size = 10;
            worksheet.Column(6).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(6).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(6).Width = 15;
            worksheet.Cells[1, 6].Value = "الراتب الاسمي";

            worksheet.Cells[1, 7].Style.Font.Bold = true;
            worksheet.Cells[1, 7].Style.Font.Size = 10;
            worksheet.Column(7).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(7).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(7).Width = 15;
            worksheet.Cells[1, 7].Value = "فرق راتب";

            // The column-7 expression is the rounded sum of the employee's sal_mot_cut rows with
            // mc_type 3. Because of isnull, an employee with no such rows gets 0 rather than null.
            str1 = str1 + "(select isnull(round(sum(mc_money),0),0) FROM sal_mot_cut where emp_no=t1.emp_no and mc_type=3),";
            SqlCommand command = new SqlCommand();
            command.Connection = new SqlConnection("server=sql-server.example ;Initial Catalog=afrad ;User ID=<db_user>;Password=<db_password>");

            // Each class with class_type 2, taken in ord order, gets its own header cell to the
            // right of column 7 and a matching subquery in str1. This keeps the sheet columns and
            // the SELECT columns in the same order.
            command.CommandText = "SELECT class_id, [class_nam] FROM [motiv_cut_class] where class_type=2 order by ord";
            // add columns header add columns to select str
            if (command.Connection.State == ConnectionState.Closed)
                command.Connection.Open();
            myreader2 = command.ExecuteReader();
            // q2 is the last header column filled; the fixed headers end at column 7.
            int q2 = 7;

            while (myreader2.Read())
            {



                q2 = q2 + 1;

                worksheet.Cells[1, q2].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Left.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Font.Bold = true;
                worksheet.Cells[1, q2].Style.Font.Size = 10;
                worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
                worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Column(q2).Width = 15;
                worksheet.Cells[1, q2].Value = Convert.ToString(myreader2.GetValue(1));
                // For each class, the net amount adds rows where mc_type is 1 and subtracts all
                // others. The parameter name includes the column number, for example @class8, and
                // since q2 only grows, no name is used twice.
                str1 = str1 + "(select isnull(round(sum( CASE WHEN mc_type=1 then mc_money else -mc_money end ),0),0) FROM sal_mot_cut where  emp_no=t1.emp_no and class_id=@class" + q2 + "),";
                // Parameters build up on the same command and are sent with each later
                // ExecuteReader; the final SELECT refers to all of them.
                command.Parameters.AddWithValue("@class" + q2, myreader2.GetValue(0));
            }
            myreader2.Close();

            q2 = q2 + 1;
            worksheet.Cells[1, q2].Style.Font.Bold = true;
            worksheet.Cells[1, q2].Style.Font.Size = 10;
            worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(q2).Width = 20;
            worksheet.Cells[1, q2].Value = "مجموع المخصصات";
            // This total covers every class with class_type 2 by joining sal_mot_cut to
            // motiv_cut_class, so it is worked out in the database rather than by adding up the
            // sheet columns.
            str1 = str1 + "(select isnull(round(sum(CASE WHEN mc_type=1 then mc_money else -mc_money end),0),0) FROM sal_mot_cut,motiv_cut_class where emp_no=t1.emp_no and  sal_mot_cut.class_id=motiv_cut_class.class_id and class_type= 2),";

            q2 = q2 + 1;
            worksheet.Cells[1, q2].Style.Font.Bold = true;
            worksheet.Cells[1, q2].Style.Font.Size = 10;
            worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(q2).Width = 20;
            worksheet.Cells[1, q2].Value = "الراتب الكلي";

            // all_salary is read as stored in per_main_info and is not calculated here.
            str1 = str1 + "all_salary,";
            // The same command and its parameter collection are reused for the classes with
            // class_type 1.
            command.CommandText = "SELECT class_id, [class_nam] FROM [motiv_cut_class] where class_type=1 order by ord";

            myreader2 = command.ExecuteReader();
            while (myreader2.Read())
            {

                q2 = q2 + 1;

                worksheet.Cells[1, q2].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Border.Left.Style = ExcelBorderStyle.Thick;
                worksheet.Cells[1, q2].Style.Font.Bold = true;
                worksheet.Cells[1, q2].Style.Font.Size = 10;
                worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
                worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
                worksheet.Column(q2).Width = 15;
                worksheet.Cells[1, q2].Value = Convert.ToString(myreader2.GetValue(1));
                // For these classes the signs are reversed: rows with mc_type 0 add, and all
                // others subtract.
                str1 = str1 + "(select isnull(round(sum(CASE WHEN mc_type=0 then mc_money else -mc_money end),0),0) FROM sal_mot_cut where  emp_no=t1.emp_no and class_id=@class" + q2 + "),";
                command.Parameters.AddWithValue("@class" + q2, myreader2.GetValue(0));
            }

            myreader2.Close();
            q2 = q2 + 1;
            worksheet.Cells[1, q2].Style.Font.Bold = true;
            worksheet.Cells[1, q2].Style.Font.Size = 10;
            worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(q2).Width = 20;
            worksheet.Cells[1, q2].Value = "مجموع الاستقطاعات";
            // The deductions total uses the same join as the allowances total, but filters on
            // class_type 1 and uses the mc_type 0 sign rule.
            str1 = str1 + "(select isnull(round(sum(CASE WHEN mc_type=0 then mc_money else -mc_money end),0),0) FROM sal_mot_cut,motiv_cut_class where emp_no=t1.emp_no and  sal_mot_cut.class_id=motiv_cut_class.class_id and class_type= 1),";



            q2 = q2 + 1;
            worksheet.Cells[1, q2].Style.Font.Bold = true;
            worksheet.Cells[1, q2].Style.Font.Size = 10;
            worksheet.Column(q2).Style.Numberformat.Format = "###,###,###";
            worksheet.Column(q2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            worksheet.Column(q2).Width = 20;
            worksheet.Cells[1, q2].Value = "الراتب الصافي";
            // t1 is the alias that every correlated subquery matches on through emp_no. Rows
            // flagged in emp_del are left out.
            str1 = str1 + "end_salary from per_main_info t1 where emp_del=0";


            // maxcol is the last header column. For example, with 2 classes of type 2 and 3 of
            // type 1: those classes take columns 8-9, the allowances total takes 10, all_salary
            // 11, the type-1 classes 12-14, the deductions total 15, and the net salary 16. The
            // SELECT then returns 15 values, at indexes 0 to 14.
            int maxcol = q2;
             
            command.CommandText = str1;

            myreader2 = command.ExecuteReader();
            int r2 = 1;
            // If no employees match, the package is disposed without Save, so no file is written.
            if (!myreader2.HasRows)
            {
                myreader2.Close();
                command.Connection.Close();
                excel.Dispose();
                return;
            }

            while (myreader2.Read())
            {
                r2 = r2 + 1;
                // The first four values (name, job title, degree and levl) go into columns 2 to 5
                // as strings. Column 1 gets the serial, r2 - 1.
                q2 = 1;
                for (; q2 < 5; q2++)
                {
                    worksheet.Cells[r2, 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;

                    worksheet.Cells[r2, 1].Value = (r2 - 1);

                    worksheet.Cells[r2, q2 + 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Value = Convert.ToString(myreader2.GetValue(q2 - 1));

                }

                // From index 4 onward, each value lands one column to its right, up to maxcol, and
                // is converted with Convert.ToInt32. A decimal is rounded, a value outside the
                // Int32 range throws, and a DBNull throws. The isnull wrappers in the subqueries
                // make those columns arrive as 0.
                q2 = 5;
                for (; q2 < maxcol; q2++)
                {
                    worksheet.Cells[r2, 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;

                    worksheet.Cells[r2, 1].Value = (r2 - 1);

                    worksheet.Cells[r2, q2 + 1].Style.Border.Top.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Right.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Style.Border.Left.Style = ExcelBorderStyle.Thick;
                    worksheet.Cells[r2, q2 + 1].Value = Convert.ToInt32(myreader2.GetValue(q2 - 1));
                }


            }
            myreader2.Close();
            command.Connection.Close();
            // The report is saved only after every employee row has been written and the SQL
            // Server connection has been closed.
            excel.Save();
        }


        // end     function sql_server_rep

    }
}
