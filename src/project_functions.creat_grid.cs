/*
 * Builds one configured DataGridView for a data section from field metadata in the local SQLite
 * store, and at the same time grows the parameterised insert and update texts kept in the shared
 * insertcmd and updatcmd lists. Each metadata row selected for the grid id, the current rul_id and
 * sec_id becomes a typed grid column, a typed command parameter, or both, according to its type
 * code. Command texts are carried between calls in a "left#right" form, so a later call with
 * addcmd false appends its fields to the same command pair. The finished grid is appended to grids
 * and described by a new row in g_prop, and the method returns the qualified column list for a
 * select.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar.Controls;

namespace gensalary2019
{
    public partial class project_functions
    {



        /// <summary>
        /// Returns a comma-separated list with one "tam1.field," entry per metadata row, trailing
        /// comma included; for tam1 "t" and fields a and b it returns "t.a,t.b,". With addcmd
        /// false, insertcmd and updatcmd must already hold at least one command each, or the Count
        /// - 1 indexing throws. g_stut 0 hides combo drop-down buttons and -1 hides the grid;
        /// caption, proc_id, fil_no and parent are only stored in g_prop.
        /// </summary>
        public static string creat_grid(int id, int proc_id, string caption, int g_stut, string parent, int fil_no, string g_nam, int sec_id, string tam1,bool addcmd)
        {
            // The shared section id is overwritten on every call, so it holds the sec_id of the
            // most recently built grid.
            cur_sec_id = sec_id;
            // hzcp2 stays a default style and is assigned as the row header style once the columns
            // are built.
            DataGridViewCellStyle hzcp2 = new DataGridViewCellStyle();
            DataGridView grd1 = new DataGridView();
            // Every grid gets the same shared handlers; they receive the grid as sender, and the
            // grid's Tag set below is its index in grids.
            grd1.Enter += new EventHandler(datagrd_Enter);
            // Mono raises no Enter when the focus comes back to a grid that its hosting form
            // still holds as its active control: the focus makes it the active grid as Enter does.
            grd1.GotFocus += new EventHandler(datagrd_Enter);
            grd1.KeyPress += new KeyPressEventHandler(datagrd_KeyPress);
            grd1.KeyDown += new KeyEventHandler(datagrd_KeyDown);
            grd1.RowEnter += new DataGridViewCellEventHandler(datagrd_RowEnter);
            grd1.RowLeave += new DataGridViewCellEventHandler(datagrd_RowLeave);
            grd1.Leave += new EventHandler(datagrd_Leave);
            grd1.DataError += new DataGridViewDataErrorEventHandler(datagrd_DataError);
            grd1.CellClick += new DataGridViewCellEventHandler(datagrd_CellClick);
            grd1.CellValueChanged += new DataGridViewCellEventHandler(datagrd_CellValueChanged);
            grd1.CellEnter += new DataGridViewCellEventHandler(datagrd_CellEnter);
            grd1.CellValidated += new DataGridViewCellEventHandler(datagrd_CellValidated);
            grd1.CellContentClick += new DataGridViewCellEventHandler(datagrd_CellContentClick);
            // Double clicks on cell content go to the same handler as single content clicks.
            grd1.CellContentDoubleClick += new DataGridViewCellEventHandler(datagrd_CellContentClick);
            grd1.RowValidated += new DataGridViewCellEventHandler(datagrd_RowValidated);
            grd1.RowValidating += new DataGridViewCellCancelEventHandler(datagrd_RowValidating);
            grd1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(datagrd_EditingControlShowing);
            grd1.RowHeaderMouseClick += new DataGridViewCellMouseEventHandler(datagrd_RowHeaderMouseClick);
            grd1.DefaultCellStyle.Font = new System.Drawing.Font("Times New Roman", 13.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            grd1.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Times New Roman", 13.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            grd1.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grd1.RowTemplate.Height = 25;
            // The header fore and back colours set below only take effect while visual styles for
            // headers are turned off.
            grd1.EnableHeadersVisualStyles = false;
            grd1.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            grd1.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.CadetBlue;
            grd1.ColumnHeadersHeight = 26;
            grd1.MultiSelect = false;
            // Columns come only from the metadata loop below; with auto generation off, fields of
            // the bound data with no matching DataPropertyName are not shown.
            grd1.AutoGenerateColumns = false;
            grd1.RowHeadersVisible = true;
            grd1.DefaultCellStyle.SelectionBackColor = Color.Yellow;
            grd1.DefaultCellStyle.SelectionForeColor = Color.Black;
            // Adding, deleting and resizing through the grid UI are off, so the row set changes
            // only through code.
            grd1.AllowUserToAddRows = false;
            grd1.AllowUserToDeleteRows = false;
            grd1.AllowUserToResizeColumns = false;
            grd1.AllowUserToResizeRows = false;
            grd1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grd1.BackgroundColor = System.Drawing.SystemColors.GrayText;
            grd1.GridColor = System.Drawing.Color.Black;
            // The first column, always at index 0, is a 20 pixel image column bound to the
            // "imgstut" field of the bound data.
            DataGridViewImageColumn colm1 = new DataGridViewImageColumn();
            colm1.HeaderText = "";
            colm1.Name = "Column11";
            colm1.Width = 20;
            colm1.DataPropertyName="imgstut";
            grd1.Columns.Add(colm1);
            SQLiteCommand scmd = new SQLiteCommand();
            // txt collects the qualified column list returned to the caller.
            string txt = "";
            int wid = 0;
            // The metadata query runs on a connection from local_con; the command objects built
            // below are given sqlit_con instead.
            scmd.Connection = local_con();
            // A rul_fild row with rul_id 0 or sec_id 0 applies to every rule or section, and
            // DISTINCT drops repeats such joins can yield. Result columns by index: 0 field_name,
            // 1 cap, 2 type, 3 sela_com, 4 rang_from, 5 rang_to, 6 size, 7 cond_no; the loop reads
            // them only by index, so their order here must not change. order_f sets the
            // left-to-right column order.
            scmd.CommandText = "SELECT distinct field_stur.field_name,field_stur.cap,rul_fild.type,field_stur.sela_com,field_stur.rang_from,field_stur.rang_to,field_stur.size,field_stur.cond_no FROM field_stur Inner JOIN  rul_fild on field_stur.id=" + Convert.ToString(id) + " and rul_fild.fid=field_stur.fid and  (rul_fild.rul_id=" + Convert.ToString(rul_id) + "  or rul_fild.rul_id=0 ) and (rul_fild.sec_id=" + Convert.ToString(sec_id) + "  or rul_fild.sec_id=0 ) order by field_stur.order_f";
            scmd.Connection.Open();
            // The reader stays open across the whole loop and is closed only after it, before the
            // connection is released.
            SQLiteDataReader dt = scmd.ExecuteReader();
            // With addcmd true a fresh insert/update pair is appended and seeded with "#", meaning
            // an empty left and right side; with false the last pair is reused and extended. The
            // two lists grow together here, so one index addresses matching insert and update
            // commands.
            if (addcmd)//tedad grid haie ba idane tabe bayad bala bashan
            {
                insertcmd.Add(new SQLiteCommand());
                insertcmd[insertcmd.Count - 1].Connection = sqlit_con; 
                insertcmd[insertcmd.Count - 1].CommandText = "#";
                updatcmd.Add(new SQLiteCommand());
                updatcmd[updatcmd.Count - 1].Connection = sqlit_con;
                updatcmd[updatcmd.Count - 1].CommandText = "#";               

            }
            string ins_fields = "";
            string ins_values = "";
            string upd_sets = "";
            string upd_where = "";
            string mcle = "";
            // The last insert text is split at '#' into the field list before it and the
            // placeholder list after it. Seed "#": kj is 0 and the length is 1, so both checks
            // fail and both parts stay empty. "a,b,#@a,@b,": kj is 4, giving "a,b," and "@a,@b,".
            int kj = insertcmd[insertcmd.Count -1].CommandText.IndexOf('#');
            if (kj > 0)
                ins_fields = insertcmd[insertcmd.Count - 1].CommandText.Substring(0, kj);
            if (kj < (insertcmd[insertcmd.Count - 1].CommandText.Length - 1))
                ins_values = insertcmd[insertcmd.Count - 1].CommandText.Substring(kj + 1, insertcmd[insertcmd.Count - 1].CommandText.Length - kj - 1);


            // The update text is split the same way into the SET list before '#' and the WHERE
            // condition after it.
            kj = updatcmd[updatcmd.Count - 1].CommandText.IndexOf('#');
            if (kj > 0)
                upd_sets = updatcmd[updatcmd.Count - 1].CommandText.Substring(0, kj);
            if (kj < (updatcmd[updatcmd.Count - 1].CommandText.Length - 1))
                upd_where = updatcmd[updatcmd.Count - 1].CommandText.Substring(kj + 1, updatcmd[updatcmd.Count - 1].CommandText.Length - kj - 1);
            // Each metadata row is handled in order_f order; an empty result leaves the grid with
            // only the image column and the command texts as they were.
            while (dt.Read())
            {

                // wid sums the size of every row, including key and hidden fields that get no
                // column and date columns whose width is fixed, so it can differ from the total
                // width of the shown columns.
                wid += Convert.ToInt32(dt.GetValue(6));
              
                // mcle keeps the first field name, which is passed with tam1 to get_max_row_id at
                // the end.
                if (mcle == "")
                  mcle=Convert.ToString(dt.GetValue(0));

                txt += tam1 + "."+ Convert.ToString(dt.GetValue(0)) + ",";
                // Every row, whatever its type, adds its field name and an "@name" placeholder to
                // the insert text, Readonly fields included, though they get no parameter below.
                // Names are trimmed here and in the switch but not in txt above.
                ins_values = ins_values + "@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                ins_fields = ins_fields + Convert.ToString(dt.GetValue(0)).Trim() + ",";

                // The type code picks the DbType of the insert and update parameter, whether the
                // field joins the SET list or the WHERE key, and the grid column class; an unknown
                // code adds only the insert text, txt entry and width above.
                switch (Convert.ToString(dt.GetValue(2)))
                {
                    ///////////////abgadi
                    case "arbtxt":
                        // Parameters are named "@" plus the trimmed field name, matching the
                        // placeholders and SET entries, and go into the same command pair whose
                        // texts are being built.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc1.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc1.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc1.DefaultCellStyle.NullValue = "";
                        dc1.HeaderText = Convert.ToString(dt.GetValue(1));
                        // Column names are a type prefix plus the field name; "rly_" is shared by
                        // rlytxt, rlymon, rcheckbox, rdate and rcombo, while Readonly, checkbox
                        // and int columns carry the bare field name.
                        dc1.Name = "arb_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc1.Width = Convert.ToInt32(dt.GetValue(6));
                        // Every column keeps the metadata cond_no in its Tag.
                        dc1.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc1);
                        break;
                    /////////////englise
                    case "engtxt":
                        // engtxt and rlytxt match arbtxt except for their name prefixes.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc2.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc2.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc2.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc2.DefaultCellStyle.NullValue = "";
                        dc2.Name = "eng_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc2.Width = Convert.ToInt32(dt.GetValue(6));
                        dc2.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc2);
                        break;
                    //////////raghami
                    case "numtxt":
                        // numtxt is an Int32 field edited as plain centred text that shows 0 for
                        // null cells, unlike int, which uses the up/down input column.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc3.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc3.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc3.DefaultCellStyle.NullValue = 0;
                        dc3.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc3.Name = "num_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc3.Width = Convert.ToInt32(dt.GetValue(6));
                        dc3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dc3.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc3);
                        break;
                    ///////////ray naghti
                    case "rlytxt":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc4.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc4.DefaultCellStyle.NullValue = "";
                        dc4.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc4.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc4.Name = "rly_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc4.Width = Convert.ToInt32(dt.GetValue(6));
                        dc4.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc4);
                        break;

                        //////////ray naghtiii
                    case "rlymon":
                        // rlymon and montxt differ only in name prefix: both save Decimal values
                        // and show centred, formatted text with 0 for null cells.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc5.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc5.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc5.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc5.Name = "rly_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc5.Width = Convert.ToInt32(dt.GetValue(6));
                        dc5.DefaultCellStyle.NullValue = 0;
                        dc5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dc5.DefaultCellStyle.Format = '\u0358' + "0,#";
                        dc5.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc5);
                        break;

                    /////////////hameii
                    case "alltxt":
                        // alltxt saves a String value and sets no null display value.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc6.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc6.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc6.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc6.Name = "all_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc6.Width = Convert.ToInt32(dt.GetValue(6));
                        // With Fill the grid sizes this column from its spare width, so the size
                        // set above does not fix its width.
                        dc6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        dc6.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc6);
                        break;
                    /////////////invonaghtiii
                    case "montxt":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewTextBoxColumn dc7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc7.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc7.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc7.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc7.Name = "mon_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc7.DefaultCellStyle.NullValue = 0;
                        dc7.Width = Convert.ToInt32(dt.GetValue(6));
                        dc7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dc7.DefaultCellStyle.Format = '\u0358' + "0,#";
                        dc7.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc7);
                        break;
                    //////////////Readonly
                    case "Readonly":
                        // Readonly fields get a read-only column but no parameter and no SET
                        // entry.
                        System.Windows.Forms.DataGridViewTextBoxColumn dc12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
                        dc12.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc12.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc12.ReadOnly = true;
                        dc12.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc12.Name = Convert.ToString(dt.GetValue(0)).Trim();
                        dc12.Width = Convert.ToInt32(dt.GetValue(6));
                        dc12.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc12);
                        break;
                    //////////////checkbox normal
                    case "checkbox":
                        // Check box values are saved as Int16 parameters.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int16);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int16);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewCheckBoxColumn dc8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                        dc8.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc8.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc8.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc8.Name = Convert.ToString(dt.GetValue(0)).Trim();
                        dc8.Width = Convert.ToInt32(dt.GetValue(6));
                        dc8.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        dc8.FlatStyle = FlatStyle.Standard;
                        // A new cell template is set before its back colour so every cell in this
                        // column is created Beige.
                        dc8.CellTemplate = new DataGridViewCheckBoxCell();
                        dc8.CellTemplate.Style.BackColor = Color.Beige;
                        dc8.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc8);
                        break;
                    //////////////checkbox romoz
                    case "rcheckbox":
                        // rcheckbox matches checkbox except for the rly_ name prefix.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int16);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int16);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        System.Windows.Forms.DataGridViewCheckBoxColumn dc9 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
                        dc9.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc9.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc9.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc9.Name = "rly_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc9.Width = Convert.ToInt32(dt.GetValue(6));
                        dc9.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        dc9.FlatStyle = FlatStyle.Standard;
                        dc9.CellTemplate = new DataGridViewCheckBoxCell();
                        dc9.CellTemplate.Style.BackColor = Color.Beige;
                        dc9.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc9);
                        break;
                    /////////////adadi
                    case "int":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        // int fields use a double-input column with up/down buttons stepping by 1,
                        // drawn in every cell rather than only the current one, while the value is
                        // still sent as Int32.
                        DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn dc10 = new DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn();
                        dc10.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc10.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc10.DefaultCellStyle.NullValue =0;
                        dc10.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc10.Name = Convert.ToString(dt.GetValue(0)).Trim();
                        dc10.ShowUpDown = true;
                        dc10.DisplayControlForCurrentCellOnly = false;
                        dc10.Increment =1;
                        dc10.DisplayFormat = "#";
                        dc10.Tag = dt.GetValue(7);
                        dc10.Width = Convert.ToInt32(dt.GetValue(6));
                        grd1.Columns.Add(dc10);
                        break;
                    //   /////////////tarix
                    case "date":
                        // Date values are saved as strings.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        // The date column edits in yyyy/MM/dd form with Saturday as the first
                        // weekday and empty marked-date arrays.
                        DevComponents.DotNetBar.Controls.DataGridViewDateTimeInputColumn dc11 = new DevComponents.DotNetBar.Controls.DataGridViewDateTimeInputColumn();
                        dc11.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc11.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
                        dc11.BackgroundStyle.Class = "DataGridViewDateTimeBorder";
                        dc11.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc11.BackgroundStyle.TextColor = System.Drawing.SystemColors.ControlText;
                        dc11.ButtonDropDown.Visible = true;
                        dc11.DisplayControlForCurrentCellOnly = false;
                        dc11.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc11.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
                        dc11.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
                        dc11.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
                        dc11.MonthCalendar.BackgroundStyle.Class = "";
                        dc11.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc11.MonthCalendar.CommandsBackgroundStyle.Class = "";
                        dc11.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc11.MonthCalendar.DisplayMonth = new DateTime(2019, 7, 1, 0, 0, 0, 0);
                        dc11.MonthCalendar.FirstDayOfWeek = DayOfWeek.Saturday;
                        dc11.MonthCalendar.MarkedDates = new DateTime[0];
                        dc11.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
                        dc11.AutoAdvance = true;
                        dc11.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc11.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
                        dc11.Name = "dat_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc11.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc11.Width = 140;
                        dc11.DefaultCellStyle.NullValue ="";
                        dc11.CustomFormat = "yyyy/MM/dd";
                         // CustomFormat drives the editor, while the cell style format "d" applies
                         // to the displayed cell value.
                         dc11.DefaultCellStyle.Format = "d";
                        dc11.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
                        // For cond_no 0 or 4 the date input gets a check box and the column widens
                        // from 140 to 160 pixels.
                        if (Convert.ToInt32(dt.GetValue(7)) == 0 || Convert.ToInt32(dt.GetValue(7)) == 4)
                        {
                            dc11.ShowCheckBox = true;
                            dc11.Selected = false;
                            dc11.Width = 160;
                        }
                        dc11.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc11);
                        break;
                    /// /////////////rytarix
                    case "rdate":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        // rdate matches date except that its drop-down button is hidden, it never
                        // shows a check box, and it uses the rly_ prefix.
                        DevComponents.DotNetBar.Controls.DataGridViewDateTimeInputColumn dc111 = new DevComponents.DotNetBar.Controls.DataGridViewDateTimeInputColumn();
                        dc111.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dc111.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
                        dc111.BackgroundStyle.Class = "DataGridViewDateTimeBorder";
                        dc111.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc111.BackgroundStyle.TextColor = System.Drawing.SystemColors.ControlText;
                        dc111.ButtonDropDown.Visible = false;
                        dc111.DisplayControlForCurrentCellOnly = false;
                        dc111.HeaderText = Convert.ToString(dt.GetValue(1));
                        dc111.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
                        dc111.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
                        dc111.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
                        dc111.MonthCalendar.BackgroundStyle.Class = "";
                        dc111.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc111.MonthCalendar.CommandsBackgroundStyle.Class = "";
                        dc111.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc111.MonthCalendar.DisplayMonth = new DateTime(2019, 7, 1, 0, 0, 0, 0);
                        dc111.MonthCalendar.FirstDayOfWeek = DayOfWeek.Saturday;
                        dc111.MonthCalendar.MarkedDates = new DateTime[0];
                        dc111.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
                        dc111.AutoAdvance = true;
                        dc111.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
                        dc111.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
                        dc111.Name = "rly_" + Convert.ToString(dt.GetValue(0)).Trim();
                        dc111.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                        dc111.Width = 140;
                        dc111.DefaultCellStyle.NullValue = "";
                        dc111.CustomFormat = "yyyy/MM/dd";
                        dc111.DefaultCellStyle.Format = "d";
                        dc111.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
                        dc111.Width = 140;
                        dc111.Tag = dt.GetValue(7);
                        grd1.Columns.Add(dc111);
                        break;
                    //  ///////////////combo         
                    case "combobox":
                        // The parameter and SET entry are added before the lookup is checked, so a
                        // combo field with an empty lookup still takes part in insert and update
                        // but gets no column.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        
                        DataTable dt1 = new DataTable();
                        // The lookup comes from cdtc with the field's sela_com text; its first
                        // column is the stored value and its second the shown text, so it needs at
                        // least two columns.
                        dt1 = cdtc(Convert.ToString(dt.GetValue(3)));
                        if (dt1.Rows.Count != 0)
                        {
                          
                            DataGridViewComboBoxColumn cmb = new DataGridViewComboBoxColumn();
                            cmb.SortMode = DataGridViewColumnSortMode.NotSortable;
                           // g_stut 0 hides the drop-down button of combobox columns; other values
                           // keep the default style.
                           if(g_stut==0) cmb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            cmb.FlatStyle = FlatStyle.Flat;
                            cmb.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                            cmb.HeaderText = Convert.ToString(dt.GetValue(1));
                            cmb.Name = "com_" + Convert.ToString(dt.GetValue(0)).Trim();
                            cmb.Width = Convert.ToInt32(dt.GetValue(6));
                            cmb.DataSource = dt1;
                            cmb.DisplayMember = dt1.Columns[1].ColumnName;
                            cmb.ValueMember = dt1.Columns[0].ColumnName;
                            cmb.Tag = dt.GetValue(7);
                            grd1.Columns.Add(cmb);
                        }
                        break;
                    /////////////ray combox         
                    case "rcombo":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        DataTable dt5 = new DataTable();
                        dt5 = cdtc(Convert.ToString(dt.GetValue(3)));
                        if (dt5.Rows.Count != 0)
                        {
                            DataGridViewComboBoxColumn cmb3 = new DataGridViewComboBoxColumn();
                            cmb3.SortMode = DataGridViewColumnSortMode.NotSortable;
                            // rcombo always hides the button and is read-only, whatever g_stut is.
                            cmb3.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            cmb3.FlatStyle = FlatStyle.Flat;
                            cmb3.DataPropertyName = Convert.ToString(dt.GetValue(0)).Trim();
                            cmb3.HeaderText = Convert.ToString(dt.GetValue(1));
                            cmb3.Name = "rly_" + Convert.ToString(dt.GetValue(0)).Trim();
                            cmb3.Width = Convert.ToInt32(dt.GetValue(6));
                            cmb3.DataSource = dt5;
                            cmb3.DisplayMember = dt5.Columns[1].ColumnName;
                            cmb3.ValueMember = dt5.Columns[0].ColumnName;
                            cmb3.Tag = dt.GetValue(7);
                            cmb3.ReadOnly = true;
                            grd1.Columns.Add(cmb3);
                        }
                        break;

                    case "key":
                        // Key fields get Int32 parameters and form the update WHERE condition, not
                        // the SET list, and get no column; fields id and no give "id=@id and
                        // no=@no".
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);                       
                        // upd_where may already hold keys from an earlier call on the same pair,
                        // in which case this call's first key is also joined with " and ".
                        if (upd_where == "")
                            upd_where = Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim();
                        else
                            upd_where = upd_where + " and " + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim();
                        break;
                    /////////////hidetext
                    case "htxt":
                        // htxt, hnum and hmon are saved like String, Int32 and Decimal fields and
                        // join the SET list, but get no grid column.
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.String);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        break;
                    /////////////hideraghami
                    case "hnum":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Int32);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        break;
                    /////////////hideinvonaghti
                    case "hmon":
                        insertcmd[insertcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        updatcmd[updatcmd.Count - 1].Parameters.Add("@" + Convert.ToString(dt.GetValue(0)).Trim(), DbType.Decimal);
                        upd_sets = upd_sets + Convert.ToString(dt.GetValue(0)).Trim() + "=@" + Convert.ToString(dt.GetValue(0)).Trim() + ",";
                        break;
                }

            }
            grd1.BorderStyle = BorderStyle.Fixed3D;
            grd1.RowHeadersDefaultCellStyle = hzcp2;
            // The reader is closed before closconn releases the command's connection.
            dt.Close();
            closconn(scmd);
            // With Dock Fill set below, the parent's layout replaces this width and left once the
            // grid is placed; wid 1000 would give Left 200.
            grd1.Width = wid;
            grd1.Left = wid - 800;
            // The texts are stored back with '#' in place so a later call with addcmd false can
            // split and extend them; trailing commas stay, as in "a,b,#@a,@b," and
            // "a=@a,b=@b,#id=@id".
            insertcmd[insertcmd.Count - 1].CommandText = ins_fields + "#" + ins_values;
            updatcmd[updatcmd.Count - 1].CommandText = upd_sets + "#" + upd_where;
            // The whole grid starts read-only, which makes every cell read-only regardless of the
            // column settings above.
            grd1.ReadOnly = true;
            grd1.Dock = DockStyle.Fill;

            // g_stut -1 builds the grid hidden; it is still registered in grids and g_prop.
            if (g_stut == -1)
                grd1.Visible = false;
            // Tag and g_no both hold the grid's index in grids, linking the control to its g_prop
            // row.
            grids.Add(grd1);
            grd1.Tag = grids.Count - 1;
            grd1.Name = g_nam;
            // For tam1 "main_info" the row id lookup uses emp_no in place of the first metadata
            // field.
            if (tam1== "main_info")
            {
                mcle = "emp_no";
            }

            // g_prop gets one row per built grid: no pending change, no current row (-1), an empty
            // g_efct, and the caller's status, caption, process id, fil_no and parent.
            DataRow r = g_prop.NewRow();
            r["g_change"] = false;
            r["g_stut"] = g_stut;
            r["g_cap"] = caption;
            r["g_no"] = grids.Count - 1;
            r["g_proce"] = proc_id;
            r["g_efct"] = "";
            r["fil_no"] = fil_no;
            r["parent"] = parent;
            r["currow"] = -1;
            // auto holds the result of get_max_row_id for the table and chosen field.
            r["auto"] = get_max_row_id(tam1, mcle);
            // cmd_num is the index of the pair this grid's fields went into; a grid built with
            // addcmd false shares the pair of the grid built before it.
            r["cmd_num"] = insertcmd.Count - 1;
            g_prop.Rows.Add(r);
            return txt;

        }

    }

}
