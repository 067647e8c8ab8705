/*
 * Loads the saved conversion mappings from the destination database into seven DataGridViews and
 * prepares parameterized INSERT commands for writing those grids back. convert_data_Load calls
 * Load_start_data, which copies eight configuration rows into the controls and tries the source
 * connection. It then calls fill_data_grid to fill the grids while stop_evnt is set, and finally
 * creat_insrt_cmds to build the commands. Several grids keep one DataTable per row in parallel
 * lists (dt_main_fld, dt_cod_fld, dt_cod_data, dt_mov_cod, dt_mov_data) at the row's index, and
 * the add and delete buttons grow or shrink them together with the rows. When chng_ocur is 3,
 * source-side columns load as blanks and some grids stay empty. Row Tags of 0 or 1, together with
 * the *_err_co counters, track rows whose required cell is blank.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using MetroFramework.Forms;
using DevComponents.DotNetBar;
using MetroFramework.Controls;
using System.Data.OleDb;
using MetroFramework;

namespace gensalary2019
{
    public partial class convert_data : Form
    {
        /// <summary>
        /// Builds one INSERT per grid from the grid's own column Names, so each grid column must
        /// match a column of its target table. Every parameter is named "@" plus the column name
        /// and typed DbType.String. Parameters are added to whatever each command already holds.
        /// Load_start_data calls this after fill_data_grid.
        /// </summary>
        void creat_insrt_cmds()
        {
            //tab_nam,fld_key,cond
            string cmd = "(";
            string cmd1 = "(";
            // Each pass appends "name," to the column list and "@name," to the value list; the
            // Substring in the CommandText cuts the last comma before the closing parenthesis is
            // added.
            for (int i = 0; i < grd_main_tab.Columns.Count; i++)
            {
                cmd = cmd + grd_main_tab.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_main_tab.Columns[i].Name + ",";

                cmd_sav_grd_main_tab.Parameters.Add("@" + grd_main_tab.Columns[i].Name, DbType.String);
            }
            // With columns tab_nam, fld_key and cond this yields "insert into conv_tab
            // (tab_nam,fld_key,cond) values (@tab_nam,@fld_key,@cond)".
            cmd_sav_grd_main_tab.CommandText = "insert into conv_tab " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";

            // The same two builders are reset to "(" and reused for each remaining grid and its
            // table.
            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_main_data.Columns.Count; i++)
            {
                cmd = cmd + grd_main_data.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_main_data.Columns[i].Name + ",";

                cmd_sav_grd_main_data.Parameters.Add("@" + grd_main_data.Columns[i].Name, DbType.String);
            }
            cmd_sav_grd_main_data.CommandText = "insert into conv_fld_main_info " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";

            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_cod_fld.Columns.Count; i++)
            {
                cmd = cmd + grd_cod_fld.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_cod_fld.Columns[i].Name + ",";

                cmd_sav_grd_cod_fld.Parameters.Add("@" + grd_cod_fld.Columns[i].Name, DbType.String);
            }
            cmd_sav_grd_cod_fld.CommandText = "insert into conv_cod_fld " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";

            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_cod_data.Columns.Count; i++)
            {
                cmd = cmd + grd_cod_data.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_cod_data.Columns[i].Name + ",";

                cmd_sav_grd_cod_data.Parameters.Add("@" + grd_cod_data.Columns[i].Name, DbType.String);
            }
            cmd_sav_grd_cod_data.CommandText = "insert into conv_cod_data_main_info " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";

            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_mov_cod.Columns.Count; i++)
            {
                cmd = cmd + grd_mov_cod.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_mov_cod.Columns[i].Name + ",";

                cmd_sav_grd_mov_cod.Parameters.Add("@" + grd_mov_cod.Columns[i].Name, DbType.String);
            }
            cmd_sav_grd_mov_cod.CommandText = "insert into conv_mov_cod " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";

            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_mov_data.Columns.Count; i++)
            {
                cmd = cmd + grd_mov_data.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_mov_data.Columns[i].Name + ",";

                cmd_sav_grd_mov_data.Parameters.Add("@" + grd_mov_data.Columns[i].Name, DbType.String);
            }
            cmd_sav_grd_mov_data.CommandText = "insert into conv_cod_data_moves " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";


            cmd = "(";
            cmd1 = "(";
            for (int i = 0; i < grd_mov_data_mf.Columns.Count; i++)
            {
                cmd = cmd + grd_mov_data_mf.Columns[i].Name + ",";
                cmd1 = cmd1 + "@" + grd_mov_data_mf.Columns[i].Name + ",";

                cmd_sav_grd_mov_data_mf.Parameters.Add("@" + grd_mov_data_mf.Columns[i].Name, DbType.String);
            }
            // grd_mov_data_mf is saved to conv_mov_cod_mf, the same table fill_grd_mov_data_mf
            // reads its source mappings from.
            cmd_sav_grd_mov_data_mf.CommandText = "insert into conv_mov_cod_mf " + cmd.Substring(0, cmd.Length - 1) + ") values " + cmd1.Substring(0, cmd1.Length - 1) + ")";
        }
        /// <summary>
        /// Fills grd_cod_data in two blocks: first the saved rows whose fdes_loc is not 4, in
        /// fdes_loc then fdes_loc_ordr order, then one row per visible job, to which any saved
        /// fdes_loc 4 mapping is attached by matching names.
        /// </summary>
        void fill_grd_cod_data()
        {
            grd_cod_data.Rows.Clear();

            DataTable cods;
            DataTable cods_sql;

            // When chng_ocur is not 3, the saved source display and value columns are read as
            // stored.
            if (chng_ocur != 3)
            {
                //cod_des_dsply TEXT,cod_sorc_nam TEXT, cod_sorc_dsply TEXT,cod_des_val TEXT,fdes_loc TEXT,fsorc_loc TEXT,cdtab_sorc_nam  TEXT,cod_sorc_val TEXT,cod_des_nam TEXT
                cods = dstntion_dt("SELECT  cod_des_dsply,cod_sorc_nam, cod_sorc_dsply,cod_des_val,fdes_loc,fsorc_loc,cdtab_sorc_nam  ,cod_sorc_val,cod_des_nam FROM conv_cod_data_main_info where fdes_loc<>4 order by fdes_loc,fdes_loc_ordr");
                // cods_sql holds saved fdes_loc 4 rows whose cod_des_val is the job_id of a job
                // with hide not 1; they are matched to jobs by name below.
                cods_sql = dstntion_dt("SELECT  cod_des_dsply,cod_sorc_nam, cod_sorc_dsply,cod_des_val,fdes_loc,fsorc_loc,cdtab_sorc_nam  ,cod_sorc_val,cod_des_nam FROM conv_cod_data_main_info where cod_des_val in (select job_id from jobtitle where hide<>1) and  fdes_loc=4 order by cod_des_dsply");
            }
            else
            {
                // When chng_ocur is 3, cod_sorc_dsply and cod_sorc_val come back as empty strings,
                // and the job query drops the fdes_loc=4 filter.
                cods = dstntion_dt("SELECT  cod_des_dsply,cod_sorc_nam,'' as cod_sorc_dsply,cod_des_val,fdes_loc,fsorc_loc,cdtab_sorc_nam  ,'' as cod_sorc_val,cod_des_nam FROM conv_cod_data_main_info where fdes_loc<>4 order by fdes_loc,fdes_loc_ordr");
                cods_sql = dstntion_dt("SELECT  cod_des_dsply,cod_sorc_nam,'' as cod_sorc_dsply,cod_des_val,fdes_loc,fsorc_loc,cdtab_sorc_nam  ,'' as cod_sorc_val,cod_des_nam FROM conv_cod_data_main_info where cod_des_val in (select job_id from jobtitle where hide<>1 )   order by cod_des_dsply");
            }
            // Every visible job except job_id 0 gets exactly one row, in job_nam order.
            DataTable sql_cod = dstntion_dt("select job_nam,job_id from jobtitle where hide<>1 and job_id<>0 order by job_nam");

            grd_cod_data.AutoGenerateColumns = false;
            // Grid cell n takes SELECT column n, so the grid's column order must follow the SELECT
            // list, from cod_des_dsply in cell 0 to cod_des_nam in cell 8.
            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_cod_data.Rows.Add();
                grd_cod_data.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_cod_data.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_cod_data.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);
                grd_cod_data.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[i][3]);

                grd_cod_data.Rows[i].Cells[4].Value = Convert.ToString(cods.Rows[i][4]);
                grd_cod_data.Rows[i].Cells[5].Value = Convert.ToString(cods.Rows[i][5]);
                grd_cod_data.Rows[i].Cells[6].Value = Convert.ToString(cods.Rows[i][6]);
                grd_cod_data.Rows[i].Cells[7].Value = Convert.ToString(cods.Rows[i][7]);
                grd_cod_data.Rows[i].Cells[8].Value = Convert.ToString(cods.Rows[i][8]);

                // The tooltip on the source-name cell shows cdtab_sorc_nam.
                grd_cod_data.Rows[i].Cells[1].ToolTipText = Convert.ToString(cods.Rows[i][6]);
            }

            // Job rows are appended only when at least one non-job row came back; with none, the
            // grid stays empty and no current cell is set.
            if (cods.Rows.Count > 0)
            {
                string curnam = "ijob_id";
                string sorc, dis, dloc, tb, ddloc;
                // k is the row count after the first block, so k + i is the row just added for job
                // i. Example: with 5 rows already present, the third job (i = 2) is written to row
                // 7.
                int k = grd_cod_data.Rows.Count;
                for (int i = 0; i < sql_cod.Rows.Count; i++)
                {
                    // These are reset for each job, so a job with no saved match gets empty source
                    // cells.
                    sorc = "";
                    dis = "";
                    dloc = "";
                    tb = "";
                    ddloc = "";

                    for (int ii = 0; ii < cods_sql.DefaultView.Count; ii++)
                    {
                        // A job matches a saved row when its job_nam equals that row's
                        // cod_des_dsply; the first match wins.
                        if (Convert.ToString(sql_cod.Rows[i][0]) == Convert.ToString(cods_sql.DefaultView[ii][0]))
                        {
                            sorc = Convert.ToString(cods_sql.DefaultView[ii][1]);
                            dis = Convert.ToString(cods_sql.DefaultView[ii][2]);

                            // View columns 5, 6 and 7 (fsorc_loc, cdtab_sorc_nam, cod_sorc_val) go
                            // to grid cells 5, 6 and 7, the same positions as in the first block.
                            dloc = Convert.ToString(cods_sql.DefaultView[ii][5]);
                            ddloc = Convert.ToString(cods_sql.DefaultView[ii][6]);
                            tb = Convert.ToString(cods_sql.DefaultView[ii][7]);

                            // Deleting the matched row drops it from the DefaultView, whose
                            // default filter shows only current rows. Two jobs with the same name
                            // therefore take two different saved rows. The break leaves the loop
                            // before the shifted view indexes are read again.
                            cods_sql.DefaultView[ii].Delete();
                            break;
                        }

                    }
                    grd_cod_data.Rows.Add();
                    grd_cod_data.Rows[k + i].Cells[0].Value = Convert.ToString(sql_cod.Rows[i][0]);
                    grd_cod_data.Rows[k + i].Cells[1].Value = sorc;
                    grd_cod_data.Rows[k + i].Cells[2].Value = dis;
                    grd_cod_data.Rows[k + i].Cells[3].Value = Convert.ToString(sql_cod.Rows[i][1]);
                    // Job rows always get fdes_loc "4", and cell 3 takes the live job_id rather
                    // than a saved value.
                    grd_cod_data.Rows[k + i].Cells[4].Value = "4";
                    grd_cod_data.Rows[k + i].Cells[5].Value = dloc;
                    grd_cod_data.Rows[k + i].Cells[6].Value = ddloc;
                    grd_cod_data.Rows[k + i].Cells[7].Value = tb;

                    // Only the first job row gets "ijob_id" as cod_des_nam; curnam is emptied
                    // after it, so every later job row gets "".
                    grd_cod_data.Rows[k + i].Cells[8].Value = curnam;

                    grd_cod_data.Rows[k + i].Cells[1].ToolTipText = ddloc;

                    curnam = "";
                }

                grd_cod_data.CurrentCell = grd_cod_data[0, 0];
            }

        }
        /// <summary>
        /// Fills grd_cod_fld from conv_cod_fld and, for each row, loads two helper tables that are
        /// kept at that row's index in dt_cod_fld and dt_cod_data.
        /// </summary>
        void fill_grd_cod_fld()
        {

            //CREATE TABLE conv_cod_fld (f_sorc_nam TEXT , tab_cod_nam TEXT, f_val_nam TEXT, f_disply_nam TEXT,ctab_sorc_nam TEXT,f_des_nam TEXT);
            grd_cod_fld.Rows.Clear();

            // When chng_ocur is 3, the grid is left empty and no helper tables are loaded.
            if (chng_ocur == 3)
                return;

            DataTable cods = dstntion_dt("SELECT  f_sorc_nam,tab_cod_nam,f_val_nam,f_disply_nam,ctab_sorc_nam,f_des_nam   FROM conv_cod_fld");
            grd_cod_fld.AutoGenerateColumns = false;

            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_cod_fld.Rows.Add();
                grd_cod_fld.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_cod_fld.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_cod_fld.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);
                grd_cod_fld.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[i][3]);
                grd_cod_fld.Rows[i].Cells[4].Value = Convert.ToString(cods.Rows[i][4]);
                grd_cod_fld.Rows[i].Cells[5].Value = Convert.ToString(cods.Rows[i][5]);
                // The tooltip on the first cell shows ctab_sorc_nam.
                grd_cod_fld.Rows[i].Cells[0].ToolTipText = Convert.ToString(cods.Rows[i][4]);

                // Add grows the list and the next line replaces entry i. This expects the list to
                // hold i entries when row i is reached, so that entry i stays paired with grid row
                // i.
                dt_cod_fld.Add(new DataTable());
                dt_cod_fld[i] = load_cods_flds(Convert.ToString(cods.Rows[i][1]));

                dt_cod_data.Add(new DataTable());
                // Arguments come from the row's cells: 0 f_sorc_nam, 4 ctab_sorc_nam, 1
                // tab_cod_nam, 2 f_val_nam and 3 f_disply_nam.
                dt_cod_data[i] = load_data(Convert.ToString(grd_cod_fld.Rows[i].Cells[0].Value), Convert.ToString(grd_cod_fld.Rows[i].Cells[4].Value), Convert.ToString(grd_cod_fld.Rows[i].Cells[1].Value), Convert.ToString(grd_cod_fld.Rows[i].Cells[2].Value), Convert.ToString(grd_cod_fld.Rows[i].Cells[3].Value));
            }
            if (cods.Rows.Count > 0)
                grd_cod_fld.CurrentCell = grd_cod_fld[0, 0];
        }
        /// <summary>
        /// Fills grd_mov_data from conv_cod_data_moves and flags each row whose destination display
        /// cell is blank.
        /// </summary>
        void fill_grd_mov_data()
        {
            // dt_mov_typ is loaded before the chng_ocur 3 return, so it is refreshed in every
            // mode. Its second column is the literal text 'evnt_nam'.
            dt_mov_typ = dt_dstntion_qur(" select evnt_nam,'evnt_nam',evnt from conv_evnt  order by evnt_nam");
            grd_mov_data.Rows.Clear();

            if (chng_ocur == 3)
                return;

            DataTable cods = dstntion_dt("SELECT  cmov_sorc_cod_id_dsply,cmov_def_caption,cmov_des_cod_id_dsply,cmov_sorc_cod_id_val,cmov_des_cod_id_val,cmov_sorc_nam,cmov_dtab_sorc_nam,cmov_des_tab_no_dsply,cmov_des_tab_no_val,day_no  FROM conv_cod_data_moves order by cmov_def_caption,cmov_sorc_cod_id_dsply");
            grd_cod_data.AutoGenerateColumns = false;

            // The counter restarts because every row's Tag is rebuilt below; it should equal the
            // number of rows with Tag 1.
            grd_mov_data_err_co = 0;
            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_mov_data.Rows.Add();
                grd_mov_data.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_mov_data.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_mov_data.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);
                grd_mov_data.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[i][3]);
                grd_mov_data.Rows[i].Cells[4].Value = Convert.ToString(cods.Rows[i][4]);
                grd_mov_data.Rows[i].Cells[5].Value = Convert.ToString(cods.Rows[i][5]);
                grd_mov_data.Rows[i].Cells[6].Value = Convert.ToString(cods.Rows[i][6]);
                grd_mov_data.Rows[i].Cells[7].Value = Convert.ToString(cods.Rows[i][7]);
                grd_mov_data.Rows[i].Cells[8].Value = Convert.ToString(cods.Rows[i][8]);
                grd_mov_data.Rows[i].Cells[9].Value = Convert.ToString(cods.Rows[i][9]);

                // A blank cmov_des_cod_id_dsply (cell 2) gives the row Tag 1, adds it to the count
                // and puts error text on that cell; any other row gets Tag 0.
                if (Convert.ToString(grd_mov_data.Rows[i].Cells[2].Value).Trim() == "")
                {
                    grd_mov_data.Rows[i].Tag = 1;
                    grd_mov_data_err_co++;
                    grd_mov_data.Rows[i].Cells[2].ErrorText = "لا يمكن ترك الحقل فارغا";
                }
                else
                    grd_mov_data.Rows[i].Tag = 0;
            }
            if (cods.Rows.Count > 0)
                grd_mov_data.CurrentCell = grd_mov_data[0, 0];
        }
        /// <summary>
        /// Fills grd_mov_cod from conv_mov_cod. For each row it also prepares that row's query, its
        /// code table in dt_mov_cod and its data in dt_mov_data.
        /// </summary>
        void fill_grd_mov_cod()
        {
            //CREATE TABLE conv_mov_cod (f_mov_sorc_nam TEXT , def_caption TEXT, tab_mov_cod_nam TEXT, f_mov_val_nam TEXT, f_mov_disply_nam TEXT,mov_tab_sorc_nam TEXT, f_mov_des_nam TEXT);
            grd_mov_cod.Rows.Clear();

            if (chng_ocur == 3)
                return;

            DataTable cods = dstntion_dt("SELECT  f_mov_sorc_nam,def_caption,tab_mov_cod_nam,f_mov_val_nam,f_mov_disply_nam,mov_tab_sorc_nam,f_mov_des_nam  FROM conv_mov_cod");
            grd_cod_fld.AutoGenerateColumns = false;
            // dt_def_fld_mov is reloaded on each fill, except when chng_ocur is 3.
            dt_def_fld_mov = dstntion_dt("SELECT  def_id,def_caption,def_f_des_nam  FROM conv_fld_deftion ");
            grd_mov_cod_err_co = 0;
            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_mov_cod.Rows.Add();
                grd_mov_cod.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_mov_cod.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_mov_cod.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);
                grd_mov_cod.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[i][3]);
                grd_mov_cod.Rows[i].Cells[4].Value = Convert.ToString(cods.Rows[i][4]);
                grd_mov_cod.Rows[i].Cells[5].Value = Convert.ToString(cods.Rows[i][5]);
                // The tooltip on the first cell shows mov_tab_sorc_nam.
                grd_mov_cod.Rows[i].Cells[0].ToolTipText = Convert.ToString(cods.Rows[i][5]);
                grd_mov_cod.Rows[i].Cells[6].Value = Convert.ToString(cods.Rows[i][6]);
                // A blank def_caption (cell 1) gets error text, Tag 1 and a count; rows with a
                // value get no Tag here.
                if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() == "")
                {
                    grd_mov_cod.Rows[i].Cells[1].ErrorText = "لا يمكن ترك الحقل فارغا";
                    grd_mov_cod.Rows[i].Tag = 1;
                    grd_mov_cod_err_co++;
                }
                // The def_caption cell is read by column name, not by index.
                fill_mov_qur_cod(Convert.ToString(grd_mov_cod.Rows[i].Cells["def_caption"].Value));
                // dt_mov_cod and dt_mov_data keep one entry per grid row. load_mov_cods_data is
                // given i only after dt_mov_data has gained its entry, so index i exists.
                dt_mov_cod.Add(new DataTable());
                dt_mov_cod[i] = load_cods_flds(Convert.ToString(cods.Rows[i][2]));

                dt_mov_data.Add(new DataTable());
                load_mov_cods_data(i);
            }



            if (cods.Rows.Count > 0)
                grd_mov_cod.CurrentCell = grd_mov_cod[0, 0];
        }
        /// <summary>
        /// Fills grd_main_data from conv_fld_main_info in fdes_loc_ordr order. Unlike several other
        /// fills it still runs when chng_ocur is 3, and only fsorc_nam is blanked then.
        /// </summary>
        void fill_grd_main_data()
        {
            //CREATE TABLE conv_fld_main_info (fdes_caption TEXT, fsorc_nam TEXT,fdes_nam TEXT, fdes_loc_ordr TEXT,mtab_sorc_nam TEXT);
            grd_main_data.Rows.Clear();

            DataTable cods;
            if (chng_ocur != 3)
                cods = dstntion_dt("SELECT  fdes_caption,fsorc_nam,fdes_nam,fdes_loc_ordr,mtab_sorc_nam   FROM conv_fld_main_info order by fdes_loc_ordr");
            else
                cods = dstntion_dt("SELECT  fdes_caption,'' as fsorc_nam ,fdes_nam,fdes_loc_ordr,mtab_sorc_nam   FROM conv_fld_main_info order by fdes_loc_ordr");

            grd_main_data.AutoGenerateColumns = false;

            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_main_data.Rows.Add();
                grd_main_data.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_main_data.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_main_data.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);
                grd_main_data.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[i][3]);
                grd_main_data.Rows[i].Cells[4].Value = Convert.ToString(cods.Rows[i][4]);
                // The tooltip on the source-name cell shows mtab_sorc_nam.
                grd_main_data.Rows[i].Cells[1].ToolTipText = Convert.ToString(cods.Rows[i][4]);
            }
            if (cods.Rows.Count > 0)
                grd_main_data.CurrentCell = grd_main_data[0, 0];
        }
        /// <summary>
        /// Builds grd_mov_data_mf from the live code list, not from the saved table, and attaches
        /// any saved source mapping to each code.
        /// </summary>
        void fill_grd_mov_data_mf()
        {
            grd_mov_data_mf.Rows.Clear();

            DataTable cods;
            if (chng_ocur != 3)
                cods = dstntion_dt("SELECT fdes_nam_mf, fsorc_nam_mf,fdes_val_mf,mtab_sorc_nam_mf   FROM  conv_mov_cod_mf   order by fdes_nam_mf");
            else
                cods = dstntion_dt("SELECT fdes_nam_mf, '' as fsorc_nam_mf ,fdes_val_mf,mtab_sorc_nam_mf  FROM  conv_mov_cod_mf order by fdes_nam_mf");

            int ii;

            // One row is made for each code with hide=0 except cod_id 53, in cod_nam order.
            DataTable sqlco = dt_dstntion_qur(" select  cod_id,cod_nam from coding where hide=0 and  cod_id<>53 order by cod_nam");


            grd_mov_data_mf.AutoGenerateColumns = false;

            for (int i = 0; i < sqlco.Rows.Count; i++)
            {
                grd_mov_data_mf.Rows.Add();
                // Cell 2 takes the code's id and cell 0 its name, so the destination side always
                // reflects the current code list.
                grd_mov_data_mf.Rows[i].Cells[2].Value = Convert.ToString(sqlco.Rows[i][0]);
                grd_mov_data_mf.Rows[i].Cells[0].Value = Convert.ToString(sqlco.Rows[i][1]);

                // find_in_dt gives the index of the saved row whose fdes_val_mf equals this
                // cod_id, or -1. On -1 the source cells stay empty. Saved rows for codes missing
                // from the list do not appear at all.
                ii = find_in_dt(cods, "fdes_val_mf", Convert.ToString(sqlco.Rows[i][0]));

                if (ii != -1)
                {
                    grd_mov_data_mf.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[ii][1]);
                    grd_mov_data_mf.Rows[i].Cells[3].Value = Convert.ToString(cods.Rows[ii][3]);

                    grd_mov_data_mf.Rows[i].Cells[1].ToolTipText = Convert.ToString(cods.Rows[ii][3]);
                }

            }

            // The check uses the grid's row count because its rows come from sqlco, not from cods.
            if (grd_mov_data_mf.Rows.Count > 0)
                grd_mov_data_mf.CurrentCell = grd_mov_data_mf[0, 0];
        }
        /// <summary>
        /// Fills grd_main_tab from conv_tab, flags rows with a blank fld_key and loads each row's
        /// field table.
        /// </summary>
        void fill_grd_main_tab()
        {

            grd_main_tab.Rows.Clear();

            if (chng_ocur == 3)
                return;

            DataTable cods = dstntion_dt("SELECT tab_nam,fld_key,cond  FROM conv_tab");

            grd_main_tab.AutoGenerateColumns = false;
            // The counter restarts because every row's Tag is set again below.
            grd_main_tab_err_co = 0;
            for (int i = 0; i < cods.Rows.Count; i++)
            {
                grd_main_tab.Rows.Add();
                // A new dt_main_fld entry is appended for each row before load_main_flds(i, ...)
                // runs, so index i exists when it is called.
                dt_main_fld.Add(new DataTable());
                grd_main_tab.Rows[i].Cells[0].Value = Convert.ToString(cods.Rows[i][0]);
                grd_main_tab.Rows[i].Cells[1].Value = Convert.ToString(cods.Rows[i][1]);
                grd_main_tab.Rows[i].Cells[2].Value = Convert.ToString(cods.Rows[i][2]);

                // A blank fld_key (cell 1) gives the row Tag 1, adds it to grd_main_tab_err_co and
                // puts error text on the cell; other rows get Tag 0.
                if (Convert.ToString(grd_main_tab.Rows[i].Cells[1].Value).Trim() == "")
                {
                    grd_main_tab.Rows[i].Tag = 1;
                    grd_main_tab_err_co++;
                    grd_main_tab.Rows[i].Cells[1].ErrorText = "لا يمكن ترك الحقل فارغا";
                }
                else
                    grd_main_tab.Rows[i].Tag = 0;

                load_main_flds(i, Convert.ToString(cods.Rows[i][0]));
            }
            if (cods.Rows.Count > 0)
                grd_main_tab.CurrentCell = grd_main_tab[0, 0];
        }
        /// <summary>
        /// Refills every grid in a fixed order. stop_evnt stays true throughout, so
        /// grd_main_tab_CellValueChanged ignores the values written by code and does not change
        /// chng_ocur.
        /// </summary>
        void fill_data_grid()
        {
            stop_evnt = true;
            fill_grd_main_tab();  
            fill_grd_main_data();
            fill_grd_cod_data();
            fill_grd_cod_fld();

            fill_grd_mov_cod();

            // Only one of grd_mov_data_mf and grd_mov_data is refilled, chosen by radioButton3;
            // the other keeps its current rows.
            if (radioButton3.Checked)
            {
                fill_grd_mov_data_mf();
            }
            else
            {
                fill_grd_mov_data();
            }

            load_mov_data();
            fill_cmbs3();
            fill_cmbs4();
            stop_evnt = false;
        }
        /// <summary>
        /// Copies the saved settings into the controls, sets control state, tries the source, then
        /// fills the grids and builds the insert commands.
        /// </summary>
        void Load_start_data()
        {
            // Rows are read by position 0 to 7, so the query must return at least eight rows in
            // that order.
            DataTable conconfigval = dstntion_dt("SELECT   var_id,var_val, var_typ  FROM conv_contr_var where  var_id<8");

            // Tag keeps the loaded value next to the editable Text.
            textBox1.Tag = Convert.ToString(conconfigval.Rows[1][1]);
            textBox1.Text = Convert.ToString(conconfigval.Rows[1][1]);

            // The choice between radioButton1 and radioButton2 is made only when textBox1 holds
            // text; otherwise neither is set here.
            if (textBox1.Text.Trim() != "")
                if (Convert.ToInt32(conconfigval.Rows[2][1]) == 1)
                    radioButton1.Checked = true;
                else
                    radioButton2.Checked = true;
            // Both group boxes are hidden first, so only the one that matches row 6 ends up
            // visible and in front.
            groupBox8.Visible = false;
            groupBox7.Visible = false;
            if (Convert.ToInt32(conconfigval.Rows[6][1]) == 1)
            {
                radioButton3.Checked = true;
                groupBox7.Visible = true;
                groupBox7.BringToFront();
            }
            else
            {
                radioButton4.Checked = true;
                groupBox8.Visible = true;
                groupBox8.BringToFront();
            }


            textBox2.Tag = Convert.ToString(conconfigval.Rows[3][1]);
            textBox2.Text = Convert.ToString(conconfigval.Rows[3][1]);

            textBox3.Tag = Convert.ToString(conconfigval.Rows[4][1]);
            textBox3.Text = Convert.ToString(conconfigval.Rows[4][1]);

            comboBox1.Tag = Convert.ToString(conconfigval.Rows[0][1]);
            comboBox1.Text = Convert.ToString(conconfigval.Rows[0][1]);

            control_stut();

            // con_err is checked after this call; when it is 1, the database list and the main
            // info table are not loaded.
            dt_sorce_qur("", true, "");

            if (con_err != 1)
            {
                // The database list and the saved database name in row 5 apply only when comboBox1
                // reads exactly "MicroSoft SQL SERVER".
                if (Convert.ToString(comboBox1.Text) == "MicroSoft SQL SERVER")
                {
                    load_database_name();
                    comboBox2.Tag = Convert.ToString(conconfigval.Rows[5][1]);
                    comboBox2.Text = Convert.ToString(conconfigval.Rows[5][1]);
                }

                load_main_info_tab();
            }

            label5.Text = Convert.ToString(conconfigval.Rows[7][1]);

            // The grids must already have their columns here, since creat_insrt_cmds builds each
            // INSERT from the grid's column Names.
            fill_data_grid();
            creat_insrt_cmds();

            if (grd_main_tab.Rows.Count > 0)
                grd_main_tab.CurrentCell = grd_main_tab[0, 0];
            if (grd_cod_fld.Rows.Count > 0)
                grd_cod_fld.CurrentCell = grd_cod_fld[0, 0];

            stop_evnt = false;
        }
        private void convert_data_Load(object sender, EventArgs e)
        {
            // curgrd is set after loading, so the add and delete buttons act on grd_main_tab until
            // another grid is entered.
            Load_start_data();
            curgrd = grd_main_tab;
        }
       

        private void but_edit_Click(object sender, EventArgs e)
        {
            // Disabling the split container also disables every control inside it.
            splitContainer1.Enabled = false;

        }

        /// <summary>
        /// This sets only error text on the tab_nam and fld_key cells; the row's Tag and
        /// grd_main_tab_err_co are changed in RowValidated.
        /// </summary>
        private void grd_main_tab_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToString(grd_main_tab[0, e.RowIndex].Value).Trim() == "")
                grd_main_tab[0, e.RowIndex].ErrorText = "لا يمكن ترك الحقل فارغ";
            else
                grd_main_tab[0, e.RowIndex].ErrorText = "";


            if (Convert.ToString(grd_main_tab[1, e.RowIndex].Value).Trim() == "")
                grd_main_tab[1, e.RowIndex].ErrorText = "لا يمكن ترك الحقل فارغ";
            else
                grd_main_tab[1, e.RowIndex].ErrorText = "";

        }

        private void grd_main_tab_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Keeps grd_main_tab_err_co in step with the row's Tag, so each row is counted at most
        /// once. Example: a blank row with Tag 0 moves to Tag 1 and the count goes from 0 to 1;
        /// validating it again while still blank leaves the count at 1; filling the cell sets Tag 0
        /// and the count back to 0. A null Tag converts to 0.
        /// </summary>
        private void grd_main_tab_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (Convert.ToString(grd_main_tab.Rows[e.RowIndex].Cells[1].Value).Trim() == "")
            {
                if (Convert.ToInt32(grd_main_tab.Rows[e.RowIndex].Tag) == 0)
                {
                    grd_main_tab.Rows[e.RowIndex].Tag = 1;
                    grd_main_tab_err_co++;
                }
                grd_main_tab.Rows[e.RowIndex].Cells[1].ErrorText = "لا يمكن ترك الحقل فارغا";
            }
            else
            {
                if (Convert.ToInt32(grd_main_tab.Rows[e.RowIndex].Tag) == 1)
                {
                    grd_main_tab.Rows[e.RowIndex].Tag = 0;
                    grd_main_tab_err_co--;
                }
                grd_main_tab.Rows[e.RowIndex].Cells[1].ErrorText = "";
            }
        }

        /// <summary>
        /// Adds an empty row to the grid that was entered last, plus matching empty entries in that
        /// grid's per-row lists so the indexes stay paired. Any other grid gets nothing.
        /// </summary>
        private void but_add_Click(object sender, EventArgs e)
        {
            if (curgrd == null)
                return;

            if (curgrd.Name == grd_main_tab.Name)
            {
                // This Tag is on the grid itself, not on the new row.
                curgrd.Tag = 1;
                curgrd.Rows.Add();
                dt_main_fld.Add(new DataTable());
            }

            else if (curgrd.Name == grd_cod_fld.Name)
            {
                curgrd.Tag = 1;
                curgrd.Rows.Add();
                dt_cod_fld.Add(new DataTable());
                dt_cod_data.Add(new DataTable());
            }

            // Grid names differ, so at most one of these branches runs even though this one is not
            // an else.
            if (curgrd.Name == grd_mov_cod.Name)
            {
                curgrd.Tag = 1;
                curgrd.Rows.Add();
                dt_mov_cod.Add(new DataTable());
                dt_mov_data.Add(new DataTable());
            }
        }

        private void but_del_Click(object sender, EventArgs e)
        {
            // A row's list entries, and its count in grd_main_tab_err_co, go with it, so the rows
            // after it keep their own lists. They are dropped once the row is gone, since
            // removing it leaves it and so raises its RowLeave and RowValidated.
            if (curgrd.CurrentCell == null)
                return;
            // The index is read before removal, because removing the row moves the current cell.
            int row = curgrd.CurrentCell.RowIndex;
            if (curgrd.Name == grd_main_tab.Name)
            {
                // The row object is kept so its Tag can still be read after it leaves the grid.
                DataGridViewRow r = grd_main_tab.Rows[row];
                grd_main_tab.Rows.Remove(r);
                if (Convert.ToInt32(r.Tag) == 1) grd_main_tab_err_co--;
                dt_main_fld.RemoveAt(row);
            }
            else if (curgrd.Name == grd_cod_fld.Name)
            {
                // grd_cod_fld has no error counter, so only its two per-row lists are trimmed;
                // other grids, grd_mov_cod among them, have no branch here.
                grd_cod_fld.Rows.Remove(grd_cod_fld.Rows[grd_cod_fld.CurrentCell.RowIndex]);
                dt_cod_fld.RemoveAt(row);
                dt_cod_data.RemoveAt(row);
            }
        }

        private void grd_main_tab_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the first user edit counts: values written while stop_evnt is set, and any
            // chng_ocur other than 0 (such as 3 or 4), are left alone.
            if (stop_evnt || chng_ocur != 0)
                return;
            chng_ocur = 2;
        }

        private void grd_main_tab_Enter(object sender, EventArgs e)
        {
            
            // While chng_ocur is 4, entering the grid does not change which grid the add and
            // delete buttons act on.
            if (chng_ocur != 4)
                curgrd = grd_main_tab;
            // Color.Name is "Red" only for the named Color.Red; colors made by FromArgb report a
            // hex name, so this light blue does not block the next recolor.
            if (grd_main_tab.BackgroundColor.Name != "Red")
            {
                grd_main_tab.BackgroundColor = Color.FromArgb(192, 192, 255);
            }
        }

        private void grd_cod_fld_Enter(object sender, EventArgs e)
        {
            // Unlike grd_main_tab, this grid is recolored on every entry, whatever its current
            // background.
            grd_cod_fld.BackgroundColor = Color.FromArgb(192, 192, 255);
            if (chng_ocur != 4)
                curgrd = grd_cod_fld;
        }



        private void grd_main_tab_RowLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        void crate_mov_list()
        {
        }
    }
}
