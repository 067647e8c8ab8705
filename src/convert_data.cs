/*
 * A Windows Forms dialog that gathers connection settings for an external source database (SQL
 * Server, Oracle, Access, FoxPro or Excel) and guides the user through tab pages that are checked
 * before later pages may be opened. dt_sorce_qur is the one path to the source. It validates the
 * connection inputs, builds a provider-specific connection string, and then does one of three
 * things: tests the link (empty query), reads schema, or fills a DataTable. It reports the outcome
 * through the shared con_err flag. The tab-change handler reads that flag, the chng_ocur change
 * marker and per-grid error counters to allow or refuse a page switch, and tabidx remembers the
 * page being left. Changing the source type in comboBox1 asks for confirmation before wiping
 * entered data, then reshapes the visible inputs through control_stut, while the local
 * salarydb.sqlite file is reached through small helpers that create a fresh connection per call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;

namespace gensalary2019
{
    public partial class convert_data : Form
    {
        /// <summary>
        /// Rows that chk_tab_in_new_conn searches by column 0 for the first tab_nam stored in
        /// conv_tab; that loop tolerates a null value here.
        /// </summary>
        DataTable main_tab;
        string main_info_sourc_qury;
        string moves_sourc_qury ;
        int contrl = 0;
        /// <summary>
        /// Designer controls. From how the code uses them, comboBox1 picks the source type,
        /// textBox1 holds the server or file path, textBox2 and textBox3 the user name and
        /// password, comboBox2 the SQL Server database, and labels 9 to 13 are the per-field error
        /// markers.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Button but_add;
        private Button but_edit;
        private Button but_save;
        private Button but_del;
        private Button but_cancel;
        private Button but_open;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabControl tabControl2;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private SplitContainer splitContainer1;
        private DataGridView grd_main_tab;
        private TextBox textBox1;
        private Label label3;
        private ComboBox comboBox1;
        private Label label2;
        private GroupBox groupBox1;
        private ComboBox comboBox2;
        private Label label8;
        private TextBox textBox3;
        private Label label7;
        private TextBox textBox2;
        private Label label6;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private GroupBox groupBox2;
        private Panel panel1;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        private DataGridView grd_cod_fld;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label4;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private SplitContainer splitContainer4;
        private GroupBox groupBox4;
        private DataGridView grd_main_data;
        private GroupBox groupBox6;
        private DataGridView grd_cod_data;
        private TabPage tabPage5;
        private Panel panel2;
        private GroupBox groupBox8;
        private DataGridView grd_mov_data;
        private RadioButton radioButton4;
        private RadioButton radioButton3;
        private DataGridViewTextBoxColumn fdes_caption;
        private DataGridViewTextBoxColumn fsorc_nam;
        private DataGridViewTextBoxColumn fdes_nam;
        private DataGridViewTextBoxColumn fdes_loc_ordr;
        private DataGridViewTextBoxColumn mtab_sorc_nam;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private TabPage tabPage6;
        private Button button1;
        private SplitContainer splitContainer3;
        private GroupBox groupBox9;
        private DataGridView grd_mov_cod;
        private DataGridViewTextBoxColumn f_mov_sorc_nam;
        private DataGridViewTextBoxColumn def_caption;
        private DataGridViewTextBoxColumn tab_mov_cod_nam;
        private DataGridViewTextBoxColumn f_mov_val_nam;
        private DataGridViewTextBoxColumn f_mov_disply_nam;
        private DataGridViewTextBoxColumn mov_tab_sorc_nam;
        private DataGridViewTextBoxColumn f_mov_des_nam;
        private DataGridViewTextBoxColumn cmov_sorc_cod_id_dsply;
        private DataGridViewTextBoxColumn cmov_def_caption;
        private DataGridViewTextBoxColumn cmov_des_cod_id_dsply;
        private DataGridViewTextBoxColumn cmov_sorc_cod_id_val;
        private DataGridViewTextBoxColumn cmov_des_cod_id_val;
        private DataGridViewTextBoxColumn cmov_sorc_nam;
        private DataGridViewTextBoxColumn cmov_dtab_sorc_nam;
        private DataGridViewTextBoxColumn cmov_des_tab_no_dsply;
        private DataGridViewTextBoxColumn cmov_des_tab_no_val;
        private DataGridViewTextBoxColumn day_no;
        private DataGridViewTextBoxColumn f_sorc_nam;
        private DataGridViewTextBoxColumn tab_cod_nam;
        private DataGridViewTextBoxColumn f_val_nam;
        private DataGridViewTextBoxColumn f_disply_nam;
        private DataGridViewTextBoxColumn ctab_sorc_nam;
        private DataGridViewTextBoxColumn f_des_nam;
        private DataGridViewTextBoxColumn cod_des_dsply;
        private DataGridViewTextBoxColumn cod_sorc_nam;
        private DataGridViewTextBoxColumn cod_sorc_dsply;
        private DataGridViewTextBoxColumn cod_des_val;
        private DataGridViewTextBoxColumn fdes_loc;
        private DataGridViewTextBoxColumn fsorc_loc;
        private DataGridViewTextBoxColumn cdtab_sorc_nam;
        private DataGridViewTextBoxColumn cod_sorc_val;
        private DataGridViewTextBoxColumn cod_des_nam;
        private ProgressBar progressBar2;
        private DataGridView dataGridView1;
        private TableLayoutPanel tableLayoutPanel4;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn tab_nam;
        private DataGridViewTextBoxColumn fld_key;
        private DataGridViewTextBoxColumn cond;
        private Label label5;
        private OpenFileDialog openFileDialog1;
        private Button button2;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label13;
        private Panel panel3;
        private Panel panel4;
        private GroupBox groupBox7;
        private DataGridView grd_mov_data_mf;
        private DataGridViewTextBoxColumn fdes_nam_mf;
        private DataGridViewTextBoxColumn fsorc_nam_mf;
        private DataGridViewTextBoxColumn fdes_val_mf;
        private DataGridViewTextBoxColumn mtab_sorc_nam_mf;
        private Panel panel5;
        private ListBox listBox1;
        /// <summary>
        /// Per-table DataTable lists; chk_tab_in_new_conn empties all six when the stored
        /// conversion table is not found after the connection changes.
        /// </summary>
        List<DataTable> dt_main_fld=new List<DataTable>(); 
        List<DataTable> dt_cod_fld=new List<DataTable>();
        List<DataTable> dt_mov_cod=new List<DataTable>();
        List<DataTable> dt_cod_data=new List<DataTable>();
        List<DataTable> dt_mov_data=new List<DataTable>();
        List<DataTable> dt_srch_tab = new List<DataTable>();
        DataTable dt_def_fld = new DataTable();
        DataTable dt_def_fld_mov = new DataTable();
        DataTable dt_mov_typ = new DataTable(); 
        SQLiteCommand cmd_sav_grd_cod_data = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_main_data = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_main_tab = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_cod_fld = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_mov_data = new SQLiteCommand();
        SQLiteCommand cmd_sav_main_data_convrt = new SQLiteCommand();
        SQLiteCommand cmd_sav_moves_convrt = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_mov_cod = new SQLiteCommand();
        SQLiteCommand cmd_sav_grd_mov_data_mf = new SQLiteCommand();
        DataGridView curgrd = null;
        /// <summary>
        /// Outcome flag written by dt_sorce_qur: 0 when the last call succeeded or passed
        /// validation, 1 when an input was missing or the provider threw. The tab handler reads it
        /// right after a test call.
        /// </summary>
        int con_err = 0;
        /// <summary>
        /// Last connection string built by dt_sorce_qur for SQL Server, Access or FoxPro; Access
        /// and FoxPro reuse it on later calls, while Oracle builds its own local string and leaves
        /// this untouched.
        /// </summary>
        string conn_string = "";
        /// <summary>
        /// Name of the tab page that was selected before the current change, so the tab handler can
        /// tell which page is being left; it starts on the connection page.
        /// </summary>
        string tabidx = "tabPage2";
        string mov_qur_cod = "00000";
        /// <summary>
        /// Change marker for the connection settings: 1 after the source type is chosen or changed,
        /// 3 when chk_tab_in_new_conn finds the stored table missing, 0 once the tab handler has
        /// processed the change. Any nonzero value blocks opening tabPage6.
        /// </summary>
        int chng_ocur = 0;
        int fcod_maininfo_no = 0, fmaininfo_no = 0;
        /// <summary>
        /// Counts of grid rows with empty required fields. A count above zero redirects the user
        /// away from tabPage6.
        /// </summary>
        int grd_mov_data_err_co = 0, grd_main_tab_err_co = 0, grd_mov_cod_err_co = 0;
        /// <summary>
        /// While true, comboBox1_SelectedIndexChanged returns at once, so changes made by code are
        /// not treated as user edits.
        /// </summary>
        bool stop_evnt = true;
        bool muti_sheet = true;
        private IContainer components = null;

        public convert_data()
        {
            InitializeComponent();
        }

        #region btnevents
        /// <summary>
        /// Closes the form without saving or asking anything.
        /// </summary>
        private void but_open_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion btnevents
        #region othermethod

        /// <summary>
        /// Runs a SELECT on salarydb.sqlite and returns the rows. The adapter opens and closes the
        /// connection itself, and any query exception reaches the caller uncaught.
        /// </summary>
        private DataTable dt_dstntion_qur(string qur)
        {
            DataTable dt = new DataTable();
            // The path comes from the process working directory, not the executable's folder, so a
            // changed current directory points at a different database file.
            string app = System.IO.Directory.GetCurrentDirectory();
            SQLiteConnection cn = new SQLiteConnection("Data Source=" + app + "/salarydb.sqlite;Version=3;");
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = new SQLiteCommand();
            da.SelectCommand.Connection = cn;
            da.SelectCommand.CommandText = qur;
            da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Executes a statement with no result set (insert, update, delete, DDL) on the local
        /// salarydb.sqlite file.
        /// </summary>
        private void dstntion_qur(string qur)
        {
            string app = System.IO.Directory.GetCurrentDirectory();
            SQLiteConnection cn = new SQLiteConnection("Data Source=" + app + "/salarydb.sqlite;Version=3;");
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = cn;
            cmd.CommandText = qur;
            // Unlike the adapter's Fill, ExecuteNonQuery needs a connection that is already open.
            cn.Open();
            cmd.ExecuteNonQuery();
            cn.Close();
        }

        /// <summary>
        /// Same steps and result as dt_dstntion_qur; chk_tab_in_new_conn uses this one to read
        /// conv_tab.
        /// </summary>
        private DataTable dstntion_dt(string qur)
        {
            DataTable dt = new DataTable();
            string app = System.IO.Directory.GetCurrentDirectory();
            SQLiteConnection cn = new SQLiteConnection("Data Source=" + app + "/salarydb.sqlite;Version=3;");
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = new SQLiteCommand();
            da.SelectCommand.Connection = cn;
            da.SelectCommand.CommandText = qur;
            da.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Single entry to the source database. An empty qur only tests the connection and returns
        /// null, "sch" lists tables (Access, FoxPro), a nonempty tnam lists that table's columns
        /// (Access, FoxPro), and any other text is run as a query. main_db only matters for SQL
        /// Server, where it forces the master catalog. On failure it returns null with con_err set
        /// to 1, so callers must check con_err, because null also comes back from successful tests.
        /// </summary>
        DataTable dt_sorce_qur(string qur, bool main_db, string tnam)
        {
            // Every call starts by clearing the flag and all five error labels, so markers left by
            // an earlier call disappear before the new validation.
            con_err = 0;
            label9.Visible = false;
            label10.Visible = false;
            label11.Visible = false;
            label12.Visible = false;
            label13.Visible = false;
            // A missing source type shows label13 and a missing server or path shows label9;
            // either one stops the call before any connection is built.
            if (comboBox1.Text.Trim() == "")
            {
                label13.Visible = true;
                con_err = 1;
                return null;
            }
            else  if (textBox1.Text.Trim() == "")
            {
                label9.Visible = true;
                con_err = 1;
                return null;
            }
            else
            {

                DataTable dt = new DataTable();
                string conn_db = "";
                // Text matching none of the cases falls through to the return with the freshly
                // created empty table and con_err still 0.
                switch (Convert.ToString(comboBox1.Text))
                {
                    case "MicroSoft SQL SERVER":
                        conn_db = "d12q3ecfg4";
                        // master is used when only the server is needed, as load_database_name
                        // does to list databases; otherwise the database chosen in comboBox2 is
                        // required and label12 marks its absence.
                        if (main_db == true )
                        {
                            conn_db = "master";
                        }
                        else
                        {
                            if (Convert.ToString(comboBox2.Text.Trim()) != "")
                            {
                                conn_db = comboBox2.Text;
                            }
                            else
                            {
                                label12.Visible = true;
                                con_err = 1;
                            }
                        }
                        // radioButton1 selects user/password login, so both credential boxes must
                        // be filled; the other option uses Integrated Security and skips this
                        // check.
                        if (radioButton1.Checked)
                        {
                            if (textBox2.Text.Trim() == "")
                            {
                                label10.Visible = true;
                                con_err = 1;
                            }
                            if (textBox3.Text.Trim() == "")
                            {
                                label11.Visible = true;
                                con_err = 1;
                            }
                        }
                        // All SQL Server validation errors are collected before this point, so
                        // several labels can show at once; the database list is cleared so a stale
                        // list is not offered for broken settings.
                        if (con_err == 1)
                        {
                            comboBox2.Items.Clear();
                            return null;
                        }

                       
                        // Example: server "srv1", catalog "pay", SQL login → "server=srv1;Initial
                        // Catalog=pay;User ID=...;Password=..."; the string is kept in conn_string
                        // as well as used here.
                        if (radioButton1.Checked)
                            conn_string = "server=" + textBox1.Text + ";Initial Catalog=" + conn_db + ";User ID=" + textBox2.Text + ";Password=" + textBox3.Text;
                        else
                            conn_string = "server=" + textBox1.Text + ";Initial Catalog=" + conn_db + ";Integrated Security=true";

                        System.Data.SqlClient.SqlConnection cn = new System.Data.SqlClient.SqlConnection(conn_string);

                        // Test mode: on success con_err is 0 but the method still returns null.
                        if (qur == "")
                        {
                            try
                            {
                                cn.Open();
                                con_err = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                con_err = 1;
                            }
                            cn.Close();
                            dt = null;
                        }
                        else
                        {
                            System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter();

                            da.SelectCommand = new System.Data.SqlClient.SqlCommand();
                            da.SelectCommand.Connection = cn;
                            da.SelectCommand.CommandText = qur;

                            try
                            {
                                // The SqlDataAdapter opens the connection for the fill and closes
                                // it afterwards; a failure replaces the table with null.
                                da.Fill(dt);
                                con_err = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                con_err = 1;
                                dt = null;
                            }
                        }

                        break;
                    // Oracle takes no database selection; the Data Source is textBox1 itself,
                    // reached through the OraOLEDB OLE DB provider.
                    case "ORACLE":
                        if (radioButton1.Checked)
                        {
                            if (textBox2.Text.Trim() == "")
                            {
                                label10.Visible = true;
                                con_err = 1;
                            }
                            if (textBox3.Text.Trim() == "")
                            {
                                label11.Visible = true;
                                con_err = 1;
                            }
                        }
                        if (con_err == 1)
                        {
                            return null;
                        }

                        string conn_ora;
                        if (radioButton1.Checked)
                            conn_ora = "Provider=OraOLEDB.Oracle;Data Source=" + textBox1.Text + ";User ID=" + textBox2.Text + ";Password=" + textBox3.Text;
                        else
                            conn_ora = "Provider=OraOLEDB.Oracle;Data Source=" + textBox1.Text + ";Integrated Security=yes";


                        System.Data.OleDb.OleDbConnection cnO = new System.Data.OleDb.OleDbConnection(conn_ora);

                        // Same test-only behaviour as the SQL Server branch: an empty query
                        // returns null and reports success or failure in con_err.
                        if (qur == "")
                        {
                            try
                            {
                                cnO.Open();
                                con_err = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                con_err = 1;
                            }
                            cnO.Close();
                            dt = null;
                        }
                        else if (qur != "")
                        {

                            System.Data.OleDb.OleDbDataAdapter daO = new System.Data.OleDb.OleDbDataAdapter();

                            daO.SelectCommand = new System.Data.OleDb.OleDbCommand();
                            daO.SelectCommand.Connection = cnO;
                            daO.SelectCommand.CommandText = qur;

                            try
                            {
                                daO.Fill(dt);
                                con_err = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                con_err = 1;
                                dt = null;
                            }
                        }

                        break;
                    case "MicroSoft Access":
                    case "Microsoft Visual FoxPro":
                        // For Access and FoxPro, conn_string is built anew by each connection
                        // test (an empty query) and by the first call, which only opens and tests
                        // the file and returns null, even if a query was passed. Later calls reuse
                        // the stored string.
                        if (conn_string == "" || qur == "")
                        {
                            // The file path in textBox1 becomes the OLE DB Data Source: the ACE
                            // provider for Access, VFPOLEDB with machine collation for FoxPro.
                            if (comboBox1.Text == "MicroSoft Access")
                            {
                                conn_string = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + textBox1.Text;
                            }
                            else
                            {
                                conn_string = "provider=VFPOLEDB.1;Data Source=" + textBox1.Text + ";Collating Sequence=machine;";
                            }


                            System.Data.OleDb.OleDbConnection cn1 = new System.Data.OleDb.OleDbConnection(conn_string);
                            try
                            {
                                cn1.Open();
                                con_err = 0;
                            }
                            catch (Exception ex)
                            {
                                // Only this HResult value gets special handling. For Access a
                                // msgForm dialog is shown, and choosing option 3 copies
                                // comboBox2.Tag into comboBox2.Text. For FoxPro the same string is
                                // rebuilt. Any other error shows its code and message. In every
                                // case con_err ends as 1.
                                if (ex.HResult == -2146233079)
                                {
                                    if (comboBox1.Text == "MicroSoft Access")
                                    {
                                        msgForm mf = new msgForm(9, "     تأكد من وجود الاتصال بالانترنيت ثم قم بتنزيل مشغل ملفات الاكسس بالضغط على الرابط ادناه وتنصيبه على الحاسبة  ");
                                        mf.ShowDialog();
                                        if (mf.chose_val == 3)
                                        {
                                            comboBox2.Text = Convert.ToString(comboBox2.Tag);
                                        }
                                    }
                                    else if (comboBox1.Text == "Microsoft Visual FoxPro")
                                        conn_string = "provider=VFPOLEDB.1;Data Source=" + textBox1.Text + ";Collating Sequence=machine;";
                                }
                                else
                                    MessageBox.Show(ex.HResult + "  " + ex.Message);
                                con_err = 1;
                            }
                            cn1.Close();
                            dt = null;
                        }
                        else
                        {
                            // "sch" returns the provider's Tables schema, one row per table or
                            // view in the file.
                            if (qur == "sch")
                            {
                                try
                                {
                                    System.Data.OleDb.OleDbConnection cn1 = new System.Data.OleDb.OleDbConnection(conn_string);
                                    cn1.Open();
                                    dt = cn1.GetSchema("Tables");
                                    cn1.Close();
                                    con_err = 0;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                    con_err = 1;
                                    dt = null;
                                }
                            }
                            else if (tnam != "")
                            {
                                try
                                {
                                    System.Data.OleDb.OleDbConnection cn1 = new System.Data.OleDb.OleDbConnection(conn_string);
                                    cn1.Open();
                                    // OLE DB Columns restrictions are ordered catalog, schema,
                                    // table, column, so only the table name is filtered. Because
                                    // tnam is tested before qur, a nonempty tnam wins over any
                                    // query text other than "sch".
                                    string[] restrict = { null, null, tnam, null };
                                    dt = cn1.GetSchema("Columns", restrict);
                                    con_err = 0;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                    con_err = 1;
                                    dt = null;
                                }
                            }
                            else if (qur != "")
                            {
                                // Plain query path: the adapter opens the connection for the fill;
                                // an exception shows its message, sets con_err to 1 and returns
                                // null.
                                System.Data.OleDb.OleDbConnection cn1 = new System.Data.OleDb.OleDbConnection(conn_string);
                                System.Data.OleDb.OleDbDataAdapter daO = new System.Data.OleDb.OleDbDataAdapter();

                                daO.SelectCommand = new System.Data.OleDb.OleDbCommand();
                                daO.SelectCommand.Connection = cn1;
                                daO.SelectCommand.CommandText = qur;
                                try
                                {
                                    daO.Fill(dt);
                                    con_err = 0;
                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.Message);
                                    con_err = 1;
                                    dt = null;
                                }




                            }
                        }

                        break;
                    // Excel never opens a connection here. "sch" returns an empty table with no
                    // rows, and any other query returns null; con_err stays 0 in both cases.
                    case "MicroSoft Excel":
                        if (qur != "sch")
                        {
                            con_err = 0;
                            dt = null;
                        }
                        break;
                }

                return dt;
            }
        }

        

        #endregion othermethod
        #region events

       


        /// <summary>
        /// Windows login needs no credentials, so the user and password boxes are disabled while
        /// radioButton2 is checked and enabled otherwise.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked)
            {
                textBox2.Enabled = false;
                textBox3.Enabled = false;
            }
            else
            {
                textBox2.Enabled = true;
                textBox3.Enabled = true;
            }
        }
        #endregion events

        /// <summary>
        /// Drops the listed databases so comboBox2 must be refilled on its next Enter.
        /// </summary>
        private void disable_page()
        {
            comboBox2.Items.Clear();
        }

        /// <summary>
        /// Shows only the inputs that the chosen source type needs. An empty comboBox1.Tag, meaning
        /// no type has been recorded yet, hides them all.
        /// </summary>
        private void control_stut()
        {
            if (Convert.ToString(comboBox1.Tag) == "")
            {
                label3.Visible = false;
                radioButton1.Visible = false;
                radioButton2.Visible = false;
                button2.Visible = false;
                label6.Visible = false;
                textBox1.Visible = false;
                textBox2.Visible = false;
                label7.Visible = false;
                textBox3.Visible = false;
                label8.Visible = false;
                comboBox2.Visible = false;
                return;
            }
            else
            {
                textBox1.Visible = true;
                label3.Visible = true;
                // textBox1 is cleared only when Tag still holds the previous type. The
                // confirmed-change path in comboBox1_SelectedIndexChanged calls this before
                // updating Tag, so switching from "ORACLE" to "MicroSoft Access" clears the path
                // box. The first-selection path sets Tag first, so the box keeps its text.
                if (Convert.ToString(comboBox1.Tag) != Convert.ToString(comboBox1.Text))
                {
                    textBox1.Tag = "";
                    textBox1.Text = "";
                }
                string tot = Convert.ToString(comboBox1.Text);
                switch (tot)
                {
                    case "MicroSoft SQL SERVER":
                        label3.Text = "Server name";
                        radioButton1.Visible = true;
                        radioButton2.Visible = true;
                        button2.Visible = false;
                        label6.Visible = true;
                        textBox2.Visible = true;
                        label7.Visible = true;
                        textBox3.Visible = true;
                        label8.Visible = true;
                        comboBox2.Visible = true;
                        break;
                    // Oracle needs credentials but no database list, so comboBox2, its label and
                    // its error marker are hidden.
                    case "ORACLE":
                        label3.Text = "Server or Database name";
                        radioButton1.Visible = true;
                        radioButton2.Visible = true;
                        button2.Visible = false;
                        label6.Visible = true;
                        textBox2.Visible = true;
                        label7.Visible = true;
                        textBox3.Visible = true;
                        label8.Visible = false;
                        comboBox2.Visible = false;
                        label12.Visible = false;
                        break;
                    // File-based sources swap the login fields for button2 and relabel textBox1 as
                    // a file path.
                    case "MicroSoft Access":
                    case "MicroSoft Excel":
                    case "Microsoft Visual FoxPro":
                        label3.Text = "File Path";
                        radioButton1.Visible = false;
                        radioButton2.Visible = false;
                        button2.Visible = true;
                        label6.Visible = false;
                        textBox2.Visible = false;
                        label7.Visible = false;
                        textBox3.Visible = false;
                        label8.Visible = false;
                        comboBox2.Visible = false;
                        label12.Visible = false;
                        break;
                }

            }
        }

        /// <summary>
        /// After a connection change, checks whether the table recorded in conv_tab still appears
        /// in main_tab. If it does not, every cached per-table list and both selector combos are
        /// reset. An empty conv_tab ends the check with nothing cleared.
        /// </summary>
        private void chk_tab_in_new_conn()
        {
            load_main_info_tab();
            // Only the first conv_tab row is compared. If conv_tab has two rows, the second is
            // never looked for.
            DataTable dtcscd = dstntion_dt("SELECT  tab_nam  FROM conv_tab");
            if (dtcscd.Rows.Count == 0)
                return;
            bool is_exis=false;
            for (int i = 0; main_tab != null && i < main_tab.Rows.Count; i++)
            {
                if (Convert.ToString(dtcscd.Rows[0][0]) == Convert.ToString(main_tab.Rows[i][0]))
                {
                    is_exis = true;
                    break;
                }
            }
            // chng_ocur becomes 3 here, but the tab handler sets it back to 0 right after this
            // call for every source type except Excel.
            if (!is_exis)
            {
                chng_ocur = 3;
                dt_main_fld.Clear();
                dt_cod_fld.Clear();
                dt_mov_cod.Clear();
                dt_cod_data.Clear();
                dt_mov_data.Clear();
                dt_srch_tab.Clear();
                comboBox3.Items.Clear();
                comboBox4.Items.Clear();
                // Setting SelectedIndex to -1 after clearing the items leaves both combos with no
                // selection.
                comboBox3.SelectedIndex = -1;
                comboBox4.SelectedIndex = -1;
                comboBox3.Refresh();
                comboBox4.Refresh();
            }

        }



        /// <summary>
        /// Handles a change of source type. When a type was already recorded and no change is
        /// pending, it asks for confirmation because the entered data will be wiped; otherwise it
        /// simply records the new type.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Suppresses the handler while stop_evnt is true, so code-driven changes to comboBox1
            // are ignored.
            if (stop_evnt)
                return;
            label13.Visible=false;
            // The prompt runs only when Tag holds an earlier type and chng_ocur is not 1. Once a
            // change is accepted, further switches go straight to the else branch until the tab
            // handler resets chng_ocur.
            if ( Convert.ToString(comboBox1.Tag) != "" && chng_ocur!=1)
            {
                if (Convert.ToString(comboBox1.Tag) != comboBox1.Text)
                {
                    msgForm mf = new msgForm(5, "  تم تغير معلومات الاتصال سوف تحذف جميع المعلومات المدخلة هل متأكد من الاستمرار؟ ");
                    mf.ShowDialog();
                    // Option 4 restores the earlier type. If this raises the event again, Tag
                    // already equals Text, so no second prompt appears.
                    if (mf.chose_val == 4)
                    {
                        comboBox1.Text = Convert.ToString(comboBox1.Tag);
                    }
                    else
                    {
                        // The grids are cleared before chng_ocur is set, so the next tab change
                        // runs chk_tab_in_new_conn against the new connection.
                        clear_grds_data();
                        chng_ocur = 1;
                        control_stut(); 
                    }
                }
            }
            else
            {
                // Tag is updated before control_stut runs, so the first selection does not clear
                // textBox1.
                chng_ocur = 1;
                comboBox1.Tag = comboBox1.Text;
                control_stut(); 
            }
            // Tag always ends equal to the shown text. It becomes the baseline for the next
            // comparison, including after a reverted change.
            comboBox1.Tag = comboBox1.Text;
            if (comboBox1.Text.Trim() == "")
                label13.Visible = true;
        }



        /// <summary>
        /// Rebuilds comboBox3 from the first cell of every row in grd_main_tab and selects the
        /// first entry when there is one.
        /// </summary>
        private void fill_cmbs3()
        {
            comboBox3.Items.Clear();
            for (int i = 0; i < grd_main_tab.Rows.Count; i++)
            {
                comboBox3.Items.Add(grd_main_tab.Rows[i].Cells[0].Value);
            }
            if (comboBox3.Items.Count != 0)
                comboBox3.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds comboBox4 from the trimmed first cell of every grd_cod_fld row and selects the
        /// first entry when there is one.
        /// </summary>
        private void fill_cmbs4()
        {
            comboBox4.Items.Clear();
            for (int i = 0; i < grd_cod_fld.Rows.Count; i++)
            {
                comboBox4.Items.Add(Convert.ToString(grd_cod_fld.Rows[i].Cells[0].Value).Trim());
            }
            if (comboBox4.Items.Count != 0)
                comboBox4.SelectedIndex = 0;
        }

        /// <summary>
        /// Gatekeeper for page switches. It compares the newly selected page with tabidx, runs the
        /// check for the page being left, and may force the selection back. Every assignment to
        /// SelectedTab here re-enters this handler before the outer call finishes.
        /// </summary>
        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Leaving tabPage6 discards the rows shown in dataGridView1.
            if (tabControl2.SelectedTab.Name != "tabPage6" && tabidx == "tabPage6")
                dataGridView1.Rows.Clear();
            if (tabControl2.SelectedTab.Name != "tabPage2" && tabidx == "tabPage2")
            {
                // Leaving the connection page runs a test-only call. If it fails, the user is sent
                // back to tabPage2. On the nested call that selection raises, the selected page is
                // tabPage2, so this check is skipped.
                dt_sorce_qur("", false, "");
                if (con_err == 1)
                {
                    if (tabControl2.SelectedTab.Name != tabidx)
                    {
                        msgForm mf = new msgForm(4, "تأكد من صحة معلومات الاتصال بقاعدة البيانات");
                        mf.ShowDialog();
                    }
                    tabControl2.SelectedTab = tabControl2.TabPages["tabPage2"];
                    tabidx = "tabPage2";
                    return;
                }
            }
            // A pending connection change is processed on the first page switch after it. For
            // Excel, chng_ocur is left as is, so a value of 1 or 3 stays and keeps tabPage6
            // blocked.
            if (chng_ocur == 1)
            {
                chk_tab_in_new_conn();
               
                if (comboBox1.Text != "MicroSoft Excel")
                {
                    chng_ocur = 0;
                }
            }
            // Leaving tabPage3 refreshes a selector combo only when its grid's Tag is "1". The Tag
            // is then set to the integer 0, which Convert.ToString turns into "0", so the combo is
            // not rebuilt again until the Tag is set back to "1".
            if (tabControl2.SelectedTab.Name != "tabPage3" && tabidx == "tabPage3")
            {
                if (Convert.ToString(grd_main_tab.Tag) == "1")
                {
                    grd_main_tab.Tag = 0;
                    fill_cmbs3();
                }
                if (Convert.ToString(grd_cod_fld.Tag) == "1")
                {
                    grd_cod_fld.Tag = 0;
                    fill_cmbs4();
                }
            }
            // Opening tabPage6 requires that no grid error counter is above zero. grd_mov_data
            // counts only while radioButton4 is checked. The message appears only when the
            // selection really differs from the recorded page.
            if (tabControl2.SelectedTab.Name == "tabPage6")
            {
                if (grd_main_tab_err_co > 0)
                {
                    if (tabControl2.SelectedTab.Name != tabidx)
                        MessageBox.Show("يوجد حقول يجب ان لا تترك فارغة");
                    tabControl2.SelectedTab = tabControl2.TabPages["tabPage3"];
                    tabidx = "tabPage3";
                    return;
                }
                if (grd_mov_cod_err_co > 0)
                {
                    if (tabControl2.SelectedTab.Name != tabidx)
                        MessageBox.Show("يوجد حقول يجب ان لا تترك فارغة");
                    tabControl2.SelectedTab = tabControl2.TabPages["tabPage3"];
                    tabidx = "tabPage3";
                    return;
                }
                if (grd_mov_data_err_co > 0 && radioButton4.Checked==true)
                {
                    if (tabControl2.SelectedTab.Name != tabidx)
                        MessageBox.Show("يوجد حقول يجب ان لا تترك فارغة");
                    tabControl2.SelectedTab = tabControl2.TabPages["tabPage5"];
                    tabidx = "tabPage5";
                    return;
                }
                // There is no return after moving back, so the last line records the restored page
                // in tabidx.
                if (chng_ocur != 0)
                {
                    tabControl2.SelectedTab = tabControl2.TabPages[tabidx];
                    msgForm mf = new msgForm(4, "يجب خزن التغيرات قبل الانتقال الى فقرة تحويل البيانات");
                    mf.ShowDialog();
                }
            }
            tabidx = tabControl2.SelectedTab.Name;
        }

        /// <summary>
        /// Fills comboBox2 with the user databases on the SQL Server given in textBox1, connecting
        /// through master so that no database has to be chosen first.
        /// </summary>
        private void load_database_name()
        {
            comboBox2.Items.Clear();
            // A null result means validation or the query failed; the list is left empty and the
            // message has already been shown by dt_sorce_qur.
            DataTable dt = dt_sorce_qur("SELECT name from sys.databases", true,"");
            if (dt == null)
                return;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // System databases and the two named report-server databases are skipped, so only
                // other database names are offered.
                if (Convert.ToString(dt.Rows[i][0]) != "master" && Convert.ToString(dt.Rows[i][0]) != "tempdb" && Convert.ToString(dt.Rows[i][0]) != "model" && Convert.ToString(dt.Rows[i][0]) != "msdb"
                    && Convert.ToString(dt.Rows[i][0]) != "ReportServer$SQL" && Convert.ToString(dt.Rows[i][0]) != "ReportServer$SQLTempDB")
                    comboBox2.Items.Add(Convert.ToString(dt.Rows[i][0]));
            }
        }
        
        /// <summary>
        /// The database list is reloaded from the server each time comboBox2 receives focus, so it
        /// reflects the current server settings.
        /// </summary>
        private void comboBox2_Enter(object sender, EventArgs e)
        {
            load_database_name();    
        }


    }
}
