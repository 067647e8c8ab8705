/*
 * Builds the month's report folders, fills them with PDF reports laid out from field definitions
 * in a local SQLite database, and opens that folder on request. mak_repots prepares the folder for
 * the payroll month and stores it in the shared rep_path. It then runs the report generators in a
 * fixed order; the PDF ones read their report list from report_tab and call creat_pdf once per
 * report. creat_pdf reads the report's fields from report_field, runs the report query, and writes
 * a right-to-left table with serial numbers, optional row totals and optional group totals. It
 * works through static fields shared by every call (doc, table, headers, checknewp,
 * objTextEvents), so reports are built one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using EX = System.Runtime.InteropServices;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using OfficeOpenXml;
using System.Linq;
using System.Diagnostics;


namespace gensalary2019
{
    public partial class project_functions
    {     

        #region "تنفيذ تقارير بي دي اف عامة"
        /// <summary>
        /// Writes one report to rep_path\pdf_rep\&lt;rep_nam1&gt;.pdf. It returns true when the
        /// data has no rows, and then no file is created; it returns false after writing the file.
        /// sel is the query and is used only when rr is null. numgrp is the number of leading group
        /// fields. An hsum above zero adds a row-total column of that width, and a csum above zero
        /// adds total rows at the end.
        /// </summary>
        static bool creat_pdf( String sel, DataTable rr, string rep_no1, string rep_nam1, string psize, int landscap, int numgrp, int hsum, int csum, DateTime pda)
        {
            // "a3" and "a2" are used as given, and anything else falls back to A4. A landscap of 1
            // turns the page sideways. These margins are replaced once the header and footer sizes
            // are known.
            switch (psize)
                {
                    case "a3":
                        if (landscap == 1)
                            doc = new Document(PageSize.A3.Rotate(), 40, 40, 80, 40);
                        else
                            doc = new Document(PageSize.A3, 40, 40, 80, 40);
                        break; ;
                    case "a2":
                        if (landscap == 1)
                            doc = new Document(PageSize.A2.Rotate(), 40, 40, 80, 40);
                        else
                            doc = new Document(PageSize.A2, 40, 40, 80, 40);

                        break;
                    default:
                        if (landscap == 1)
                            doc = new Document(PageSize.A4.Rotate(), 40, 40, 80, 40);
                        else
                            doc = new Document(PageSize.A4, 40, 40, 80, 40);

                        break;
                }
            objTextEvents = new ITextEvents();
            List<int> widths = new List<int>(); // for width
            FileStream fs = null;
            SQLiteCommand cmdrnhead = new SQLiteCommand();
            cmdrnhead.Connection = local_con();
            SQLiteCommand cmddata = new SQLiteCommand();
            cmddata.Connection = local_con();
            int n = 0;
            string path = rep_path + "\\pdf_rep\\" + rep_nam1 + ".pdf";
            // Fields come in forder order, which must match the columns of the report query,
            // because rows are printed by the same positions.
            cmdrnhead.CommandText = "SELECT [f_caption],[newp],fwidth  FROM [report_field] where [rep_no]=@rep_no  order by [forder]";
            cmdrnhead.Parameters.AddWithValue("@rep_no", rep_no1);
            if (cmdrnhead.Connection.State == ConnectionState.Closed) cmdrnhead.Connection.Open();
            SQLiteDataReader trnheads = cmdrnhead.ExecuteReader();
            n = 0;
            headers.Clear();
            widths.Clear();
            checknewp.Clear();
            checknewp.Columns.Clear();
            checknewp.Columns.Add("fval", typeof(string));
            checknewp.Columns.Add("caption", typeof(string));
            checknewp.Columns.Add("newp", typeof(int));
            // With column totals, the grand-total row is added first, so it is always row 0 of
            // checknewp and is printed last.
            if (csum > 0)
            {
                DataRow root1 = checknewp.NewRow();
                root1["fval"] = "all";
                root1["caption"] = "المجموع الكلي";
                root1["newp"] = 0;
                checknewp.Rows.Add(root1);
            }
            while (trnheads.Read())
            {
                // Each of the first numgrp fields becomes a checknewp row holding its caption and
                // its newp flag, and gets no table column.
                if (n < numgrp)
                {
                    DataRow root = checknewp.NewRow();
                    root["fval"] = "";
                    root["caption"] = Convert.ToString(trnheads.GetValue(0));
                    root["newp"] = Convert.ToInt32(trnheads.GetValue(1));
                    checknewp.Rows.Add(root);
                }
                else
                {
                    headers.Add(Convert.ToString(trnheads.GetValue(0)));
                    // A decimal total column, named by the field's position, is added for every
                    // shown field except the first, which the row loop also never sums. Example:
                    // with numgrp 2 and five fields, fields 0 and 1 become group rows and 2 to 4
                    // become headers. The total columns are "3" and "4", starting at checknewp
                    // column index 3.
                    if (csum > 0 && n > numgrp)
                    {
                       checknewp.Columns.Add(  Convert.ToString(n).Trim() , typeof(decimal));
                        // New columns start at zero in every existing row.
                        for (int k = 0; k < checknewp.Rows.Count; k++)
                        {
                            checknewp.Rows[k][checknewp.Columns.Count-1] = 0;
                        }
                    }

                    widths.Add(Convert.ToInt32(trnheads.GetValue(2)));

                }
                n++;
            }

            int wid = widths.Count;
            // The row-total header's width is the hsum value itself.
            if (hsum > 0)
            {
                headers.Add("المجموع");
                widths.Add(hsum);
                wid++;
            }
            // The extra slot holds the serial-number column.
            float[] widtable = new float[wid + 1];


            table = new PdfPTable(wid + 1);
            // Widths are stored in reverse, with the serial column in the last slot, to match the
            // right-to-left cell order. Example: widths 30, 50, 20 become 20, 50, 30, followed by
            // the serial width.
            for (int i = 0; i < wid; i++) widtable[i] = widths[wid - 1 - i];
            table.HeaderRows = 1;
            table.DefaultCell.UseAscender = true;
            table.DefaultCell.UseDescender = true;
            table.RunDirection = PdfWriter.RUN_DIRECTION_RTL;
            table.WidthPercentage = 100;
            closconn(cmdrnhead);
            // A caller may pass the data ready; otherwise the report query runs on the local
            // database.
            if (rr == null)
            {
                rr = new DataTable();
                cmddata.CommandText = sel;
                if (cmddata.Connection.State == ConnectionState.Closed) cmddata.Connection.Open();
                SQLiteDataReader torderd = cmddata.ExecuteReader();
                rr.Load(torderd);
                closconn(cmddata);
            }

            // This return comes before the FileStream is opened, so an empty report leaves no file
            // and doc is never opened.
            if (rr.Rows.Count == 0)
                return true;
            // FileMode.Create replaces a file of the same name left by an earlier run.
            fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
            PdfWriter writer = PdfWriter.GetInstance(doc, fs);
            writer.PageEvent = objTextEvents;
            // The serial column gets 8 units per digit of the row count, so 250 rows give 3 digits
            // and a width of 24.
            widtable[wid] = Convert.ToString(rr.Rows.Count).Length * 8;
            table.SetTotalWidth(widtable);
            pri_header();
            // The header uses the first data row, which exists because empty data has already
            // returned.
            objTextEvents.h_txt_tab = header_stting(rep_nam1,pda,numgrp,rr.Rows[0]);
            objTextEvents.f_txt_tab = footer_stting();
            // The top margin is 40 per header row and the bottom margin is 30 per footer row,
            // counting at least one row each. Three header rows and two footer rows give 120 and
            // 60.
            float heading = objTextEvents.f_txt_tab.Rows.Count ;
            if (heading == 0) heading = 1;
            float heading1 = objTextEvents.h_txt_tab.Rows.Count;
            if (heading1 == 0) heading1 = 1;
            doc.SetMargins(40, 40, heading1 * 40, heading * 30);
            if (rr.Rows.Count > 0)
                doc.Open();

            // For each data row, grop_ch is called first, then the serial number is printed, then
            // the values from column numgrp on.
            for (int i = 0; i < rr.Rows.Count; i++)
            {
                grop_ch(rr.Rows[i], numgrp, hsum);
                print_tab_txt(Convert.ToString(i + 1), 'c', BaseColor.Black, 14);

                if (hsum > 0)
                {
                    // The value at column numgrp is printed without being added. Every later
                    // column is converted to decimal, printed and summed into a final cell.
                    // Example: "Name", 100, 50 print as they are, followed by 150.
                    decimal hss = 0;
                    print_tab_txt(Convert.ToString(rr.Rows[i][numgrp]), 'l', BaseColor.Black, 14);
                    for (int k = numgrp + 1; k < rr.Columns.Count; k++)
                    {
                        hss = hss + Convert.ToDecimal(rr.Rows[i][k]);
                        print_tab_txt(Convert.ToString(rr.Rows[i][k]), 'l', BaseColor.Black, 14);
                    }

                    print_tab_txt(Convert.ToString(hss), 'l', BaseColor.Black, 14);
                }
                else
                {
                    for (int k = numgrp ; k < rr.Columns.Count; k++)
                    {
                        print_tab_txt(Convert.ToString(rr.Rows[i][k]), 'l', BaseColor.Black, 14);
                    }
                }

                // Total rows are printed only after the last data row, from whatever values
                // checknewp holds by then.
                if (i == rr.Rows.Count - 1)
                {
                        if (checknewp.Rows.Count > 0 )
                        {
                            if (csum > 0)
                            {
                                string stt = "مجموع ";
                                // With row totals, an extra line starts with a blank serial cell
                                // followed by the grand-total row's values.
                                if (hsum != 0)
                                {
                                    print_tab_txt(" ", 'c', BaseColor.Black, 14);
                                    for (int k = 3; k < checknewp.Columns.Count; k++)
                                        print_tab_txt(Convert.ToString(checknewp.Rows[0][k]), 'l', BaseColor.Black, 14);
                                }
                                // Group rows print from the last group up to row 0. Each line has
                                // a blank serial cell, a red caption, and red totals from column
                                // index 3 on. Every caption except row 0's is prefixed with the
                                // word for "total of", so the grand total shows its caption alone.
                                for (int k = checknewp.Rows.Count - 1; k > -1; k--)
                                {
                                    if (k == 0) stt = "";
                                    print_tab_txt(" ", 'c', BaseColor.Black, 14);
                                    print_tab_txt(stt + Convert.ToString(checknewp.Rows[k][1]), 'l', BaseColor.Red, 14);
                                    for (int j = 3; j < checknewp.Columns.Count; j++)
                                    {
                                         print_tab_txt(Convert.ToString(checknewp.Rows[k][j]), 'l', BaseColor.Red, 14);
                                   }
                                }

                            }
                        }
                }
            }


            // The table is added only once it is complete, so the whole document is one table
            // across all pages.
            doc.Add(table);
            // Close the document
            doc.Close();

            fs.Close();
            return false;
        }

        //============================= بداية انشاء تقارير البياني البديلةطباعة تقارير مثبتة 
        static bool error_pdf_rep(DateTime pda)
        {
            // errors becomes true whenever creat_pdf returns false, which it does after writing a
            // file; a report whose query returns no rows leaves errors as it was.
            bool errors = false;
            SQLiteCommand cmdname = new SQLiteCommand();
            cmdname.Connection = local_con();
            cmdname.CommandType = CommandType.Text;
            // Only type 2 reports are built here, in torder order. The columns map in order to
            // creat_pdf's query, number, name, paper size, landscape flag, group count, row-total
            // width and column-total flag.
            cmdname.CommandText = "SELECT [sel_rep] ,[rep_no],rep_nam,ptyp,landscp,numgrp,hsum,csum  FROM [report_tab] where rep_typ=2 order by torder";
            if (cmdname.Connection.State == ConnectionState.Closed) cmdname.Connection.Open();
            SQLiteDataReader tr = cmdname.ExecuteReader();
            while (tr.Read())
            {
             if ( !creat_pdf( Convert.ToString(tr.GetValue(0)), null, Convert.ToString(tr.GetValue(1)), Convert.ToString(tr.GetValue(2)),  Convert.ToString(tr.GetValue(3)), Convert.ToInt16(tr.GetValue(4)), Convert.ToInt32(tr.GetValue(5)), Convert.ToInt32(tr.GetValue(6)), Convert.ToInt32(tr.GetValue(7)), pda))
                    errors = true;


            }
            tr.Close(); cmdname.Connection.Close();
               
                     
     

            return errors;

        }
        //============================= نهاية انشاء تقارير البياني البديلة طباعة تقارير مثبتة 
        //============================= بداية انشاء تقارير البياني البديلةطباعة تقارير ديناميكية 
        static void dinmc_pdf_rep(DateTime pda)
        {
            SQLiteCommand cmdname = new SQLiteCommand();
            cmdname.Connection = local_con();
            cmdname.CommandType = CommandType.Text;
            // Type 0 reports are read the same way, and creat_pdf's result is not checked.
            cmdname.CommandText = "SELECT [sel_rep] ,[rep_no],rep_nam,ptyp,landscp,numgrp,hsum,csum  FROM [report_tab] where rep_typ=0 order by torder";
            if (cmdname.Connection.State == ConnectionState.Closed) cmdname.Connection.Open();
            SQLiteDataReader tr = cmdname.ExecuteReader();
            while (tr.Read())
            {
                creat_pdf(Convert.ToString(tr.GetValue(0)), null, Convert.ToString(tr.GetValue(1)), Convert.ToString(tr.GetValue(2)), Convert.ToString(tr.GetValue(3)), Convert.ToInt16(tr.GetValue(4)), Convert.ToInt32(tr.GetValue(5)), Convert.ToInt32(tr.GetValue(6)), Convert.ToInt32(tr.GetValue(7)), pda);

            }
            tr.Close(); cmdname.Connection.Close();

        }

        //==============================
        #endregion

        #region "عرض وانشاء التقارير"
        //====================================== عرض التقارير
        public static void brows_repots()
        {
            // When stop_sys__msg returns true, nothing is opened.
            if (stop_sys__msg()) return;
            DateTime pda = Convert.ToDateTime(contr_var[13][1]);
            string path = Directory.GetCurrentDirectory() + "\\reports\\";
            // The folder is the one mak_repots builds, that of the payroll month (contr_var[13][1]):
            // the month number without a leading zero, then the year.
            path = path + "شهر_" + pda.Month.ToString() + "_" + pda.Year.ToString();
            if (Directory.Exists(path))
            {
                // Process.Start on a folder path opens it in the system's file browser.
                Process.Start(path);
            }
            else
            {
                // The folder is missing when mak_repots has not built it for this month.
                MessageBox.Show("التقارير غير موجودة");
            }



        }
        //====================================== انشاء التقارير المثبتة في السجلات
        public static void mak_repots()
        {
            // pda is the current time. When the year passes a fixed limit, a message is shown and
            // the method carries on.
            DateTime pda = DateTime.Now;
            if (pda.Year > 2026)
            {
                MessageBox.Show("انتهت صلاحية الاستخدام يرجى تجديد الصلاحية");
            }
            // The reports' folder is that of the payroll month, where brows_repots looks; pda stays
            // the time of printing, the reports' stamp.
            DateTime mdate = Convert.ToDateTime(contr_var[13][1]);

            // The report generators build their file paths from rep_path, so it must be set before
            // they run.
            rep_path = Directory.GetCurrentDirectory() + "\\reports\\";
            bool rep_ok = false; ;
            if (!Directory.Exists(rep_path))
            {
                Directory.CreateDirectory(rep_path);
            }
            rep_path = rep_path + "شهر_" + mdate.Month.ToString() + "_" + mdate.Year.ToString();
            // An existing month folder is deleted with all its contents and rebuilt, so each run
            // starts with empty excl_rep and pdf_rep folders.
            if (Directory.Exists(rep_path))
            {
                bool InvalidPathException = false;
                bool chik = true;
                // The loop repeats until the folders are rebuilt. A "Could not find a part" error
                // sets a flag so later tries only create the folders without deleting. Any other
                // error asks the user to close the month's report files, and the next pass tries
                // again.
                while (chik)
                {
                    try
                    {
                        if ( !InvalidPathException)  Directory.Delete(rep_path, true);
                        Directory.CreateDirectory(rep_path);
                        Directory.CreateDirectory(rep_path + "\\excl_rep");
                        Directory.CreateDirectory(rep_path + "\\pdf_rep");
                        rep_ok = true;
                        chik = false;
                    }
                   
                   catch (Exception mys)
                    {
                        if (mys.Message.Substring(0,21 ) == "Could not find a part")
                            InvalidPathException = true;
                        else
                           MessageBox.Show("فايلات التقارير للشهر الحالي مفتوحة يجب غلقها");
                    }
                }
            }
            else
            {
                Directory.CreateDirectory(rep_path);
                Directory.CreateDirectory(rep_path + "\\excl_rep");
                Directory.CreateDirectory(rep_path + "\\pdf_rep");
                rep_ok = true;
            }
            // The generators run only once the folders exist: type 2 PDFs first, then the other
            // Excel and PDF generators, and type 0 PDFs last.
            if (rep_ok)
            {
                error_pdf_rep(pda);
                const_excl_rep();
                const_pdf_rep(pda);
                dinmc_excl_rep();
                dirct_excl1();
                dinmc_pdf_rep(pda);
            }

        }
        #endregion
    }
}
