/*
 * Handles the editing events of the program's data grids and turns a committed edit, a tick or a
 * row-icon click into a recount through ch_ocur. ch_ocur flags the grid as changed in g_prop,
 * checks the row, narrows the count_dtalis view to the employee selected in info_ma, and then
 * calls the recount routine chosen by the grid's name. chos_coding is the recount for ticking or
 * unticking a coding row: it adds or reuses count_dtalis rows for the code and for the employee's
 * matching v_vacations, v_cut_sal and v_upgrd_emp entries. The handlers share static state:
 * stop_evnt blocks re-entry while one of them changes grid data, g_prop holds each grid's current
 * row, change flag, status and id counter (indexed by the grid's Tag or its position in grids),
 * and activg is the grid being edited. The key handlers filter typed characters by the first four
 * letters of the column name, and get_max_row_id and creat_cmmands prepare ids and SQL text for
 * saving.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using MetroFramework.Forms;
using MetroFramework.Controls;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.Drawing;


using DevComponents.Editors.DateTimeAdv;


using DevComponents.DotNetBar.Controls;
using ExcelDataReader;
using System.Drawing.Printing;
using System.Drawing.Imaging;

namespace gensalary2019
{
    public partial class project_functions
    {
        /// <summary>
        /// ch_ocur calls this with chcked 1 for a tick and 0 for an untick of the coding grid's
        /// current row (rya), for the employee at info_ma's stored current row (ry). ch_ocur has
        /// already filtered count_dtalis to that employee, so the Find calls below only see this
        /// employee's rows.
        /// </summary>
        static void chos_coding(int chcked)
        {
            int cod_grr_id = get_g_id("coding");
            int count_grr_id = get_g_id("count_dtalis");
            int info_ma_id = get_g_id("info_ma");
            DataView cod_view = (DataView)grids[cod_grr_id].DataSource;
            DataView coun_view = (DataView)grids[count_grr_id].DataSource;
            DataView info_ma_view = (DataView)grids[info_ma_id].DataSource;
            int ry = Convert.ToInt32(g_prop.Rows[info_ma_id]["currow"]);
            int rya = grids[cod_grr_id].CurrentRow.Index;
            // DataView.Find searches by the Sort key, so sorting on cod_id must come before the
            // Find two lines down; coun_row is the index of this employee's row with the code, or
            // -1.
            coun_view.Sort = "cod_id";
            int mm = v_coding.Find(Convert.ToInt32(cod_view[rya]["cod_id"]));
            // A code flagged fixed in v_coding gets no extra rows: setting mm to -1 skips the
            // three lookups below, so hh, hh2 and hh3 stay -1.
            if (Convert.ToInt32(v_coding[mm]["fixed"]) == 1) mm = -1;
            int coun_row = coun_view.Find(Convert.ToInt32(cod_view[rya]["cod_id"]));
            // vcoun_fr walks the count rows for this code: it starts at the code's own row and
            // moves one row on for each vacation, cut and upgrade entry written below.
            int vcoun_fr = coun_row;
            int hh = -1;
            int hh2 = -1;
            int hh3 = -1;
            decimal vv1;

            if (mm != -1)
            {
                // Each lookup gives the index of the employee's matching row or -1. The vacation
                // match also needs the code, while the cut and upgrade matches use only user and
                // employee number, so these views must be sorted on exactly those key columns for
                // Find to work.
                hh = v_vacations.Find(new object[] {
                    Convert.ToInt32(info_ma_view[ry]["usr_id"]),
                    Convert.ToInt32(info_ma_view[ry]["emp_no"]), Convert.ToInt32(cod_view[rya]["cod_id"])  });
                hh2 = v_cut_sal.Find(new object[] {
                    Convert.ToInt32(info_ma_view[ry]["usr_id"]),
                    Convert.ToInt32(info_ma_view[ry]["emp_no"])  });
                hh3 = v_upgrd_emp.Find(new object[] {
                    Convert.ToInt32(info_ma_view[ry]["usr_id"]),
                    Convert.ToInt32(info_ma_view[ry]["emp_no"])  });
            }
            if (chcked == 1)
            {
                // Code 26 is refused when child_no is 0 or less; any other code is taken whatever
                // child_no holds.
                if (Convert.ToInt32(cod_view[rya]["cod_id"]) != 26 || Convert.ToInt32(info_ma_view[ry]["child_no"]) > 0)    //to cancel add child increase sallary
                {
                    // With no count row for the code yet, a row is appended. The grid's auto
                    // counter in g_prop is raised first and the raised value becomes id_sal, and
                    // tab_no 4 is the value the untick branch below tests for.
                    if (coun_row == -1)
                    {
                        coun_view.AddNew();

                        g_prop.Rows[count_grr_id]["auto"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]) + 1;
                        // AddNew shows the new row at the end of a sorted view until it is
                        // committed, so Count - 1 is its index here.
                        vcoun_fr = coun_view.Count - 1;
                        coun_view[vcoun_fr]["orgstut"] = 1;
                        coun_view[vcoun_fr]["id_sal"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]);
                        coun_view[vcoun_fr]["emp_no"] = Convert.ToInt32(info_ma_view[ry]["emp_no"]);
                        coun_view[vcoun_fr]["usr_id"] = Convert.ToInt32(info_ma_view[ry]["usr_id"]);
                        coun_view[vcoun_fr]["tab_no"] = 4;
                        coun_view[vcoun_fr]["stop_cod"] = 0;

                    }
                    // An existing row is reused, so its code and amounts are overwritten. A failed
                    // conversion or pricing call is swallowed and leaves the row as it stands.
                    try
                    {
                        coun_view[vcoun_fr]["cod_id"] = Convert.ToInt32(cod_view[rya]["cod_id"]);
                        vv1 = get_cod_mony(Convert.ToDecimal(info_ma_view[ry]["salary"]), Convert.ToDecimal(info_ma_view[ry]["all_salary"]),
                               Convert.ToInt32(info_ma_view[ry]["mar_status"]), Convert.ToInt32(info_ma_view[ry]["sex_no"]),
                               Convert.ToInt32(info_ma_view[ry]["hsb_emp"]), Convert.ToInt32(info_ma_view[ry]["child_no"]),
                               Convert.ToDateTime(info_ma_view[ry]["birth_dat"]), Convert.ToInt32(cod_view[rya]["cod_id"]));

                        // The long cast cuts the amount from get_cod_mony to a whole number
                        // (152.75 becomes 152, -3.9 becomes -3). orgn_mony keeps a copy that the
                        // untick branch reads back.
                        coun_view[vcoun_fr]["mc_money"] = (long)vv1;
                        coun_view[vcoun_fr]["orgn_mony"] = coun_view[vcoun_fr]["mc_money"];
                        set_ico_img(coun_view, vcoun_fr, 2);
                    }
                    catch
                    { }
                }
                else
                {
                    // A refused code has its tick cleared and committed, so the grid shows it
                    // unticked, and gets no vacation, cut or promotion rows either.
                    cod_view[rya]["add_cod"] = 0;
                    cod_view[rya].EndEdit();
                    hh = hh2 = hh3 = -1;

                }
                // The vacation row belongs right after the code's row. The next row is reused when
                // it exists and carries the same code; otherwise a row is appended, and a code
                // whose row was just added (coun_row -1) always gets a fresh one.
                if (hh != -1)   //vacation
                {
                    vcoun_fr += 1;

                    // The end-of-view test comes before coun_view[vcoun_fr] is read, and || stops
                    // at the first true test, so the read never goes one past the last row.
                    if (coun_row == -1 || vcoun_fr == coun_view.Count || Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) != Convert.ToInt32(cod_view[rya]["cod_id"]))
                    {

                        coun_view.AddNew();

                    
                    g_prop.Rows[count_grr_id]["auto"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]) + 1;
                        vcoun_fr = coun_view.Count - 1;
                        coun_view[vcoun_fr]["imgstut"] = img_add;
                        coun_view[vcoun_fr]["stut"] = 1;
                        coun_view[vcoun_fr]["orgstut"] = 1;
                        coun_view[vcoun_fr]["id_sal"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]);
                        coun_view[vcoun_fr]["emp_no"] = Convert.ToInt32(info_ma_view[ry]["emp_no"]);
                        coun_view[vcoun_fr]["usr_id"] = Convert.ToInt32(info_ma_view[ry]["usr_id"]);
                        // This row takes the vacation's vac_cod as tab_no, where the code's own
                        // row used 4.
                        coun_view[vcoun_fr]["tab_no"] = Convert.ToInt32(v_vacations[hh]["vac_cod"]);
                        coun_view[vcoun_fr]["stop_cod"] = 0;
                    }
                    try
                    {
                        coun_view[vcoun_fr]["cod_id"] = Convert.ToInt32(cod_view[rya]["cod_id"]);
                        // The amount is the vacation entry's salary, cut to a whole number like
                        // the code's own amount.
                        vv1 = Convert.ToDecimal(v_vacations[hh]["salary"]);
                        coun_view[vcoun_fr]["mc_money"] = (long)vv1;
                        coun_view[vcoun_fr]["orgn_mony"] = coun_view[vcoun_fr]["mc_money"];
                        set_ico_img(coun_view, vcoun_fr, 2);
                    }
                    catch
                    { }

                }

                // Same placement rule as the vacation row, counting on from wherever vcoun_fr was
                // left.
                if (hh2 != -1)     // cut_sal
                {
                    vcoun_fr += 1;

                    if (coun_row == -1 || vcoun_fr == coun_view.Count || Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) != Convert.ToInt32(cod_view[rya]["cod_id"]))
                    {

                        coun_view.AddNew();

                    
                    g_prop.Rows[count_grr_id]["auto"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]) + 1;
                        vcoun_fr = coun_view.Count - 1;
                        coun_view[vcoun_fr]["imgstut"] = img_add;
                        coun_view[vcoun_fr]["stut"] = 1;
                        coun_view[vcoun_fr]["orgstut"] = 1;
                        coun_view[vcoun_fr]["id_sal"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]);
                        coun_view[vcoun_fr]["emp_no"] = Convert.ToInt32(info_ma_view[ry]["emp_no"]);
                        coun_view[vcoun_fr]["usr_id"] = Convert.ToInt32(info_ma_view[ry]["usr_id"]);
                        coun_view[vcoun_fr]["tab_no"] = Convert.ToInt32(v_cut_sal[hh2]["cut_typ"]);
                        coun_view[vcoun_fr]["stop_cod"] = 0;
                    }
                    try
                    {
                        coun_view[vcoun_fr]["cod_id"] = Convert.ToInt32(cod_view[rya]["cod_id"]);
                        // The cut is priced as a daily rate, salary times amount percent over 30
                        // days: salary 3000 with amount 10 gives 3000 × 0.10 / 30 = 10 a day.
                        vv1 = Convert.ToDecimal(info_ma_view[ry]["salary"]) * (Convert.ToDecimal(cod_view[rya]["amount"]) / 100) / 30;

                        // For cut_typ 6 the daily rate is cut to a whole number and negated before
                        // it is multiplied by cut_days (10 a day for 5 days gives -50). Any other
                        // type keeps the decimal rate and stays positive (10 × 5 gives 50).
                        if (Convert.ToInt32(v_cut_sal[hh2]["cut_typ"]) == 6)
                            coun_view[vcoun_fr]["mc_money"] = -1 * (long)vv1 * Convert.ToInt32(v_cut_sal[hh2]["cut_days"]);
                        else
                            coun_view[vcoun_fr]["mc_money"] = vv1 * Convert.ToInt32(v_cut_sal[hh2]["cut_days"]);


                        coun_view[vcoun_fr]["orgn_mony"] = coun_view[vcoun_fr]["mc_money"];
                        set_ico_img(coun_view, vcoun_fr, 2);
                    }
                    catch
                    { }

                }
                // The upgrade row always gets tab_no 2 and is placed by the same rule, after any
                // vacation and cut rows.
                if (hh3 != -1)   //upgrd_emp the second part
                {
                    vcoun_fr += 1;

                    if (coun_row == -1 || vcoun_fr == coun_view.Count || Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) != Convert.ToInt32(cod_view[rya]["cod_id"]))
                    {
                       
                            coun_view.AddNew();
                        
                        g_prop.Rows[count_grr_id]["auto"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]) + 1;
                        vcoun_fr = coun_view.Count - 1;
                        coun_view[vcoun_fr]["imgstut"] = img_add;
                        coun_view[vcoun_fr]["stut"] = 1;
                        coun_view[vcoun_fr]["orgstut"] = 1;
                        coun_view[vcoun_fr]["id_sal"] = Convert.ToInt32(g_prop.Rows[count_grr_id]["auto"]);
                        coun_view[vcoun_fr]["emp_no"] = Convert.ToInt32(info_ma_view[ry]["emp_no"]);
                        coun_view[vcoun_fr]["usr_id"] = Convert.ToInt32(info_ma_view[ry]["usr_id"]);
                        coun_view[vcoun_fr]["tab_no"] = 2;
                        coun_view[vcoun_fr]["stop_cod"] = 0;
                    }
                    try
                    {
                        coun_view[vcoun_fr]["cod_id"] = Convert.ToInt32(cod_view[rya]["cod_id"]);
                        // The amount is the amount percentage of diff_sal: diff_sal 250 with
                        // amount 10 gives 25, and the long cast drops any fraction.
                        vv1 = Convert.ToDecimal(v_upgrd_emp[hh3]["diff_sal"]) * (Convert.ToDecimal(cod_view[rya]["amount"]) / 100);
                        coun_view[vcoun_fr]["mc_money"] = (long)vv1;
                        coun_view[vcoun_fr]["orgn_mony"] = coun_view[vcoun_fr]["mc_money"];
                        set_ico_img(coun_view, vcoun_fr, 2);
                    }
                    catch
                    { }

                }

            }

            else
            {
                // Unticking does nothing when the employee has no count row for the code.
                if (coun_row != -1)   //30-12-2016 edit to fix bug in uncheck coding
                {
                    // A row made by ticking (tab_no 4) whose orgn_mony is not null is not dropped.
                    // The tick is put back as "True", the row switches to tab_no 1, its amount is
                    // reset from orgn_mony, and both rows are committed.
                    if (Convert.ToString(coun_view[vcoun_fr]["orgn_mony"]) != "" && Convert.ToInt32(coun_view[vcoun_fr]["tab_no"]) == 4)
                    {
                        cod_view[rya]["add_cod"] = "True";
                        cod_view[rya].EndEdit();
                        coun_view[vcoun_fr]["tab_no"] = 1;
                        coun_view[vcoun_fr]["mc_money"] = Convert.ToDecimal(coun_view[vcoun_fr]["orgn_mony"]);
                        coun_view[vcoun_fr].EndEdit();
                    }
                    else
                    {
                        // Otherwise the code's row, and up to three rows right after it that carry
                        // the same code (the places the rows above are written to), get icon state
                        // -1.
                        set_ico_img(coun_view, vcoun_fr, -1);
                        // A read past the last row throws and is swallowed, which ends the checks
                        // at that point.
                        try
                        {
                            if (Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) == Convert.ToInt32(coun_view[vcoun_fr + 1]["cod_id"]))
                                set_ico_img(coun_view, vcoun_fr + 1, -1);
                            if (Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) == Convert.ToInt32(coun_view[vcoun_fr + 2]["cod_id"]))
                                set_ico_img(coun_view, vcoun_fr + 2, -1);
                            if (Convert.ToInt32(coun_view[vcoun_fr]["cod_id"]) == Convert.ToInt32(coun_view[vcoun_fr + 3]["cod_id"]))
                                set_ico_img(coun_view, vcoun_fr + 3, -1);
                        }
                        catch
                        { }
                    }
                }
            }

        }
        /// <summary>
        /// The common path for every accepted change. dg1.Tag is the grid's index into g_prop,
        /// rowno is the changed row, and check1 only matters to chos_coding (1 tick, 0 untick).
        /// g_change is set even when the row fails ck_row_vld, but in that case nothing is
        /// recalculated.
        /// </summary>
        static void ch_ocur(DataGridView dg1, int rowno, int check1)
        {

            g_prop.Rows[Convert.ToInt32(dg1.Tag)]["g_change"] = true;
            DataView i = (DataView)dg1.DataSource;
            if (ck_row_vld(dg1, rowno))
            {
                enbl_con(1, true);

                // The coding grid keeps its row icon when cur_sec_id is 10; any other grid gets
                // state 5.
                if (i.Table.TableName != "coding" || cur_sec_id != 10)
                    set_ico_img(i, rowno, 5);   //arrow

                int count_row_id = get_g_id("count_dtalis");
                int info_ma_id = get_g_id("info_ma");
                int rwecin_id = -1;
                DataView counts_view = null;
                DataView info_ma_view = null;
                // The employee filter is applied only when both grids exist; otherwise both filter
                // steps are skipped.
                if (info_ma_id != -1 && count_row_id != -1)
                {
                     rwecin_id = Convert.ToInt32(g_prop.Rows[info_ma_id]["currow"]);
                     info_ma_view = (DataView)grids[info_ma_id].DataSource;
                     // An empty info_ma view ends the method before stop_evnt is set, so nothing
                     // is recalculated.
                     if(info_ma_view.Count==0)
                        return;
                     counts_view = (DataView)grids[count_row_id].DataSource;
                    // During the recount the filter keeps rows with stut 3 and drops those with
                    // cod_id 0 or less or stop_cod 1; the filter set afterwards also hides stut 3.
                    // For emp_no 15 and usr_id 2 it reads "emp_no=15 and usr_id=2 and cod_id >0
                    // and stop_cod<>1".
                    counts_view.RowFilter = "emp_no=" + Convert.ToString(info_ma_view[rwecin_id]["emp_no"]) + " and usr_id="
                        + Convert.ToString(info_ma_view[rwecin_id]["usr_id"]) + " and cod_id >0 and stop_cod<>1";
                }
                // stop_evnt stays true through the recount, so grid events raised by it return at
                // once. It is cleared at the end on every path past the row check.
                stop_evnt = true;


                // The recount is chosen by the DataGridView's Name, and count_sum follows each
                // one. Grids not listed, and coding outside section 10, are only flagged and
                // marked.
                switch (dg1.Name)
                {
                    case "raises":
                    case "info_prs":
                    case "info_sal":
                    case "info_ma":

                        count_raises();
                        count_sum();
                        break;
                    case "coding":

                        if (cur_sec_id == 10)
                        {
                            chos_coding(check1);
                            count_sum();
                        }
                        break;
                    case "count_dtalis":
                        count_munl_mov(); count_sum();
                        break;
                    case "dept":
                        count_dept(); count_sum();
                        break;
                    case "cut_sal":
                        count_sal_cut(); count_sum();
                        break;
                    case "diff_emp":
                        count_differ(); count_sum();
                        break;
                    case "vacations":
                        count_vac();
                        count_sum();
                        break;
                    case "thanks":
                        cont_thnk(); count_sum();
                        break;
                    case "penalty":
                        cont_pnlty(); count_sum();
                        break;
                    case "upgrd_emp":
                        cont_upgrd_emp();
                        count_sum();
                        break;


                }

                if (info_ma_id != -1 && count_row_id != -1)
                {
                     counts_view.RowFilter = "emp_no=" + Convert.ToString(info_ma_view[rwecin_id]["emp_no"]) + " and usr_id="
                        + Convert.ToString(info_ma_view[rwecin_id]["usr_id"]) + " and stut<>3 and cod_id >0 and stop_cod<>1";
                }
            }
            stop_evnt = false;
        }
        static void datagrd_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {





        }
        static string condtions(int cond_no, string val1)
        {
            return "";
        }
        static void datagrd_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (stop_evnt || activg == null||allowchang== false || stop_sys__msg() )
                return;
            DataGridView datagrd = (DataGridView)sender;
            DataView i = (DataView)datagrd.DataSource;
            // Mono raises CellValidated before it takes the edited value into the cell: take it here.
            // (A combo box's pick fails Mono's commit first and is taken in datagrd_DataError.)
            if (datagrd.IsCurrentCellInEditMode)
                datagrd.CurrentCell.Value = datagrd.CurrentCell.ParseFormattedValue(datagrd.CurrentCell.EditedFormattedValue, datagrd.CurrentCell.InheritedStyle, null, null);


            // A cell with an edit type whose value is empty gets mon_val back when one is held.
            if (Convert.ToString(datagrd.CurrentCell.EditType) != "")    //combo 
                if (Convert.ToString(datagrd.CurrentCell.Value) == "" && mon_val != null)
                {
                    datagrd.CurrentCell.Value = mon_val;
                }

            // Ticks in the coding grid of section 10 are left to datagrd_CellContentClick, which
            // passes the tick state. A read-only grid, or a value equal to val_bfor_ch, starts no
            // recount here.
            if (datagrd.ReadOnly == false && Convert.ToString(datagrd.CurrentCell.Value) != val_bfor_ch
                && (i.Table.TableName != "coding" || cur_sec_id != 10))
            {
                    ch_ocur(datagrd, e.RowIndex, 1);
            }



            // stop_evnt is cleared here even when ch_ocur was not called.
            stop_evnt = false;


        }
        /// <summary>
        /// Commits and marks the row the user leaves. This happens only for a grid flagged changed,
        /// and only when the row left is the one g_prop holds as current.
        /// </summary>
        static void datagrd_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (stop_evnt || activg == null)
                return;
            DataGridView datagrd = (DataGridView)sender;
            if (datagrd.Rows.Count == 0 || System.Convert.ToBoolean(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["g_change"]) == false
                || System.Convert.ToInt32(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["currow"]) != e.RowIndex)
                return;
            stop_evnt = true;


                bool sharar = ck_row_vld(datagrd, e.RowIndex);
                DataView dt1 = (DataView)datagrd.DataSource;
                // ck_row_vld has already judged the row as edited; EndEdit then writes the pending
                // edits into the table before the icon is set.
                dt1[e.RowIndex].EndEdit();
                if (sharar)
                {
                    // A valid row gets icon -4 and re-enables the controls, and an invalid one
                    // gets 4. g_change is left set in both cases.
                    set_ico_img(dt1, e.RowIndex, -4);
                    enbl_con(1, true);
                }
                else
                {

                    set_ico_img(dt1, e.RowIndex, 4);
                }


            
            stop_evnt = false;

        }
        /// <summary>
        /// A click on a date editor whose LockUpdateChecked is false resets its value. Any other
        /// editor fails the cast, and that exception is swallowed.
        /// </summary>
        static void control_click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewDateTimeInputEditingControl datt1 = (DataGridViewDateTimeInputEditingControl)sender;
                if (datt1.LockUpdateChecked == false)
                    datt1.ResetValue();
            }
            catch
            { }
        }
        /// <summary>
        /// Filters keys typed into a cell editor by the first four characters of the current
        /// column's name; setting e.Handled to true drops the key. Each edited column name needs at
        /// least four characters for Substring, and prefixes not listed pass every key.
        /// </summary>
        static void control_keypress(object sender, KeyPressEventArgs e)
        {

            int i = e.KeyChar;
            switch ((activg.Columns[activg.CurrentCell.ColumnIndex].Name).Substring(0, 4))
            {
                case "rly_":
                    {
                        e.Handled = true;
                        return;
                    }
                case "arb_":

                    {

                       // Allows code points 1569 to 1610 (within the Unicode Arabic block), plus
                       // backspace and space.
                       if (i > 1568 & i < 1611 || i == (int)Keys.Back || i == (int)Keys.Space)
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    }
                case "eng_":

                    {

                        // Allows digits 0–9 (48–57), a–z (97–122), A–Z (65–90), backspace and
                        // space.
                        if (i > 47 & i < 58 || i > 96 & i < 123 || i > 64 & i < 91 || i == (int)Keys.Back || i == (int)Keys.Space)
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;
                    }
                case "num_":


                    {
                        DataGridViewTextBoxEditingControl dd = (DataGridViewTextBoxEditingControl)sender;

                        // Digits and '.' (46) are the only characters taken, and a second '.' is
                        // dropped.
                        if (i > 47 & i < 58 || i == 46)
                        {
                            if (i == 46 && dd.Text.IndexOf(".") != -1)
                            {
                                e.Handled = true;
                            }
                            else if (dd.Text != "")
                            {
                                // Once the text is not empty, the key is written in by hand
                                // (appended at the end, or replacing the selection) and then
                                // dropped, so the caret position is not used. An empty editor
                                // takes the key normally.
                                if (dd.SelectionLength == 0)
                                    dd.Text = dd.Text + e.KeyChar;
                                else
                                {
                                    dd.SelectedText = Convert.ToString(e.KeyChar);
                                }
                                e.Handled = true;
                            }
                            else e.Handled = false;



                        }
                        else if (i == 45)   //-
                        {
                            // '-' (45) turns a positive value negative ("12" becomes "-12"). It
                            // never turns a negative value back, and the key itself is always
                            // dropped.
                            if (Convert.ToString(dd.Text) != "")
                                if (Convert.ToDecimal(dd.Text) > 0)
                                    dd.Text = Convert.ToString(-Convert.ToDecimal(dd.Text));
                            e.Handled = true;

                        }
                        else if (i == (int)Keys.Back)
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;


                    }
                case "all_":
                    {
                        DataGridViewTextBoxEditingControl dd = (DataGridViewTextBoxEditingControl)sender;
                        // all_ columns get a multiline editor and accept every key.
                        dd.Multiline = true;
                        return;
                    }
                case "mon_":


                    {
                        DataGridViewTextBoxEditingControl dd = (DataGridViewTextBoxEditingControl)sender;
                      
                        // Here a key is written in by hand only while decnum is negative, and it
                        // is appended to decnum too so the two stay in step. With a zero or
                        // positive decnum the editor takes the key itself.
                        if (i > 47 & i < 58 || i == 46)
                        {
                            if (i == 46 && dd.Text.IndexOf(".") != -1)
                            {
                                e.Handled = true;
                            }


                            else if (dd.Text != "" && Convert.ToDecimal(decnum) < 0)
                            {
                                dd.Text = dd.Text + e.KeyChar;
                                decnum = decnum + e.KeyChar;
                                e.Handled = true;
                            }
                            else e.Handled = false;



                        }
                        else if (i == 45)   //-
                        {
                            // '-' negates a positive value in both the editor text and decnum.
                            if (Convert.ToString(dd.Text) != "")
                                if (Convert.ToDecimal(dd.Text) > 0)
                                    dd.Text = decnum = Convert.ToString(-Convert.ToDecimal(dd.Text));
                            e.Handled = true;

                        }
                        else if (i == (int)Keys.Back)
                            e.Handled = false;
                        else
                            e.Handled = true;
                        break;


                    }
                case "com_":

                    {

                        // Space opens the combo box's list; other keys pass through unchanged.
                        if (i == (int)Keys.Space)
                        {
                            ComboBox dd = (ComboBox)sender;
                          
                           dd.DroppedDown = true;
                        }

                        break;
                    }




            }


        }
        /// <summary>
        /// Acts only on a checkbox column of the coding grid in section 10, only while changes are
        /// allowed, and only on data rows (header clicks have row -1).
        /// </summary>
        static void datagrd_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView datagrd = (DataGridView)sender;

            if (datagrd.Columns[e.ColumnIndex].GetType().ToString() == "System.Windows.Forms.DataGridViewCheckBoxColumn"
                && allowchang && cur_sec_id == 10 && (datagrd.Name == "coding")
                 && e.RowIndex > -1)   // 1 cur_sec_id codesals 
            {
                // EditedFormattedValue gives the state the click has just set, before the cell
                // commits it, so 1 means now ticked and 0 means now unticked.
                if (Convert.ToBoolean(datagrd.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue))

                    ch_ocur(datagrd, e.RowIndex, 1);
                else

                    ch_ocur(datagrd, e.RowIndex, 0);
                
            }
        }


        /// <summary>
        /// When deletion is allowed and the grid's g_stut is 1, 3, 5 or 7 (the odd values), a click
        /// on column 0 of a data row passes through set_ico_img with state 3. The row's stut
        /// afterwards picks the ch_ocur flag: 1 when it is 3, else 0. ch_ocur also clears stop_evnt
        /// on its way out.
        /// </summary>
        static void datagrd_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (stop_evnt || activg == null || stop_sys__msg())
                return;
            stop_evnt = true;
            if (allowdel)
            {
                DataGridView datagrd = (DataGridView)sender;
                DataView dt1 = (DataView)datagrd.DataSource;
                if (e.ColumnIndex == 0 && e.RowIndex > -1 && (Convert.ToInt16(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["g_stut"]) == 1 ||
                    Convert.ToInt16(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["g_stut"]) == 3 ||
                    Convert.ToInt16(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["g_stut"]) == 5 ||
                    Convert.ToInt16(g_prop.Rows[Convert.ToInt32(datagrd.Tag)]["g_stut"]) == 7))
                {
                    set_ico_img(dt1, e.RowIndex, 3);
                    if (Convert.ToInt32((dt1[e.RowIndex]["stut"])) == 3)
                        ch_ocur(datagrd, e.RowIndex, 1);
                    else
                        ch_ocur(datagrd, e.RowIndex, 0);
                }
            }

            stop_evnt = false;
        }
        /// <summary>
        /// Stores the entered row as current for every grid bound to the same DataView, then brings
        /// the rest of the form in line through main_cont.
        /// </summary>
        static void datagrd_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (stop_evnt  || activg == null || rowerr == -2)
                return;

            DataGridView datagrd = (DataGridView)sender;
            DataView dt1 = (DataView)datagrd.DataSource;
            bool ddee = false;
            // rowerr -1 only scrolls the active grid to its stored current row and then sets -2.
            // After that every RowEnter returns at the first check until rowerr is set to
            // something else.
            if (rowerr == -1)
            {
                activg.FirstDisplayedScrollingRowIndex = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["currow"]);

                rowerr = -2;

            }
            else
            {
                // The first row entry after grd_entr is set is ignored when it enters the current
                // row already stored (the entry that comes with the focus; Mono gives none).
                if (grd_entr)
                {
                    grd_entr = false;
                    if (Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["currow"]) != -1
                        && Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["currow"]) == e.RowIndex)
                        return;
                }
                stop_evnt = true;
                // Several grids can share one DataView, so each of them gets the new current row.
                for (int i = 0; i < grids.Count; i++)
                {
                    if (grids[i].DataSource == datagrd.DataSource)
                    {
                        g_prop.Rows[i]["currow"] = e.RowIndex;
                        // g_stut 2, 3, 6 and 7 (the values with the 2 bit set) need the row to
                        // pass ck_row_vld. Any failure disables the controls through enbl_con(1,
                        // false).
                        if (Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 2 ||
                        Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 3 ||
                        Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 6 ||
                        Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 7)
                        {
                            if (ck_row_vld(grids[i], e.RowIndex) == false)
                                ddee = true;
                        }


                    }
                }
                if (ddee == true)
                    enbl_con(1, false);


                // For the main_info table, comboBox1 on mainp selects the item at the entered
                // row's index.
                ComboBox cnt = (ComboBox)mainp.Controls["comboBox1"];
                if (cnt != null)
                    if (cnt.Items.Count > 0 && dt1.Table.TableName == "main_info")
                        cnt.SelectedIndex = e.RowIndex;
                main_cont(datagrd, 2);
                stop_evnt = false;
            }
        }


        /// <summary>
        /// Enter moves to the next column in the same row and wraps to column 1, so column 0 is
        /// never reached this way; on the last of 6 columns (index 5) it goes to index 1. Up and
        /// Down are marked as input keys so the editor receives them.
        /// </summary>
        static void control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            int ii = activg.CurrentCell.ColumnIndex;
            int rr = activg.CurrentCell.RowIndex;
            switch (e.KeyValue)
            {
                case (int)Keys.Enter:
                    if (ii < activg.Columns.Count - 1)
                    {
                        ii++;
                    }
                    else
                    {
                        ii = 1;
                    }
                    activg.CurrentCell = activg[ii, rr];
                    break;
                case (int)Keys.Up:
                case (int)Keys.Down:
                    e.IsInputKey = true;
                    break;
                case (int)Keys.Right:
                    break;
                default:

                    break;
            }
        }
        static void datagrd_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control == null) return;
            DataGridView ssr = (DataGridView)sender;
            // An editor may only open in a grid that shares activg's DataView. Otherwise the edit
            // is ended, the tab page holding activg is brought forward, and a message is shown.
            if (ssr.DataSource != activg.DataSource)
            {
                ssr.EndEdit();
                TabPage tb2;
                // activg sits three levels below its TabPage, or four when its parent's name
                // starts with "Box".
                if (activg.Parent.Name.Substring(0, 3) == "Box")
                    tb2 = (TabPage)activg.Parent.Parent.Parent.Parent;

                else
                    tb2 = (TabPage)activg.Parent.Parent.Parent;

                TabControl tb1 = (TabControl)tb2.Parent;

                tb1.SelectedTab = tb2;
                MessageBox.Show("لايمكن تحديث هذا الحقل قبل اصلاح بيانات الحقول المؤشرة بالاحمر");
                return;


            }

            string s1 = e.Control.GetType().ToString();
            if (ssr.Columns[ssr.CurrentCell.ColumnIndex].Name.Substring(0, 4) == "dat_")
            {
                DataGridViewDateTimeInputEditingControl dat1 = (DataGridViewDateTimeInputEditingControl)ssr.EditingControl;
                // Four Right key presses are sent to the focused control as the date editor opens.
                SendKeys.Send("{RIGHT}");
                SendKeys.Send("{RIGHT}");
                SendKeys.Send("{RIGHT}");
                SendKeys.Send("{RIGHT}");
            }
            else
                if (ssr.Columns[ssr.CurrentCell.ColumnIndex].Name.Substring(0, 4) == "mon_")
            {
                DataGridViewTextBoxEditingControl dt1 = (DataGridViewTextBoxEditingControl)ssr.EditingControl;
                dt1.RightToLeft = RightToLeft.No;
                // decnum takes the displayed text with one leading character removed after any
                // minus sign. A text of "-" plus one character plus "150" gives "-150"; one
                // character plus "150" gives "150".
                if (dt1.Text != "")
                {
                    if (dt1.Text.Substring(0, 1) == "-")
                        decnum = "-" + dt1.Text.Substring(2, dt1.Text.Length - 2);
                    else
                        decnum = dt1.Text.Substring(1, dt1.Text.Length - 1);
                    // The editor then shows decnum through "{0:#}": no decimals, rounded (12.6
                    // shows 13), and an empty text for 0. double.Parse uses the current culture.
                    dt1.Text = string.Format("{0:#}", double.Parse(decnum));
                }
                else
                    decnum = "0";

            }
            else
            {
                if (ssr.Columns[ssr.CurrentCell.ColumnIndex].Name.Substring(0, 4) == "rly_")
                    ssr.Columns[ssr.CurrentCell.ColumnIndex].ReadOnly = true;
            }
            e.CellStyle.ForeColor = Color.Black;
            // The grid reuses its editing controls, so each handler is removed before it is added.
            // This keeps one subscription per control however often it opens.
            e.Control.KeyPress -= new KeyPressEventHandler(control_keypress);
            e.Control.KeyPress += new KeyPressEventHandler(control_keypress);
            e.Control.Click -= new EventHandler(control_click);
            e.Control.Click += new EventHandler(control_click);
            e.Control.Leave -= new EventHandler(control_Leave);
            e.Control.Leave += new EventHandler(control_Leave);

        }

        static void datagrd_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The row editor: a field for each column after the row image, laid out as
            // edit_data reads it (1 caption, 2 kind, 6 width).
            DataGridView datagrd = (DataGridView)sender;
            // The seven columns are left unnamed (Column1 to Column7), so each row below is filled
            // by position.
            DataTable df = new DataTable();
            for (int c = 0; c < 7; c++) df.Columns.Add();
            for (int c = 1; c < datagrd.Columns.Count; c++)
                df.Rows.Add("", datagrd.Columns[c].HeaderText, datagrd.Columns[c].ReadOnly ? "Readonly" : "TextBox", "", "", "", datagrd.Columns[c].Width);
            // Its edits are taken as a cell edit is (datagrd_CellValidated): the row marked changed and priced.
            if (new edit_data(df, datagrd.Name, datagrd.Rows[e.RowIndex]).ShowDialog() == DialogResult.OK && datagrd.ReadOnly == false)
                ch_ocur(datagrd, e.RowIndex, 1);
        }

        /// <summary>
        /// Returns the highest tf_id in tab_nam from the local SQLite database, or 0 when the table
        /// is empty (MAX gives NULL, which reads as an empty string). With ids 1, 4 and 9 it
        /// returns 9. Both names go into the SQL text as they are, so they must be plain table and
        /// column names.
        /// </summary>
        static int get_max_row_id(string tab_nam, string tf_id)     //get max id to use to generate id in new entries
        {
            int he = 0;
            SQLiteDataReader ddr;
            SQLiteCommand vscom1 = new SQLiteCommand();
            vscom1.Connection = local_con();
            vscom1.CommandText = "select max(" + tf_id + ") from " + tab_nam;
            vscom1.Connection.Open();
            ddr = vscom1.ExecuteReader();
            if (ddr.HasRows)
            {
                ddr.Read();
                if (Convert.ToString(ddr.GetValue(0)) != "")
                    he = Convert.ToInt32(ddr.GetValue(0));
            }
            ddr.Close();
            closconn(vscom1);
            return he;
        }

        /// <summary>
        /// Rewrites the last command in insertcmd and the last in updatcmd, so both lists need at
        /// least one entry. Each text holds two parts split by '#', and the character just before
        /// '#' is dropped.
        /// </summary>
        public static void creat_cmmands(string tab_nam)
        {
            // For "a,b,#@a,@b," the '#' is at 4, so the field list is "a,b" and the value list
            // loses its last character to become "@a,@b". The result is "insert into T (a,b)
            // values (@a,@b)"; when '#' is the first character the field list stays empty.
            int vv = insertcmd[insertcmd.Count - 1].CommandText.IndexOf('#');   //find the end of insert field begin from calue field name
            string mm = "", mm2 = "";
            if (vv > 0)
                mm = insertcmd[insertcmd.Count - 1].CommandText.Substring(0, vv - 1);
            mm = "insert into " + tab_nam + " (" + mm + ") values (";
            if (vv < insertcmd[insertcmd.Count - 1].CommandText.Length)
                mm2 = insertcmd[insertcmd.Count - 1].CommandText.Substring(vv + 1, insertcmd[insertcmd.Count - 1].CommandText.Length - vv - 2);
            mm = mm + mm2 + ")";
            insertcmd[insertcmd.Count - 1].CommandText = mm;

            // Here only the part before '#' loses a character and the tail is kept whole:
            // "x=@x,y=@y,#id=@id" becomes "update  T set x=@x,y=@y  where  id=@id".
            vv = updatcmd[updatcmd.Count - 1].CommandText.IndexOf('#');   //find the begin of update statment
            mm = "";
            mm2 = "";
            if (vv > 0)
                mm = updatcmd[updatcmd.Count - 1].CommandText.Substring(0, vv - 1);
            mm = "update  " + tab_nam + " set " + mm + "  where  ";
            if (vv < updatcmd[updatcmd.Count - 1].CommandText.Length)
                mm2 = updatcmd[updatcmd.Count - 1].CommandText.Substring(vv + 1, updatcmd[updatcmd.Count - 1].CommandText.Length - vv - 1);
            mm += mm2;
            updatcmd[updatcmd.Count - 1].CommandText = mm;
        }
    }
}
