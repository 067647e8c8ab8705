/*
 * Loads employees, and for source tables their pay movements, from an Excel sheet or from tables
 * read through dt_sorce_qur into salarydb.sqlite in the current directory, then finishes and
 * checks the loaded rows. start_convrt_data empties the destination tables and runs a
 * creat_source_dest_qury_* builder followed by the matching start_convrt_data_* loop, which writes
 * every row inside one transaction. Builder and loop share form fields: the two insert commands,
 * whose parameters the loops set by index, fmaininfo_no and fcod_maininfo_no, the code tables in
 * dt_srch_tab and the source queries, so each builder must run right before its loop. After the
 * load, SQL over all of main_info adds new swft codes, fills defaults, maps movements through
 * mov_qur_cod, totals each employee in update_tab_info and lists suspect rows in dataGridView1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using ExcelDataReader;


namespace gensalary2019
{
    public partial class convert_data : Form
    {
        /// <summary>
        /// Reads the employees from main_info_sourc_qury and, when moves_sourc_qury isn't empty,
        /// the movements, and writes them with the two prepared commands. Parameters are set by
        /// index, so the column order of both queries must match the parameter order that
        /// creat_source_dest_qury_not_excel built.
        /// </summary>
        private void start_convrt_data_not_excel()
        {
            DataTable dt_data = dt_sorce_qur(main_info_sourc_qury,false,"");
            int ilocation = -1;

            progressBar2.Minimum = 1;
            progressBar2.Value= 2;
            progressBar2.Visible = true;

            string path = Directory.GetCurrentDirectory();
            SQLiteConnection  sourc2 = new SQLiteConnection("Data Source=" + path + "/salarydb.sqlite;Version=3;");
            DataTable mov_dtable = null; int mov_dtable_row_cont = 0;
            if (Convert.ToString(moves_sourc_qury) != "")
            {
                mov_dtable = dt_sorce_qur(moves_sourc_qury, false, "");
                mov_dtable_row_cont=mov_dtable.Rows.Count;
            }
            // The extra 25 + 700 leaves room for the steps taken after the rows: 1 and then 107 in
            // save_move_data_onef and five of 107 in update_tab_info, 643 in all.
            progressBar2.Maximum = dt_data.Rows.Count + mov_dtable_row_cont + 25 + 700;
            progressBar2.Step = 1;

            // Both commands run on this connection, so their inserts fall inside the transaction
            // begun below and are kept only once Commit is reached.
            cmd_sav_main_data_convrt .Connection = sourc2;
            cmd_sav_moves_convrt.Connection = sourc2;

            sourc2.Open();
            SQLiteTransaction tr = sourc2.BeginTransaction();
            string swft_cod="";
            for (int i = 0; i < dt_data.Rows.Count; i++)
            {
                progressBar2.PerformStep();

                // The IBAN column is found in dt_data by the source field name in row 12 of
                // grd_main_data, because the source query selects it last under that name.
                swft_cod = chk_iban(Convert.ToString(dt_data.Rows[i][Convert.ToString(grd_main_data.Rows[12].Cells["fsorc_nam"].Value)]));
                cmd_sav_main_data_convrt.Parameters["@swft_cod"].Value = swft_cod;

                // A source key of -1 is replaced by the row's 1-based position, so the third row
                // (i = 2) gets emp_no 3. The key must convert to an int, or Convert.ToInt32
                // throws.
                if (Convert.ToInt32(dt_data.Rows[i][0]) == -1) cmd_sav_main_data_convrt.Parameters[0].Value = i + 1;
                else cmd_sav_main_data_convrt.Parameters[0].Value = dt_data.Rows[i][0];
                // The parameters that the third loop below sets by fdes_loc start each row empty,
                // so a value that it finds no mapping for is not the previous row's.
                for (int j = fcod_maininfo_no + fmaininfo_no; j < cmd_sav_main_data_convrt.Parameters.Count - 1; j++) cmd_sav_main_data_convrt.Parameters[j].Value = null;

                // Empty text is stored as NULL and not as an empty string, so the fixups in
                // start_convrt_data that test for null apply to it.
                for (int j = 1; j < fmaininfo_no + 1; j++)
                {
                    if (Convert.ToString(dt_data.Rows[i][j]) == "") cmd_sav_main_data_convrt.Parameters[j].Value = null;
                    else cmd_sav_main_data_convrt.Parameters[j].Value = dt_data.Rows[i][j];
                }

                // Each coded column is looked up in its own code table, dt_srch_tab[j -
                // fmaininfo_no]. With fmaininfo_no 5 and two coded fields, columns 5 and 6 use
                // tables 0 and 1. A value missing from its table is stored as null, never as the
                // raw source value.
                for (int j = fmaininfo_no; j < fcod_maininfo_no + fmaininfo_no; j++)
                {
                    if (Convert.ToString(dt_data.Rows[i][j]) == "") cmd_sav_main_data_convrt.Parameters[j].Value = null;
                    else
                    {
                        ilocation = find_in_dt(dt_srch_tab[j - fmaininfo_no], "val_sourc", Convert.ToString(dt_data.Rows[i][j]));
                        if (ilocation == -1) cmd_sav_main_data_convrt.Parameters[j].Value = null;
                        else cmd_sav_main_data_convrt.Parameters[j].Value = Convert.ToString(dt_srch_tab[j - fmaininfo_no].Rows[ilocation]["val_des"]);
                    }
                }

                for (int j = fcod_maininfo_no + fmaininfo_no; j < dt_data.Columns.Count - 1; j++)
                {
                    if (Convert.ToString(dt_data.Rows[i][j]) != "")
                    {
                        ilocation = find_in_dt(dt_srch_tab[j - fmaininfo_no], "val_sourc", Convert.ToString(dt_data.Rows[i][j]));
                        if (ilocation != -1) cmd_sav_main_data_convrt.Parameters[fcod_maininfo_no + fmaininfo_no + Convert.ToInt32(dt_srch_tab[j - fmaininfo_no].Rows[ilocation]["fdes_loc"])].Value = dt_srch_tab[j - fmaininfo_no].Rows[ilocation]["val_des"];
                    }
                }

                cmd_sav_main_data_convrt.ExecuteNonQuery();
            }
            // mov_dtable is null when no movement query was built. Otherwise column j goes to
            // parameter @m j, so its column count must equal the parameters the builder added.
            if (mov_dtable != null)
            {
                for (int i = 0; i < mov_dtable.Rows.Count; i++)
                {
                    progressBar2.PerformStep();
                    for (int j = 0; j < mov_dtable.Columns.Count; j++)
                    {
                        if (Convert.ToString(mov_dtable.Rows[i][j]) == "") cmd_sav_moves_convrt.Parameters[j].Value = null;
                        else cmd_sav_moves_convrt.Parameters[j].Value = mov_dtable.Rows[i][j];
                    }
                    cmd_sav_moves_convrt.ExecuteNonQuery();
                }
            }
            // Commit comes after both loops, so the employees and their movements are written
            // together.
            tr.Commit();
            sourc2.Close();
        }

        /// <summary>
        /// Reads the sheet named in textBox1. The first row is a header whose cell text locates the
        /// column of each mapped field of grd_main_data, and every later row becomes one main_info
        /// insert within a single transaction. A row that fails to insert is listed in
        /// dataGridView1 and the load goes on.
        /// </summary>
        private void start_convrt_data_excel()
        {
            progressBar2.Minimum = 1;
            progressBar2.Value = 2;
            progressBar2.Visible = true;
            string path = Directory.GetCurrentDirectory();
            SQLiteConnection sourc2 = new SQLiteConnection("Data Source=" + path + "/salarydb.sqlite;Version=3;");
            progressBar2.Step = 1;
            cmd_sav_main_data_convrt.Connection = sourc2;
            sourc2.Open();
            SQLiteTransaction tr = sourc2.BeginTransaction();

            string swft_cod="";
            IExcelDataReader dt;
            // ayman holds, for each value of the insert in order, the sheet column it is read
            // from. Its last slot is the IBAN column.
            int[] ayman = new int[fmaininfo_no];
            int iaymanndx = 0;
            FileStream stream = null;
            try
            {
                stream = File.Open(textBox1.Text, FileMode.Open, FileAccess.Read );
                // Only the exact extension .xls uses the binary reader; any other extension uses
                // the Open XML reader.
                if (Path.GetExtension(textBox1.Text) == ".xls") dt = ExcelReaderFactory.CreateBinaryReader(stream);
                else dt = ExcelReaderFactory.CreateOpenXmlReader(stream);

                // This first Read positions the reader on the header row, which the loops below
                // match against. Data rows start with the next Read.
                dt.Read();

                for (int i = 0; i < grd_main_data.Rows.Count - 1; i++)
                {
                    if (Convert.ToString(grd_main_data.Rows[i].Cells["fsorc_nam"].Value) != "")
                    {
                        for (int j = 0; j < dt.FieldCount; j++)
                        {
                            // A match needs exactly the same text. The first matching column wins
                            // and takes the next free slot.
                            if (Convert.ToString(dt.GetValue(j)) == Convert.ToString(grd_main_data.Rows[i].Cells["fsorc_nam"].Value))
                            {
                                ayman[iaymanndx] = j;
                                iaymanndx++;
                                break;
                            }
                        }
                    }
                }
                // The IBAN column is looked up again for the last slot, which iaymanndx reaches
                // once every mapped field has found its column. With no IBAN field that slot is
                // -1.
                if (Convert.ToString(grd_main_data.Rows[12].Cells["fsorc_nam"].Value) != "")
                {
                    for (int j = 0; j < dt.FieldCount; j++)
                    {
                        if (Convert.ToString(dt.GetValue(j)) == Convert.ToString(grd_main_data.Rows[12].Cells["fsorc_nam"].Value))
                        {
                            ayman[iaymanndx] = j;
                            break;
                        }
                    }
                }
                else ayman[iaymanndx] = -1;
            }
            catch (Exception ex)
            {
                // The file can't be read: nothing is inserted, and the database and the file are
                // released for the steps that follow.
                tr.Rollback();
                sourc2.Close();
                if (stream != null) stream.Close();
                MessageBox.Show(ex.Message);
                tabControl2.SelectedTab = tabControl2.TabPages[0];
                return;
            }
            // RowCount includes the header row. The extra 725 leaves room for the later steps, as
            // in the table path.
            progressBar2.Maximum = dt.RowCount + 25 + 700;
            int index_row = 0;int igrd_index = 1;
            // index_row numbers the data rows from 1 and becomes emp_no, since the sheet supplies
            // no key column.
            while (dt.Read())
            {
                progressBar2.PerformStep();
                index_row++;
                cmd_sav_main_data_convrt.Parameters[0].Value = index_row;

                for (int j = 0; j < fmaininfo_no; j++)
                {
                    // Every sheet value is sent as its text, and empty text as null.
                    if (Convert.ToString(dt.GetValue(ayman[j])) == "") cmd_sav_main_data_convrt.Parameters[j + 1].Value = null;
                    else cmd_sav_main_data_convrt.Parameters[j + 1].Value = Convert.ToString(dt.GetValue(ayman[j]));
                }
                // The code is made from the last slot, the IBAN column, and replaces the raw IBAN
                // that the loop above placed on @swft_cod.
                swft_cod = chk_iban(Convert.ToString(dt.GetValue(ayman[fmaininfo_no-1])));
                cmd_sav_main_data_convrt.Parameters["@swft_cod"].Value = swft_cod;
                
                try
                {
                    // Only a failing row is lost: the transaction stays open and the other rows
                    // are still committed.
                    cmd_sav_main_data_convrt.ExecuteNonQuery();
                }
                catch 
                {
                    dataGridView1.Rows.Add(Convert.ToString(igrd_index), "خطأ في السطر رقم  " + Convert.ToString(index_row+1)," تأكد من صحة البيانات المدخلة في هذا السطر في ملف الاكسل " );
                    igrd_index++;
                }
            }
            tr.Commit();
            sourc2.Close();
            dt.Close();
        }

        /// <summary>
        /// Runs a whole conversion: it empties the destination tables, loads from the source chosen
        /// in comboBox1, then completes main_info with set-based SQL and reports rows that need
        /// checking.
        /// </summary>
        private void start_convrt_data()
        {
            // Emptying these four tables first makes each run replace the previous load instead of
            // adding to it. The swft table is kept and only extended.
            dstntion_qur( "delete from main_info");
            dstntion_qur( "delete from count_dtalis");
            dstntion_qur( "delete from tmp_count_dtalis");
            dstntion_qur( "delete from emp_fees");
            dataGridView1.Rows.Clear();
            // Only the exact text "MicroSoft Excel" selects the sheet path; any other value reads
            // source tables.
            switch(Convert.ToString(comboBox1.Text))
            {
                case "MicroSoft Excel":
                    creat_source_dest_qury_excel();
                    start_convrt_data_excel();
                    break;
                default:
                    creat_source_dest_qury_not_excel();
                    start_convrt_data_not_excel();
                    break;
            }
            
            //insert into swft
            DataTable dt = dt_dstntion_qur(" select max(swft_id) from  swft");
            // max(swft_id) is NULL on an empty swft table and reads as "", so numbering then
            // starts at 1.
            int iswft_max_id = 0;
            if(Convert.ToString(dt.Rows[0][0]) !="") iswft_max_id =Convert.ToInt32(dt.Rows[0][0]); 
            dt.Clear();
            // New codes are the first 8 characters of 11-character swft_cod values not yet in
            // swft. With a max id of 5 and two such codes, they get ids 6 and 7, and each code is
            // also used as its name.
            dt = dt_dstntion_qur (" select distinct substr(swft_cod,1,8) from main_info where " + 
                " substr(swft_cod,1,8) not in (select swft_cod from swft) and  length(swft_cod)=11");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // An empty value is skipped without using up an id.
                if (Convert.ToString(dt.Rows[i][0]) == "")
                {
                }
                else
                {
                    iswft_max_id++;
                    dstntion_qur( "insert into swft(swft_id,swft_cod,swft_nam,rec_stut)"+
                        "values("+Convert.ToString(iswft_max_id)+",'"+ Convert.ToString(dt.Rows[i][0]).Replace("'", "''")+"','"+
                        Convert.ToString(dt.Rows[i][0]).Replace("'", "''")+"',1)");
                }
            }

            // Defaults for what the load left null: currency becomes 0 and pay_id becomes 1.
            dstntion_qur("update main_info set currency=0 where currency is null");
            dstntion_qur("update main_info set iban=trim(iban) ");
            dstntion_qur("update main_info set pay_id=1  where pay_id is null");
            // Each name part present is trimmed and followed by a space, except nam4. A null part
            // drops out together with its space, since null || ' ' is null. With nam1 "a", nam3
            // "b" and the others null, the result is "a b " with a trailing space.
            dstntion_qur("update main_info set emp_nam= IFNULL(trim(nam1) || ' ' , '') ||  IFNULL(trim(nam2)|| ' ', '') ||  IFNULL(trim(nam3) || ' ', '') ||IFNULL(trim(nam4), '')  where (nam1 is not null) or (nam2 is not null) or(nam3 is not null) or(nam4 is not null)  ");
            // Every employee gets one emp_fees row with amount 0 and empty notes.
            dstntion_qur("insert into emp_fees(emp_no,money_amount,notes)select emp_no,0,'' from  main_info");

            // Movements loaded into tmp_count_dtalis are mapped into count_dtalis here. In the
            // radioButton3 form they went straight into count_dtalis during the load.
            if (radioButton4.Checked) save_move_data_onef();

            // update_tab_info steps five times by this amount.
            progressBar2.Step = 107;
            // The totals read count_dtalis, so this must run after the movements are saved.
            update_tab_info();
            // An employee with end_salary 0 and mot_sum 0 gets zero salary and all_salary. This
            // runs after update_tab_info, which would otherwise set all_salary again.
            dstntion_qur("update main_info set all_salary=0,salary=0  where end_salary=0 and mot_sum=0 ");

            int D1_index = 0;
            // Lists employees whose swft_cod isn't 11 characters long. A null swft_cod has a null
            // length and is not listed. Numbering continues after any sheet errors already in the
            // grid.
            DataTable dtb = dstntion_dt ("select emp_nam,swft_cod from main_info where length(swft_cod)<>11  ");D1_index=dataGridView1.Rows.Count;
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                dataGridView1.Rows.Add(Convert.ToString(D1_index + i + 1),Convert.ToString(dtb.Rows[i][0]), Convert.ToString(dtb.Rows[i][1]));
            }

            // Lists employees whose all_salary plus cut_sum differs from end_salary. Deductions
            // are summed as stored, negative in the radioButton3 form, so all_salary 1000 with
            // cut_sum -150 must match end_salary 850.
            dtb = dstntion_dt("select emp_nam  from main_info where  all_salary+cut_sum<>end_salary and end_salary<>0  order by emp_nam  ");
            // The index is only moved past the grid's existing rows when there is something to
            // add.
            if(dtb.Rows.Count >0) D1_index=dataGridView1.Rows.Count; 
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                dataGridView1.Rows.Add(Convert.ToString(D1_index + i + 1), Convert.ToString(dtb.Rows[i][0]),"تفاصيل الراتب غير متطابقة");
            }

            project_functions.mak_repots();project_functions.sql_server_rep();
            progressBar2.Visible = false;
            // The date and time fields are not zero-padded, so 09:05:07 appears as 9:5:7. The same
            // text is written to var_id 7 of conv_contr_var.
            label5.Text = "اخر تحويل في " + System.DateTime.Now.Year + "/" + System.DateTime.Now.Month + "/" + System.DateTime.Now.Day + "  " +
                System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
            dstntion_qur("update  conv_contr_var set var_val='" + label5.Text + "' where var_id=7");
        }

        /// <summary>
        /// Builds the insert of a sheet row into main_info for start_convrt_data_excel: emp_no
        /// (@p0), the destination field of each mapped row of grd_main_data in grid order, then
        /// swft_cod. fmaininfo_no counts the values read from the sheet; the last of them, the
        /// IBAN, falls on @swft_cod, which the consumer then sets to the code made from it.
        /// </summary>
        private void creat_source_dest_qury_excel()
        {
            List<string> des = new List<string> { "emp_no" };
            for (int i = 0; i < grd_main_data.Rows.Count - 1; i++)
            {
                if (Convert.ToString(grd_main_data.Rows[i].Cells["fsorc_nam"].Value) != "")
                    des.Add(Convert.ToString(grd_main_data.Rows[i].Cells["fdes_nam"].Value));
            }
            main_info_insrt(des);
            // des.Count includes emp_no, and the sheet loop reads exactly this many values: one
            // per mapped field, plus the IBAN slot in place of emp_no, which comes from the row
            // counter.
            fmaininfo_no = des.Count;
            // The sheet path has no coded fields.
            fcod_maininfo_no = 0;
        }

        /// <summary>
        /// Builds for start_convrt_data_not_excel the source query of the employees and their
        /// insert into main_info, a code table (dt_srch_tab) for each coded field, and the source
        /// query and insert of the movements. The employees' query gives the key of the first
        /// table of grd_main_tab (joined to the others by their keys, all but the table that
        /// holds the movements one a row), the plain fields of
        /// grd_main_data, the coded fields of grd_cod_fld, and last the IBAN column under its own
        /// name; the insert takes them in that order, with swft_cod last. The consumer's first
        /// loop copies one column past the plain fields: the first coded one, which its second
        /// loop then maps, or with none the IBAN column, which then goes to row 12's field.
        /// </summary>
        private void creat_source_dest_qury_not_excel()
        {
            // The moves parameters and the code tables are rebuilt from scratch, so nothing from
            // an earlier run remains.
            cmd_sav_moves_convrt.Parameters.Clear();
            dt_srch_tab.Clear();
            List<string> csel = new List<string>(), cdes = new List<string>();
            for (int i = 0; i < grd_cod_fld.Rows.Count; i++)
            {
                string fld = Convert.ToString(grd_cod_fld.Rows[i].Cells["f_sorc_nam"].Value);
                string tab = Convert.ToString(grd_cod_fld.Rows[i].Cells["ctab_sorc_nam"].Value);
                string dnam = Convert.ToString(grd_cod_fld.Rows[i].Cells["f_des_nam"].Value).Trim();
                // A coded row with no source field gets no code table, which keeps dt_srch_tab in
                // step with csel.
                if (fld.Trim() == "") continue;
                creat_serch_tab();
                foreach (DataGridViewRow r in grd_cod_data.Rows)
                {
                    // Only code pairs of this same field and table, with a non-empty source value,
                    // go into its table. Rows get two values, so fdes_loc stays null.
                    if (Convert.ToString(r.Cells["cod_sorc_nam"].Value) != fld || Convert.ToString(r.Cells["cdtab_sorc_nam"].Value) != tab || Convert.ToString(r.Cells["cod_sorc_val"].Value) == "") continue;
                    dt_srch_tab[dt_srch_tab.Count - 1].Rows.Add(Convert.ToString(r.Cells["cod_sorc_val"].Value), Convert.ToString(r.Cells["cod_des_val"].Value));
                    // A field with no destination name of its own takes cod_des_nam from its first
                    // matching code row.
                    if (dnam == "") dnam = Convert.ToString(r.Cells["cod_des_nam"].Value);
                }
                csel.Add(sorc_col(tab, fld));
                cdes.Add(dnam);
            }

            // The first table of grd_main_tab is the base of the query. Its key is selected first
            // and becomes emp_no.
            string tab0 = Convert.ToString(grd_main_tab.Rows[0].Cells["tab_nam"].Value);
            List<string> sel = new List<string> { sorc_col(tab0, Convert.ToString(grd_main_tab.Rows[0].Cells["fld_key"].Value)) };
            List<string> des = new List<string> { "emp_no" };
            for (int i = 0; i < grd_main_data.Rows.Count - 1; i++)
            {
                // With no coded fields, row 12 is left out here because it is added after the
                // plain fields below, where the IBAN column fills it. Listing it here as well
                // would name its column twice in the insert.
                if (Convert.ToString(grd_main_data.Rows[i].Cells["fsorc_nam"].Value) == "" || (i == 12 && csel.Count == 0)) continue;
                sel.Add(sorc_col(Convert.ToString(grd_main_data.Rows[i].Cells["mtab_sorc_nam"].Value), Convert.ToString(grd_main_data.Rows[i].Cells["fsorc_nam"].Value)));
                des.Add(Convert.ToString(grd_main_data.Rows[i].Cells["fdes_nam"].Value));
            }
            // fmaininfo_no counts the key too: a key and four plain fields give 5, so the plain
            // values sit in columns 1 to 4 and the first coded value in column 5.
            fmaininfo_no = sel.Count;
            fcod_maininfo_no = csel.Count;
            sel.AddRange(csel);
            des.AddRange(cdes);
            // With coded fields the IBAN column is selected but has no insert column of its own.
            // It is only read by name for swft_cod.
            if (csel.Count == 0) des.Add(Convert.ToString(grd_main_data.Rows[12].Cells["fdes_nam"].Value));
            sel.Add(sorc_col(Convert.ToString(grd_main_data.Rows[12].Cells["mtab_sorc_nam"].Value), Convert.ToString(grd_main_data.Rows[12].Cells["fsorc_nam"].Value)));

            string from = sorc_nam(tab0), where = "";
            for (int i = 0; i < grd_main_tab.Rows.Count; i++)
            {
                string tab = Convert.ToString(grd_main_tab.Rows[i].Cells["tab_nam"].Value);
                // When movements have their own table, that table neither joins here nor adds its
                // cond. Its cond is used for the movement query instead.
                if (radioButton4.Checked && grd_mov_cod.Rows.Count > 0 && tab == Convert.ToString(grd_mov_cod.Rows[0].Cells["mov_tab_sorc_nam"].Value)) continue;
                // Every other table is left-joined on its key equal to the base key, so an
                // employee missing from a joined table still gives a row, with nulls. Each
                // non-empty cond is added in parentheses and joined by "and". Example: from [emp]
                // left join [bank] on [bank].[id]=[emp].[id] where (a) and (b).
                if (i > 0) from = from + " left join " + sorc_nam(tab) + " on " + sorc_col(tab, Convert.ToString(grd_main_tab.Rows[i].Cells["fld_key"].Value)) + "=" + sel[0];
                if (Convert.ToString(grd_main_tab.Rows[i].Cells["cond"].Value).Trim() != "") where = where + (where == "" ? " where (" : " and (") + Convert.ToString(grd_main_tab.Rows[i].Cells["cond"].Value) + ")";
            }
            main_info_sourc_qury = "select " + string.Join(",", sel) + " from " + from + where;
            main_info_insrt(des);

            // Movements: in a table of their own (radioButton4) they go to tmp_count_dtalis by the
            // fields of their captions; as columns of the employees' tables (radioButton3) each
            // non-zero value is an item of its code in count_dtalis, a deduction negative.
            moves_sourc_qury = "";
            // mov_qur_cod starts as five zeros, and fill_mov_qur_cod sets one character for each
            // caption met.
            mov_qur_cod = "00000";
            List<string> msel = new List<string>(), mdes = new List<string> { "emp_no" };
            if (radioButton4.Checked && grd_mov_cod.Rows.Count > 0)
            {
                // All movement fields are read from the table of the first grd_mov_cod row, using
                // that table's key and cond from grd_main_tab.
                string tab = Convert.ToString(grd_mov_cod.Rows[0].Cells["mov_tab_sorc_nam"].Value), cond = main_tab_cell(tab, "cond");
                msel.Add(sorc_col(tab, main_tab_cell(tab, "fld_key")));
                for (int i = 0; i < grd_mov_cod.Rows.Count; i++)
                {
                    fill_mov_qur_cod(Convert.ToString(grd_mov_cod.Rows[i].Cells["def_caption"].Value));
                    msel.Add(sorc_col(tab, Convert.ToString(grd_mov_cod.Rows[i].Cells["f_mov_sorc_nam"].Value)));
                    mdes.Add(Convert.ToString(grd_mov_cod.Rows[i].Cells["f_mov_des_nam"].Value));
                }
                moves_sourc_qury = "select " + string.Join(",", msel) + " from " + sorc_nam(tab) + (cond.Trim() == "" ? "" : " where " + cond);
                // The key goes to emp_no as @m0, and each movement field goes to its destination
                // as @m1, @m2 and so on, in grid order.
                cmd_sav_moves_convrt.CommandText = "insert into tmp_count_dtalis (" + string.Join(",", mdes) + ") values (@m" + string.Join(",@m", Enumerable.Range(0, mdes.Count)) + ")";
            }
            else if (radioButton3.Checked)
            {
                for (int i = 0; i < grd_mov_data_mf.Rows.Count; i++)
                {
                    string tab = Convert.ToString(grd_mov_data_mf.Rows[i].Cells["mtab_sorc_nam_mf"].Value);
                    string fld = Convert.ToString(grd_mov_data_mf.Rows[i].Cells["fsorc_nam_mf"].Value);
                    if (fld.Trim() == "") continue;
                    // Each movement column becomes its own select of the key, the row's code as an
                    // integer literal, and the value, with zero values dropped. A code cell that
                    // isn't a number makes Convert.ToInt32 throw.
                    msel.Add("select " + sorc_col(tab, main_tab_cell(tab, "fld_key")) + "," + Convert.ToInt32(grd_mov_data_mf.Rows[i].Cells["fdes_val_mf"].Value) + "," + sorc_col(tab, fld) + " from " + sorc_nam(tab) + " where " + sorc_col(tab, fld) + "<>0");
                }
                mdes.AddRange(new[] { "cod_id", "mc_money" });
                if (msel.Count > 0) moves_sourc_qury = string.Join(" union all ", msel);
                // The sign comes from coding: for codtyp -1 the amount is made negative whatever
                // its source sign (150 and -150 both give -150), and other types keep the amount
                // as it is. A code absent from coding inserts no row.
                cmd_sav_moves_convrt.CommandText = "insert into count_dtalis (emp_no,cod_id,mc_money,orgn_mony) select @m0,cod_id,case when codtyp=-1 then -abs(@m2) else @m2 end,case when codtyp=-1 then -abs(@m2) else @m2 end from coding where cod_id=@m1";
            }
            // One parameter per destination. The column form gets three, @m0 to @m2, matching its
            // three selected columns.
            for (int i = 0; i < mdes.Count; i++) cmd_sav_moves_convrt.Parameters.Add(new SQLiteParameter("@m" + i));
        }

        /// <summary>
        /// The insert of an employee into main_info: the fields des from @p0 on, then swft_cod.
        /// </summary>
        private void main_info_insrt(List<string> des)
        {
            // Parameters are cleared and re-added in statement order, so index i is @pi and the
            // last one is @swft_cod. With des emp_no, nam1, iban this gives: insert into main_info
            // (emp_no,nam1,iban,swft_cod) values (@p0,@p1,@p2,@swft_cod).
            cmd_sav_main_data_convrt.Parameters.Clear();
            cmd_sav_main_data_convrt.CommandText = "insert into main_info (" + string.Join(",", des) + ",swft_cod) values (@p" + string.Join(",@p", Enumerable.Range(0, des.Count)) + ",@swft_cod)";
            for (int i = 0; i < des.Count; i++) cmd_sav_main_data_convrt.Parameters.Add(new SQLiteParameter("@p" + i));
            cmd_sav_main_data_convrt.Parameters.Add(new SQLiteParameter("@swft_cod"));
        }

        /// <summary>A name of the source, quoted as load_data quotes names.</summary>
        private string sorc_nam(string nam)
        {
            // A closing bracket inside a name is doubled, so a]b becomes [a]]b].
            return "[" + nam.Replace("]", "]]") + "]";
        }

        /// <summary>A column of a source table.</summary>
        private string sorc_col(string tab, string fld)
        {
            // For example, table emp and field id give [emp].[id].
            return sorc_nam(tab) + "." + sorc_nam(fld);
        }

        /// <summary>A cell of the row of grd_main_tab that holds the table tab.</summary>
        private string main_tab_cell(string tab, string cell)
        {
            // The first row naming the table wins. With no such row the result is "", which then
            // enters the query as an empty name or no condition.
            for (int i = 0; i < grd_main_tab.Rows.Count; i++)
                if (Convert.ToString(grd_main_tab.Rows[i].Cells["tab_nam"].Value) == tab) return Convert.ToString(grd_main_tab.Rows[i].Cells[cell].Value);
            return "";
        }

        /// <summary>
        /// Scans every row, comparing the column's text exactly. It doesn't stop at a match, so
        /// with duplicate source values the last row wins. It returns -1 when nothing matches or
        /// the table is empty.
        /// </summary>
        private int find_in_dt(DataTable dt, string srch_fld, string srch_val)
        {
            if (dt.Rows.Count == 0) return -1;
            int lret_val = -1;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (srch_val == Convert.ToString( dt.Rows[i][srch_fld])) lret_val = i;
            }
            return lret_val;
        }

        /// <summary>
        /// Copies tmp_count_dtalis into count_dtalis with one insert, chosen by mov_qur_cod. A
        /// leading 1 copies descrp from tmp, a 1 in the second place takes tab_no from a mapping
        /// row matched on sorc_tab_no, and a final 1 applies a sign matched on mc_typ. A code with
        /// no case inserts nothing, and stop_sal is set either way.
        /// </summary>
        private void save_move_data_onef()
        {
            switch (mov_qur_cod)
            {
                case "00110":
                    // This case alone matches mapping rows without checking their caption and
                    // without coding. Amounts are rounded to whole units, and mc_money and
                    // orgn_mony start equal. Without notes, descrp is built from day_no when it is
                    // neither '0' nor '', or for cod_id 20 from the source display text; otherwise
                    // it is null.
                    dstntion_qur("INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no,round(tmp.mc_money,0),round(tmp.mc_money,0), mov. cmov_des_cod_id_val,mov.cmov_des_tab_no_val,CASE WHEN (mov.day_no<>'0' and mov.day_no<>'') THEN mov.day_no||' '||'ايام ' WHEN mov. cmov_des_cod_id_val=20 THEN cmov_sorc_cod_id_dsply END  FROM tmp_count_dtalis tmp,conv_cod_data_moves mov where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val ");
                    break;
                case "01110":
                    // tab_no comes from a second mapping row, mov_tab_no, matched on
                    // tmp.sorc_tab_no, instead of from the movement row.
                    dstntion_qur("INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no, round(tmp.mc_money,0),round(tmp.mc_money,0),mov.cmov_des_cod_id_val,mov_tab_no.cmov_des_cod_id_val, CASE WHEN (mov.day_no<>'0' and mov.day_no<>'') THEN mov.day_no||' '||'ايام ' WHEN mov. cmov_des_cod_id_val=20 THEN mov.cmov_sorc_cod_id_dsply END  FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov,conv_cod_data_moves mov_tab_no where tmp.sorc_cod_id= mov.cmov_sorc_cod_id_val and  mov.cmov_def_caption='الحركة' and  mov.cmov_des_cod_id_val=coding.cod_id  and tmp.sorc_tab_no=mov_tab_no.cmov_sorc_cod_id_val and  mov_tab_no.cmov_def_caption='نوع الحركة'   ");
                    break;
                case "10010":
                    // With notes mapped, descrp is copied unchanged from tmp_count_dtalis.
                    dstntion_qur( " INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no,round(tmp.mc_money,0),round(tmp.mc_money,0),mov.cmov_des_cod_id_val,mov.cmov_des_tab_no_val,tmp.descrp FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val and mov.cmov_def_caption='الحركة' and mov.cmov_des_cod_id_val=coding.cod_id");
                    break;
                case "11110":
                    dstntion_qur(" INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no, round(tmp.mc_money,0) ,round(tmp.mc_money,0),mov.cmov_des_cod_id_val,mov_tab_no.cmov_des_cod_id_val, tmp.descrp FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov,conv_cod_data_moves mov_tab_no where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val and mov.cmov_def_caption='الحركة' and mov.cmov_des_cod_id_val=coding.cod_id  and tmp.sorc_tab_no= mov_tab_no.cmov_sorc_cod_id_val and  mov_tab_no.cmov_def_caption='نوع الحركة' ");
                    break;
                case "00111":
                    // The mapped sign multiplies the amount unless it is 0. orgn_mony keeps that
                    // sign when it equals coding.codtyp and flips it otherwise. For amount 100 and
                    // sign -1: codtyp -1 gives -100 and -100; codtyp 1 gives -100 and 100.
                    dstntion_qur("INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no,CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0)  ELSE mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) END,CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0) WHEN coding.codtyp=mov_mc_typ.cmov_des_cod_id_val    THEN mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) ELSE mov_mc_typ.cmov_des_cod_id_val*-round(tmp.mc_money,0) END,mov. cmov_des_cod_id_val,mov.cmov_des_tab_no_val,CASE WHEN (mov.day_no<>'0' and mov.day_no<>'') THEN mov.day_no||' '||'ايام ' WHEN mov. cmov_des_cod_id_val=20 THEN mov.cmov_sorc_cod_id_dsply END  FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov ,conv_cod_data_moves mov_mc_typ where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val and tmp.mc_typ=mov_mc_typ.cmov_sorc_cod_id_val and mov_mc_typ.cmov_def_caption='قطع او اضافة'   and mov.cmov_def_caption='الحركة' and  mov.cmov_des_cod_id_val=coding.cod_id ");
                    break;
                case "01111":
                    dstntion_qur("INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no, CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0)  ELSE mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) END,CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0) WHEN coding.codtyp=mov_mc_typ.cmov_des_cod_id_val    THEN mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) ELSE mov_mc_typ.cmov_des_cod_id_val*-round(tmp.mc_money,0) END,mov.cmov_des_cod_id_val,mov_tab_no.cmov_des_cod_id_val, CASE WHEN (mov.day_no<>'0' and mov.day_no<>'') THEN mov.day_no||' '||'ايام ' WHEN mov. cmov_des_cod_id_val=20 THEN mov.cmov_sorc_cod_id_dsply END  FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov,conv_cod_data_moves mov_mc_typ,conv_cod_data_moves mov_tab_no where tmp.sorc_cod_id= mov.cmov_sorc_cod_id_val and  mov.cmov_def_caption='الحركة' and  mov.cmov_des_cod_id_val= coding.cod_id and tmp.mc_typ=mov_mc_typ.cmov_sorc_cod_id_val and mov_mc_typ.cmov_def_caption='قطع او اضافة' and  tmp.sorc_tab_no=mov_tab_no.cmov_sorc_cod_id_val and  mov.cmov_des_cod_id_val=coding.cod_id and   mov_tab_no.cmov_def_caption='نوع الحركة'");
                    break;
                case "100111":
                    dstntion_qur( " INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no,round(tmp.mc_money,0),round(tmp.mc_money,0),mov.cmov_des_cod_id_val,mov.cmov_des_tab_no_val,tmp.descrp FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val and mov.cmov_def_caption='الحركة' and mov.cmov_des_cod_id_val=coding.cod_id");
                    break;
                case "11111":
                    // The amount takes the sign mapped for it, as in 01111.
                    dstntion_qur( " INSERT INTO count_dtalis ( emp_no, mc_money, orgn_mony, cod_id, tab_no, descrp) SELECT tmp.emp_no, CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0)  ELSE mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) END,CASE WHEN  mov_mc_typ.cmov_des_cod_id_val=0  THEN round(tmp.mc_money,0) WHEN coding.codtyp=mov_mc_typ.cmov_des_cod_id_val    THEN mov_mc_typ.cmov_des_cod_id_val*round(tmp.mc_money,0) ELSE mov_mc_typ.cmov_des_cod_id_val*-round(tmp.mc_money,0) END,mov.cmov_des_cod_id_val,mov_tab_no.cmov_des_cod_id_val, tmp.descrp FROM tmp_count_dtalis tmp,coding,conv_cod_data_moves mov,conv_cod_data_moves mov_mc_typ,conv_cod_data_moves mov_tab_no where tmp.sorc_cod_id=mov.cmov_sorc_cod_id_val and mov.cmov_def_caption='الحركة' and mov.cmov_des_cod_id_val=coding.cod_id and tmp.mc_typ=mov_mc_typ.cmov_sorc_cod_id_val and mov_mc_typ.cmov_def_caption='قطع او اضافة' and tmp.sorc_tab_no= mov_tab_no.cmov_sorc_cod_id_val and  mov_tab_no.cmov_def_caption='نوع الحركة' ");
                    break;

            }
            // Steps by 1, then by 107. The Step of 107 stays set for update_tab_info.
            progressBar2.PerformStep();
            progressBar2.Step = 107;
            progressBar2.PerformStep();
            // stop_sal becomes 1 for an employee with any count_dtalis row of tab_no 14 or 15, and
            // 0 otherwise, since ifnull turns an empty subquery into 0.
            dstntion_qur("update main_info set stop_sal=ifnull((SELECT 1 FROM count_dtalis where main_info.emp_no=emp_no  and (tab_no=14 or tab_no=15)),0)");
        }

        /// <summary>
        /// Totals count_dtalis into main_info by coding.codtyp: 1 into mot_sum, -1 into cut_sum and
        /// 2 into salary1. Each item is rounded before summing, and a total is 0 when there are no
        /// items. all_salary adds salary to two of these totals, so it must come last; salary 900
        /// with items of 100 (type 1) and 50 (type 2) gives 1050.
        /// </summary>
        private void update_tab_info()
        {
            // Every row of both tables gets usr_id 1.
            dstntion_qur("update main_info set usr_id=1");
            dstntion_qur("update count_dtalis set usr_id=1");
            progressBar2.PerformStep();
            dstntion_qur("update main_info set mot_sum=ifnull((select SUM(round(ifnull(t.mc_money, 0),0)) AS mc_mony FROM  count_dtalis t,coding b where t.cod_id=b.cod_id and b.codtyp=1 and  t.emp_no=main_info.emp_no ),0)");
            progressBar2.PerformStep();
            dstntion_qur("update main_info set cut_sum=ifnull((select SUM(round(ifnull(t.mc_money, 0),0)) AS mc_mony FROM  count_dtalis t,coding b where t.cod_id=b.cod_id and b.codtyp=-1 and  t.emp_no=main_info.emp_no ),0)");
            progressBar2.PerformStep();
            dstntion_qur("update main_info set salary1=ifnull((select SUM(round(ifnull(t.mc_money, 0),0)) AS mc_mony FROM  count_dtalis t,coding b where t.cod_id=b.cod_id and b.codtyp=2 and  t.emp_no=main_info.emp_no ),0)");
            progressBar2.PerformStep();
            dstntion_qur("update main_info set all_salary=salary+mot_sum+salary1");
            progressBar2.PerformStep();
        
        }

        /// <summary>
        /// Appends an empty code table with text columns val_sourc and val_des and an int column
        /// fdes_loc. Callers fill the last table, so a table's position in dt_srch_tab is its order
        /// of creation.
        /// </summary>
        private void creat_serch_tab()
        {
            dt_srch_tab.Add( new DataTable());
            dt_srch_tab[dt_srch_tab.Count - 1].Columns.Add("val_sourc", typeof(string));
            dt_srch_tab[dt_srch_tab.Count - 1].Columns.Add("val_des", typeof(string));
            dt_srch_tab[dt_srch_tab.Count - 1].Columns.Add("fdes_loc", typeof(int));
        }

        /// <summary>
        /// Sets the one character of mov_qur_cod that belongs to the caption; the cases, from last
        /// to first, own positions 0 to 4. Returns true only when that character changes from 0, so
        /// a repeated caption returns false, and an unknown caption changes nothing. From 00000,
        /// the fourth, third and second cases in any order give 01110.
        /// </summary>
        private bool fill_mov_qur_cod(string ftyp)
        {
            bool lret_val = false;
            switch (ftyp)
            {
                case ("قطع او اضافة"):
                    if (mov_qur_cod.Substring(4, 1) == "0")
                    {
                        mov_qur_cod = mov_qur_cod.Substring(0, 4) + "1";
                        lret_val = true;
                    }
                    break;
                case ("الحركة"):
                    if (mov_qur_cod.Substring(3, 1) == "0")
                    {
                        // Each case rebuilds the string from the parts around its position, so the
                        // length stays five.
                        mov_qur_cod = mov_qur_cod.Substring(0, 3)+"1"+mov_qur_cod.Substring(4, 1);
                        lret_val = true;
                    }
                    break; 
                case ("مبلغ الحركة"):
                    if (mov_qur_cod.Substring(2, 1) == "0")
                    {
                        mov_qur_cod = mov_qur_cod.Substring(0, 2) + "1" + mov_qur_cod.Substring(3, 2);
                        lret_val = true;
                    }
                    break;
                case ("نوع الحركة"):
                    if (mov_qur_cod.Substring(1, 1) == "0")
                    {
                        mov_qur_cod = mov_qur_cod.Substring(0, 1) + "1"+mov_qur_cod.Substring(2, 3) ;
                        lret_val = true;
                    }
                    break;
                case ("الملاحضات"):
                    if (mov_qur_cod.Substring(0, 1) == "0")
                    {
                        mov_qur_cod = "1"+mov_qur_cod.Substring(1, 4);
                        lret_val = true;
                    }
                    break;
            }
            return lret_val;
        }

    }
}
