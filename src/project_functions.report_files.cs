/*
 * Builds payroll payment exports from the local SQLite database: a pipe-delimited CSV of
 * transfers, per-bank and per-report Excel workbooks, and the building blocks of a paginated PDF
 * report made with iTextSharp. The export paths each open a command on local_con(), read the rows,
 * then close the reader and the connection. creat_excl is the common Excel writer; const_excl2,
 * const_excl_dirct_pay and dinmc_excl_rep only build the SQL and the sheet name for it. The PDF
 * helpers share static state of the partial class: the table and doc being written, the group
 * table checknewp, the headers list, objTextEvents and the emp_co counter. grop_ch runs once per
 * data row, before the row is printed, to emit subtotals and break pages when a group value
 * changes.
 */
using MetroFramework;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace gensalary2019
{
    public partial class project_functions
    {
        /// <summary>
        /// Writes one CSV payment file of pipe-separated records. pay_typ "dirct_pay" selects
        /// amounts from emp_fees; otherwise salaries come from end_salary. The SQL is chosen from
        /// fnam, or from cond when cond is not empty. No file is created when the query returns no
        /// rows.
        /// </summary>
        private static void strt_const_excl1(string cond, string fnam, string pay_typ)
        {
            DateTime nowdt = DateTime.Now;

            // The eleven header fields match, in order, the eleven values written for each record:
            // a built reference, the value date, result columns 1 to 8, and the literal SLEV.
            string txtrep = "Reference|Value Date|Payer Name|Payer Account|Amount|Currency|Receiver BIC|Beneficiary Name|Beneficiary Account|Remittance Information|Details of Charges" + System.Environment.NewLine;
            SQLiteDataReader sqlireader = null;

            SQLiteCommand cmdsqli = new SQLiteCommand();
            cmdsqli.Connection = local_con();
            cmdsqli.CommandType = CommandType.Text;
            // Direct payments keep only IBANs 23 characters long and non-zero fee amounts. A null
            // or blank note is replaced by a fixed text, and the caller's cond is appended after
            // the cross join.
            if (pay_typ == "dirct_pay")
                cmdsqli.CommandText = "select main_info.emp_no || usr_id,ofc_nam,ofc_cont_nam,emp_fees.money_amount,nam_cu, main_info.swft_cod,emp_nam,iban,CASE WHEN" +
                 "  emp_fees.notes is null or trim(emp_fees.notes)='' THEN " +
                 "  'لا يوجد' ELSE emp_fees.notes END from main_info " +
                 " inner join emp_fees on emp_fees.emp_no=main_info.emp_no " +
                 " and   length(iban)=23 and emp_fees.money_amount<>0" +
                 " inner join  Currency_tbl on main_info.Currency=Currency_tbl.id_cu cross join office_info " + cond;
            else
            {               
                // Both salary queries exclude anyone whose emp_no||usr_id key has a vacation with
                // code 14 or 15. The first also keeps only pay_id=1, 23-character IBANs, and IBANs
                // whose characters 5 to 8 differ from the same characters of the office account.
                // The second keeps pay_id=0 and has no IBAN filter.
                if (fnam == "المصارف")
                    cmdsqli.CommandText = "select emp_no || usr_id,ofc_nam,ofc_cont_nam,end_salary,nam_cu, main_info.swft_cod,emp_nam,iban," +
                    "'راتب' from main_info " +
                    " inner join Currency_tbl on main_info.Currency=Currency_tbl.id_cu " +
                    " and main_info.emp_no ||  main_info.usr_id not in " +
                    " (select emp_no || usr_id from vacations where vac_cod=14  or vac_cod=15) and " +
                    " end_salary<>0 and pay_id=1 cross join office_info where substr(iban,5,4)<>substr(ofc_cont_nam,5,4) and length(iban)=23 ";
                else if (fnam == "كاش")
                    cmdsqli.CommandText = "select emp_no || usr_id,ofc_nam,ofc_cont_nam,end_salary,nam_cu, main_info.swft_cod,emp_nam,iban," +
                    "'راتب' from main_info " +
                    " inner join Currency_tbl on main_info.Currency=Currency_tbl.id_cu " +
                    " and main_info.emp_no ||  main_info.usr_id not in " +
                    " (select emp_no || usr_id from vacations where vac_cod=14  or vac_cod=15) and " +
                    " end_salary<>0 and pay_id=0 cross join office_info ";

                // A non-empty cond replaces whichever query fnam chose. It keeps pay_id=1 and
                // 23-character IBANs, and cond supplies the rest of the WHERE clause.
                if (cond != "")
                    cmdsqli.CommandText = "select emp_no || usr_id,ofc_nam,ofc_cont_nam,end_salary,nam_cu, main_info.swft_cod,emp_nam,iban," +
                    "'راتب' from main_info " +
                    " inner join Currency_tbl on main_info.Currency=Currency_tbl.id_cu " +
                    " and main_info.emp_no ||  main_info.usr_id not in " +
                    " (select emp_no || usr_id from vacations where vac_cod=14  or vac_cod=15) and " +
                    "  length(iban)=23 and end_salary<>0 and pay_id=1 cross join office_info  " + cond;
            }

            cmdsqli.Connection.Open();
            sqlireader = cmdsqli.ExecuteReader();
            // An empty result returns here, after closing the reader and the connection, so no
            // empty file is written.
            if (!sqlireader.HasRows) { sqlireader.Close(); cmdsqli.Connection.Close(); return; }
            // datestr is yyyyMMdd with month and day padded to two digits, for example month 3 and
            // day 5 of a year give "...0305". It serves as the value date and as part of both the
            // reference and the file name.
            string datestr = Convert.ToString(nowdt.Year);
            if (nowdt.Month < 10)
                datestr = datestr + "0" + Convert.ToString(nowdt.Month);
            else datestr = datestr + Convert.ToString(nowdt.Month);
            if (nowdt.Day < 10)
                datestr = datestr + "0" + Convert.ToString(nowdt.Day);
            else datestr = datestr + Convert.ToString(nowdt.Day);

            while (sqlireader.Read())
            {
                // The reference is result column 0 (emp_no||usr_id) followed by datestr and the
                // hour, minute and second without padding. At 9:05:07 the suffix is "957".
                // DateTime.Now is read again for each row, so rows written in different seconds
                // get different suffixes.
                txtrep = txtrep + Convert.ToString(sqlireader.GetValue(0)).Trim() + datestr + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + "|" + datestr + "|" + Convert.ToString(sqlireader.GetValue(1)).Trim() + "|" +
                    Convert.ToString(sqlireader.GetValue(2)).Trim() + "|" + Convert.ToString(sqlireader.GetValue(3)).Trim() + "|" + Convert.ToString(sqlireader.GetValue(4)).Trim() + "|" +
                    Convert.ToString(sqlireader.GetValue(5)).Trim() + "|" + Convert.ToString(sqlireader.GetValue(6)).Trim() + "|" + Convert.ToString(sqlireader.GetValue(7)).Trim() + "|" + Convert.ToString(sqlireader.GetValue(8)).Trim() + "|SLEV";
                // HasRows stays true once the result had rows, so every record, the last one
                // included, ends with a newline.
                if (sqlireader.HasRows)
                    txtrep = txtrep + System.Environment.NewLine;
            }
            sqlireader.Close(); cmdsqli.Connection.Close();
            if (pay_typ == "dirct_pay")
                fnam += "_دفع مباشر";
            // Encoding to UTF-8 bytes and decoding them back gives the same string as txtrep.
            // File.WriteAllText then writes it in its default UTF-8 encoding.
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] encodedBytes = utf8.GetBytes(txtrep);
            String utfout = utf8.GetString(encodedBytes);
            // The file name ends with datestr and then the second, minute and hour, unpadded and
            // in that order. At 9:05:07 this is "_759", so runs in the same second overwrite each
            // other's file.
            File.WriteAllText(rep_path + "\\excl_rep\\" + fnam + "_" + datestr + "_" + DateTime.Now.Second.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Hour.ToString() + ".csv", utfout);
        }

        /// <summary>
        /// Writes one Excel workbook per row of the swft table, then one for all bank transfers and
        /// one for cash. Each workbook uses the field layout of report 12 and holds the employee
        /// name and net salary.
        /// </summary>
        private static void const_excl2()
        {
            string cond = "";
            DataView banks = creatDataView("select swft_cod,swft_nam from swft");
            for (int i = 0; i < banks.Count; i++)
            {
                // A bank's rows are those whose swft_cod starts with that bank's code (LIKE prefix
                // match). Quotes in the code are doubled so that it stays one SQL string literal.
                cond = "select emp_nam,end_salary from main_info where end_salary>0 and pay_id=1 and " +
                "emp_no || usr_id not in( select emp_no || usr_id from vacations where " +
                " vac_cod=14  or  vac_cod=15) and swft_cod LIKE'" + Convert.ToString(banks[i]["swft_cod"]).Replace("'", "''") + "%'";
                creat_excl(cond, "12", Convert.ToString(banks[i]["swft_nam"]));
            }
            // Lists bank-paid salaries whose IBAN characters 5 to 8 differ from the office
            // account's. This is the same filter the matching CSV query in strt_const_excl1 uses.
            cond = "select emp_nam,end_salary  from main_info cross join office_info "+
                    " where main_info.emp_no ||  main_info.usr_id not in " +
                    " (select emp_no || usr_id from vacations where vac_cod=14  or vac_cod=15) and " +
                    " end_salary<>0 and pay_id=1   and substr(iban,5,4)<>substr(ofc_cont_nam,5,4) and length(iban)=23 ";
            creat_excl(cond, "12", "المصارف");

            // Cash salaries are pay_id=0 rows with a positive end_salary, excluding the same
            // vacation codes 14 and 15.
            cond = "select emp_nam,end_salary from main_info where end_salary>0 and pay_id=0 and " +
                "emp_no || usr_id not in( select emp_no || usr_id from vacations where " +
                " vac_cod=14  or  vac_cod=15) ";
            creat_excl(cond, "12", "الكاش");
        }

        /// <summary>
        /// Writes one direct-payment workbook per bank, matching swft_cod exactly rather than by
        /// prefix. Only fees with a non-zero amount (money_amount used as a truth value) and a
        /// 23-character IBAN are included.
        /// </summary>
        private static void const_excl_dirct_pay()
        {

            string cond = "";
            DataView banks = creatDataView("select swft_cod,swft_nam from swft");
            for (int i = 0; i < banks.Count; i++)
            {
                cond ="select main_info.emp_nam,emp_fees.money_amount from emp_fees inner JOIN main_info ON emp_fees.emp_no = main_info.emp_no and   length(iban)=23 and emp_fees.money_amount and main_info.swft_cod='" + Convert.ToString(banks[i]["swft_cod"]).Replace("'", "''") + "'";
                creat_excl(cond, "12", Convert.ToString(banks[i]["swft_nam"]) + "_دفع مباشر");
            }
        }

        /// <summary>
        /// Runs the three export groups in a fixed order. Each Excel export goes to its own file,
        /// named after its sheet.
        /// </summary>
        private static void const_excl_rep()
        {            
            const_excl1();
            const_excl2();
            const_excl_dirct_pay();
        }

        /// <summary>
        /// Each report_tab row with rep_typ=1 defines one Excel report: sel_rep is the query,
        /// rep_no selects the columns in report_field, and rep_nam names the sheet and the file.
        /// Reports are produced in torder order.
        /// </summary>
        private static void dinmc_excl_rep()
        {
            SQLiteDataReader sqlrdr = null;
            SQLiteCommand sqlcommand = new SQLiteCommand();
            sqlcommand.Connection = local_con();
            sqlcommand.CommandType = CommandType.Text;
            sqlcommand.CommandText = "SELECT [sel_rep] ,[rep_no],rep_nam  FROM [report_tab] where rep_typ=1 order by torder";
            if (sqlcommand.Connection.State == ConnectionState.Closed)
                sqlcommand.Connection.Open();
            sqlrdr = sqlcommand.ExecuteReader();
            while (sqlrdr.Read())
            {
                creat_excl(Convert.ToString(sqlrdr.GetValue(0)), Convert.ToString(sqlrdr.GetValue(1)) ,Convert.ToString(sqlrdr.GetValue(2)));
            }
            sqlrdr.Close(); sqlcommand.Connection.Close();
        }

        /// <summary>
        /// Returns an empty table with columns f1, f2, f3 and repate and no rows; callers fill it.
        /// </summary>
        private static DataTable footer_stting()
        {
            DataTable dt = new DataTable();
            dt.Clear();
            dt.Columns.Add("f1");
            dt.Columns.Add("f2");
            dt.Columns.Add("f3");
            dt.Columns.Add("repate");
            return dt;
        }

        /// <summary>
        /// Builds the PDF page-header table. Row 0 holds the title, the payroll month/year from
        /// contr_var[13][1], a fixed label and the print time. Following rows pair group captions
        /// with their current values, three caption/value pairs per row.
        /// </summary>
        private static DataTable header_stting(string rep_title, DateTime pda, int numgrp1, DataRow dr)
        {
            // minsec is HH:mm:ss with each part padded to two digits, for example 9:05:07 becomes
            // "09:05:07". The date next to it is left unpadded, d/M/yyyy.
            string minsec = "";
            if (pda.Hour.ToString().Length == 1)
                minsec = minsec + "0" + pda.Hour.ToString() + ":";
            else minsec = minsec + pda.Hour.ToString() + ":";
            if (pda.Minute.ToString().Length == 1)
                minsec = minsec + "0" + pda.Minute.ToString() + ":";
            else minsec = minsec + pda.Minute.ToString() + ":";
            if (pda.Second.ToString().Length == 1)
                minsec = minsec + "0" + pda.Second.ToString();
            else minsec = minsec + pda.Second.ToString();

            DataTable dt = new DataTable();
            dt.Clear();
            dt.Columns.Add("h1");
            dt.Columns.Add("h2");
            dt.Columns.Add("h3");
            dt.Columns.Add("h4");
            dt.Columns.Add("h5");
            dt.Columns.Add("h6");
            dt.Columns.Add("repate");
            DataRow dw = dt.NewRow();
            // contr_var[13][1] must convert to a DateTime; only its month and year are shown,
            // unpadded, for example "3/2019".
            DateTime mdate = Convert.ToDateTime(contr_var[13][1]);
            dw["h1"] = ""; dw["h2"] = ""; dw["h3"] = rep_title; dw["h4"] = (mdate.Month.ToString() + "/" + mdate.Year.ToString()); dw["h5"] = "طبع"; dw["h6"] = pda.Day.ToString() + "/" + pda.Month.ToString() + "/" + pda.Year.ToString() + "     " + minsec; dw["repate"] = "1";
            dt.Rows.Add(dw);
            if (numgrp1 > 0)
            {
                // nrpat is the number of rows needed for the caption/value pairs at three pairs
                // per row, rounded up. Below 4 groups it is 1; 6 gives 2 and 7 gives 3.
                int nrpat = numgrp1;
                if (nrpat < 4)
                    nrpat = 1;
                else
                {
                    if (nrpat % 3 == 0)
                        nrpat = nrpat / 3;
                    else nrpat = (nrpat / 3) + 1;
                }
                int j4 = 0;
                for (int j5 = 0; j5 < nrpat; j5++)
                {
                    // Each pair row is pre-filled with spaces in all six cells so that cells
                    // without a pair are still set.
                    dw = dt.NewRow(); j4 = 0; for (int j6 = 0; j6 < 6; j6++) { dw[j6] = " "; } dw["repate"] = "1"; dt.Rows.Add(dw);
                }
                j4 = 0;
                // When checknewp has one more row than numgrp1, its first row has no pair of its
                // own and is skipped. Values are still read from dr starting at index 0.
                if (checknewp.Rows.Count > numgrp1)
                    j4 = 1;
                int k3 = 0;
                for (int ii = 1; ii < nrpat + 1; ii++)
                {
                    // Pair k3 goes to row k3/3+1, caption in column (k3%3)*2 and value in the next
                    // column. grop_ch later rewrites the values using this same position.
                    for (int j = 0; (j < 6 && j4 < (checknewp.Rows.Count)); j += 2)
                    {
                        dt.Rows[ii][j] = Convert.ToString(checknewp.Rows[j4]["caption"]);
                        dt.Rows[ii][j + 1] = Convert.ToString(dr[k3]);
                        j4 = j4 + 1;
                        k3 = k3 + 1; 
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Builds an iTextSharp font from the shared base font bf with the given size, style flags
        /// and colour.
        /// </summary>
        private static iTextSharp.text.Font GetFont(float fsize, iTextSharp.text.BaseColor fontColor, int sty)
        {
            iTextSharp.text.Font F = new iTextSharp.text.Font(bf, fsize, sty, fontColor);
            return F;
        }

        /// <summary>
        /// Appends one cell to the shared PDF table. Text that parses as a decimal is reformatted
        /// first; everything else is written unchanged.
        /// </summary>
        private static void print_tab_txt(string value, char dirc, iTextSharp.text.BaseColor color, float fsize)
        {
            var phrase = new iTextSharp.text.Phrase();
            decimal valc = 0;
            // The "###,###,###" format groups thousands and drops decimals with rounding, so
            // 1234567.6 becomes "1,234,568" and zero becomes an empty string. Parsing uses the
            // current culture.
            if (Decimal.TryParse(value, out valc)) value = valc.ToString("###,###,###");
            phrase.Add(new iTextSharp.text.Chunk(value, GetFont(fsize, color, 16)));
            var cell = new iTextSharp.text.pdf.PdfPCell(phrase);
            // 'l' aligns left and 'c' centres; any other character aligns right.
            if (dirc == 'l') cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
            else if (dirc == 'c') cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
            else cell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT;
            cell.UseAscender = true;
            cell.UseDescender = true;
            table.AddCell(cell);
        }

        /// <summary>
        /// Writes the column-heading row: a centred serial-number heading, then each entry of
        /// headers, left-aligned, in red.
        /// </summary>
        private static void pri_header()
        {
          
             print_tab_txt(Convert.ToString("ت"),'c', iTextSharp.text.BaseColor.Red, 16f);
            for (int i = 0; i < headers.Count; i++)
                print_tab_txt(Convert.ToString(headers[i]), 'l', iTextSharp.text.BaseColor.Red, 16f);
        }

        /// <summary>
        /// Ends the current PDF page. Buffered rows are added to doc only when objTextEvents is
        /// set, then the table is emptied, a new page starts and emp_co restarts at zero.
        /// </summary>
        private static void newp()
        {
            if (objTextEvents != null)
                doc.Add(table);
            table.Rows.Clear();
            doc.NewPage();
            emp_co = 0;
        }

        /// <summary>
        /// Checks one data row ckrdr against the group values stored in checknewp. It prints
        /// subtotals for the groups that changed, keeps running sums in columns 3 and up of
        /// checknewp, and starts a new page after a change. A change from an empty stored value, as
        /// on the first row, only records the new value.
        /// </summary>
        private static void grop_ch(DataRow ckrdr, int numgrp1, int hsum1)
        {
            decimal ssm0 = 0;
            bool ssm0_bol = false;
            int hconts = 0;
            if (checknewp.Columns.Count == 2)
            {
                hconts = 1;
                for (int I = 0; I < checknewp.Rows.Count; I++)
                {
                    if (Convert.ToString(checknewp.Rows[I]["fval"]) != Convert.ToString(ckrdr[I]))
                    {
                        if (Convert.ToString(checknewp.Rows[I]["fval"]) != "") ssm0_bol = true;
                        checknewp.Rows[I]["fval"] = Convert.ToString(ckrdr[I]);
                        hconts = hconts + 2;
                    }
                }
            }
            else
            {
                hconts = checknewp.Rows.Count;
                if (checknewp.Rows.Count > numgrp1)
                    hconts--;
                // Group rows are checked from last to first, so when several levels change at once
                // the innermost subtotal is printed first.
                for (int I = checknewp.Rows.Count - 1; I > -1; I--)
                {
                    if (numgrp1 > 0 && Convert.ToString(checknewp.Rows[I]["fval"]) != "all")
                        if (Convert.ToString(checknewp.Rows[I]["fval"]) != Convert.ToString(ckrdr[I + numgrp1 - checknewp.Rows.Count]))
                        {
                            if (Convert.ToString(checknewp.Rows[I]["fval"]) != "")
                            {
                                ssm0_bol = true;
                                // With hsum1 zero, the subtotal row has the label and then each
                                // running sum; each sum is reset to zero once it is printed.
                                if (hsum1 == 0)
                                {
                                    print_tab_txt(" ", 'c', iTextSharp.text.BaseColor.Black, 14f);
                                    print_tab_txt("مجموع " + Convert.ToString(checknewp.Rows[I][1]), 'l', iTextSharp.text.BaseColor.Red, 14f);
                                    for (int k = 3; k < checknewp.Columns.Count; k++)                                    {
                                        print_tab_txt(Convert.ToString(checknewp.Rows[I][k]), 'l', iTextSharp.text.BaseColor.Red, 14f);
                                        checknewp.Rows[I][k] = 0;
                                    }
                                }
                                else
                                {
                                    // With a non-zero hsum1, the printed sums are also added
                                    // together, and that grand figure ends the row as one more
                                    // cell.
                                    decimal rmcount = 0;
                                    print_tab_txt(" ", 'c', iTextSharp.text.BaseColor.Black, 14f);
                                    print_tab_txt("مجموع " + Convert.ToString(checknewp.Rows[I][1]), 'l', iTextSharp.text.BaseColor.Red, 14f);
                                    for (int k = 3; k < checknewp.Columns.Count; k++)
                                    { 
                                           
                                         rmcount = rmcount + Convert.ToDecimal(checknewp.Rows[I][k]);    
                                        print_tab_txt(Convert.ToString(checknewp.Rows[I][k]), 'l', iTextSharp.text.BaseColor.Red, 14f);
                                        checknewp.Rows[I][k] = 0;
                                    }
                                     print_tab_txt(Convert.ToString(rmcount), 'l', iTextSharp.text.BaseColor.Red, 14f);
                                }
                                // Without column sums the subtotal row is shorter than a data row.
                                table.CompleteRow();
                            }
                            // The new group value is stored even when the old one was empty, so
                            // the first row starts a group without printing a subtotal.
                            checknewp.Rows[I]["fval"] = Convert.ToString(ckrdr[I + numgrp1 - checknewp.Rows.Count]);
                            hconts--;
                        }
                    // Sum column k accumulates ckrdr[k + numgrp1 - 2], so with numgrp1=2 column 3
                    // adds ckrdr[3]. This runs after any reset, so the current row's amounts count
                    // toward the new group. Values that do not parse as decimal are skipped.
                    for (int k = 3; k < checknewp.Columns.Count; k++)
                    {
                        if (Decimal.TryParse(Convert.ToString(ckrdr[k + numgrp1 - 2]), out ssm0)) checknewp.Rows[I][k] = Convert.ToDecimal(checknewp.Rows[I][k]) + ssm0;
                    }
                }
            }
            // The page break comes after the subtotals, so they close the old page.
            if (ssm0_bol == true)
            {
              newp();
                if (numgrp1 > 0)
                {
                    // The header table of the new page gets the new group values, placed in the
                    // value cells that header_stting laid out, three pairs per row from row 1.
                    int j4 = 0; int k3 = 0;
                    if (checknewp.Rows.Count > numgrp1)
                        j4 = 1;
                    for (int ii = j4; ii < (checknewp.Rows.Count); ii++)
                    {
                        objTextEvents.h_txt_tab.Rows[k3 / 3 + 1][k3 % 3 * 2 + 1] = Convert.ToString(ckrdr[k3]);
                        k3++;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one worksheet to rep_path\excl_rep\&lt;rep_nam1&gt;.xlsx. Column 1 holds a serial
        /// number, the following columns follow the report_field layout of rep_no1, and a total row
        /// sums the second selected column.
        /// </summary>
        private static void creat_excl(string sel, string rep_no1, string rep_nam1)
        {
            FileInfo excel = new FileInfo(rep_path + "\\excl_rep\\" + rep_nam1 + ".xlsx");
            SQLiteCommand sqlcommand = new SQLiteCommand();
            sqlcommand.Connection = local_con();

            // The captions and widths of report rep_no1 become the headings of row 2 in forder
            // order. sel must return at least that many columns, because values are read by
            // position.
            sqlcommand.CommandText = "SELECT [f_caption],fwidth  FROM [report_field] where [rep_no]=@rep_no  order by [forder]";
            sqlcommand.Parameters.AddWithValue("@rep_no", rep_no1);
            ExcelPackage pck = new ExcelPackage(excel);
            var ws = pck.Workbook.Worksheets.Add(rep_nam1);
            ws.View.RightToLeft = true;
            ws.View.ShowGridLines = true;
            // FreezePanes(2, 1) freezes the rows above row 2, so the title in row 1 stays visible.
            ws.View.FreezePanes(2, 1);
            ws.HeaderFooter.FirstHeader.CenteredText = "hjhjhjh";
            ws.TabColor = System.Drawing.Color.Blue;
            ws.Cells.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            ws.Cells.Style.VerticalAlignment = ExcelVerticalAlignment.Top;
            if (sqlcommand.Connection.State == ConnectionState.Closed)
                sqlcommand.Connection.Open();
            SQLiteDataReader sqlrdr = sqlcommand.ExecuteReader();
            int sqlcol = 1;
            ws.Cells[1,2].Style.Font.Bold = true;
            ws.Cells[1,2].Style.Font.Size = 20;
            ws.Column(2).Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            ws.Cells[1,2].Value = rep_nam1;
            ws.Cells[2,1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            ws.Cells[2, 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            ws.Cells[2, 1 ].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            ws.Cells[2, 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            ws.Cells[2,sqlcol].Style.Font.Bold = true;
            ws.Cells[2,sqlcol].Style.Font.Size = 20;
            ws.Column(sqlcol).Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            ws.Column(sqlcol).Width = 8 ;
            // Column 1 is the serial-number column: width 8, centred, with a fixed heading.
            ws.Cells[2,sqlcol].Value = "ت";
            while (sqlrdr.Read())
            {
                sqlcol++;
                ws.Cells[2, sqlcol].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                 ws.Cells[2, sqlcol].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                 ws.Cells[2, sqlcol].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                 ws.Cells[2, sqlcol].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                ws.Column(sqlcol).Width = Convert.ToInt32(sqlrdr.GetValue(1));
                ws.Cells[2, sqlcol].Style.Font.Bold = true;
                 ws.Cells[2, sqlcol].Style.Font.Size = 20;
                ws.Cells[2, sqlcol].Value = Convert.ToString(sqlrdr.GetValue(0));
            }
            sqlrdr.Close();
            // sqlrc is the number of captions read; the heading loop ends with sqlcol one column
            // past them.
            int sqlrc = sqlcol-1;
            sqlcommand.Parameters.Clear();
            sqlcommand.CommandText = sel;
            if (sqlcommand.Connection.State == ConnectionState.Closed)
                sqlcommand.Connection.Open();
            sqlrdr = sqlcommand.ExecuteReader();
            int t = 2;
            if (!sqlrdr.HasRows)
            {
                sqlrdr.Close();
            }
            else { 
            decimal temp = 0 ;
                while (sqlrdr.Read())
                {
                    // Data starts at row 3 below the title and the headings; the serial number is
                    // t-2, so the first data row is numbered 1.
                    t = t + 1;
                    for ( sqlcol = 1; sqlcol < sqlrc+1; sqlcol++)
                    {
                        ws.Cells[t, 1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, 1].Value = t-2;
                        ws.Cells[t,sqlcol+1].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                       ws.Cells[t, sqlcol + 1].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, sqlcol + 1].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        ws.Cells[t, sqlcol + 1].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                    // Values are written as text, so amounts land in Excel as strings; only the
                    // total is stored as a number.
                    ws.Cells[t, sqlcol + 1].Value = Convert.ToString(sqlrdr.GetValue(sqlcol-1));
                        // The second selected column (sheet column 3) is summed with
                        // Convert.ToDecimal, which throws if a value there is NULL or not numeric.
                        if (sqlcol == 2)
                            temp = temp + Convert.ToDecimal(sqlrdr.GetValue(sqlcol-1));
                    }
                }
                sqlrdr.Close();
                closconn(sqlcommand);
                // The total goes in the row after the last data row, with its label in column 2
                // and the sum in column 3, under the column it adds up.
                ws.Cells[t + 1, 2].Style.Font.Bold = true;
                ws.Cells[t + 1, 2].Style.Font.Size = 20;
                ws.Cells[t + 1, 2].Value = "المجموع";
                ws.Cells[t + 1, 3].Style.Font.Bold = true;
                ws.Cells[t + 1, 3].Style.Font.Size = 20;
                ws.Cells[t + 1, 3].Value = temp;
                // The workbook is saved only in this branch, so a query with no rows leaves no
                // file behind.
                pck.Save();
            }
        }
    }
}
