/*
 * Imports employee rows from the first sheet of an Excel workbook into the SQLite salary database,
 * and also holds the IBAN helpers and a row-filter builder. import_data reads the sheet through
 * OleDb and turns each row's lookup text into ids through sorted DataViews. It appends the insert
 * and update statements for each row to one string, which runs as a single transaction only after
 * every row is processed. get_swft derives a bank code from an IBAN during the import, and
 * chk_iban does the same for the selected grid row while reporting the first check that fails.
 * Both add unknown codes to the shared v_swft view and the swft table and increase the shared
 * max_swft_id.
 */
using System;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.SQLite;

namespace gensalary2019
{
    public partial class project_functions
    {

        /// <summary>
        /// Doubles every single quote so the text can sit inside a single-quoted SQL literal; for
        /// example, ab'c becomes ab''c. Callers still add the surrounding quotes themselves.
        /// </summary>
        static string sql_txt(string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Validates the IBAN of the row selected in the info_ma grid and writes the derived code
        /// into that row's swft_cod cell. It returns an empty string on success, and also when the
        /// grid is not found or no row is selected. Otherwise it returns a message for the first
        /// failing check, in this order: length, IQ prefix, positions 3-4 digits, positions 10-23
        /// digits, then positions 5-8 non-digits.
        /// </summary>
        static string chk_iban(string iban)
        {
            var val = "";
            int code = 0;
            int n = get_g_id("info_ma");
            if (n < 0)
                return "";

            // The grid's DataSource is taken to be a DataView, and g_prop holds the selected row
            // index for grid n in its currow column.
            DataView dt = (DataView)grids[n].DataSource;
            var selec_no = Convert.ToInt32(g_prop.Rows[n]["currow"]);
            if (selec_no < 0) return "";
            // The cell is cleared before validation, so any early return leaves the row with an
            // empty code rather than the code of an earlier IBAN.
            dt[selec_no]["swft_cod"] = "";
            dt[selec_no].EndEdit();

            // (1) check length=23
            if (iban.Length != 23)
                return "يجب ان يكون عدد المراتب 23";

            // (2) check first 2 letters IQ
            if (iban.Substring(0, 2) != "IQ")
                return "IQ ب IBAN يجب ان يبدا ال";

            // (3-4) check if 3 and 4 are numbers
            code = Convert.ToChar(iban.Substring(2, 1));
            // Character codes 48 to 57 are '0' to '9'; Convert.ToChar turns the one-character
            // substring into its char, which widens to int.
            if (code < 48 || code > 57)
                return "المرتبة 3 يجب ان تكون رقم";

            code = Convert.ToChar(iban.Substring(3, 1));
            if (code < 48 || code > 57)
                return "المرتبة 4 يجب ان تكون رقم";
            // (10-23) check if 10-23 are numbers
            for (int i = 9; i < iban.Length; i++)
            {
                // Index 9 is position 10, so positions 10 through 23 must all be digits; index 8
                // (position 9) is checked by neither loop.
                code = Convert.ToChar(iban.Substring(i, 1));
                if (code < 48 || code > 57)
                {
                    return "المرتبة " + (i + 1).ToString() + "  يجب ان تكون رقم";
                }
            }
            // (5-8) check if 5-8 are characters
            for (int i = 4; i < 8; i++)
            {
                code = Convert.ToChar(iban.Substring(i, 1));
                // Positions 5-8 only need to be non-digits; any other character passes, whether it
                // is a letter or not.
                if (code >= 48 && code <= 57)
                {
                    return "المرتبة " + (i + 1).ToString() + "  يجب ان تكون حرف";
                }
            }

            // Builds the code from positions 5-8, a four-character infix and positions 9-11. For
            // an IBAN with ABCD123 at positions 5-11 the result is ABCDIQBA123, while RAFB takes
            // IQB1 instead, giving RAFBIQB1123.
            switch (iban.Substring(4, 4))
            {
                case ("RAFB"):
                    val = iban.Substring(4, 4) + "IQB1" + iban.Substring(8, 3);
                    break;
                default:
                    val = iban.Substring(4, 4) + "IQBA" + iban.Substring(8, 3);
                    break;

            }
            dt[selec_no]["swft_cod"] = val;
            dt[selec_no].EndEdit();

            // find or add swft number
            int k = v_swft.Find(val);
            // When the code is not in v_swft, a new id one above max_swft_id goes into both the
            // view and the swft table, with the code also used as swft_nam. The connection is
            // opened and closed around this single insert.
            if (k == -1)
            {
                max_swft_id = max_swft_id + 1;
                DataRowView pt = v_swft.AddNew();
                pt["swft_id"] = max_swft_id; ;
                pt["swft_cod"] = val;
                pt.EndEdit();
                string s1 = "insert into swft(swft_id,swft_cod,swft_nam,rec_stut)values(" + Convert.ToString(max_swft_id) + ",'" + sql_txt(Convert.ToString(val)) + "','" + sql_txt(Convert.ToString(val)) + "',1)";
                sqlit_con.Open();
                exeut_qu(s1);
                sqlit_con.Close();
            }
            return "";
        }
        /// <summary>
        /// Runs the same prefix and digit checks as chk_iban, but silently: any failure returns the
        /// two-character SQL literal '', an empty string literal. Only RAFB, IDBQ and TRIQ at
        /// positions 5-8 produce a code; any other bank part also returns ''. A success comes back
        /// already quoted, for example 'TRIQIQBA123', so callers can paste it into SQL and strip
        /// the quotes to search v_swft.
        /// </summary>
        static string get_swft(string iban)
        {
            var val = "";
            int code = 0;

            // (1) check length=23
            if (iban.Length != 23)
                return "''";

            // (2) check first 2 letters IQ
            if (iban.Substring(0, 2) != "IQ")
                return "''";

            // (3-4) check if 3 and 4 are numbers
            code = Convert.ToChar(iban.Substring(2, 1));
            if (code < 48 || code > 57)
                return "''";

            code = Convert.ToChar(iban.Substring(3, 1));
            if (code < 48 || code > 57)
                return "''";
            // (10-23) check if 10-23 are numbers
            for (int i = 9; i < iban.Length; i++)
            {
                code = Convert.ToChar(iban.Substring(i, 1));
                if (code < 48 || code > 57)
                {
                    return "''";
                }
            }

            switch (iban.Substring(4, 4))
            {
                case ("RAFB"):
                    val = "RAFBIQB1" + iban.Substring(8, 3);
                    break;
                case ("IDBQ"):
                    val = "IDBQIQBA" + iban.Substring(8, 3);
                    break;
                case ("TRIQ"):
                    val = "TRIQIQBA" + iban.Substring(8, 3);
                    break;
                default:
                    return "''";

            }
            return "'" + sql_txt(val) + "'";
        }
        /// <summary>
        /// Closes the command's connection and disposes the command, then forces a collection and
        /// waits for pending finalizers before returning.
        /// </summary>
        private static void closconn(SQLiteCommand cmd2)
        {
            cmd2.Connection.Close();
            cmd2.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Treats t.Rows[0] as a title row and each later row as one employee. Accepted rows get
        /// consecutive emp_no values that continue from get_max_row_id. Rejected rows are reported
        /// by their DataTable index; with HDR=YES, index i is sheet line i+2.
        /// </summary>
        public static void import_data(string fpath)
        {
            // If stop_sys__msg returns true, nothing is imported. Otherwise stop_evnt stays true
            // for the whole import and is reset at the end.
            if (stop_sys__msg()) return;
            stop_evnt = true;
            bool ok = true;
            title.Text = "جاري استيراد البيانات...الرجاء الانتظار";
            title.Refresh();
            DataTable t = new DataTable();
            // HDR=YES makes the sheet's first line the DataTable column names, so t.Rows[0] is the
            // sheet's second line. Only the sheet named Sheet1 is read.
            string connectionString = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fpath + ";Extended Properties=\"Excel 12.0;HDR=YES;\"";
            OleDbConnection conn = new OleDbConnection(connectionString);
            conn.Open();
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM [Sheet1$]", conn);
            OleDbDataReader dr = cmd.ExecuteReader();
            t.Load(dr);
            conn.Close();
            FileInfo fi = new FileInfo(fpath);

            // Expected titles for the first 24 columns. An empty table makes t.Rows[0] throw in
            // the loop below.
            string[] fmt = { "الرقم الوظيفي", "الاسم ", "الاب", "الجد", "اللقب", "الجنس", "الحالة الزوجية", "عدد الاطفال", "الدرجة ", "المرحلة ", "الشهادة", "المنصب ", "مخصصات زوجية", "مخصصات الاطفال", "مخصصات الشهادة", "الخطورة", "الخدمة الجامعية", "الموقع الجغرافي", "هندسية", "مجموع المخصصات", "الراتب الصافي", "طريقة الدفع", "IBAN", "الزوج موظف" };
            for (int i = 0; i < fmt.Length; i++)
            {
                if (Convert.ToString(t.Rows[0][i]) != fmt[i])
                {
                    break;
                }
            }
            ok = true;
            if (!ok)
            {
                MessageBox.Show("الفايل غير صحيح");
                return;
            }

            decimal degre = 0;
            int emp_tpe_id = 0;
            int emp_deg_id = 0;
            int emp_stut_id = 0;
            int emp_posi_id = 0;
            int emp_pay_id = 0;
            int emp_level_id = 0;
            int emp_r_id = 1;
            int emp_grad_id = 0;
            int emp_hors_id = 0;
            int emp_jop_id = 0;
            decimal no_salary = 0;
            int emp_no = 0;
            string upgrad_dat = "2020-01-01";
            string swft = "";
            string iban_cod = "";
            int k2 = -1;
            // Names of the 17 extra codes. Entry j pairs with col_src[j] and col_des[j], and its
            // amount is read from sheet column j+14.
            string deg_codes = "زوجية;اطفال;مخصصات الشهادة;مخصصات المنصب;خطورة;استثنائية;رقابية;جامعية;مقطوعة;نقل;طباعة;حرفة;مهنية;رئاسية;هندسية;خدمة خارجية;اللقب العلمي";
            string[] code_nms = deg_codes.Split(';');
            int[] col_src = { 1, 3, 4, 5, 4, -1, -1, -1, 1, 1, -1, -1, -1, -1, -1, -1, 0 };
            // col_des[j] is the cod_id written to count_dtalis for code j, and 0 means skip.
            // Entries 2 and 3 are overwritten per row with the level and job ids and are not reset
            // between rows, so a row with an empty column 9 keeps the level id of an earlier row.
            int[] col_des = { 25, 26, 0, 0, 2, 42, 43, 3, 44, 17, 45, 46, 37, 48, 38, 47, 23 };
            //get number of row
            emp_no = get_max_row_id("main_info", "emp_no");

            ///check if some columns not exist
            for (int i = 0; i < 17; i++)
                if (col_src[i] < 0)
                {
                    // For each code with no fixed source, scans column i+14 down the rows, using
                    // swft as scratch space. The first value seen marks col_src[i] as 1, and a
                    // later non-empty value that differs marks it 0. swft is reset only on that
                    // break, so a column holding one repeated value carries that value into the
                    // next code's scan.
                    int j = 1;
                    for (j = 1; j < t.Rows.Count; j++)
                    {
                        if (swft == "")
                        {
                            swft = Convert.ToString(t.Rows[j][i + 14]);
                            col_src[i] = 1;
                        }
                        else
                        {
                            if (swft != Convert.ToString(t.Rows[j][i + 14]) && Convert.ToString(t.Rows[j][i + 14]) != "")
                            {
                                col_src[i] = 0;
                                swft = "";
                                break;
                            }
                        }
                    }
                }
            // Holds the quoted swft literal that is written to main_info.swft_cod.
            string cod_val_bk = "";
            //creat views for some combo tables
            DataView emp_typ = creatDataView("SELECT  cod_id FROM job_coding ");
            DataView emp_reli = creatDataView("SELECT  cod_id, cod_nam FROM  coding where class_id=3 ");
            DataView emp_sex = creatDataView("SELECT  cod_id, cod_nam FROM  coding where class_id=4 ");
            pb.Visible = true;
            pb.Minimum = 1;
            pb.Maximum = t.Rows.Count;
            pb.Value = 1;
            pb.Step = 1;

            // DataView.Find searches on the Sort column, so these sorts make Find match the
            // sheet's text against the name columns.
            DataView emp_type = creatDataView("SELECT id_j, nam_j FROM  j_type_tbl order by id_j");
            DataView status_nam = creatDataView("SELECT id_stut, nam_stut FROM  tbl_stut order by id_stut");
            emp_type.Sort = "nam_j";
            status_nam.Sort = "nam_stut";
            // salary_cod and job_titile are shared views, so other code sees these sort changes;
            // job_titile is put back to job_id order at the end.
            salary_cod.Sort = "deg_nam";
            emp_reli.Sort = "cod_nam";
            emp_sex.Sort = "cod_nam";
            job_titile.Sort = "job_nam";
            var emp_error = "";
            string the_qu = "";
            //get count number
            int his_count_index = get_max_row_id("count_dtalis", "id_sal");
            // The connection stays open through the loop, so the immediate swft inserts and the
            // final batch run on it.
            sqlit_con.Open();
            for (int i = 1; i < t.Rows.Count; i++)
            {
                // Lets queued window messages run between rows, so the progress bar repaints and a
                // cancel request can set cacel_import.
                Application.DoEvents();//this is for progress bar
                pb.PerformStep();
                // Snapshot of the batch before this row. The catch block restores it, so a row
                // that throws midway leaves none of its statements behind.
                string row_qu = the_qu;
                try
                {

                    int pos_no = 0;
                    if (Convert.ToString(t.Rows[i][5]) != "" && Convert.ToString(t.Rows[i][5]) != "NULL")
                    {
                        k2 = emp_type.Find(Convert.ToString(t.Rows[i][5]));
                        if (k2 != -1)
                            pos_no = Convert.ToInt32(emp_type[k2]["id_j"]);   //type
                    }
                    int tank_no = 0;
                    if (Convert.ToString(t.Rows[i][6]) != "" && Convert.ToString(t.Rows[i][6]) != "NULL")
                    {
                        k2 = status_nam.Find(Convert.ToString(t.Rows[i][6]));
                        if (k2 != -1)
                            tank_no = Convert.ToInt32(status_nam[k2]["id_stut"]);   //status
                    }
                    // A row whose column 7 text is not a deg_nam in salary_cod is rejected. The
                    // continue also skips this iteration's cancel check.
                    k2 = salary_cod.Find(Convert.ToString(t.Rows[i][7]));
                    if (k2 == -1)// if deg not exist add to error list 
                    {

                        emp_error += Convert.ToString(i) + ",";
                        continue;
                    }
                    emp_grad_id = 0;
                    emp_deg_id = Convert.ToInt32(salary_cod[k2]["deg_id"]);
                    // Counts the steps above the base salary as (sheet salary - base) /
                    // bonus_amount. For example, salary 460, base 400 and bonus 20 give 3, stored
                    // as 4 after the +1. Above 10, 11 steps are removed and the grade flag is set:
                    // 14 becomes 3, then 4 with emp_grad_id 1. Convert.ToInt32 rounds to the
                    // nearest integer, halves to even.
                    degre = (Convert.ToDecimal(t.Rows[i][10]) - Convert.ToDecimal(salary_cod[k2]["salary"])) / Convert.ToDecimal(salary_cod[k2]["bonus_amount"]);
                    if (degre > 10)
                    {
                        degre = Convert.ToInt32(degre - 11);
                        emp_grad_id = 1;
                    }
                    degre = degre + 1;//need +1 to make it correct

                    emp_level_id = 0;
                    if (Convert.ToString(t.Rows[i][9]) != "" && Convert.ToString(t.Rows[i][9]) != "NULL")
                    {
                        k2 = emp_reli.Find(Convert.ToString(t.Rows[i][9]));
                        if (k2 != -1)
                            emp_level_id = Convert.ToInt32(emp_reli[k2]["cod_id"]);   //level
                        col_des[2] = emp_level_id;//setup destenation cell for level
                    }
                    emp_jop_id = 0;
                    if (Convert.ToString(t.Rows[i][13]) != "" && Convert.ToString(t.Rows[i][17]) != "NULL")//job destnation
                    {
                        k2 = emp_sex.Find(Convert.ToString(t.Rows[i][13]));
                        if (k2 != -1)
                            emp_jop_id = Convert.ToInt32(emp_sex[k2]["cod_id"]);   //job
                        col_des[3] = emp_jop_id;
                    }
                    // The defaults are the SQL literal '', so the insert stays valid when the IBAN
                    // cell is empty or its bank part is not one of the known codes.
                    iban_cod = "''";
                    swft = "''";
                    cod_val_bk = "''";
                    if (Convert.ToString(t.Rows[i][34]) != "" && Convert.ToString(t.Rows[i][34]) != "NULL")// iban number
                    {
                        iban_cod = "'" + sql_txt(Convert.ToString(t.Rows[i][34])) + "'";
                        swft = get_swft(Convert.ToString(t.Rows[i][34]).Trim());
                        cod_val_bk = swft;
                        if (swft != "''")//non empty swft
                        {
                            // Unlike chk_iban, a new swft row here uses the id text as swft_nam.
                            // Its insert runs at once through exeut_qu instead of joining the
                            // batch, so the insert, the v_swft row and the max_swft_id bump are
                            // not removed if this row later throws.
                            int k3 = v_swft.Find(swft.Trim('\''));
                            if (k3 == -1)
                            {
                                max_swft_id++;
                                DataRowView pt = v_swft.AddNew();
                                pt["swft_id"] = max_swft_id; ;
                                pt["swft_cod"] = swft.Trim('\'');
                                pt.EndEdit();
                                string s1 = "insert into swft(swft_id,swft_cod,swft_nam,rec_stut)values(" + Convert.ToString(max_swft_id) + "," + Convert.ToString(swft) + ",'" + Convert.ToString(max_swft_id) + "',1)";
                                exeut_qu(s1);
                            }
                        }

                    }
                    emp_pay_id = 0;
                    if (Convert.ToString(t.Rows[i][8]) != "" && Convert.ToString(t.Rows[i][8]) != "NULL")
                    {
                        k2 = job_titile.Find(Convert.ToString(t.Rows[i][8]));
                        if (k2 != -1)
                            emp_pay_id = Convert.ToInt32(job_titile[k2]["job_id"]);   //job
                    }
                    // The optional trailing columns 35, 36 and 37 are read only when the sheet is
                    // wide enough; when one is missing, its value keeps the default of 0, 0 or 1.
                    emp_stut_id = 1; //empstut
                    if (t.Columns.Count > 37)
                    {
                        if (Convert.ToString(t.Rows[i][37]).Trim() != "" && Convert.ToString(t.Rows[i][37]).Trim() != "NULL")
                            emp_stut_id = Convert.ToInt32(t.Rows[i][37]);
                    }
                    emp_hors_id = 0;
                    // The column 15 amount divided by contr_var[18][1] gives a count that is
                    // written to child_no; for example, 75 over 25 gives 3. Convert.ToInt32 rounds
                    // any fraction.
                    if (Convert.ToString(t.Rows[i][15]).Trim() != "" && Convert.ToString(t.Rows[i][15]).Trim() != "NULL")// health
                        if (Convert.ToDecimal(t.Rows[i][15]) > 0)
                            emp_hors_id = Convert.ToInt32(Convert.ToDecimal(t.Rows[i][15]) / Convert.ToDecimal(contr_var[18][1]));
                    emp_posi_id = 0;//eng
                    if (t.Columns.Count > 35)
                    {
                        if (Convert.ToString(t.Rows[i][35]).Trim() != "" && Convert.ToString(t.Rows[i][35]).Trim() != "NULL")
                            if (Convert.ToInt32(t.Rows[i][35]) == 1)
                                emp_posi_id = 1;
                    }
                    emp_r_id = 0;
                    if (t.Columns.Count > 36)
                    {
                        if (Convert.ToString(t.Rows[i][36]).Trim() != "" && Convert.ToString(t.Rows[i][36]).Trim() != "NULL")
                            if (Convert.ToInt32(t.Rows[i][36]) == 1)
                                emp_r_id = 1;
                    }
                    //dates

                    string dig, dig2;
                    // Builds today's date and the date twelve months ahead as yyyy-MM-dd by
                    // zero-padding the month and day; month 3 and day 5 become 03 and 05. These go
                    // to upgrad_da and nxtupg_da.
                    dig = Convert.ToString(DateTime.Now.Month);
                    if (DateTime.Now.Month < 10) dig = "0" + Convert.ToString(DateTime.Now.Month);
                    dig2 = Convert.ToString(DateTime.Now.Day);
                    if (DateTime.Now.Day < 10) dig2 = "0" + Convert.ToString(DateTime.Now.Day);
                    string cur_dat = Convert.ToString(DateTime.Now.Year) + "-" + dig + "-" + dig2;
                    dig = Convert.ToString(DateTime.Now.AddMonths(12).Month);
                    if (DateTime.Now.AddMonths(12).Month < 10) dig = "0" + Convert.ToString(DateTime.Now.AddMonths(12).Month);
                    dig2 = Convert.ToString(DateTime.Now.AddMonths(12).Day);
                    if (DateTime.Now.AddMonths(12).Day < 10) dig2 = "0" + Convert.ToString(DateTime.Now.AddMonths(12).Day);
                    string next_dat = Convert.ToString(DateTime.Now.AddMonths(12).Year) + "-" + dig + "-" + dig2;
                    no_salary = Convert.ToDecimal(t.Rows[i][10]);
                    // The defaults apply when a cell is empty or holds the text NULL. The name
                    // defaults are placeholder text, and a row whose nam1 or nam2 still holds it
                    // is rejected below.
                    string chk1 = "000000";
                    if (Convert.ToString(t.Rows[i][0]).Trim() != "NULL" && Convert.ToString(t.Rows[i][0]).Trim() != "")
                        chk1 = sql_txt(Convert.ToString(t.Rows[i][0]));
                    string nam1 = "فارغ";

                    if (Convert.ToString(t.Rows[i][1]).Trim() != "NULL" && Convert.ToString(t.Rows[i][1]).Trim() != "")
                        nam1 = sql_txt(Convert.ToString(t.Rows[i][1]));
                    string nam2 = "فارغ";
                    if (Convert.ToString(t.Rows[i][2]).Trim() != "NULL" && Convert.ToString(t.Rows[i][2]).Trim() != "")
                        nam2 = sql_txt(Convert.ToString(t.Rows[i][2]));
                    string nam3 = "فارغ";
                    if (Convert.ToString(t.Rows[i][3]).Trim() != "NULL" && Convert.ToString(t.Rows[i][3]).Trim() != "")
                        nam3 = sql_txt(Convert.ToString(t.Rows[i][3]));
                    string nam4 = "فارغ";
                    if (Convert.ToString(t.Rows[i][4]).Trim() != "NULL" && Convert.ToString(t.Rows[i][4]).Trim() != "")
                        nam4 = sql_txt(Convert.ToString(t.Rows[i][4]));
                    if (nam1 == "فارغ" || nam2 == "فارغ") //error empty
                    {

                        emp_error += Convert.ToString(i) + ",";
                        continue;
                    }
                    // emp_no advances only for rows that get this far, but a row that throws after
                    // this point still uses up its number.
                    emp_no = emp_no + 1;
                    string full_nam = nam1 + " " + nam2 + " " + nam3 + " " + nam4;
                    // Values are spliced in as text: the names have already passed through
                    // sql_txt, and iban_cod and cod_val_bk arrive quoted. The value order must
                    // match the column list; for example, emp_hors_id lands in child_no and degre
                    // in lev_id.
                    the_qu += "insert into main_info(emp_no,usr_id,main_no,nam1,nam2,nam3,nam4,emp_nam,IBAN,swft_cod,salary,mar_status,hsb_emp," +
                 "cert_no,emp_typ,emp_stut,sex_no,child_no,birth_dat, Currency,pay_id,pos_id,job_id,r_type,lev_id,levl_c,upgrad_da" +
                 ",nxtupg_da,deg_id,grop_id,rec_stut) values(" +
                 Convert.ToString(emp_no) + "," + Convert.ToString(contr_var[0][1]) + ",'" + chk1 + "','" + nam1 + "','" + nam2 + "','" + nam3 + "','" + nam4 + "','" + full_nam + "'," + iban_cod +
                 "," + cod_val_bk + "," + Convert.ToString(no_salary) + "," + Convert.ToString(emp_stut_id) + "," + Convert.ToString(emp_r_id) + "," + Convert.ToString(emp_level_id) + "," +
                 Convert.ToString(pos_no) + "," + Convert.ToString(tank_no) + "," + Convert.ToString(emp_posi_id) + "," + Convert.ToString(emp_hors_id) + ",'" + upgrad_dat +
                 "',0,1," + Convert.ToString(emp_jop_id) + "," + Convert.ToString(emp_pay_id) + "," + Convert.ToString(emp_tpe_id) + "," + Convert.ToString(degre) + "," + Convert.ToString(emp_grad_id) + ",'" + cur_dat
                 + "','" + next_dat + "'," + Convert.ToString(emp_deg_id) + ",1,1);";

                    emp_typ.Sort = "cod_id";
                    /////////add other cods /////////////
                    int ded_id = 0;
                    // Writes one count_dtalis row for each non-empty, non-zero amount in columns
                    // 14 to 29, skipping codes whose col_des is 0. Code 16 reads column 38 instead
                    // of 30 when the sheet has more than 38 columns, and is dropped otherwise;
                    // setting j to 24 ends the loop after that pass.
                    for (int j = 0; j < 17; j++)
                    {
                        if (j == 3 && Convert.ToString(t.Rows[i][13]).Trim() == "") continue;
                        if (col_des[j] == 0) continue;//skip empty disription

                        ded_id = j;
                        if (j == 16)
                        {
                            if (t.Columns.Count > 38)
                            {
                                j = 24;
                                ded_id = 16;
                            }
                            else
                                break;

                        }
                        if (Convert.ToString(t.Rows[i][j + 14]).Trim() != "" && Convert.ToString(t.Rows[i][j + 14]).Trim() != "NULL")
                            if (Convert.ToString(t.Rows[i][j + 14]).Trim() != "0")
                            {
                                // mc_money takes the amount truncated toward zero and orgn_mony
                                // the exact value, so 1234.75 gives 1234 and 1234.75. The matching
                                // coding entry is also unhidden.
                                var valos = Convert.ToDecimal(t.Rows[i][j + 14]);

                                his_count_index = his_count_index + 1;
                                the_qu += "insert into count_dtalis(id_sal,emp_no,usr_id,cod_id,mc_money,orgn_mony,tab_no,rec_stut) values( " + Convert.ToString(his_count_index) + "," + Convert.ToString(emp_no) +
                             "," + Convert.ToString(contr_var[0][1]) + "," + Convert.ToString(col_des[ded_id]) + "," + Convert.ToString((long)valos) + "," + Convert.ToString(valos) + ",1,1);";
                                the_qu += "update coding set hide=0 where cod_id=" + Convert.ToString(col_des[ded_id]) + ";";

                            }

                    }

                    // A matched job title is unhidden in jobtitle.
                    if (emp_pay_id > 0)
                    {
                        the_qu += "update jobtitle set hide=0 where job_id=" + Convert.ToString(emp_pay_id) + ";";
                    }
                    //health insurence
                    if (Convert.ToString(t.Rows[i][12]).Trim() != "" && Convert.ToString(t.Rows[i][12]).Trim() != "NULL")
                        if (Convert.ToString(t.Rows[i][12]).Trim() != "0")
                        {
                            // Column 12 only decides whether this row is written; the amount comes
                            // from column 11. It is rounded toward zero to a multiple of 10 and
                            // stored as a negative value under cod_id 15, so 12345 becomes -12340.
                            his_count_index = his_count_index + 1;
                            decimal ins_mony = Convert.ToDecimal(t.Rows[i][11]);
                            ins_mony = ins_mony - (ins_mony % 10);
                            the_qu += "insert into count_dtalis(id_sal,emp_no,usr_id,cod_id,mc_money,orgn_mony,tab_no,rec_stut) values( " + Convert.ToString(his_count_index) + "," + Convert.ToString(emp_no)
                                + "," + Convert.ToString(contr_var[0][1]) + "," + Convert.ToString(15) + "," + Convert.ToString(-ins_mony) + "," + Convert.ToString(-ins_mony) + ",1,1);";

                        }

                    /////////add pension ///////////

                    his_count_index = his_count_index + 1;
                    // Ten percent of the salary, negated and cut to a multiple of 10. A salary of
                    // 1234567 gives -123456.7; its remainder by 10 is -6.7, because the remainder
                    // takes the dividend's sign, which leaves -123450. It is written under cod_id
                    // 1 for every row that reaches here.
                    decimal pension = -no_salary * 10 / 100;
                    pension = pension - (pension % 10);
                    the_qu += "insert into count_dtalis(id_sal,emp_no,usr_id,cod_id,mc_money,orgn_mony,tab_no,rec_stut) values( " + Convert.ToString(his_count_index) + "," + Convert.ToString(emp_no)
+ "," + Convert.ToString(contr_var[0][1]) + "," + Convert.ToString(1) + "," + Convert.ToString(pension) + "," + Convert.ToString(pension) + ",1,1);";

                }
                catch
                {
                    the_qu = row_qu;//the row's statements are dropped with it
                    // Any conversion failure in the row, such as non-numeric amount text, lands
                    // here and records the row's index.
                    emp_error += Convert.ToString(i) + ",";
                    continue;//skip colums with errors
                }
                //this is for user cancel the import
                if (cacel_import == true)
                {
                    // Cancelling leaves the loop without running the batch, so the statements
                    // collected so far are discarded.
                    break;
                }
            }//end for
            if (!cacel_import)
            {

                // All collected statements run in one transaction after the loop, so a normal
                // import writes every accepted row together.
                the_qu = "BEGIN TRANSACTION;" + the_qu + "COMMIT;";
                exeut_qu(the_qu);
                //update totals
                count_sum_all_emp();
                sqlit_con.Close();
                // Rebuilds the shared emp_nams view so the new employees appear in it, sorted on
                // emp_no and usr_id for Find.
                emp_nams = creatDataView("SELECT emp_no,usr_id,emp_nam from main_info");
                emp_nams.Sort = "emp_no,usr_id";
                if (emp_error != "") MessageBox.Show("اسطر فايل الاكسل التالية لم تضاف الى القاعدة لان بياناتها خاطئة يحب تصحيحها    " + emp_error);
            }
            else//undo any change
            {
                // Restores the database by deleting salarydb.sqlite in the current directory and
                // moving sxxx.sqlite into its place, so sxxx.sqlite must exist there. The delete
                // is retried until it succeeds, so a file that stays locked keeps this thread
                // looping.
                string appPath = Directory.GetCurrentDirectory();
                sqlit_con.Close();//its open file would keep the delete failing
                var done = true;
                while (done == true) //db is locked
                    try
                    {
                        System.IO.File.Delete(appPath + "/salarydb.sqlite");
                        done = false;
                    }
                    catch (Exception)
                    {
                    }
                System.IO.File.Move(appPath + "/sxxx.sqlite", appPath + "/salarydb.sqlite");

                // Cleared so the next import starts without a pending cancel.
                cacel_import = false;

            }
            // The UI is restored on both the normal and the cancelled path.
            pb.Visible = false;
            stop_evnt = false;
            job_titile.Sort = "job_id";

            title.Text = "نظام الادارة المركزي (نسخة تجريبية  Beta Version)";
            title.Refresh();
            sqlit_con.Close();
        }

        /// <summary>
        /// Returns a row filter expression for pt's employee. Filter 1 matches emp_no and usr_id.
        /// Filter 2 also requires that contr_var[13][1] lie strictly between the values in t's
        /// zero-based columns 6 and 7. Filter 3 also requires stut&lt;&gt;3 and stop_cod&lt;&gt;1.
        /// Filter 0, or any number outside 1 to 3, gives an empty string.
        /// </summary>
        static string filters(DataView t, DataRowView pt, int fil_no)
        {
            if (fil_no == 0) return "";
            string val = "-1";
            var filt = "";

            switch (fil_no)
            {
                case 0://all
                    filt = "stut<>3";
                    break;
                case 1:
                    filt = "emp_no=" + Convert.ToString(pt["emp_no"]) + " and usr_id=" + Convert.ToString(pt["usr_id"]);
                    break;
                case 2:
                    filt = "emp_no=" + Convert.ToString(pt["emp_no"]) + " and usr_id=" + Convert.ToString(pt["usr_id"]) + " and " + t.Table.Columns[6].ColumnName + "<" + Convert.ToString(contr_var[13][1]) + " and " + t.Table.Columns[7].ColumnName + ">" + Convert.ToString(contr_var[13][1]);
                    break;
                case 3:
                    filt = "emp_no=" + Convert.ToString(pt["emp_no"]) + " and usr_id=" + Convert.ToString(pt["usr_id"]) + " and stut<>3 and stop_cod<>1" ;
                    break;

            }
            return filt;
        }

    }

}
