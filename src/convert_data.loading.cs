/*
 * Reads table and column lists from the source picked in comboBox1 (SQL Server, Oracle, Access,
 * Excel or FoxPro) into the form's lookup tables and grids, and gathers each distinct source code
 * value for the movement mappings. main_tab holds the table names, each dt_main_fld slot holds one
 * table's column names, and dt_mov_data holds one lookup list per grd_mov_cod row. Queries go
 * through dt_sorce_qur for the source and dt_dstntion_qur for the destination, and most loaders
 * stop early when con_err is 1. Each list starts with a blank entry so "nothing chosen" can be
 * selected. chk_iban is separate: it checks an account number and derives a bank code from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml.XPath;

namespace gensalary2019
{
    public partial class convert_data : Form
    {
        /// <summary>
        /// Rebuilds main_tab, the list of source tables with a blank first entry, using the catalog
        /// query for each source type. It then shows tabPage3 only when more than one real table
        /// exists.
        /// </summary>
        private void load_main_info_tab()
        {

            String squr;
            DataRow dr;
            DataTable dt_schema;
            Int32 i;
            switch (Convert.ToString(comboBox1.Text))
            {
                case "MicroSoft SQL SERVER":
                    // The UNION with an empty string adds the blank choice, and ORDER BY puts it
                    // first because '' sorts before any name. UNION also drops duplicate names.
                    squr = "SELECT  '' as TABLE_NAME union SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE ='BASE TABLE' order by TABLE_NAME";
                    main_tab = dt_sorce_qur(squr, false, "");
                    break;
                case "ORACLE":
                    squr = "SELECT  '' as table_name union SELECT table_name FROM user_tables order by table_name";
                    main_tab = dt_sorce_qur(squr, false, "");
                    break;
                case "MicroSoft Access":
                case "MicroSoft Excel":
                case "Microsoft Visual FoxPro":
                    // For file-based sources, the marker "sch" is passed instead of SQL, and the
                    // returned table is read through its TABLE_NAME column. A null result leaves
                    // main_tab and the tab pages untouched.
                    dt_schema = dt_sorce_qur("sch", false, "");
                    if (dt_schema == null)
                    {
                        return;
                    }
                    // main_tab is reused across calls: the column is added only once, and later
                    // calls just empty the rows.
                    if (main_tab == null) { main_tab = new DataTable(); }
                    if (main_tab.Columns.Count == 0) { main_tab.Columns.Add("TABLE_NAME", typeof(System.String)); }
                    else main_tab.Clear();
                    dr = main_tab.NewRow();
                    // The first row is a single space, not an empty string, so the blank choice is
                    // still a real row.
                    dr[0] = " ";
                    main_tab.Rows.Add(dr);
                    // Excel gets an extra pseudo-table named "excel". Its header columns are
                    // loaded right away into dt_main_fld slot 0.
                    if (Convert.ToString(comboBox1.Text) == "MicroSoft Excel") //Excel
                    {
                        dr = main_tab.NewRow();
                        dr[0] = "excel";
                        main_tab.Rows.Add(dr);
                        // A fresh slot is appended so load_main_flds has a table to fill for the
                        // Excel pseudo-table.
                        dt_main_fld.Add(new DataTable());
                        load_main_flds(0, "excel");
                    }
                    for (i = 0; i < dt_schema.Rows.Count; i++)
                    {
                        dr = main_tab.NewRow();
                        dr[0] = Convert.ToString(dt_schema.Rows[i]["TABLE_NAME"]);
                        main_tab.Rows.Add(dr);
                    }
                    break;
            }
            // A table list that could not be read (main_tab null) leaves the pages as they are.
            if (main_tab == null) return;
            // Two rows means the blank entry plus a single table, so tabPage3 is removed. Any
            // other count puts it back as the second page. Contains is checked first so the page
            // is never inserted twice.
            if (tabControl2.TabPages.Contains(tabPage3))
            {
                if (main_tab.Rows.Count == 2) { tabControl2.TabPages.Remove(tabPage3); }
            }
            else
            {
                if (main_tab.Rows.Count != 2) { tabControl2.TabPages.Insert(1, tabPage3); }
            }
        }//end load_main_info_tab

        /// <summary>
        /// Empties the movement and main-table grids. In grd_main_data and grd_cod_data it keeps
        /// the rows but blanks the mapped values and tooltips, so the destination field list stays
        /// in place.
        /// </summary>
        private void clear_grds_data()
        {
            // stop_evnt makes the grids' event handlers return early while cells are being
            // cleared. It is reset at the end.
            stop_evnt = true;
            grd_main_tab.Rows.Clear();
            grd_cod_fld.Rows.Clear();
            grd_mov_cod.Rows.Clear();
            grd_mov_data.Rows.Clear();

            for (Int32 iix = 0; iix < grd_main_data.Rows.Count; iix++)
            {
                grd_main_data.Rows[iix].Cells[1].Value = "";
                grd_main_data.Rows[iix].Cells[4].Value = "";
                grd_main_data.Rows[iix].Cells[1].ToolTipText = "";
            }

            for (Int32 iix = 0; iix < grd_cod_data.Rows.Count; iix++)
            {
                grd_cod_data.Rows[iix].Cells[1].Value = "";
                grd_cod_data.Rows[iix].Cells[2].Value = "";
                grd_cod_data.Rows[iix].Cells[6].Value = "";
                grd_cod_data.Rows[iix].Cells[1].ToolTipText = "";
            }
            stop_evnt = false;
        }//end of clear_grds_data

        /// <summary>
        /// Uses comboBox2.Tag as the last accepted value, so it can tell a real change from a
        /// repeated selection.
        /// </summary>
        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (stop_evnt) return;

            label12.Visible = false;
            // A confirmation is asked only for a change after earlier data. Once chng_ocur is 1,
            // later changes pass without asking.
            if (Convert.ToString(comboBox2.Tag) != comboBox2.Text && chng_ocur != 1)
            {
                // An empty Tag means no value was accepted yet, so the first choice only sets
                // chng_ocur and clears nothing.
                if (Convert.ToString(comboBox2.Tag) != "")
                {
                    MetroFramework.Forms.MetroForm fmsg = new msgForm(5, "  تم تغير معلومات الاتصال سوف تحذف جميع البيانات المدخلة  هل متأكد من الاستمرار؟ ");
                    fmsg.ShowDialog();
                    // chose_val 4 means the user declined, so the old text is put back. Otherwise
                    // the grids are wiped, because their mappings belong to the old connection.
                    if (((msgForm)fmsg).chose_val == 4)
                    {
                        comboBox2.Text = Convert.ToString(comboBox2.Tag);
                    }
                    else
                    {
                        clear_grds_data();
                        chng_ocur = 1;
                    }
                }
                else
                    chng_ocur = 1;
            }
            // Tag is always updated, so after a decline it holds the restored text again.
            comboBox2.Tag = comboBox2.Text;
            if (comboBox2.Text.Trim() == "") { label12.Visible = true; }
        }//end  of comboBox2_SelectedIndexChanged

        /// <summary>
        /// Builds one UNION query that lists each distinct source code for each grd_mov_cod row. It
        /// merges in what the user already entered in grd_mov_data, then refills that grid sorted
        /// and flags rows that have no destination code.
        /// </summary>
        private void load_mov_data()
        {
            if (con_err == 1) { return; }

            DataTable dt = new DataTable();
            String squr = "";
            // Each grd_mov_cod row gives the source field (cell 0), its caption (cell 1), an
            // optional code table (cell 2) with value and display fields (cells 3 and 4), and the
            // source table in the tooltip of cell 0.
            for (Int32 i = 0; i < grd_mov_cod.Rows.Count; i++)
            {
                // One row without a field or caption empties the whole query and stops the loop,
                // so nothing is reloaded until every row is complete.
                if (Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() == "" ||
                    Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() == "")
                { squr = ""; break; }

                switch (Convert.ToString(comboBox1.Text))
                {
                    case "MicroSoft SQL SERVER":
                        // With no code table, values come straight from the source field.
                        // Otherwise the display and value fields are read from the code table
                        // named in cell 2.
                        if (Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() == "")
                        {
                            // Rows with this fixed caption get no code list and are left out of
                            // the UNION.
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                // Both code columns are converted to nvarchar(200) so every UNION
                                // branch has the same column types, whatever the source field's
                                // type. The caption and names are quoted with doubled single
                                // quotes, while field and table names are inserted as written.
                                squr = squr + " select distinct convert(nvarchar(200)," + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                    ") as cmov_sorc_cod_id_dsply,N'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                    "' as cmov_def_caption,'' as cmov_des_cod_id_dsply,convert(nvarchar(200)," + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                       ") as cmov_sorc_cod_id_val,'' as cmov_des_cod_id_val,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                       "' as cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                       "' as cmov_dtab_sorc_nam, '' as cmov_des_tab_no_dsply, '' as cmov_des_tab_no_val, '' as day_no from " +
                                       Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText) + " union ";
                            }
                        }//if_tab_nam
                        else
                        {
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                squr = squr + " select distinct convert(nvarchar(200)," + Convert.ToString(grd_mov_cod.Rows[i].Cells[4].Value).Trim() +
                                    ") as cmov_sorc_cod_id_dsply,N'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                    "' as cmov_def_caption,'' as  cmov_des_cod_id_dsply,convert(nvarchar(200)," + Convert.ToString(grd_mov_cod.Rows[i].Cells[3].Value).Trim() +
                                       ") as cmov_sorc_cod_id_val,'' as cmov_des_cod_id_val,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                       "'as cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                       "'as cmov_dtab_sorc_nam ,'' as cmov_des_tab_no_dsply, '' as cmov_des_tab_no_val, '' as day_no from " +
                                       Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() + " union ";
                            }
                        }
                        break;
                    case "ORACLE":
                        if (Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() == "")
                        {
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                squr = squr + " select distinct " + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                    " as cmov_sorc_cod_id_dsply,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                    "' as 'cmov_def_caption','' as cmov_des_cod_id_dsply," + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                       "  as cmov_sorc_cod_id_val,'' as 'cmov_des_cod_id_val','" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                       "' as cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                       "' as cmov_dtab_sorc_nam, '' as cmov_des_tab_no_dsply, '' as cmov_des_tab_no_val, '' as day_no from " +
                                       Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText) + " union ";
                            }

                        }
                        else
                        {
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                squr = squr + " select distinct " + Convert.ToString(grd_mov_cod.Rows[i].Cells[4].Value).Trim() +
                                    " as cmov_sorc_cod_id_dsply,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                    "' as cmov_def_caption,'' as   cmov_des_cod_id_dsply," + Convert.ToString(grd_mov_cod.Rows[i].Cells[3].Value).Trim() +
                                       " as cmov_sorc_cod_id_val,'' as cmov_des_cod_id_val,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                       "'as cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                       "'as cmov_dtab_sorc_nam ,'' as cmov_des_tab_no_dsply, '' as cmov_des_tab_no_val, '' as day_no from " +
                                       Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() + " union ";
                            }
                        }
                        break;

                    // Space(1) stands in for the empty literals used by the server dialects, so
                    // the empty destination columns still have a value in every branch.
                    case "MicroSoft Access":
                    case "MicroSoft Excel":
                    case "Microsoft Visual FoxPro":
                        if (Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() == "")
                        {
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                squr = squr + " select distinct " + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                    " as cmov_sorc_cod_id_dsply,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                     "'  as cmov_def_caption, Space(1) as cmov_des_cod_id_dsply," + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim() +
                                       " as cmov_sorc_cod_id_val,Space(1) as cmov_des_cod_id_val,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                       "' as cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                       "' as cmov_dtab_sorc_nam, Space(1) as cmov_des_tab_no_dsply, Space(1) as cmov_des_tab_no_val, Space(1) as day_no from " +
                                       Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText) + " union ";
                            }
                        }
                        else
                        {
                            if (Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim() != "مبلغ الحركة")
                            {
                                squr = squr + " select distinct " + Convert.ToString(grd_mov_cod.Rows[i].Cells[4].Value).Trim() +
                                " as cmov_sorc_cod_id_dsply,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[1].Value).Trim().Replace("'", "''") +
                                "' as cmov_def_caption,Space(1) as cmov_des_cod_id_dsply," + Convert.ToString(grd_mov_cod.Rows[i].Cells[3].Value).Trim() +
                                   " as cmov_sorc_cod_id_val,Space(1) as cmov_des_cod_id_val,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].Value).Trim().Replace("'", "''") +
                                   "' as  cmov_sorc_nam,'" + Convert.ToString(grd_mov_cod.Rows[i].Cells[0].ToolTipText).Replace("'", "''") +
                                   "' as cmov_dtab_sorc_nam,Space(1) as cmov_des_tab_no_dsply,Space(1) as cmov_des_tab_no_val, Space(1) as day_no from " +
                                   Convert.ToString(grd_mov_cod.Rows[i].Cells[2].Value).Trim() + " union ";
                            }
                        }
                        break;
                }//switch_end
            }

            if (squr != "")
            {
                // Each fragment ends with " union " (7 characters). For example "A union B union "
                // becomes "A union B ", which is valid SQL.
                squr = squr.Substring(0, squr.Length - 7);
                dt = dt_sorce_qur(squr, false, "");
                // The view has no sort yet, so the position returned by find_in_dt can be used
                // directly as a view index during the merge.
                DataView dv = dt.DefaultView;
                Int32 match = 0;
                Int32 xrow = -1;
                // For each existing grid row whose display code is still present in the new
                // result, the user's saved mapping is copied over the fresh row, so reloading does
                // not lose entered destination codes.
                for (Int32 i = 0; i < grd_mov_data.Rows.Count; i++)
                {
                    xrow = find_in_dt(dt, "cmov_sorc_cod_id_dsply", Convert.ToString(grd_mov_data.Rows[i].Cells[0].Value));
                    if (xrow != -1)
                    {
                        dv[xrow]["cmov_sorc_cod_id_dsply"] = Convert.ToString(grd_mov_data.Rows[i].Cells[0].Value);
                        dv[xrow]["cmov_def_caption"] = Convert.ToString(grd_mov_data.Rows[i].Cells[1].Value);
                        dv[xrow]["cmov_des_cod_id_dsply"] = Convert.ToString(grd_mov_data.Rows[i].Cells[2].Value);
                        dv[xrow]["cmov_sorc_cod_id_val"] = Convert.ToString(grd_mov_data.Rows[i].Cells[3].Value);
                        dv[xrow]["cmov_des_cod_id_val"] = Convert.ToString(grd_mov_data.Rows[i].Cells[4].Value);
                        dv[xrow]["cmov_sorc_nam"] = Convert.ToString(grd_mov_data.Rows[i].Cells[5].Value);
                        dv[xrow]["cmov_dtab_sorc_nam"] = Convert.ToString(grd_mov_data.Rows[i].Cells[6].Value);
                        dv[xrow]["cmov_des_tab_no_dsply"] = Convert.ToString(grd_mov_data.Rows[i].Cells[7].Value);
                        dv[xrow]["cmov_des_tab_no_val"] = Convert.ToString(grd_mov_data.Rows[i].Cells[8].Value);
                        dv[xrow]["day_no"] = Convert.ToString(grd_mov_data.Rows[i].Cells[9].Value);
                        dv[xrow].EndEdit();
                        match++;
                    }
                }
                // Fewer carried rows than result rows means new codes appeared. The grid is then
                // marked "change".
                if (match != dt.Rows.Count) { grd_mov_data.Tag = "change"; };
                grd_mov_data.Rows.Clear();
                // The sort is set only after the merge, so the index positions used above stay
                // valid. It orders rows by caption, then by source display code.
                dv.Sort = "cmov_def_caption,cmov_sorc_cod_id_dsply";
                // grd_mov_data_err_co counts rows that still need a destination code. Each such
                // row gets error text on cell 2 and a row Tag of 1.
                grd_mov_data_err_co = 0;
                for (Int32 i = 0; i < dv.Count; i++)
                {
                    Int32 ii = grd_mov_data.Rows.Add();
                    grd_mov_data.Rows[ii].Cells[0].Value = Convert.ToString(dv[i]["cmov_sorc_cod_id_dsply"]);
                    grd_mov_data.Rows[ii].Cells[1].Value = Convert.ToString(dv[i]["cmov_def_caption"]);
                    grd_mov_data.Rows[ii].Cells[2].Value = Convert.ToString(dv[i]["cmov_des_cod_id_dsply"]);
                    grd_mov_data.Rows[ii].Cells[3].Value = Convert.ToString(dv[i]["cmov_sorc_cod_id_val"]);
                    grd_mov_data.Rows[ii].Cells[4].Value = Convert.ToString(dv[i]["cmov_des_cod_id_val"]);
                    grd_mov_data.Rows[ii].Cells[5].Value = Convert.ToString(dv[i]["cmov_sorc_nam"]);
                    grd_mov_data.Rows[ii].Cells[6].Value = Convert.ToString(dv[i]["cmov_dtab_sorc_nam"]);
                    grd_mov_data.Rows[ii].Cells[7].Value = Convert.ToString(dv[i]["cmov_des_tab_no_dsply"]);
                    grd_mov_data.Rows[ii].Cells[8].Value = Convert.ToString(dv[i]["cmov_des_tab_no_val"]);
                    grd_mov_data.Rows[ii].Cells[9].Value = Convert.ToString(dv[i]["day_no"]);
                    if (Convert.ToString(grd_mov_data.Rows[ii].Cells[2].Value).Trim() == "")
                    {
                        grd_mov_data.Rows[ii].Cells[2].ErrorText = "لا يمكن ترك الحقل فارغا";
                        grd_mov_data.Rows[ii].Tag = 1;
                        grd_mov_data_err_co++;
                    }
                }//end_for
            }
        }//end load_mov_data

        /// <summary>
        /// Returns a three-column lookup list for one field: display value, the field name as a
        /// constant, and a column named val. It returns null for an empty field name or a failed
        /// connection.
        /// </summary>
        private DataTable load_data(String fld_nam, String ctab_sorc_nam, String tab_cod_nam, String val_fld, String disply_fld)
        {
            if (fld_nam == "" || con_err == 1) { return null; }
            // If any of the code table, value field or display field is missing, the distinct
            // values of the field itself are listed from its source table.
            if (tab_cod_nam == "" || val_fld == "" || disply_fld == "")
            {
                // Names are bracket-quoted with ] doubled: a field named a]b becomes [a]]b]. The
                // field name also goes in as a string literal with ' doubled.
                return dt_sorce_qur(" select distinct [" + fld_nam.Replace("]", "]]") + "],'" + fld_nam.Replace("'", "''") + "',[" + fld_nam.Replace("]", "]]") + "] as 'val' from [" +
                   ctab_sorc_nam.Replace("]", "]]") + "] order by [" + fld_nam.Replace("]", "]]") + "]", false, "");
            }
            else
            {
                // When a code table is given, its display and value fields and the table name are
                // inserted as written. The list is ordered by the display field.
                return dt_sorce_qur(" select " + disply_fld + ",'" + fld_nam.Replace("'", "''") + "'," + val_fld + " as 'val' from " +
                tab_cod_nam + " order by " + disply_fld, false, "");
            }
        }//end load_data

        /// <summary>
        /// Fills dt_mov_data for one grd_mov_cod row from the destination database, choosing the
        /// list by the row's caption. The shape matches load_data: display, tag, value.
        /// </summary>
        private void load_mov_cods_data(Int32 currow)
        {

            // chng_ocur 3 turns this loading off entirely.
            if (chng_ocur == 3) { return; }

            switch (Convert.ToString(grd_mov_cod.Rows[currow].Cells[1].Value).Trim())
            {
                case "الحركة":
                    dt_mov_data[currow] = dt_dstntion_qur(" select cod_nam,'cod_nam',cod_id from coding where hide=0 order by cod_nam");
                    break;
                case "نوع الحركة":
                    dt_mov_data[currow] = dt_dstntion_qur(" select evnt_nam,'evnt_nam',evnt from conv_evnt  order by evnt_nam");
                    break;
                case "قطع او اضافة":
                    // This caption needs no table: a fixed three-row list with values -1, 1 and 0,
                    // all tagged mc_typ.
                    dt_mov_data[currow] = dt_dstntion_qur(" select 'قطع','mc_typ',-1 union select 'اضافة','mc_typ',1 union select 'اخرى','mc_typ',0");
                    break;
                // Any other caption leaves this row's slot in dt_mov_data as it was.
                default:
                    return;
            }//end_switch
        }//end_load_mov_cods_data

        /// <summary>
        /// Returns the column names of one source table with a blank first row, for picking value
        /// and display fields. It returns null on an empty name, a failed connection, a failed file
        /// schema read, or an unrecognised source type.
        /// </summary>
        private DataTable load_cods_flds(String tab_cod_nam)
        {
            if (tab_cod_nam == "" || con_err == 1) { return null; }

            DataTable dt = null;
            DataTable dt_schema;
            DataRow dr;
            String squr = "";
            Int32 i;
            switch (Convert.ToString(comboBox1.Text))
            {
                case "MicroSoft SQL SERVER":
                    // The table name is compared as a quoted literal with ' doubled, and the ''
                    // UNION branch again adds the blank choice at the top.
                    squr = " select '' as COLUMN_NAME union SELECT  COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '" +
                           tab_cod_nam.Replace("'", "''") + "' order by COLUMN_NAME ";
                    dt = dt_sorce_qur(squr, false, "");
                    break;
                case "ORACLE":
                    squr = " select '' as column_name union SELECT  column_name FROM USER_TAB_COLUMNS WHERE table_name = '" +
                           tab_cod_nam.Replace("'", "''") + "' order by COLUMN_NAME ";
                    dt = dt_sorce_qur(squr, false, "");
                    break;

                case "MicroSoft Access":
                case "MicroSoft Excel":
                case "Microsoft Visual FoxPro":
                    dt = new DataTable();
                    // The marker "fld" plus the table name asks for the file source's column
                    // schema. The column names are read from COLUMN_NAME.
                    dt_schema = dt_sorce_qur("fld", false, tab_cod_nam);
                    if (dt_schema == null) { return null; }
                    if (dt.Columns.Count == 0) { dt.Columns.Add("COLUMN_NAME", typeof(System.String)); }
                    else dt.Clear();
                    dr = dt.NewRow();
                    dr[0] = " ";
                    dt.Rows.Add(dr);
                    for (i = 0; i < dt_schema.Rows.Count; i++)
                    {
                        dr = dt.NewRow();
                        dr[0] = Convert.ToString(dt_schema.Rows[i]["COLUMN_NAME"]);
                        dt.Rows.Add(dr);
                    }
                    break;
            }
            return dt;
        }//end load_cods_flds

        /// <summary>
        /// Fills slot rowidx of dt_main_fld with (table, column) pairs for tab_nam, blank column
        /// first. The slot must already exist, because it is assigned by index.
        /// </summary>
        private void load_main_flds(Int32 rowidx, String tab_nam)
        {
            if (con_err == 1) { return; }
            // An empty table name clears the slot to null instead of leaving the previous table's
            // columns.
            if (tab_nam == "")
            {
                dt_main_fld[rowidx] = null;
                return;
            }

            switch (Convert.ToString(comboBox1.Text))
            {
                case "MicroSoft SQL SERVER":
                    // Every row carries the table name as its first column, so a slot can be
                    // traced back to its table. The empty COLUMN_NAME row sorts first.
                    dt_main_fld[rowidx] = dt_sorce_qur(" select '" + tab_nam.Replace("'", "''") + "', '' as COLUMN_NAME union SELECT '" + tab_nam.Replace("'", "''") + "', COLUMN_NAME FROM " +
                              "INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = '" + tab_nam.Replace("'", "''") + "' order by COLUMN_NAME ", false, "");
                    break;
                case "ORACLE":
                    dt_main_fld[rowidx] = dt_sorce_qur(" select '" + tab_nam.Replace("'", "''") + "', '' as column_name union SELECT '" + tab_nam.Replace("'", "''") + "', column_name FROM USER_TAB_COLUMNS WHERE table_name = '" +
                          tab_nam.Replace("'", "''") + "' order by column_name ", false, "");
                    break;

                case "MicroSoft Excel":
                    // The columns are created only when the slot is missing or has no schema. The
                    // cond column is added here but not filled by this method.
                    if (dt_main_fld[rowidx] == null || dt_main_fld[rowidx].Columns.Count == 0)
                    {
                        dt_main_fld[rowidx] = new DataTable();
                        dt_main_fld[rowidx].Columns.Add("TABLE_NAME", typeof(System.String));
                        dt_main_fld[rowidx].Columns.Add("COLUMN_NAME", typeof(System.String));
                        dt_main_fld[rowidx].Columns.Add("cond", typeof(System.String));
                    }
                    dt_main_fld[rowidx].Clear();
                    DataRow dr = dt_main_fld[rowidx].NewRow();
                    dr[0] = "excel";
                    dr[1] = "";
                    dt_main_fld[rowidx].Rows.Add(dr);

                    try
                    {
                        // The workbook path comes from textBox1. The first row of the sheet is
                        // taken as the header, and each of its cells becomes a column name.
                        FileStream fs = File.Open(textBox1.Text, FileMode.Open, FileAccess.Read);
                        ExcelDataReader.IExcelDataReader Exldr;
                        // An exact ".xls" extension picks the binary reader. Anything else is
                        // opened as an OpenXml workbook.
                        if (Path.GetExtension(textBox1.Text) == ".xls")
                            Exldr = ExcelDataReader.ExcelReaderFactory.CreateBinaryReader(fs);
                        else
                            Exldr = ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fs);
                        // A workbook with more than one sheet triggers the warning once.
                        // muti_sheet is then set to false, so later calls stay quiet until it is
                        // set again.
                        if (Exldr.ResultsCount != 1 && muti_sheet)
                        {
                            MetroFramework.Forms.MetroForm fmsg = new msgForm(4, "يجب ان يكون فايل الاكسل مكون من شيت واحد فقط ");
                            fmsg.ShowDialog();
                            muti_sheet = false;
                        }
                        // Only the first Read is done, so only the header row is used.
                        Exldr.Read();
                        for (Int32 i = 0; i < Exldr.FieldCount; i++)
                        {
                            dr = dt_main_fld[rowidx].NewRow();
                            dr[0] = "excel";
                            dr[1] = Convert.ToString(Exldr.GetValue(i));
                            dt_main_fld[rowidx].Rows.Add(dr);
                        }
                        Exldr.Close();
                    }
                    catch (Exception exc)
                    {
                        // Any open or read failure shows the message and returns to the first tab
                        // page. The slot keeps only the blank row added above.
                        MessageBox.Show(exc.Message);
                        this.tabControl2.SelectedTab = tabControl2.TabPages[0];
                        return;
                    }
                    break;

                case "MicroSoft Access":
                case "Microsoft Visual FoxPro":
                    // A null schema returns before the slot is touched, so the slot keeps whatever
                    // it held.
                    DataTable dt_schema = dt_sorce_qur("fld", false, tab_nam);
                    if (dt_schema == null) { return; }
                    string ltab_nam = "";
                    // A name wrapped in single quotes is unwrapped, for example 'emp' (length 5)
                    // becomes emp. The unquoted name is stored in the TABLE_NAME column.
                    if (tab_nam.Substring(0, 1) == "'")
                        ltab_nam = tab_nam.Substring(1, tab_nam.Length - 2);
                    else ltab_nam = tab_nam;
                    if (dt_main_fld[rowidx] == null || dt_main_fld[rowidx].Columns.Count == 0)
                    {
                        dt_main_fld[rowidx] = new DataTable();
                        dt_main_fld[rowidx].Columns.Add("TABLE_NAME", typeof(System.String));
                        dt_main_fld[rowidx].Columns.Add("COLUMN_NAME", typeof(System.String));
                        dt_main_fld[rowidx].Columns.Add("cond", typeof(System.String));
                    }
                    dt_main_fld[rowidx].Clear();
                    dr = dt_main_fld[rowidx].NewRow();
                    dr[0] = ltab_nam;
                    dr[1] = "";
                    dt_main_fld[rowidx].Rows.Add(dr);
                    for (Int32 i = 0; i < dt_schema.Rows.Count; i++)
                    {
                        dr = dt_main_fld[rowidx].NewRow();
                        dr[0] = ltab_nam;
                        dr[1] = Convert.ToString(dt_schema.Rows[i]["COLUMN_NAME"]);
                        dt_main_fld[rowidx].Rows.Add(dr);
                    }
                    break;
            }
        }//end load_main_flds

        private void grd_main_tab_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
        }//end grd_main_tab_EditingControlShowing

        /// <summary>
        /// Checks a 23-character IQ account number. It returns an error message for the first
        /// broken rule, or, when every rule passes, an 11-character code built from the bank
        /// letters and digits.
        /// </summary>
        private String chk_iban(String iban)
        {
            String swft_cod = "";

            iban = iban.Trim();
            Int32 i = 0;
            // The length is checked after trimming. The error positions below are 1-based (index +
            // 1).
            if (!(iban.Length == 23)) return "يجب ان يكون عدد المراتب الايبان 23 ";
            else if (iban.Substring(0, 2) != "IQ") return "IQ يجب ان يبدا الايبان  ب";
            else
            {
                // A digit here means a character code from 48 to 57, the ASCII range '0' to '9'.
                i = Convert.ToChar(iban.Substring(2, 1));
                if ((i < 48 || i > 57)) return "المرتبة 3 يجب ان تكون رقم";
                else
                {
                    i = Convert.ToChar(iban.Substring(3, 1));
                    if ((i < 48 || i > 57)) return "المرتبة 4 يجب ان تكون رقم";
                    else
                    {
                        // Positions 10 to 23 must all be digits. The character at position 9 is
                        // not checked by either loop.
                        for (i = 9; i < iban.Length; i++)
                        {
                            Int32 ii = Convert.ToChar(iban.Substring(i, 1));
                            if ((ii < 48 || ii > 57)) { return "المرتبة " + Convert.ToString(i + 1) + "  يجب ان تكون رقم"; }
                        }
                        // Positions 5 to 8 are the bank letters. They are only rejected when a
                        // digit is found, so any non-digit passes.
                        for (i = 4; i < 8; i++)
                        {
                            Int32 ii = Convert.ToChar(iban.Substring(i, 1));
                            if ((ii >= 48 && ii <= 57)) { return "المرتبة " + Convert.ToString(i + 1) + "  يجب ان تكون حرف"; }
                        }
                        // Bank letters plus a fixed middle part plus positions 9 to 11. For
                        // example, IQ12ABCD123456789012345 gives ABCDIQBA123, while RAFB and RDBA
                        // use IQB1 as the middle part.
                        switch (iban.Substring(4, 4))
                        {
                            case "RAFB"://مصرف الرافدين
                            case "RDBA"://مصرف الرشيد
                                swft_cod = iban.Substring(4, 4) + "IQB1" + iban.Substring(8, 3);
                                break;
                            default:
                                swft_cod = iban.Substring(4, 4) + "IQBA" + iban.Substring(8, 3);
                                break;
                        }
                        // Success and failure are both returned as strings. A valid result is
                        // always 11 characters long.
                        return swft_cod;
                    }
                }
            }
        }//end chk_iban



    }//end class
}//end namespace
