/*
 * Loads lookup tables into sorted DataViews, runs startup checks, and lays out salary reports in
 * PDF. creatviwes fills the shared views that later code reads by row position or by Sort key, and
 * loadstting reads contr_var rows 24 and 19, so creatviwes must run first. The PDF helpers
 * print_w_pord, printtxt, tabline, tabspace and box share the static table, row_len and row_co.
 * The table has row_len narrow columns, and row_co counts the columns already used in the current
 * row, so a helper pads the row when the next cell won't fit. const_pdf1 drives these helpers to
 * write one page group per grade, and const_excl1 passes sheet filters and titles to
 * strt_const_excl1.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using MetroFramework;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using ExcelDataReader;
using OfficeOpenXml;
namespace gensalary2019
{
    public partial class project_functions
    {
        #region veareousfunctoins


        /// <summary>
        /// Builds the three per-employee lookup views. Each view is sorted on usr_id and emp_no,
        /// and v_vacations also on cod_id, so DataView.Find or FindRows can be used on those keys.
        /// </summary>
        static void v_chos_coding()
        {
            v_cut_sal = creatDataView("SELECT usr_id,emp_no,cut_days,cut_typ FROM cut_sal");
            v_cut_sal.Sort = "usr_id,emp_no";

            // Only employees whose diff_sal is above zero are loaded.
            v_upgrd_emp = creatDataView("SELECT diff_sal,emp_no,usr_id  FROM main_info where diff_sal>0");
            v_upgrd_emp.Sort = "usr_id,emp_no";

            // Six unioned SELECTs give one row per vacation and matching vac_cods rule whose month
            // range covers f.cur_mon; an end_mon of 0 means the range has no end. The first four
            // scale an allowance row from count_dtalis (tab_no 1 or 4, coding.fixed 0) by
            // d.amount. They choose between a general rule, a code-only rule, a job-only rule and
            // a code-and-job rule, and the NOT IN subqueries drop a general match when a more
            // specific rule exists. The last two scale main_info.salary under cod_id 16. For
            // example, mc_money 50000 with amount 0.5 gives salary 25000.
            v_vacations = creatDataView("SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t,count_dtalis b ,vacations f, vac_cods d,jobtitle s,coding b1 where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and  t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0 and cod_id<>16 and( job_c_id=d.job_c_id))) and  s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id))) union  SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s ,coding b1 where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id<>0 and d.job_c_id=s.job_c_id and f.cur_mon>= d.st_mon  and (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0  and cod_id<>16 and( job_c_id=d.job_c_id))) union  SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s ,coding b1  where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and   b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id)))  union  SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s  ,coding b1  where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id  and d.job_c_id<>0 and d.job_c_id=s.job_c_id and  f.cur_mon>= d.st_mon and (f.cur_mon<=d.end_mon or d.end_mon=0)  union   SELECT d.rec_id,t.salary*d.amount as salary  ,16 as cod_id ,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t ,vacations f,vac_cods d,jobtitle s  where  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=s.job_c_id) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0)  union  SELECT d.rec_id,t.salary*d.amount as salary  ,16 as cod_id ,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id  FROM main_info t ,vacations f,vac_cods d,jobtitle s where  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=0) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0))  order by salary  ");

            // cod_id is part of the sort key so that a lookup can be narrowed to one pay code of
            // one employee.
            v_vacations.Sort = "usr_id,emp_no,cod_id";
        }

        #endregion
        //***************************************
        #region bacothescoding
        static void creatviwes()
        {
            // The view is ordered by var_id, and later code indexes it by row position
            // (contr_var[24], contr_var[19]). Column 1 is var_val and column 2 is var_typ, which
            // get_val switches on.
            contr_var = creatDataView("SELECT var_id, var_val,var_typ FROM  contr_var order by var_id");

            cer_cod = creatDataView("SELECT cer_id,max_deg FROM cert_cod");
            cer_cod.Sort = "cer_id";

            plnty_cod = creatDataView("SELECT pnlty_cod,mon_bak FROM penalty_cod");

            thnk_cod = creatDataView("SELECT thnk_cod,mon_nxt FROM  thanks_cod");

            salary_cod = creatDataView("SELECT degree.deg_id, degree.deg_nam, salary_cod.bonus_amount, salary_cod.salary FROM  degree INNER JOIN  salary_cod ON degree.deg_id = salary_cod.deg_id order by degree.deg_id");
            salary_cod.Sort = "deg_id";

            job_titile = creatDataView("SELECT job_id,job_nam, deg_id,job_c_id FROM  jobtitle");
            job_titile.Sort = "job_id";

            // max_swft_id stays 0 when swft is empty.
            max_swft_id = 0;
            v_swft = creatDataView("SELECT swft_id,swft_cod FROM  swft");
            // Sorting by swft_id puts the largest id in the last row. With ids 3, 7 and 12,
            // max_swft_id becomes 12.
            v_swft.Sort = "swft_id";
            if (v_swft.Count > 0)
                max_swft_id = Convert.ToInt32(v_swft[v_swft.Count - 1]["swft_id"]);
            // After the maximum is read, the view is re-sorted so that lookups go by swft_cod.
            v_swft.Sort = "swft_cod";

            // No Sort is set on this view, so its rows keep the coding.c_order order from the
            // query.
            job_cod = creatDataView("SELECT  job_coding.cod_id, job_coding.job_id, job_coding.emp_typ, job_coding.tab_no, coding.codtyp,job_coding.not_jop,job_coding.add_cod FROM   coding INNER JOIN  job_coding ON  coding.cod_id =  job_coding.cod_id ORDER BY  coding.c_order");

            v_chos_coding();


            v_coding = creatDataView("SELECT cod_id,codtyp,co_meth_no,amount,fixed FROM coding");
           // Sorts by the first column, cod_id, taken from the table schema.
           v_coding.Sort = v_coding.Table.Columns[0].ColumnName;


            v_vac_cod = creatDataView("SELECT cod_id,vac_cod,amount,st_mon,end_mon,job_c_id,add_mov FROM vac_cods");
            v_vac_cod.Sort = "cod_id";

            emp_nams = creatDataView("SELECT emp_no,usr_id,emp_nam from main_info");
            emp_nams.Sort = "emp_no,usr_id";
        }
        #endregion
        //***************************************
        public static void def_ProgressBar(ProgressBar pb1 ,Label tit1)
        {
            // Keeps references to the caller's controls in the static pb and title fields.
            pb = pb1;
            title = tit1;  
        }
        //***************************************------------------
        #region loadstting
        public static void loadstting()
        {

            // The working directory is used as the folder of both executable files handled below.
            string thieapp = Directory.GetCurrentDirectory();

            bool c_n;


            // An empty row 24 skips the whole block. Any other value starts a hand-off over two
            // runs. On the first run, the file named in row 24 is replaced by a copy of
            // d1xw2er.exe, row 24 is set to "d1xw2er", and that copy is started. On the next run,
            // the value equals "d1xw2er", so d1xw2er.exe is deleted and row 24 is cleared.
            if (Convert.ToString(contr_var[24][1]).Trim() != "")
            {

                c_n = true;

                if (Convert.ToString(contr_var[24][1]) != "d1xw2er")
                {
                    // Retries with no delay until File.Delete returns. File.Delete does not throw
                    // for a missing file, so the loop ends at once in that case.
                    while (c_n)
                    {
                        try
                        {
                            File.Delete(thieapp + "/" + Convert.ToString(contr_var[24][1]));
                            c_n = false;
                        }
                        catch
                        {

                        }
                    }

                    File.Copy(thieapp + "/d1xw2er.exe", thieapp + "/" + Convert.ToString(contr_var[24][1]));
                    string exe_nam = Convert.ToString(contr_var[24][1]);
                    sav_contr_var("d1xw2er", 24);
                    // Application.Exit only asks the message loops to close and then returns, so
                    // Process.Start still runs. The return that follows skips the rest of the
                    // settings load for this run.
                    Application.Exit();
                    System.Diagnostics.Process.Start(thieapp + "/" + exe_nam);

                return;
                }


                c_n = true;

                // Uses the same retry loop as above. The delete succeeds once the old process has
                // released the file.
                while (c_n)
                {
                    try
                    {
                        File.Delete(thieapp + "/d1xw2er.exe");
                        c_n = false;
                    }
                    catch
                    {

                    }
                }

                // Clearing row 24 makes the next start skip this block.
                sav_contr_var("", 24);
            }

            // stop_sys is reset here and set to 5 only by the version check at the end.
            stop_sys = 0;

            // Adding a column whose name already exists throws DuplicateNameException, so this
            // method can run only once on the same g_prop table.
            g_prop.Columns.Add("g_no", typeof(int));
            g_prop.Columns.Add("g_cap", typeof(string));
            g_prop.Columns.Add("g_change", typeof(bool));
            g_prop.Columns.Add("g_proce", typeof(int));
            g_prop.Columns.Add("g_stut", typeof(int));
            g_prop.Columns.Add("fil_no", typeof(int));
            g_prop.Columns.Add("g_efct", typeof(string));
            g_prop.Columns.Add("parent", typeof(string));
            g_prop.Columns.Add("currow", typeof(int));
            g_prop.Columns.Add("auto", typeof(int));
            g_prop.Columns.Add("cmd_num", typeof(int));

            // ImageConverter turns each resource bitmap into encoded image bytes, which are kept
            // in the static img fields.
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();

            img = (byte[])converter.ConvertTo(gensalary2019.Properties.Resources.page, typeof(byte[]));


            img_edit = (byte[])converter.ConvertTo(gensalary2019.Properties.Resources.application_form_edit, typeof(byte[]));

            img_add = (byte[])converter.ConvertTo(gensalary2019.Properties.Resources.page_add, typeof(byte[]));

            img_del = (byte[])converter.ConvertTo(gensalary2019.Properties.Resources.Delete, typeof(byte[]));

            img_err = (byte[])converter.ConvertTo(gensalary2019.Properties.Resources.iconfinder_Error_381599__6_, typeof(byte[]));

            DateTime input = System.DateTime.Now;

            // A contr_var row 19 value that differs from sysver sets stop_sys to 5 and calls
            // stop_sys__msg.
            if (Convert.ToString(contr_var[19][1]) != sysver)
            {
                stop_sys = 5;
                stop_sys__msg();
            }
        }
        #endregion
        //***************************************

        #region contraviabile

        static string get_val(int index, char flag1)
        {
            string str = "";
            // Formats contr_var[index] by its var_typ. Type 1 returns the raw value and type 2
            // returns it in single quotes. Type 3 treats the value as a date: flag ' ' returns it
            // quoted, 'd' returns the day, 'm' the month, and any other flag the year. For
            // example, a value of 2019-03-15 with flag 'm' gives "3". Any other type returns "".
            switch (Convert.ToInt32(contr_var[index][2]))
            {
                case 1:
                    {
                        str = Convert.ToString(contr_var[index][1]);
                        break;
                    }
                case 2:
                    {
                        str = "'" + Convert.ToString(contr_var[index][1]) + "'";
                        break;
                    }
                case 3:
                    {
                        if (flag1 == ' ')
                            str = "'" + Convert.ToString(contr_var[index][1]) + "'";
                        else
                        {
                            if (flag1 == 'd')
                                str = Convert.ToString(Convert.ToDateTime(contr_var[index][1]).Day);
                            else if (flag1 == 'm')
                                str = Convert.ToString(Convert.ToDateTime(contr_var[index][1]).Month);
                            else
                                str = Convert.ToString(Convert.ToDateTime(contr_var[index][1]).Year);
                        }
                        break;
                    }
            }
            return str;
        }
        /// <summary>
        /// Adds a bordered label-and-amount cell to the shared table, and only when both strings
        /// are non-empty. A negative amount is written with its sign at the end and given a yellow
        /// background. The cell's colspan is taken from the measured text width, and when it would
        /// overflow the row, the rest of the row is filled first.
        /// </summary>
        static void print_w_pord(string label, string value,int space)
        {
            if (label != "" && value != "")
            {
                Phrase phrase = new Phrase();
                phrase.Add(new Chunk(label, GetFont(12, BaseColor.Red, 16)));
                decimal num = 0;

             
                // Formatting drops the fraction and groups thousands: 1234567.6 becomes
                // "1,234,568". An amount that rounds to zero, such as 0.4, formats to "0".
                if (Decimal.TryParse(value, out num))
                    value = num.ToString("###,###,##0");
                // Convert.ToDecimal reads the grouped text back, which assumes value is numeric by
                // this point.
                Decimal t = Convert.ToDecimal(value);
                // The sign moves to the end: -1500 becomes "-1,500" above, then "1,500-" here.
                if (t < 0)
                    value = Math.Abs(t).ToString("###,###,###") + "-";

                phrase.Add(new Chunk(value, GetFont(12, BaseColor.Black, 16)));
                PdfPCell cell = new PdfPCell(phrase);

                string txt = label + value;

                // The width is measured in points at size 12. The table columns are each close to
                // one point wide, so this width serves directly as a colspan.
                float widt = bf.GetWidthPoint(txt, 12);

                // This gives a minimum width per character. For a 9-character text, the minimum is
                // (9+3)*5 = 60 columns.
                int ebg = (txt.Length + 3) * 5;

                int wid = Convert.ToInt32(widt);

                if (wid < ebg)
                    wid = ebg;

                Phrase phrasespace = new Phrase();
                // Example: with row_len 762, row_co 700 and wid 80, a blank cell of 62 columns
                // closes the row, row_co returns to 0, and the amount cell then opens the next
                // row.
                if (wid > (row_len - row_co) || (label == "" && value == ""))
                {
                    string txt1 = " ";
                    phrasespace.Add(new Chunk(txt1, GetFont(12, BaseColor.Red, 16)));
                    PdfPCell cell1 = new PdfPCell(phrasespace);

                    cell1.Colspan = (row_len - row_co);
                    cell1.Border = 0;
                    table.AddCell(cell1);
                    row_co = 0;
                }

                if (label != "" || value != "")
                {
                    cell.Colspan = wid;
                    cell.Border = 0;
                    cell.BorderWidthRight = (float)0.5;
                    cell.BorderWidthLeft = (float)0.5;
                    cell.BorderWidthTop = (float)0.5;
                    cell.BorderWidthBottom = (float)0.5;
                    cell.BorderColorRight = BaseColor.Black;
                    if (value != "")
                            if (Convert.ToDecimal(value) < 0) 
                                cell.BackgroundColor = BaseColor.Yellow;
                            else
                                cell.BackgroundColor = BaseColor.White;
                   
                    cell.HorizontalAlignment = Element.ALIGN_LEFT;
                    cell.UseAscender = true;
                    cell.UseDescender = true;
                    table.AddCell(cell);

                    // row_co tracks the columns used so the next call can tell whether its cell
                    // still fits.
                    row_co = row_co + wid;

                }

            }
        }
        /// <summary>
        /// Adds a label, followed by " : ", and a value as one borderless cell, wrapping to a new
        /// row as print_w_pord does. With both strings empty, it only pads the current row to its
        /// end. With bord 1, the left edge of the block gets a line and the first cell of each row
        /// gets a right border, which frames the block in this right-to-left table.
        /// </summary>
        static void printtxt(string label, string value, int bord)
        {

            Phrase phrase = new Phrase();

            if (label != "")
                phrase.Add(new Chunk(label + " : ", GetFont(12, BaseColor.Red, 16)));

            if (value != "")
            {

                Decimal num = 0;
                // "###,###,###" writes zero as an empty string, so a value of 0 shows only its
                // label.
                if (Decimal.TryParse(value, out num))
                    value = num.ToString("###,###,###");

                phrase.Add(new Chunk(value, GetFont(12, BaseColor.Black, 16)));
            }

            PdfPCell cell = new PdfPCell(phrase);

            string txt = label + value;

            float widt = bf.GetWidthPoint(txt, 12);

            int ebg = txt.Length * 5;

            // The 8 extra columns cover the " : " separator, which the measured text leaves out.
            int wid = Convert.ToInt32(widt)+8;

            if (wid < ebg)
                wid = ebg;

            Phrase phrasespace = new Phrase();

            if (wid > (row_len - row_co) || (label == "" && value == ""))
            {
                string txt1 = " ";
                phrasespace.Add(new Chunk(txt1, GetFont(12, BaseColor.Red, 16)));
                PdfPCell cell1 = new PdfPCell(phrasespace);

                cell1.Colspan = (row_len - row_co);
                cell1.Border = 0;

                if (bord == 1)
                {
                    cell1.BorderWidthLeft = (float)0.5;
                    cell1.BorderColorLeft = BaseColor.Black;
                }
                table.AddCell(cell1);
                row_co = 0;
            }
            if (label != "" || value != "")
            {
                cell.Colspan = wid;
                cell.Border = 0;

                // A cell that starts a row gets a right border, and one that ends exactly at
                // row_len gets a left border. In a right-to-left table, these are the outer edges
                // of the block.
                if (row_co == 0 && bord == 1)
                {
                    cell.BorderWidthRight = (float)0.5;
                    cell.BorderColorRight = BaseColor.Black;
                }
                else
                    if (row_co + wid == row_len && bord == 1)
                    {
                        cell.BorderWidthLeft = (float)0.5;
                        cell.BorderColorLeft = BaseColor.Black;
                    }

                cell.HorizontalAlignment = Element.ALIGN_LEFT;
                cell.UseAscender = true;
                cell.UseDescender = true;
                table.AddCell(cell);

                row_co = row_co + wid;

            }
        }

        /// <summary>
        /// Closes any partly filled row with a cell whose left border carries the line, then adds a
        /// full-width cell with only a top border, which draws a horizontal rule. row_co is 0
        /// afterwards.
        /// </summary>
        static void tabline(BaseColor col,float linwidth)
        {
            Phrase phrase = new Phrase();

            PdfPCell cell = new PdfPCell();

            if (row_co != 0)
            {
                phrase.Add(new Chunk("", GetFont(12, BaseColor.Black, 16)));

                cell.Colspan = (row_len - row_co);
                cell.Border = 0;
                cell.BorderWidthLeft = linwidth;
                cell.BorderColorLeft = col;

                row_co = 0;
                table.AddCell(cell);
            }


            Phrase phrase1 = new Phrase();

            PdfPCell cell1 = new PdfPCell();

            phrase1.Add(new Chunk("", GetFont(1, BaseColor.Black, 16)));


            cell1.Colspan =  row_len ;
            cell1.Border = 0;
            cell1.BorderWidthTop = linwidth;
            cell1.BorderColorTop  = col;

            table.AddCell(cell1);
        }

        /// <summary>
        /// Pads the current row to its end, then adds spwidth blank full-width rows.
        /// </summary>
        static void tabspace(BaseColor col, int spwidth)
        {
            Phrase phrase = new Phrase();

            PdfPCell cell = new PdfPCell(phrase);

            if (row_co != 0)
            {
                phrase.Add(new Chunk(" ", GetFont(12, BaseColor.Black, 16)));
               

                cell.Colspan = (row_len - row_co);
                cell.Border = 0;

                row_co = 0;
                table.AddCell(cell);
            }

            for (int ed = 0; ed < spwidth; ed++)
            {
                Phrase phrase1 = new Phrase();

                PdfPCell cell1 = new PdfPCell(phrase1);
                phrase1.Add(new Chunk(" ", GetFont(12, BaseColor.Black, 16)));

                cell1.Colspan = row_len;
                cell1.Border = 0;

                table.AddCell(cell1);

            }
        }
  
        /// <summary>
        /// Adds one full-width cell with its default border. The cell does not look at row_co, so
        /// callers must be at the start of a row, as they are right after tabline.
        /// </summary>
        static void box(string label , string value)
        {
            Phrase phrase = new Phrase();

            PdfPCell cell = new PdfPCell(phrase);

            if (label != "")
                phrase.Add(new Chunk(label, GetFont(12, BaseColor.Red, 16)));
            phrase.Add(new Chunk(value, GetFont(12, BaseColor.Black, 16)));

            cell.Colspan = row_len;
            table.AddCell(cell);
        }

        static void const_pdf1(DateTime pda)
        {

            // FileMode.Create overwrites any earlier report with the same fixed name under
            // rep_path.
            string szPdfFile = rep_path  + @"\pdf_rep\رواتب_الموظفين_تفصيلي.pdf";

            FileStream fs = new FileStream(szPdfFile, FileMode.Create, FileAccess.Write, FileShare.None);

            // leter_len holds the width of a single letter at size 12.
            leter_len = bf.GetWidthPoint("ا", 12);

            #region create coments paremeters

          // Holds the captions, indexed like the columns of the first query. An empty entry prints
          // the value with no caption: column 0 is emp_no, 7 is levl_c, 8 is hsb_emp and 12 is
          // deg_nam.
          string[] coments_col = { "", "الاسم", "الجنس", "الحالة الزوجية", "العنوان الوظيفي",
               "عدد الاطفال", "المرحلة", "","","الراتب الاسمي","الراتب الكلي"," الراتب النهائي","" };

            string iT_DB = local_con().ConnectionString;

            #endregion

            // The first half lists employees with no vacation code 14 or 15, along with their
            // salaries. The second half lists those with code 14 or 15, with salaries set to 0 and
            // the matching events name in note. Ordering by grade and then name fixes the order
            // within each grade group.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT  main_info.emp_no, main_info.emp_nam,CASE  WHEN main_info.sex_no=0 THEN 'انثى'   WHEN main_info.sex_no = 1 THEN 'ذكر' END AS sex,mar_status.mar_stat ,jobtitle.job_nam,main_info.child_no,levl.lev_nam,CASE WHEN levl_c=0 THEN ''  WHEN levl_c = 1 THEN 'بعد الحادي عشر' END AS levl_c,CASE WHEN main_info.hsb_emp=0 THEN '' WHEN main_info.hsb_emp = 1 THEN 'الزوج موظف' END AS hsb_emp,main_info.salary,main_info.all_salary,main_info.end_salary,degree.deg_nam,main_info.usr_id ,'' as note FROM  main_info   left JOIN  jobtitle ON  main_info.job_id=jobtitle.job_id left JOIN levl ON main_info.lev_id=levl.lev_id left JOIN  degree ON  degree.deg_id =  main_info.deg_id left JOIN  mar_status ON  main_info.mar_status = mar_status.id_mar where main_info.emp_no ||main_info.usr_id not in( select emp_no || usr_id from vacations where vac_cod=14  or vac_cod=15)  union  select main_info.emp_no, main_info.emp_nam,CASE  WHEN main_info.sex_no=0 THEN 'انثى'   WHEN main_info.sex_no = 1 THEN 'ذكر' END AS sex,mar_status.mar_stat ,jobtitle.job_nam,main_info.child_no,levl.lev_nam,CASE WHEN levl_c=0 THEN ''  WHEN levl_c = 1 THEN 'بعد الحادي عشر' END AS levl_c,CASE WHEN main_info.hsb_emp=0 THEN '' WHEN main_info.hsb_emp = 1 THEN 'الزوج موظف' END AS hsb_emp,0,0,0,degree.deg_nam,main_info.usr_id,s.evnt_nam FROM  main_info   left JOIN  jobtitle ON  main_info.job_id=jobtitle.job_id left  JOIN levl ON main_info.lev_id=levl.lev_id left JOIN  degree ON  degree.deg_id =  main_info.deg_id left JOIN  mar_status ON  main_info.mar_status = mar_status.id_mar left JOIN vacations f on  main_info.emp_no=f.emp_no and  main_info.usr_id=f.usr_id and ( f.vac_cod=14  or f.vac_cod=15)  INNER JOIN events s ON f.vac_cod=s.evnt order by degree.deg_nam,main_info.emp_nam", iT_DB);
            // Pay lines of the employees with vacation code 14 or 15 are left out, so those
            // employees print with no amounts.
            SQLiteDataAdapter adapter1 = new SQLiteDataAdapter("SELECT count_dtalis.emp_no,count_dtalis.mc_money ,coding.cod_nam,count_dtalis.usr_id FROM count_dtalis INNER JOIN coding ON count_dtalis.cod_id=coding.cod_id and count_dtalis.emp_no ||count_dtalis.usr_id not in( select emp_no || usr_id from vacations where vac_cod=14  or  vac_cod=15) order by count_dtalis.emp_no || count_dtalis.usr_id,count_dtalis.mc_money,coding.cod_nam", iT_DB);
            SQLiteDataAdapter adapter2 = new SQLiteDataAdapter("SELECT deg_nam FROM degree ", iT_DB);
            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet, "main_info");
            adapter1.Fill(dataSet, "count_dtalis");
            adapter2.Fill(dataSet, "degree");

            // If any table is empty, the file created above is closed empty and no document is
            // written.
            if (dataSet.Tables["main_info"].Rows.Count == 0||
                dataSet.Tables["count_dtalis"].Rows.Count == 0||
                dataSet.Tables["degree"].Rows.Count == 0)
            {
                fs.Close();
                return;
            }

            iTextSharp.text.Rectangle rectl = iTextSharp.text.PageSize.A4.Rotate();
            doc = new iTextSharp.text.Document(rectl);


            // For A4 landscape, 842 points wide, this gives 762 columns.
            row_len = Convert.ToInt32(doc.PageSize.Width -80f);
            table = new iTextSharp.text.pdf.PdfPTable(row_len);

            table.WidthPercentage = 100;


            table.DefaultCell.UseAscender = true;
            table.DefaultCell.UseDescender = true;
            // Cells run right to left, which is why the helpers place the closing border on the
            // left side.
            table.RunDirection = PdfWriter.RUN_DIRECTION_RTL;
            iTextSharp.text.pdf.PdfWriter Wrtr = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, fs);

            ITextEvents itextEvents = new ITextEvents();
     
            itextEvents.h_txt_tab = header_stting("رواتب الموظفين", pda, 0,null);
            itextEvents.f_txt_tab = footer_stting();

            // Row 0 of the header table holds the grade caption in column 0 and the grade name in
            // column 1.
            itextEvents.h_txt_tab.Rows[0][0] = "الدرجة";

            Wrtr.PageEvent = itextEvents;

            doc.Open();

            // cnt numbers the employees across all grades. Once it is above 0, each further grade
            // starts on a new page.
            int cnt = 0;
            for (int i = 0; i < dataSet.Tables["degree"].Rows.Count; i++){

                emp_co = 0;


                DataRow row_d = dataSet.Tables["degree"].Rows[i];

                // Single quotes are doubled so that a grade name containing an apostrophe does not
                // break the Select filter.
                DataRow[] main_dts = dataSet.Tables["main_info"].Select("deg_nam='" + Convert.ToString(row_d["deg_nam"]).Replace("'", "''") + "'");

                if (main_dts.Length > 0)
                {
                    if (cnt > 0)
                        doc.NewPage();
                    // The page event draws the header as a page ends, so the grade name (row 0,
                    // column 1) is set once the page of the grade before has ended.
                    if (itextEvents.h_txt_tab.Rows.Count > 0)
                        itextEvents.h_txt_tab.Rows[0][1] = Convert.ToString(row_d[0]);

                    DataRow[] m_grade;

                    foreach (DataRow row in main_dts)
                    {
                        cnt++;

                        tabline(BaseColor.Black, 0.5f);

                        // The box opens each employee block with the running number and the note
                        // from the vacation event.
                        box("" , Convert.ToString(cnt)+ "  "+Convert.ToString(row["note"]));

                        // Columns 1 to 11 are printed. The last three (deg_nam, usr_id and note)
                        // are used elsewhere, and a column is skipped only when both its caption
                        // and its value are empty.
                        for (int cS = 1; cS < row.Table.Columns.Count-3; cS++)
                            if (coments_col[cS] != "" || Convert.ToString(row[cS]) != "")
                                printtxt(coments_col[cS], Convert.ToString(row[cS]),1);


                        // The pay lines are matched by emp_no in column 0 and usr_id in column 13.
                        m_grade = dataSet.Tables["count_dtalis"].Select("emp_no=" + Convert.ToString(row[0]) + " and usr_id=" + Convert.ToString(row[13]));

                      
                        tabline(BaseColor.Black, 0.5f);

                        string currentj;

                        for (int j = 0; j < m_grade.Length; j++){


                            string typygrade = Convert.ToString(m_grade[j][2]);

                            // A zero amount becomes "", so print_w_pord adds no cell for that pay
                            // line.
                            if (Convert.ToString(Convert.ToDecimal(m_grade[j][1])) == "" || Convert.ToString(Convert.ToDecimal(m_grade[j][1])) == "0")
                                currentj = "";
                            else
                                currentj = Convert.ToString(Convert.ToDecimal(m_grade[j][1]));

                            print_w_pord(typygrade + " " , currentj,1);
                        }
                        tabspace(BaseColor.Black , 1);

                    }


                    // Each grade's rows go into the document in one call. Clearing them lets the
                    // same table object be reused for the next grade, and row_co is already 0
                    // after tabspace.
                    doc.Add(table);
                    table.Rows.Clear();




                }

            }

            // The document is closed before the stream so that iTextSharp can finish writing into
            // it.
            doc.Close();
            fs.Close();
        }

        static void const_pdf_rep(DateTime pda)
        {
            const_pdf1(pda);
        }
            #endregion


        #region excl
        static void const_excl1()
        {

            // The first three calls pass no filter, and only the third passes "dirct_pay" as its
            // third argument.
            strt_const_excl1("", "المصارف", "");
            strt_const_excl1("", "كاش", "");
            strt_const_excl1("", "المبالغ المباشرة", "dirct_pay");

            DataView ext = creatDataView("SELECT swft_cod,swft_nam FROM swft");

            for (int i = 0; i < ext.Count;i++)
            {


                // LIKE with a trailing % matches codes by prefix, so a code "12" also matches
                // "123". Quotes in the code are doubled to keep the SQL valid.
                string e = "  where swft_cod LIKE '" + Convert.ToString(ext[i]["swft_cod"]).Replace("'", "''") + "%'";
                // Each swft row produces two calls with the same filter and title, one without and
                // one with "dirct_pay".
                strt_const_excl1(e, Convert.ToString(ext[i]["swft_nam"]),"");
                strt_const_excl1(e, Convert.ToString(ext[i]["swft_nam"]) ,"dirct_pay");
            }

        }
        #endregion
    }
}
