/*
 * Static helpers shared by the salary screens. They read the local SQLite database into DataViews
 * and keep control values in the contr_var table. They log in through a server stored procedure
 * and fetch a server report to render as a PDF. They also coordinate the screen's DataGridViews,
 * held in the grids list, with the property table g_prop, whose rows are indexed by each grid's
 * Tag. Row states live in the stut, orgstut and imgstut columns, rowerr marks a current row that
 * failed validation, and stop_evnt makes handlers ignore events raised while code itself changes
 * the grids. setactivegrid must run first, because it stores the panel that enbl_con reads its
 * buttons from.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using iTextSharp.text;
using System.Data;
using iTextSharp.text.pdf;
using System.Data.SQLite;
using DevComponents.DotNetBar.Controls;



namespace gensalary2019
{
    public partial class project_functions 
    {

        /// <summary>
        /// Folder opened after a server report is created, built by get_servr_rep from the month
        /// and year of the working date.
        /// </summary>
        private static string rep_path;
        /// <summary>
        /// Row status icons written to imgstut by set_ico_img: img for unchanged (0), img_add for
        /// added (1), img_edit for edited (2), img_del for marked deleted (3) and img_err for
        /// invalid (4).
        /// </summary>
        private static byte[] img;
        private static byte[] img_edit;
        private static byte[] img_add;
        private static byte[] img_del;
        private static byte[] img_err;

        private static SQLiteConnection sqlit_con;
        /// <summary>
        /// Central server connection, built anew by enter_sys and get_servr_rep for each login or
        /// report request.
        /// </summary>
        private static SqlConnection main_serv_con;
        private static SqlCommand insertsqlcmd;
        private static string allqu;
        private static SqlCommand updatsqlcmd;
        #pragma warning disable CS0649 // Field 'project_functions.emp_nams' is never assigned to, and will always have its default value null
        private static DataView emp_nams;
        #pragma warning restore CS0649 // Field 'project_functions.emp_nams' is never assigned to, and will always have its default value null
        private static DataView v_coding;
        private static DataView v_vac_cod;
        private static DataView job_cod;
        private static DataView salary_cod;
        private static DataView job_titile;
        private static DataView plnty_cod;
        private static DataView thnk_cod;
        /// <summary>
        /// Control values: column 1 holds the value, and sav_contr_var assumes the row index equals
        /// var_id. Rows used here are 0 and 27 (login results), 1 and 3 (user name and password),
        /// 13 (working month date) and 28 (server data source).
        /// </summary>
        private static DataView contr_var;
        private static DataView cer_cod;
        private static DataView v_cut_sal;
        private static DataView v_upgrd_emp;
        private static DataView v_vacations;
        private static DataView v_swft;
        /// <summary>
        /// Panel holding the named buttons and comboBox1, stored by setactivegrid and read by
        /// enbl_con.
        /// </summary>
        private static TableLayoutPanel mainp;
        private static iTextSharp.text.Document doc;
        private static iTextSharp.text.pdf.PdfPTable table;
        private static float leter_len;
        private static int user_id;
        private static ProgressBar pb;
        private static Label title;
        /// <summary>
        /// Text of a grid text editor, captured when it loses focus and cleared when a new cell is
        /// entered.
        /// </summary>
        private static string mon_val;
        private static ITextEvents objTextEvents;

        /// <summary>
        /// Runs the query against the local database and returns the default view of a new
        /// DataTable. Fill opens and closes the closed connection itself, so the caller does not
        /// manage it. A query with no rows gives an empty view.
        /// </summary>
        public static DataView creatDataView(string qu)
        {
            DataView dv;
            SQLiteDataAdapter dsp = new SQLiteDataAdapter();
            DataTable dt = new DataTable();
            dsp.SelectCommand = new SQLiteCommand();
            dsp.SelectCommand.Connection = local_con();
            dsp.SelectCommand.CommandText = qu;
            dsp.Fill(dt);
            dv = dt.DefaultView;
            return dv;
        }

        /// <summary>
        /// Builds the label text for the working month from contr_var row 13: the month, a
        /// backslash and the year.
        /// </summary>
        public static string get_co_da()
        {
            string s = "" ;
            
            DateTime da = DateTime.Now;
            // An empty row 13 is first filled with today's date as yyyy-MM-dd, so the conversion
            // below always has a value to parse.
            if (Convert.ToString(contr_var[13][1]).Trim() == "")
                sav_contr_var(da.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) , 13);
            da = Convert.ToDateTime(contr_var[13][1]);
            s = "الاحتساب لشهر " + Convert.ToString(da.Month) + " \\ "+ Convert.ToString(da.Year); 
            return s; 
        }
        /// <summary>
        /// Drops the per-screen grid state. Afterwards setactivegrid and ck_any_ch start from empty
        /// lists instead of mixing in grids from a screen already closed.
        /// </summary>
        public static void close_sec()
        {
            g_prop.Clear();
            activg = null ;
            grids.Clear();
            insertcmd.Clear();
            updatcmd.Clear();
        }
        public static void creatchrec(int sec_num1)
        {

        }

        /// <summary>
        /// Writes a control value by var_id, then mirrors it into contr_var[id] so later reads need
        /// no query. A null value is stored in the database as an empty string.
        /// </summary>
        private static void sav_contr_var(string  val , int id)
        {
            SQLiteCommand cm = new SQLiteCommand();
            try
            {
                cm.Connection = local_con();
                cm.CommandText = "UPDATE contr_var set var_val=@val  where var_id=" + Convert.ToString(id);
                cm.Parameters.AddWithValue("@val", val ?? "");
                cm.Connection.Open();
                cm.ExecuteNonQuery();
                // This line is reached only after the update succeeds. If the update throws, the
                // in-memory row keeps its old value and no message is shown.
                contr_var[id][1] =  val;
                contr_var[id].EndEdit();
            }
            catch
            {
            }
            finally
            {
                closconn(cm);
            }
        }
        

        public static void setrowwidth(DataGridView dg1)
        {
            int cu_ro = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(dg1.Tag)]["currow"]);
            DataView dvin = (DataView)dg1.DataSource;
            dg1.Focus();
        }
        /// <summary>
        /// Reports whether any grid still has pending row changes. Only grids whose g_change flag
        /// is set are scanned, for a row with a non-zero stut (added, edited, deleted or error). If
        /// one is found, msgForm asks the user: choice 1 saves everything and returns false, choice
        /// 4 returns false without saving, and choice 2 returns true so the caller can stay on the
        /// screen.
        /// </summary>
        public static bool ck_any_ch()
        {
            DataView dv;
            int k = 0;
            int i = 0;
            bool re = false;
            // Set while scanning and while the dialog and save run, so focus and cell events
            // raised meanwhile are ignored.
            stop_evnt = true;
            re = false;
            
                
            for (k = 0; k < grids.Count; k++)
            {
                dv = (DataView)grids[k].DataSource;
                if (Convert.ToBoolean(g_prop.Rows[k]["g_change"]))
                {
                    for (i = 0; i < dv.Count; i++)
                    {
                        if (Convert.ToInt32(dv[i]["stut"]) != 0)
                        {
                            re = true;
                            break;
                        }
                    }
                    // Leaving at the first changed grid keeps its g_change flag set and leaves
                    // later grids unchecked.
                    if (re)break;
                    // A flagged grid whose rows are all at stut 0 is marked clean, so later calls
                    // skip it.
                    g_prop.Rows[k]["g_change"] = false;
                }
            }
            if (re)
            {
                msgForm m1 = new msgForm(6, "هناك تغيرات في البيانات هل تريد" );
                m1.ShowDialog();
                switch (msg_chos)
                {
                    case 1:
                        savalltab();
                        re = false;
                        break;
                    case 2:
                        break;
                    case 4:
                        re = false;
                        break;
                }
            }
            stop_evnt = false;
            // A false result clears rowerr, letting the user move between rows again.
            if (!re) rowerr = 0;
            return re;
        }

        /// <summary>
        /// Builds, but does not open, a connection to the server named in contr_var row 28.
        /// </summary>
        public static SqlConnection server_con()
        {

            SqlConnection con1 = new SqlConnection("Data Source=" + contr_var[28][1]   + ";Initial Catalog=IQFIN;User ID=YOUR_DB_USER;Password=YOUR_DB_PASSWORD" );
            return con1;
        }
        /// <summary>
        /// Returns a new, unopened connection to salarydb.sqlite in the process's current
        /// directory. The path follows the working directory, not the executable's folder.
        /// </summary>
        public static SQLiteConnection local_con()
        {

            string url = Directory.GetCurrentDirectory();
            SQLiteConnection con = new SQLiteConnection(
            "Data Source=" + url + "/salarydb.sqlite;Version=3;");

            return con;
        }


        /// <summary>
        /// Linear search of grids by control Name. It returns the first match, or -1 for an empty
        /// name or no match.
        /// </summary>
        private static int get_g_id(string g_nam)
        {
            if (g_nam == "") return -1;
            int gr = -1;
            for (int k = 0; k < grids.Count; k++)
            {
                if (grids[k].Name == g_nam)
                {
                    gr = k;
                    break;
                }
            }
            return gr;
        }
        /// <summary>
        /// Makes the first grid active and remembers the panel. The panel's combo is either bound
        /// to the grid's view or hidden. Each g_prop row that names a parent grid is listed in the
        /// parent's g_efct, and that list is shared by every grid on the same data source. Finally
        /// the grid's procedure is run with operation 2.
        /// </summary>
        public static void setactivegrid(bool comvis , TableLayoutPanel mainp1)
        {
            if (grids.Count > 0)
            {
                activg = grids[0];
                mainp = mainp1;
                
                DataView dv = (DataView)activg.DataSource;
                ComboBox empcom = (ComboBox)mainp.Controls["comboBox1"];

                if (comvis)
                {
                    empcom.DataSource = dv;
                    // The view must contain an emp_nam column, otherwise Columns returns null and
                    // this line throws.
                    empcom.DisplayMember = dv.Table.Columns["emp_nam"].ColumnName;
                }
                else
                {
                    empcom.Visible = false;
                }
                string s = "        ";
                int pa = -1;
                int id = 0;
                // Walks g_prop rows by index and uses the same index into grids below, so grids
                // needs at least as many entries as g_prop has rows.
                while (id < g_prop.Rows.Count)
                {
                    pa = get_g_id(Convert.ToString(g_prop.Rows[id]["parent"]));
                    // Appends the child's index left-padded to three characters. Index 5 takes two
                    // spaces from s and gives "  5", index 12 gives " 12". An index of four or
                    // more digits makes the Substring length negative and throws.
                    if (pa != -1)
                        g_prop.Rows[pa]["g_efct"] = Convert.ToString(g_prop.Rows[pa]["g_efct"]) + s.Substring(0, 3 - Convert.ToString(id).Trim().Length) + Convert.ToString(id).Trim();
                    id++;
                }
                id = 0;
                while (id < g_prop.Rows.Count)
                {
                    // Grids bound to the active grid's view get focus on cell [0,0] and a stored
                    // current row of 0, but only when the view has rows.
                    if (grids[id].DataSource == activg.DataSource && dv.Count > 0)
                    {
                        grids[id].Focus();
                        grids[id].CurrentCell = grids[id][0, 0];
                        g_prop.Rows[Convert.ToInt32(grids[id].Tag)]["currow"] = 0;
                    }
                    // Copies a non-empty dependents list to every grid sharing this grid's data
                    // source, so any of them reports the same dependents.
                    if (Convert.ToString(g_prop.Rows[id]["g_efct"]) != ""  )
                    {
                        for (int i = 0; i < g_prop.Rows.Count; i++)
                        {
                            if (grids[id].DataSource == grids[i].DataSource) 
                                g_prop.Rows[i]["g_efct"] = Convert.ToString(g_prop.Rows[id]["g_efct"]) ;
                        }
                    }
                    id++;
                }
                main_cont(activg, 2);
                
            }
        }

        /// <summary>
        /// Dispatches to proc1 or proc2 by the grid's g_proce value in g_prop. Any other value does
        /// nothing. The operation is 1 from addnew and 2 from setactivegrid.
        /// </summary>
        public static void main_cont(DataGridView dv , int opration)
        {
            switch (Convert.ToInt32(g_prop.Rows[Convert.ToInt32(dv.Tag)]["g_proce"]))
            {
                case 1:
                    proc1(dv, opration);
                    break;
                case 2:
                    proc2(dv, opration);
                    break;

            }
        }


        /// <summary>
        /// Logs the user in. With no user name stored in contr_var row 1, it calls get_user_server.
        /// A returned row stores column 0 in row 0 and column 1 in row 27, plus the entered name
        /// and password in rows 1 and 3, each persisted. After that, every login is checked against
        /// the stored values without contacting the server. i records the outcome: 0 for no
        /// exception, 1 for a SqlException, 2 for any other exception.
        /// </summary>
        public static void enter_sys(string u_nam, string u_pass)
        {
            int i = 0;
            if (Convert.ToString(contr_var[1][1]).Trim() == "")
            {
                msgForm m1 = new msgForm(4, "تأكد من وجود الاتصال بالانترنيت ثم اضغط رجوع ");
                m1.ShowDialog();
                main_serv_con = new SqlConnection("Data Source=db.example,1433;" +
                "Initial Catalog=IQFIN;User ID=YOUR_DB_USER;Password=YOUR_DB_PASSWORD");
                SqlCommand selqu = new SqlCommand();
                try
                {
                    selqu.Connection = main_serv_con;
                    selqu.CommandType = CommandType.StoredProcedure;
                    selqu.CommandText = "get_user_server";
                    selqu.Parameters.Add("@user_nam", SqlDbType.VarChar, 50).Value = u_nam ;
                    selqu.Parameters.Add("@pasword", SqlDbType.VarChar, 50).Value = u_pass;
                    selqu.Connection.Open();
                    SqlDataReader selsqldr = selqu.ExecuteReader();
                    if (selsqldr.HasRows)
                    {
                        selsqldr.Read();
                        
                        contr_var[0][1] = selsqldr.GetValue(0);
                        
                        contr_var[27][1] = selsqldr.GetValue(1);
                        contr_var[1][1] = u_nam;
                        contr_var[3][1] = u_pass;
                        sav_contr_var(Convert.ToString(contr_var[0][1]),0);
                        sav_contr_var(Convert.ToString(contr_var[27][1]), 27);
                        sav_contr_var(u_nam, 1);
                        sav_contr_var(u_pass, 3);
                        if (Convert.ToString(contr_var[13][1]).Trim() == "")
                        {                            
                            // The server's third column must convert to a DateTime. The padding
                            // below turns month 3 into "03" and day 7 into "07", so the stored
                            // text is always the 10-character yyyy-MM-dd.
                            DateTime ju = Convert.ToDateTime(selsqldr.GetValue(2));
                            string mo = Convert.ToString(ju.Month);
                            if (ju.Month < 10) mo = "0" + Convert.ToString(ju.Month);
                            string da = Convert.ToString(ju.Day);
                            if (ju.Day < 10) da = "0" + Convert.ToString(ju.Day);
                            // in order to control date i save the system date with sql date format 
                            // becuse it have a problim when on useing on data grid view, data columns 
                            // because iused 10 char of data it no read the date component as it is
                            string dat = Convert.ToString(ju.Year)+ "-" + mo   + "-" + da ;
                            sav_contr_var(dat, 13);
                        }
                    }
                    
                }
                catch (SqlException s)
                {
                    try
                    {
                        i = 1;
                    }
                    catch
                    {
                        
                    }
                }
                catch
                {
                    i = 2;
                }
                finally
                {
                    // Closes the connection only when it was opened, since Open itself may have
                    // thrown.
                    if (selqu.Connection.State == ConnectionState.Open) selqu.Connection.Close();
                }
            }
            if (i == 0)
            {
                // Also runs when the server returned no row. Rows 1 and 3 then stay empty, so the
                // mismatch message is shown unless both entered values are empty too. A match sets
                // rul_id from row 27.
                if (Convert.ToString(contr_var[1][1]) != u_nam || Convert.ToString(contr_var[3][1]) != u_pass) MessageBox.Show("خطا في اسم المستخدم او كلمة المرور حاول مرة اخرى ");
                else rul_id = Convert.ToInt32(contr_var[27][1]);
            }
            else if (i == 1) MessageBox.Show(" يوجد خلل في الاتصال بالسيرفر ");
            else MessageBox.Show("تأكد من وجود اتصال بالانترنيت وحاول مرة اخرى ");
        }

        public static void get_servr_rep()
        {
            MessageBox.Show("تأكد من وجود الاتصال بالانترنيت ثم اضغط ok ");
            main_serv_con = new SqlConnection("Data Source=db.example,1433;" +
            "Initial Catalog=IQFIN;User ID=YOUR_DB_USER;Password=YOUR_DB_PASSWORD");
            SQLiteDataReader dr;
            SQLiteCommand smcm1 = new SQLiteCommand();
            smcm1.Connection = local_con();
            smcm1.CommandType = CommandType.Text;
            smcm1.CommandText = "SELECT [sel_rep] ,[rep_no],rep_nam,ptyp,landscp,numgrp,hsum,csum  FROM [report_tab] where rep_typ=3 order by torder";
            if (smcm1.Connection.State == ConnectionState.Closed) smcm1.Connection.Open(); 
            dr = smcm1.ExecuteReader();
            // Returns before any server connection is attempted, closing the reader and local
            // connection that the finally block below would otherwise close.
            if (!dr.Read()) { dr.Close(); smcm1.Connection.Close(); return; }
            string seque = Convert.ToString(dr.GetValue(0));
            SqlCommand selqu = new SqlCommand();
            try
            {
                selqu.Connection = main_serv_con;
                selqu.CommandType = CommandType.StoredProcedure;
                selqu.CommandText = "get_server_rep";
                selqu.Parameters.Add("@user_nam", SqlDbType.VarChar, 50).Value =  Convert.ToString(contr_var[1][1]) ;
                selqu.Parameters.Add("@pasword", SqlDbType.VarChar, 50).Value =  Convert.ToString(contr_var[3][1]);
                selqu.Parameters.Add("@rep_qu", SqlDbType.VarChar, -1).Value = seque;
                selqu.Connection.Open();
                SqlDataReader selsqldr = selqu.ExecuteReader();
                if (selsqldr.HasRows)
                {
                    DateTime ju = DateTime.Now;
                    DataTable dt = new DataTable();
                    dt.Load(selsqldr);
                    DateTime dt_con = Convert.ToDateTime(contr_var[13][1]);
                    string path = Directory.GetCurrentDirectory() + "\\reports\\";
                    // The output folder is named after the month and year of the working date in
                    // row 13, under the reports directory.
                    rep_path = path + "شهر_" + dt_con.Month + "_" + dt_con.Year;
                    // The local reader stays open here, because its columns supply the creat_pdf
                    // arguments in order: query text, report number, name, ptyp, landscp as Int16,
                    // numgrp, hsum and csum, followed by the current time.
                    creat_pdf(Convert.ToString(dr.GetValue(0)), dt, Convert.ToString (dr.GetValue (1)), Convert.ToString(dr.GetValue(2)), Convert.ToString(dr.GetValue(3)),
                                                              Convert.ToInt16(dr.GetValue(4)), Convert.ToInt32(dr.GetValue(5)),
                                                              Convert.ToInt32(dr.GetValue(6)), Convert.ToInt32(dr.GetValue(7)), ju);
                    // Checks that the reports directory exists, then asks the shell to open
                    // rep_path.
                    if (Directory.Exists(path))
                    {
                        Process.Start(rep_path);
                    }

                }
                else
                {
                    MessageBox.Show(" صلاحيتك لا تسمح لك بعرض هذه التقارير ");
                }


            }
            catch (SqlException s)
            {
                try
                {
                    MessageBox.Show(" يوجد خلل في الاتصال بالسيرفر ");
                }
                catch
                {
                }
            }
            catch
            {
                MessageBox.Show("تأكد من وجود اتصال بالانترنيت وحاول مرة اخرى ");
            }
            finally
            {
                // Closes the server connection, then the local reader, then its connection. The
                // reader stays open through the whole server call, so it can only be closed here.
                if (selqu.Connection.State == ConnectionState.Open) selqu.Connection.Close(); 
                dr.Close();
                if (smcm1.Connection.State == ConnectionState.Open) smcm1.Connection.Close(); 
            }
        }

        /// <summary>
        /// Ignored while stop_evnt or stop_sys__msg() is true. Enabling makes writable only the
        /// grids whose g_stut in g_prop is non-zero. Disabling makes every grid read-only.
        /// allowchang records the choice.
        /// </summary>
        public static void allow_modify(bool allow)
        {
            if(stop_evnt ||  stop_sys__msg()) return;
             if (allow)
            {
                allowchang = true;
                for (int i = 0; i < grids.Count; i++)
                {
                    if(Convert.ToInt16(g_prop.Rows[Convert.ToInt32(grids[i].Tag)]["g_stut"]) != 0)
                        grids[i].ReadOnly = false;

                }
            }
            else
            {
                allowchang = false;
                for (int i = 0; i < grids.Count; i++)
                {
                    grids[i].ReadOnly = true;

                }
            }
            
        }
        /// <summary>
        /// Starts a new row: grids become editable, enbl_con case 1 disables save, add, edit,
        /// delete and the combo but keeps both cancel buttons, and the active grid's procedure runs
        /// with operation 1.
        /// </summary>
        public static void addnew()
        {
            if (stop_evnt || stop_sys__msg()) return;
            allow_modify(true);
            enbl_con(1, false);
            main_cont(activg, 1);
        }
        
        private static void datagrd_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Records the cell text before any edit in val_bfor_ch so later handlers can compare
        /// against it, and clears the text captured from the previous editor.
        /// </summary>
        private static void datagrd_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView datagrd = (DataGridView)sender;
            mon_val = null;
            val_bfor_ch = Convert.ToString(datagrd.CurrentCell.Value);
        }

        

        /// <summary>
        /// Resets the colours of the active grid, not of the grid that raised the event.
        /// </summary>
        private static void datagrd_Leave(object sender, EventArgs e)
        {
            activg.BackgroundColor = SystemColors.GrayText;
            activg.GridColor = Color.Black;
        }

        private static void datagrd_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Mono's combo cell cannot turn the picked name back into its value: take the item's
            // value, leave the edit, which Mono would otherwise hold open, and validate the cell
            // as Mono does after a commit.
            DataGridView datagrd = (DataGridView)sender;
            if (datagrd.EditingControl is ComboBox)
            {
                datagrd.CurrentCell.Value = ((ComboBox)datagrd.EditingControl).SelectedValue;
                datagrd.CancelEdit();
                datagrd_CellValidated(sender, new DataGridViewCellEventArgs(e.ColumnIndex, e.RowIndex));
            }
        }
        /// <summary>
        /// grd_entr is set even when the handler returns early. The early return covers stop_evnt,
        /// no active grid, or a negative rowerr, so entering another grid while the current row is
        /// invalid does not change the active grid.
        /// </summary>
        private static void datagrd_Enter(object sender, EventArgs e)
        {
            grd_entr = true;
            if (stop_evnt  || activg == null || rowerr <0|| activg == null) return;

            
            DataGridView datagrd = (DataGridView)sender;
            // Because stop_evnt is set here, the allow_modify calls made inside enbl_con return at
            // once and leave every grid's ReadOnly flag as it was.
            stop_evnt = true;
            if (activg != datagrd)
            {   
                activg = datagrd;
                // Maps g_stut 0 to 7 onto enbl_con cases 4 to 11. For example, g_stut 3 gives case
                // 7, which enables edit and delete but not add.
                enbl_con(Convert.ToInt16(g_prop.Rows[Convert.ToInt32(activg.Tag)]["g_stut"]) + 4, true);
            }
            activg.BackgroundColor = SystemColors.GradientActiveCaption;
            datagrd.GridColor = Color.Red;
            stop_evnt = false;

        }
        private static void set_key(int keycod)
        { }
        /// <summary>
        /// Enter moves to the next column of the same row in the active grid, wrapping to column 1.
        /// Column 0 is never reached, matching ck_row_vld, which also starts at column 1.
        /// </summary>
        private static void datagrd_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    DataGridView datagrd = activg ;
                    int c = datagrd.CurrentCell.ColumnIndex;
                    int r = datagrd.CurrentCell.RowIndex;
                    if(c < datagrd.Columns.Count -1)
                    {
                        c++;
                    }
                    else
                    {
                        c = 1;
                    }
                    datagrd.CurrentCell = datagrd[c, r];
                    e.Handled = true;
                    break;
                case (int)Keys.Up:
                case (int)Keys.Down:
                    // While rowerr is negative the current row failed validation, so Up and Down
                    // are swallowed and the user cannot leave the row.
                    if(rowerr < 0)
                    {
                        e.Handled = true ;
                    }
                    else
                    e.Handled = false  ;

                    break;
                case (int)Keys.Right: break;
            }
        }
        /// <summary>
        /// Matches the editor by its runtime type name, so only grid text editors copy their text
        /// into mon_val.
        /// </summary>
        private static void control_Leave(object sender, EventArgs e)
        {
            if (sender.GetType().ToString() == "System.Windows.Forms.DataGridViewTextBoxEditingControl")
            {
                TextBox tb = (TextBox)sender;
                mon_val = tb.Text;
            }
        }
        /// <summary>
        /// Same navigation as datagrd_KeyDown, but for key events raised by the cell editing
        /// control, which receives the keys while a cell is being edited.
        /// </summary>
        private static void control_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    DataGridView datagrd = activg;
                    int c = datagrd.CurrentCell.ColumnIndex;
                    int r = datagrd.CurrentCell.RowIndex;
                    if (c < datagrd.Columns.Count - 1)
                    {
                        c++;
                    }
                    else
                    {
                        c = 1;
                    }
                    datagrd.CurrentCell = datagrd[c, r];
                    e.Handled = true;
                    break;
                case (int)Keys.Up:
                case (int)Keys.Down:
                    if (rowerr < 0)
                    {
                        e.Handled = true;
                    }
                    else
                        e.Handled = false;

                    break;
                case (int)Keys.Right: break;
            }
        }
        private static void datagrd_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        
        
        /// <summary>
        /// Moves a row's state and icon. stut holds the current state and orgstut the state to
        /// restore after an undo of a delete or error. Codes: -1 marks deleted, 0 marks clean, 1
        /// marks added, 2 marks edited, 3 toggles delete, 4 flags an error, -4 clears an error, 5
        /// reacts to a cell change. For example, code 1 gives stut 1; code 2 then keeps stut 1
        /// because orgstut is 1; code 3 gives stut 3; code 3 again restores stut 1.
        /// </summary>
        private static void set_ico_img(DataView dt1, int rno, int stut1)
        {
            int i = stut1;
            switch (i)
            {
                case -1:
                    dt1[rno]["imgstut"] = img_del;
                    dt1[rno]["stut"] = 3;
                    break;
                case 0:
                    dt1[rno]["imgstut"] = img;
                    dt1[rno]["orgstut"] = 0;
                    dt1[rno]["stut"] = 0;
                    break;
                case 1:
                    dt1[rno]["imgstut"] = img_add;
                    dt1[rno]["orgstut"] = 1;
                    dt1[rno]["stut"] = 1;
                    break;
                case 2:
                    // An added row stays added when edited, so saving still inserts it instead of
                    // updating it.
                    if (Convert.ToInt32(dt1[rno]["orgstut"]) != 1)
                    {
                        dt1[rno]["orgstut"] = 2;
                        dt1[rno]["imgstut"] = img_edit;
                        dt1[rno]["stut"] = 2;
                    }
                    else
                    {
                        dt1[rno]["imgstut"] = img_add;
                        dt1[rno]["stut"] = 1;
                    }
                    break;
                case 3:
                    if (Convert.ToInt32(dt1[rno]["stut"]) == 3)
                    {
                        dt1[rno]["stut"] = dt1[rno]["orgstut"];
                        i = Convert.ToInt32(dt1[rno]["stut"]);
                        switch (i)
                        {
                            case 0:
                                dt1[rno]["imgstut"] = img;
                                break;
                            case 1:
                                dt1[rno]["imgstut"] = img_add;
                                break;
                            case 2:
                                dt1[rno]["imgstut"] = img_edit;
                                break;
                        }
                    }
                    else
                    {
                        dt1[rno]["imgstut"] = img_del;
                        dt1[rno]["stut"] = 3;
                    }
                    break;
                case 4:
                    // An empty stut counts as not deleted, so blank new rows can still be flagged.
                    // A deleted row is never flagged.
                    if (Convert.ToString(dt1[rno]["stut"]) == "" || Convert.ToInt32(dt1[rno]["stut"]) != 3)
                    {
                        dt1[rno]["imgstut"] = img_err;
                        dt1[rno]["stut"] = 4;
                    }
                    break;
                case -4:
                    // Both empty checks come before Convert.ToInt32, which throws on DBNull. A
                    // deleted row keeps its delete mark.
                    if (Convert.ToString(dt1[rno]["stut"]) != "" && Convert.ToString(dt1[rno]["orgstut"]) != "")
                        if (Convert.ToInt32(dt1[rno]["stut"]) != 3)
                        {
                            dt1[rno]["stut"] = dt1[rno]["orgstut"];
                            i = Convert.ToInt32(dt1[rno]["stut"]);
                            switch (i)
                            {
                                case 0:
                                    dt1[rno]["imgstut"] = img;
                                    break;
                                case 1:
                                    dt1[rno]["imgstut"] = img_add;
                                    break;
                                case 2:
                                    dt1[rno]["imgstut"] = img_edit;
                                    break;
                            }
                        }
                    break;
                case 5:
                    // An empty stut is set to 0 first so the conversion below does not throw.
                    if (Convert.ToString(dt1[rno]["stut"]) == "") dt1[rno]["stut"] = 0;
                    if (Convert.ToInt32(dt1[rno]["stut"]) != 3)
                    {
                        i = Convert.ToInt32(dt1[rno]["stut"]);

                        switch (i)
                        {
                            case 0:
                                if (Convert.ToInt32(dt1[rno]["orgstut"]) != 1)
                                {
                                    dt1[rno]["stut"] = 2;
                                    dt1[rno]["orgstut"] = 2;
                                    dt1[rno]["imgstut"] = img_edit;
                                }
                                else
                                {
                                    dt1[rno]["imgstut"] = img_add;
                                    dt1[rno]["stut"] = 1;
                                }
                                break;
                            case 4:
                                // An error row returns to edited when it began as clean or edited,
                                // and otherwise returns to added.
                                if (Convert.ToInt32(dt1[rno]["orgstut"]) == 0 || Convert.ToInt32(dt1[rno]["orgstut"]) == 2)
                                {
                                    dt1[rno]["stut"] = 2;
                                    dt1[rno]["orgstut"] = 2;
                                    dt1[rno]["imgstut"] = img_edit;
                                }
                                else
                                {
                                    dt1[rno]["stut"] = 1;
                                    dt1[rno]["imgstut"] = img_add;
                                }
                                break;
                            case 2:
                                if (Convert.ToInt32(dt1[rno]["orgstut"]) != 1) dt1[rno]["imgstut"] = img_edit;
                                break;
                        }
                    }
                    break;
            }
            try
            {
                // Commits the row edit. A failure here is ignored and leaves the row in edit.
                dt1[rno].EndEdit();
            }
            catch
            {
            }
        }


        /// <summary>
        /// Validates one row in every grid bound to the same view, since such grids show different
        /// columns of the same rows. A deleted row (stut 3) has its errors cleared and counts as
        /// valid. Otherwise each column from 1 is checked by condtions with the column's Tag and
        /// the cell text, and any non-empty result is an error. Returns true when the row is valid.
        /// </summary>
        private static bool ck_row_vld( DataGridView dg , int  currow1 )
        {
            bool v = false;
            DataView dv = (DataView)dg.DataSource;
            string s1 = "";
            // An empty view returns false, the same as an invalid row, and leaves rowerr
            // unchanged.
            if(dv.Count == 0) return v;
            for (int d = 0; d < grids.Count; d++)
            {
               
                if (grids[d].DataSource == dg.DataSource)
                {
                    if (Convert.ToString(dv[currow1]["stut"]) != "" && Convert.ToInt32(dv[currow1]["stut"]) == 3)
                    {
                        for (int s = 1; s < grids[d].Columns.Count; s++)
                        {
                            grids[d].Rows[currow1].Cells[s].ErrorText = "";
                        }
                        v = false;
                        
                    }
                    else
                    {
                        for (int s = 1; s < grids[d].Columns.Count; s++)
                        {

                            s1 = condtions(Convert.ToInt32(grids[d].Columns[s].Tag), Convert.ToString(grids[d].Rows[currow1].Cells[s].Value));
                            // Cuts date cell values to their first 10 characters, the yyyy-MM-dd
                            // form that enter_sys also stores.
                            if (Convert.ToString(grids[d].Columns[s].GetType()) == "DevComponents.DotNetBar.Controls.DataGridViewDateTimeInputColumn" && Convert.ToString(grids[d].Rows[currow1].Cells[s].Value) != "")
                                grids[d].Rows[currow1].Cells[s].Value = grids[d].Rows[currow1].Cells[s].Value.ToString().Substring(0, 10);
                            if (s1 != "")
                            {
                                v = true;
                            }
                                // Assigned even when empty, so an error from an earlier check is
                                // cleared.
                                grids[d].Rows[currow1].Cells[s].ErrorText = s1;
                        }
                    }
                }

            }
            // rowerr changes only when the checked row is the grid's stored current row: -1 when
            // invalid, 0 when valid.
            int cr = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(dg.Tag)]["currow"]);

            if (cr == currow1)
            {
                if(v)
                rowerr = -1;
                else
                {
                    rowerr = 0;

                }
            }
            if (!v)
            {

            }

            return !v;
        }
        /// <summary>
        /// Sets button states on the panel's named controls, so setactivegrid must have stored
        /// mainp first. Cases 1 to 3 serve editing flows. Cases 4 to 11 come from datagrd_Enter as
        /// g_stut + 4, so g_stut acts as a bit mask: 1 enables delete, 2 enables edit, 4 enables
        /// add. For example, g_stut 5 gives case 9: add and delete on, edit off.
        /// </summary>
        public static void enbl_con(int evnt_num , bool enabled)
        {
            Button but_savall = (Button)mainp.Controls["but_savall"];
            Button but_save = (Button)mainp.Controls["but_save"];
            Button but_cancel_all = (Button)mainp.Controls["but_cancel_all"];
            Button but_cancel = (Button)mainp.Controls["but_cancel"];
            Button but_add = (Button)mainp.Controls["but_add"];
            Button but_edit = (Button)mainp.Controls["but_edit"];
            Button but_del = (Button)mainp.Controls["but_del"];
            ComboBox emp_com = (ComboBox)mainp.Controls["comboBox1"];


            switch (evnt_num)
            {
                // Used by addnew with enabled false: save, add, edit, delete and the combo are
                // disabled, while both cancel buttons stay enabled whatever the argument.
                case 1:
                        but_savall.Enabled = enabled;
                        but_save.Enabled = enabled;
                        emp_com.Enabled = enabled;
                        but_add.Enabled = enabled;
                        but_add.Enabled = enabled;
                        but_edit.Enabled = enabled;
                        but_del.Enabled = enabled;
                        but_cancel_all.Enabled = true;
                        but_cancel.Enabled = true;
                        break;
                case 2:
                        but_savall.Enabled = enabled;
                        but_save.Enabled = enabled;
                        but_cancel_all.Enabled = enabled;
                        but_cancel.Enabled = enabled;
                        break;
                case 3:
                        but_savall.Enabled = enabled;
                        but_save.Enabled = enabled;
                        emp_com.Enabled = enabled;
                        but_cancel_all.Enabled = enabled ;
                        but_add.Enabled = enabled;
                        break;
                case 4:
                        but_add.Enabled = false;
                        allow_modify(false);
                        allowdel = false;
                        but_edit.Enabled = false;
                        but_del.Enabled = false;

                        break;
                // When only delete is allowed, the edit button shows its undo image and grids are
                // made read-only.
                case 5:
                        but_add.Enabled = false ;
                        but_edit.Image = con_img_edit_undo;
                        allow_modify(false);
                        but_edit.Enabled = false;
                        but_del.Enabled = true;
                        break;
                case 6:
                        but_add.Enabled = false;
                        but_del.Image = con_img_del_nudo;
                        allowdel = false;
                        but_edit.Enabled = true;
                        but_del.Enabled = false;
                        break;
                case 7:
                        but_add.Enabled = false;
                        but_edit.Enabled = true;
                        but_del.Enabled = true;
                        break;
                case 8:
                        but_add.Enabled = true;
                        but_del.Image = con_img_del_nudo;
                        but_edit.Image = con_img_edit_undo;
                        allow_modify(false);
                        allowdel = false;
                        but_edit.Enabled = false;
                        but_del.Enabled = false;
                        break;
                case 9:
                        but_add.Enabled = true;
                        but_edit.Image = con_img_edit_undo;
                        allow_modify(false);
                        but_edit.Enabled = false;
                        but_del.Enabled = true;
                        break;
                case 10:
                        but_add.Enabled = true;
                        but_del.Image = con_img_del_nudo;
                        allowdel = false;
                        but_edit.Enabled = true;
                        but_del.Enabled = false;
                        break;
                case 11:
                        but_add.Enabled = true;
                        but_edit.Enabled = true;
                        but_del.Enabled = true;
                        break;
                    
                    
            }
            // Redraws the combo so its new Enabled state shows at once.
            emp_com.Refresh ();
          
        }
        

        private static void datagrd_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
        }
    }



}
