/*
 * Salary calculations for one employee, done on the bound DataViews of shared static grids. Each
 * grid and its row in g_prop are found by the same index from get_g_id. count_differ and
 * count_dept turn instalment rows into amounts and post them through ch_count_dtails as rows of
 * the "count_dtalis" grid. count_sum then totals those detail rows by their Signal category into
 * the current "info_sal" row, so it must run after the postings to reflect them. set_events keeps
 * a string of fixed-width tab codes, and cnclonetab cancels a grid's changed rows and clears the
 * change flags of that grid and the grids it affects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Data.SQLite;
using iTextSharp;
using iTextSharp.text.pdf;
using System.Linq;
namespace gensalary2019
{
    public partial class project_functions
    {
        #region varbls
        static string sysver = "ver1";
        public static bool allowchang = false;
        public static bool allowdel = false;
        static Image con_img_del_nudo = Properties.Resources.un;
        static Image con_img_edit_undo = Properties.Resources.page_edit_icon;
        static int cur_sec_id = 0;
        public static DataGridView activg = null;
        /// <summary>
        /// Indexed like the rows of g_prop: every method here reads grids[id] and g_prop.Rows[id]
        /// with the same id from get_g_id.
        /// </summary>
        public static List<DataGridView> grids = new List<DataGridView>();        
        static List<SQLiteCommand> insertcmd = new List<SQLiteCommand>();
        static List<SQLiteCommand> updatcmd = new List<SQLiteCommand>();
        // array of grids properties
        // that contains name,parent,currow,g_no,base,stut,link_strack,flt_col,g_change,hide_grd,auto,g_efct,editpanel,numb_gs
        // stut: 1 for dataview
        //       2 for datatable that comes from adapter
        //       3 for select one row 
        //       4 for select one or more rows similar to 8 but no inset
        //       5 for matrix insert grid
        //       6 matrix select grid
        //       7 for report grid 
        //       8 for select one or more rows similar to 4 but with insert
        //       9 fill combo box only
        // g_change for stut 2 used by update
        //     for stut 1 used to determine if multi update or not
        // editpanel is the panal in entery control used to determine scrolling lenght or location to show
        // numb_grs is the number of grades attached to select one object on control 
        public static DataTable g_prop = new DataTable();
        public static bool cacel_import = false;
        static bool grd_entr = false;
        static int max_swft_id = 0;
        /// <summary>
        /// Starts true; cnclonetab returns at once while it is true and sets it back to false when
        /// it finishes.
        /// </summary>
        public static bool stop_evnt = true;
        /// <summary>
        /// Set to true by cnclonetab after a cancel.
        /// </summary>
        static bool cncl_ch = false;
        public static int msg_chos = 0;  // message box answer 6 or 7
        static int stop_sys = 0;
        static DataTable checknewp = new DataTable();
        static int rbefadd = -1;
        static int rowerr = 0;
        static int row_co = 0;
        static int row_len = 50;
        static int emp_co = 0;        
        static string val_bfor_ch = "";
        /// <summary>
        /// count_sum returns without computing anything while this is 1.
        /// </summary>
        public static int rul_id = 0;
        static DataTable dt = new DataTable();
        static string decnum = "";
        #endregion
        #region forms_declarat
        static List<string> headers = new List<string>();
        /// <summary>
        /// Built in the static initializer, so the font file is read the first time the class is
        /// used, with Identity-H encoding and embedding turned on.
        /// </summary>
        static iTextSharp.text.pdf.BaseFont bf = iTextSharp.text.pdf.BaseFont.CreateFont("c:\\windows\\fonts\\times.ttf", BaseFont.IDENTITY_H, true);
        #endregion

        #region calculates
        /// <summary>
        /// Recomputes every pay-difference row of "diff_emp" and posts its instalment under tab 8
        /// for the employee on the current "info_ma" row.
        /// </summary>
        static void count_differ()
        {
            // Salary date held in contr_var; below it only supplies the year and month for a
            // missing start date.
            DateTime sal_dat = Convert.ToDateTime(contr_var[13][1]);
            int gt_id = get_g_id("diff_emp");
            int int_ma = get_g_id("info_ma");
            DataView dv = (DataView)grids[gt_id].DataSource;
            DataView dv_ma = (DataView)grids[int_ma].DataSource;
            // The current row comes from the "currow" value stored in g_prop for the "info_ma"
            // grid, not from the grid's own selection.
            int emp_no = Convert.ToInt32(dv_ma[Convert.ToInt32(g_prop.Rows[int_ma]["currow"])]["emp_no"]);
            int usr_id = Convert.ToInt32(dv_ma[Convert.ToInt32(g_prop.Rows[int_ma]["currow"])]["usr_id"]);
            // Runs before any row is posted; 8 is also the tab number that each posting in the
            // loop uses.
            del_cod_id(8, -1);
            decimal ramin; int i = 0;
            while (i < dv.Count)
            {
                // Rows with stut 3 are skipped here, as they are in count_dept and count_sum.
                if (Convert.ToInt32(dv[i]["stut"]) != 3)
                {
                    ramin =Convert.ToDecimal(dv[i]["diff_mount"]);
                    // The cast to long drops the fraction toward zero: 1250.75 becomes 1250, and
                    // -3.5 becomes -3.
                    dv[i]["diff_mount"]= (long)ramin;
                    ramin = Convert.ToDecimal(dv[i]["diff_part_mount"]);
                    dv[i]["diff_part_mount"]= (long)ramin;
                    // The text year/month/1 is parsed with the current culture, so an empty start
                    // date becomes the first day of the salary month.
                    if (Convert.ToString(dv[i]["diff_sdat"]) == "") dv[i]["diff_sdat"] = Convert.ToDateTime(sal_dat.Year.ToString() + "/" + sal_dat.Month.ToString() + "/1");
                    decimal count_pal = -1;
                    // The rest is reset to the full amount every time, so running the method again
                    // never takes an instalment twice.
                    dv[i]["diff_rest"] = Convert.ToDecimal(dv[i]["diff_mount"]);
                    if (Convert.ToDecimal(dv[i]["diff_part_mount"]) > Convert.ToDecimal(dv[i]["diff_rest"]))
                    {
                        count_pal = Convert.ToDecimal(dv[i]["diff_rest"]);
                    }
                    else
                    {
                        count_pal = Convert.ToDecimal(dv[i]["diff_part_mount"]);
                    }
                    // With an amount of 1000 and a part of 300, the instalment is 300 and the rest
                    // is 700; with a part of 1500, the instalment is 1000 and the rest 0.
                    dv[i]["diff_rest"] = Convert.ToDecimal(dv[i]["diff_rest"]) - count_pal;
                    dv[i].EndEdit();
                    // Type 6 reverses the sign of the instalment.
                    if (Convert.ToInt32(dv[i]["diff_typ"]) == 6) count_pal = -count_pal;

                    // Signal gives 1, -1, 2 or 3, and only 1 and -1 act as multipliers: an
                    // instalment of 300 with type 6 becomes -300, and a code whose Signal is -1
                    // turns it back to 300.
                    int cod_id_sig = Signal(Convert.ToInt32(dv[i]["cod_id"]));
                    if (cod_id_sig < 2) count_pal = cod_id_sig * count_pal;
                    ch_count_dtails(1, Convert.ToInt32(dv[i]["cod_id"]), count_pal, emp_no, usr_id, 8, 0, "");
                    // Code 16 also posts under code 1 minus a tenth of the instalment, truncated:
                    // an instalment of 300 gives -30, and one of -305 gives 30.
                    if (Convert.ToInt32(dv[i]["cod_id"]) == 16) // مساهمة في ص ض ث
                    {
                        ramin = -count_pal * (decimal)0.1;
                        count_pal = (long)ramin;
                        ch_count_dtails(1, 1, count_pal, emp_no, usr_id, 8, 0, "");
                    }
                }
                i++;
            }
        }
        /// <summary>
        /// Does the same work as count_differ for the "dept" rows, but every row is forced to code
        /// 20 and is posted under its own dpt_of_id as the tab number.
        /// </summary>
        static void count_dept()
        {

            DateTime sal_dat = Convert.ToDateTime(contr_var[13][1]);
            int gt_id = get_g_id("dept");
            int int_ma = get_g_id("info_ma");
            DataView dv = (DataView)grids[gt_id].DataSource;
            DataView dv_ma = (DataView)grids[int_ma].DataSource;
            int emp_no = Convert.ToInt32(dv_ma[Convert.ToInt32(g_prop.Rows[int_ma]["currow"])]["emp_no"]);
            int usr_id = Convert.ToInt32(dv_ma[Convert.ToInt32(g_prop.Rows[int_ma]["currow"])]["usr_id"]);
            // Note the arguments are the reverse of the call in count_differ: -1 first, and the
            // code 20 second.
            del_cod_id(-1, 20);
            decimal ramin; int i = 0;
            while (i < dv.Count)
            {
                if (Convert.ToInt32(dv[i]["stut"]) != 3)
                {
                    ramin = Convert.ToDecimal(dv[i]["d_mount"]);
                    dv[i]["d_mount"] = (long)ramin;
                    ramin = Convert.ToDecimal(dv[i]["d_part_mount"]);
                    dv[i]["d_part_mount"] = (long)ramin;
                    // Set before Signal is called, so the sign always comes from code 20's
                    // category.
                    dv[i]["cod_id"] = 20;
                    if (Convert.ToString(dv[i]["d_sdat"]) == "") dv[i]["d_sdat"] = Convert.ToDateTime(sal_dat.Year.ToString() + "/" + sal_dat.Month.ToString() + "/1");
                    // An empty department number is stored as the text "0".
                    if (Convert.ToString(dv[i]["emp_dept_no"]) == "") dv[i]["emp_dept_no"] = "0";

                    decimal count_pal = -1;
                    dv[i]["d_rest"] = Convert.ToDecimal(dv[i]["d_mount"]);
                    if (Convert.ToDecimal(dv[i]["d_part_mount"]) > Convert.ToDecimal(dv[i]["d_rest"]))
                    {
                        count_pal = Convert.ToDecimal(dv[i]["d_rest"]);
                    }
                    else
                    {
                        count_pal = Convert.ToDecimal(dv[i]["d_part_mount"]);
                    }
                    dv[i]["d_rest"] = Convert.ToDecimal(dv[i]["d_rest"]) - count_pal;
                    dv[i].EndEdit();
                    // Type 7 reverses the sign, as type 6 does in count_differ.
                    if (Convert.ToInt32(dv[i]["d_typ"]) == 7) count_pal = -count_pal;

                    int cod_id_sig = Signal(Convert.ToInt32(dv[i]["cod_id"]));
                    if (cod_id_sig < 2) count_pal = cod_id_sig * count_pal;
                    ch_count_dtails(1, Convert.ToInt32(dv[i]["cod_id"]), count_pal, emp_no, usr_id, Convert.ToInt32(dv[i]["dpt_of_id"]), 0, "");
                }
                i++;
            }
        }
        /// <summary>
        /// Truncates the money of the current detail row to a whole number, and moves a tab 1 row
        /// to tab 4.
        /// </summary>
        static void count_munl_mov()
        {
            int gt_id = get_g_id("count_dtalis");
            DataView dv = (DataView)grids[gt_id].DataSource;
            int curow = Convert.ToInt32(g_prop.Rows[gt_id]["currow"]);
            decimal ramin =Convert.ToDecimal(dv[curow]["mc_money"]);
            dv[curow]["mc_money"]= (long)ramin;
            if (Convert.ToInt32(dv[curow]["tab_no"]) == 1)
            {
                dv[curow]["tab_no"] = 4;
            }
            dv[curow].EndEdit();
        }
        /// <summary>
        /// Finds the code's row in v_coding and maps its second column: 1, 2 and 3 come back as
        /// they are, and any other value gives -1.
        /// </summary>
        static int Signal(int cod_id)
        {
            int ro = v_coding.Find(cod_id);
            if (Convert.ToInt32(v_coding[ro][1]) == 2) return 2; else
                    if (Convert.ToInt32(v_coding[ro][1]) == 3) return 3; else
                        if (Convert.ToInt32(v_coding[ro][1]) == 1) return 1; else
                            return -1;
        }
        #endregion
        /// <summary>
        /// Adds (opr 1) or removes (opr 3) the current "info_sal" row's three-character code for
        /// tab_no in its events text; opr 2 changes nothing.
        /// </summary>
        static void set_events(int opr, int tab_no)
        #region seteventes

        {
            if (opr == 2) return;
            string spaces = "            "; ;
            // Pads with leading spaces to width 3: tab 7 becomes "  7" and tab 12 becomes " 12". A
            // tab number longer than three digits gives a negative length, and Substring throws.
            string str12 = spaces.Substring(0, 3 - Convert.ToString(tab_no).Trim().Length) + Convert.ToString(tab_no).Trim();
            int gt_id = get_g_id("info_sal");
            int cur_row = Convert.ToInt32(g_prop.Rows[gt_id]["currow"]);
            DataView dv = (DataView)grids[gt_id].DataSource;
            int indx = Convert.ToString(dv[cur_row]["events"]).IndexOf(str12);
            switch (opr)
            {
                case 1:
                    if (indx == -1)
                    {
                        // Appends only when the code is missing, so a tab never appears twice.
                        dv[cur_row]["events"] = Convert.ToString(dv[cur_row]["events"]) + str12;
                    }
                    break;
                case 3:
                    if (indx > -1)
                    {
                        // Cuts out exactly the three characters found at indx.
                        dv[cur_row]["events"] = Convert.ToString(dv[cur_row]["events"]).Substring(0, indx) + Convert.ToString(dv[cur_row]["events"]).Substring(indx + 3);
                    };
                    break;
            }
        }
        #endregion
        
        /// <summary>
        /// Creates or updates the detail row for cod_id under tab_no and sets its icon; opr 1 may
        /// add a row, opr 2 only updates one, and opr 3 moves a tab 4 row back to tab 1.
        /// </summary>
        static void ch_count_dtails(int opr, int cod_id, decimal mc_mony, int emp_no, int usr_id, int tab_no, double priod, string descrp)
        #region ch_count_dtails
        {
            int count_dt = 0;
            count_dt = get_g_id("count_dtalis");
            DataView dvm = (DataView)grids[count_dt].DataSource;
            DataRowView rowv = null;
            int pal_indxr = -1;
            // The sort stays on the shared view after the call, and every index below, pal_indxr
            // included, refers to this order.
            dvm.Sort= "cod_id,tab_no";
            decimal old_val = 0;
            for (int i = 0; i < dvm.Count; i++)
            {
                if (Convert.ToInt32(dvm[i]["cod_id"]) == cod_id)
                {
                    // With tab_no 1 the code's row on tab 1 or on tab 4 (its deduction of a pay
                    // difference) matches.
                    if (Convert.ToInt32(dvm[i]["tab_no"]) == tab_no || (tab_no == 1 && Convert.ToInt32(dvm[i]["tab_no"]) == 4))
                    {

                        pal_indxr = i;
                        rowv = dvm[i];

                        if (Convert.ToInt32(dvm[i]["stop_cod"]) == 1) set_ico_img(dvm, i, -1); else set_ico_img(dvm, i, 2);  //edit
                    }

                    // A tab 2 posting overwrites the money of every row of the same code on any
                    // other tab, except code 16. old_val keeps the value of the last row it
                    // overwrote.
                    if (tab_no == 2 && Convert.ToInt32(dvm[i]["tab_no"]) != 2 && cod_id != 16) // غير المساهمة
                    {
                        old_val = Convert.ToDecimal(dvm[i]["mc_money"]);
                        dvm[i]["mc_money"]= mc_mony;
                        if (Convert.ToInt32(dvm[i]["stop_cod"]) == 1) set_ico_img(dvm, i, -1); else set_ico_img(dvm, i, 2);  //edit
                    }

                    int ft;
                    ft = Convert.ToInt32(dvm[i]["tab_no"]);
                    switch (ft)
                    {
                        case 4://حسم فرق الاجر من امر صرف
                            if (tab_no == 1)
                            {
                                // A tab 4 row keeps the tab 1 amount in orgn_mony, which opr 3
                                // later restores.
                                dvm[i]["orgn_mony"]=mc_mony;
                                if (Convert.ToInt32(dvm[i]["stop_cod"]) == 1) set_ico_img(dvm, i, -1); else set_ico_img(dvm, i, 2);  //edit
                            }
                            break;
                    }
                }
            }
            // old_val stays 0 unless a tab 2 overwrite happened, so posting an amount of 0 with no
            // such overwrite adds no row and only clears the icon of a matching row.
            if (mc_mony == old_val)
            {
                if (pal_indxr != -1) set_ico_img(dvm, pal_indxr, -1);
            }
            else
            {
                // Only opr 1 creates a row, and only when no matching row exists.
                if (opr == 1 && pal_indxr == -1)
                {

                    rowv = dvm.AddNew();
                    // The grid's "auto" counter in g_prop goes up by one and supplies the new
                    // row's id_sal.
                    g_prop.Rows[count_dt]["auto"] = Convert.ToInt32(g_prop.Rows[count_dt]["auto"]) + 1;
                    rowv[0] = img_add;
                    rowv[1] = 1;
                    rowv[2] = 1;
                    rowv["id_sal"] = Convert.ToInt32(g_prop.Rows[count_dt]["auto"]);
                    rowv["emp_no"] = emp_no;
                    rowv["usr_id"] = usr_id;
                    rowv["cod_id"] = cod_id;
                    rowv["tab_no"] = tab_no;
                    rowv["stop_cod"] = 0;
                    // The row being added sits at the end of the view until it is committed.
                    pal_indxr = dvm.Count - 1;

                }
                // With opr 2 or 3 and no matching row, nothing changes.
                if (rowv == null) return;
                decimal count_pal = 0;
                switch (opr)
                {
                    case 1:// ch
                    case 2: // cn
                        if (tab_no == 2)
                        {
                            rowv["descrp"] = descrp + Convert.ToString((int)(priod / 30)) + " شهر";
                            // Whole months are priod / 30, truncated: with priod 95, a new amount
                            // of 1200 and an old one of 1000, there are 3 months and 600 is
                            // stored.
                            count_pal = (mc_mony - old_val) * (int)(priod / 30);
                            rowv["mc_money"]=(long)count_pal;
                        }
                        else if (tab_no == 6 || tab_no == 7)
                        {
                            rowv["descrp"] = descrp + Convert.ToString(Math.Abs(priod)) + " ايام";
                            // A thirtieth of the amount for each day: 900 over 10 days gives 300.
                            // Math.Abs is applied to the text only, so a negative priod still
                            // gives a negative amount.
                            count_pal = mc_mony / 30 * (decimal)priod;
                            rowv["mc_money"]=(long)count_pal;
                    }
                        else rowv["mc_money"]= mc_mony;
                        if (tab_no == 1) rowv["orgn_mony"]= mc_mony;
                        // The icon is cleared when the amount is 0 or the code is stopped.
                        if (Convert.ToDecimal(rowv["mc_money"]) == 0 || Convert.ToInt32(rowv["stop_cod"]) == 1) set_ico_img(dvm, pal_indxr, -1); else set_ico_img(dvm, pal_indxr, 2);   //edit
                        break;
                    case 3:
                        // Only a tab 4 row with a positive original amount goes back to tab 1 with
                        // that amount restored.
                        if (Convert.ToInt32(rowv["tab_no"]) == 4 && Convert.ToDecimal(rowv["orgn_mony"]) > 0)
                        {
                            rowv["tab_no"] = 1;
                            rowv["mc_money"]= Convert.ToDecimal(rowv["orgn_mony"]);
                            if (Convert.ToInt32(rowv["stop_cod"]) == 1) set_ico_img(dvm, pal_indxr, -1); else set_ico_img(dvm, pal_indxr, 2);  //edit
                        }
                        else
                        {
                            set_ico_img(dvm, pal_indxr, -1);
                        }
                        break;
                }
            }
        }
        #endregion
        /// <summary>
        /// Totals the detail rows by Signal category into the current "info_sal" row: category 2
        /// into salary1, 1 into mot_sum, and -1 into cut_sum. For category 3 the last row's amount
        /// is used, not a sum.
        /// </summary>
        static void count_sum()
        #region countsum
        {
            if (rul_id == 1) return;
            decimal despct = 0;
            decimal ande = 0;
            decimal the_extr=0;
            decimal ninsice = 0;
            int count_dt = 0;
            bool cont1 = true;
            int gt_id = get_g_id("info_sal");
            int cur_row = Convert.ToInt32(g_prop.Rows[gt_id]["currow"]);
            DataView dv = (DataView)grids[gt_id].DataSource;
            int rasies_gt = get_g_id("raises");
            DataView dvras = (DataView)grids[rasies_gt].DataSource;
                
            // With no rows in "raises", end_salary is marked -1, the totals are skipped and the
            // row gets the add icon.
            if (dvras.Count == 0)
            {
                dv[cur_row]["end_salary"] = -1;
                cont1 = false;
            }

            // An empty stop flag counts as 0.
            if (Convert.ToString(dv[cur_row]["stop_sal"]) == "" ) dv[cur_row]["stop_sal"] = 0;

            // A stopped salary zeroes the totals and skips the sums.
            if (Convert.ToInt32(dv[cur_row]["stop_sal"]) == 1)
            {
                dv[cur_row]["all_salary"] = 0;
                dv[cur_row]["end_salary"] = 0;
                dv[cur_row]["mot_sum"] = 0;
                dv[cur_row]["cut_sum"] = 0;
                grids[gt_id].Refresh();
                cont1 = false;
            }


            if (cont1)
            {
                count_dt = get_g_id("count_dtalis");
                DataView dvm = (DataView)grids[count_dt].DataSource;
                if (dvm.Count > 0)
                {
                    for (int i = 0; i < dvm.Count; i++)
                    {
                        // Skips rows with stut 3 and rows with a negative code.
                        if (Convert.ToInt32(dvm[i]["stut"]) == 3 || Convert.ToInt32(dvm[i]["cod_id"]) < 0) continue;
                        dvm[i]["mc_money"]= (long)Convert.ToDecimal(dvm[i]["mc_money"]);
                        dvm[i].EndEdit();
                        switch (Signal(Convert.ToInt32(dvm[i]["cod_id"])))
                        {
                            case 2:
                                the_extr += Convert.ToDecimal(dvm[i]["mc_money"]);
                                break;
                            case 3:
                                ninsice = Convert.ToDecimal(dvm[i]["mc_money"]);
                                break;
                            case -1:
                                despct+= Convert.ToDecimal(dvm[i]["mc_money"]);
                                break;
                            case 1:
                                ande += Convert.ToDecimal(dvm[i]["mc_money"]);
                                break;
                        }
                    }
                }

                dv[cur_row]["mot_sum"]= ande;
                dv[cur_row]["cut_sum"]= despct;
                dv[cur_row]["salary1"]= the_extr;
                // Each amount is added with its stored sign. With salary 1000, category 2 = 200,
                // category 1 = 150, category 3 = -50 and category -1 = -100, all_salary is 1350
                // and end_salary is 1200.
                dv[cur_row]["all_salary"] = Convert.ToDecimal(dv[cur_row]["salary"]) + the_extr + ande;
                dv[cur_row]["end_salary"] = Convert.ToDecimal(dv[cur_row]["salary"]) + the_extr + ande + ninsice + despct;
                dv[cur_row].EndEdit();
                grids[gt_id].Refresh();
                grids[count_dt].Refresh();
            }

            // The save-all and clone icons are set only when the totals were computed.
            if (cont1)
            {
                set_ico_img(dv, cur_row, 5);//saveall
                set_ico_img(dv, cur_row, -4);//clone
            }
            else
            {
                set_ico_img(dv, cur_row, 4);//add
            }
        }
        #endregion
        #region entr_cncl_fun

        /// <summary>
        /// Cancels every changed row of a grid, or of its parent grid when the parent's name
        /// resolves to an index, and clears the change flags.
        /// </summary>
        public static void cnclonetab(int gno)
        {
            if (stop_evnt) return;
            int gt_id = get_g_id(Convert.ToString(g_prop.Rows[gno]["parent"]));
            if (gt_id != -1) gno = gt_id;

            // While this is true, any call back into this method returns at once; it is reset to
            // false at the end.
            stop_evnt = true;
            DataView dv; int x;
            string ls = "";
            dv = (DataView)grids[gno].DataSource;
            ls = dv.RowFilter;
            // The extra condition is joined to any existing filter with "and", so only changed
            // rows are visited; the saved filter is put back afterwards.
            if (ls == "") dv.RowFilter = "stut<>0"; else dv.RowFilter = ls + " and stut<>0";

            // From the last row back, since a cancelled row leaves the filtered view.
            for (int row = dv.Count - 1; row >= 0; row--)
            {
                // Works from the last row back, since a cancelled row leaves the filtered view.
                strt_cncel_cur_rec(gno, row);
            }

            g_prop.Rows[gno]["g_change"]=false;
            string g_efct = Convert.ToString(g_prop.Rows[gno]["g_efct"]);
            // g_efct holds grid indexes in three-character fields: "  2 14" clears the flags of
            // grids 2 and 14, because Convert.ToInt32 accepts the padding spaces.
            for (int ii = 0; ii < g_efct.Length; ii += 3)
            {
                x = Convert.ToInt32(g_efct.Substring(ii, 3));
                g_prop.Rows[x]["g_change"]=false;
            }
            dv.RowFilter = ls;
            cncl_ch = true;
            // Only the "main_info" table gets the extra main_cont step, with 2.
            if (dv.Table.TableName == "main_info") main_cont(grids[gno], 2);
            stop_evnt = false;
        }
        #endregion
    }
}
