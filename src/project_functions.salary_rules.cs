/*
 * Recomputes the salary-related rows of the current employee, held in shared grid views: grade and
 * base salary, the yearly upgrade date, vacation and salary-cut adjustments, and per-code amounts
 * including a banded income tax. Each entry point finds its grid through get_g_id, casts the
 * grid's DataSource to a DataView and works on the row index stored in that grid's g_prop currow
 * column, so that index must point at the intended row before a call. count_raises and the thanks
 * and penalty handlers lead into chk_upg_da, which creates or refreshes the pending upgrade row
 * and then calls rmov_upgrd and apply_upgrd; under rule 3 those two rerun the vacation and cut
 * amounts. Amounts are filed through get_coding_val and ch_count_dtails, and the shared rul_id
 * turns whole steps off: rule 1 skips the coding, rule 2 skips the upgrade chain, and only rule 3
 * applies vacation rules and upgrade coding.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace gensalary2019
{
    public partial class project_functions
    {

        /// <summary>
        /// Sets stop_sal to 1 on the current info_ma row and leaves an empty view untouched.
        /// </summary>
        private static void stop_sal()
        {
            int g_inf = get_g_id("info_ma");
            DataView inf = (DataView)grids[g_inf].DataSource;
            if (inf.Count == 0)
                return;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            inf[cur_row]["stop_sal"] = 1;


        }

        /// <summary>
        /// Stamps the current cut_sal row with the working date and, unless rul_id is 1, rebuilds
        /// the salary line for its cut days. Positive cut_days go to tab 6 as a negative period and
        /// other values go to tab 7 as they are, so the period passed on is never positive: 5 days
        /// gives tab 6 with -5, and 0 gives tab 7 with 0. The job and salary come from the current
        /// raises row.
        /// </summary>
        private static void count_sal_cut()
        {
            int g_emp = get_g_id("cut_sal");

            DataView emp = (DataView)grids[g_emp].DataSource;
            if (emp.Count == 0)
                return;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_emp]["currow"]);


            int g_inf = get_g_id("raises");
            DataView inf = (DataView)grids[g_inf].DataSource;
            int cur_row1 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            int job_id = Convert.ToInt32(inf[cur_row1]["job_id"]);
            // Written as yyyy-MM-dd, as the grid's date cells read it back.
            emp[cur_row]["cut_da"] = Convert.ToDateTime(contr_var[13][1]).ToString("yyyy-MM-dd");

            // EndEdit commits the date before the rul_id check, so the stamp is kept even when no
            // coding follows.
            emp[cur_row].EndEdit();
            if (rul_id==1)
                return;
            // The tab cleared here is the one refilled below, and the clearing also happens for a
            // row with stut 3, which then gets no new line.
            if (Convert.ToInt32(emp[cur_row]["cut_days"]) > 0)
                del_cod_id(6, -1);
            else
                del_cod_id(7, -1);
            if (Convert.ToInt32(emp[cur_row]["stut"]) != 3)
            {
                if (Convert.ToInt32(emp[cur_row]["cut_days"]) > 0)
                    get_coding_val(job_id, 6, -Convert.ToInt32(emp[cur_row]["cut_days"]), Convert.ToDecimal(inf[cur_row1]["salary"]), "راتب ");
                else
                    get_coding_val(job_id, 7, Convert.ToInt32(emp[cur_row]["cut_days"]), Convert.ToDecimal(inf[cur_row1]["salary"]), "راتب ");

            }
        }

        /// <summary>
        /// Counts the months the current vacation has run and then, under rule 3 only, turns the
        /// matching vacation rules into amount lines for the employee on the info_sal row.
        /// </summary>
        private static void count_vac()
        {
            int g_emp = get_g_id("vacations");

            DataView emp = (DataView)grids[g_emp].DataSource;
            if (emp.Count == 0)
                return;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_emp]["currow"]);

            int g_emp1 = get_g_id("count_dtalis");



            int g_inf = get_g_id("info_sal");
            int cur_row2 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            DataView inf = (DataView)grids[g_inf].DataSource;
            int emp_no = Convert.ToInt32(inf[Convert.ToInt32(g_prop.Rows[g_inf]["currow"])]["emp_no"]);
            int usr_id = Convert.ToInt32(inf[Convert.ToInt32(g_prop.Rows[g_inf]["currow"])]["usr_id"]);

            DateTime today = Convert.ToDateTime(contr_var[13][1]);
            DateTime date = Convert.ToDateTime(emp[cur_row]["vac_from"]);
            // Months are counted by calendar month, inclusively, ignoring days: a vacation
            // starting in month 11 with the working date in month 2 of the next year gives 12 + 2
            // - 11 + 1 = 4.
            emp[cur_row]["cur_mon"] = Convert.ToInt32((today.Year - date.Year) * 12 + today.Month - date.Month) + 1;
            // cur_mon is stored before this exit, so codes 14 and 15 and rules other than 3 still
            // get the month count but no amounts.
            if (Convert.ToInt32(emp[cur_row]["vac_cod"]) == 14 || Convert.ToInt32(emp[cur_row]["vac_cod"]) == 15 || rul_id!=3)
                return;
            DataView dv = (DataView)grids[g_emp1].DataSource;
            int c_job = job_titile.Find(Convert.ToInt32(inf[cur_row2]["job_id"]));
            // Keeps rules for this vacation code whose job_c_id is 0 or the job title's job_c_id
            // and whose st_mon to end_mon window holds cur_mon, with end_mon 0 leaving the window
            // open; the filtered v_vac_cod drives both loops below.
            v_vac_cod.RowFilter = "vac_cod=" + Convert.ToString(emp[cur_row]["vac_cod"])+"  and ( job_c_id=0 or job_c_id="+Convert.ToString(job_titile[c_job]["job_c_id"])+") and st_mon <="+Convert.ToString(emp[cur_row]["cur_mon"])+"  and (  end_mon=0 or end_mon>="+Convert.ToString(emp[cur_row]["cur_mon"])+")";



            // These calls run before the two early returns below, so they happen even when no rule
            // matches or the vacation row has stut 3.
            if (Convert.ToInt32(emp[cur_row]["vac_cod"]) == 19 && Convert.ToInt32(emp[cur_row]["stut"]) != 3)
                del_cod_id(-1, -1);
            else
                del_cod_id(0, 0);



            del_cod_id(9, -1);
            del_cod_id(10, -1);
            del_cod_id(11, -1);
            del_cod_id(12, -1);
            del_cod_id(13, -1);
            del_cod_id(16, -1);
            del_cod_id(17, -1);
            del_cod_id(19, -1);


            if (v_vac_cod.Count == 0)
                return;
            if (Convert.ToInt32(emp[cur_row]["stut"]) == 3)
                return;
            // ToTable copies the detail rows into a new table, so lines added by ch_count_dtails
            // during the loop are not visited.
            var d2 = dv.ToTable("xx1", false, "cod_id", "tab_no","mc_money");
            int val1 = -1;
            int val2 = -1;
            for (int i = 0; i < d2.Rows.Count; i++)
            {
                val1 = -1;
                // Only tab 4 and tab 1 lines other than code 16 are scaled, and codes flagged
                // fixed in v_coding are skipped.
                if (Convert.ToInt32(d2.Rows[i]["cod_id"]) == 16 || (Convert.ToInt32(d2.Rows[i]["tab_no"])!=4 && Convert.ToInt32(d2.Rows[i]["tab_no"]) != 1) )
                    continue;
                val2 = v_coding.Find(Convert.ToInt32(d2.Rows[i]["cod_id"]));
                if (Convert.ToInt32(v_coding[val2]["fixed"]) == 1)
                    continue;

                // An exact cod_id match wins and ends the search; otherwise the first rule with
                // cod_id 0 is kept as a catch-all, and a later exact match still replaces it.
                for (int j = 0; j < v_vac_cod.Count; j++)
                {
                    if (Convert.ToInt32(d2.Rows[i]["cod_id"]) == Convert.ToInt32(v_vac_cod[j]["cod_id"]))
                    {
                        val1 = j;
                        break;
                    }
                    if (Convert.ToInt32(v_vac_cod[j]["cod_id"]) == 0 && val1 == -1)
                    {
                        val1 = j;
                    }

                }
                if(val1!=-1)
                { 
                // The long cast truncates toward zero: mc_money 1000 with amount 0.25 gives 250,
                // and with amount -0.333 gives -333. The vacation code goes in the tab position of
                // ch_count_dtails.
                decimal count_val = (long)(Convert.ToDecimal(d2.Rows[i]["mc_money"]) * Convert.ToDecimal(v_vac_cod[val1]["amount"]));
                if (count_val != 0)
                    ch_count_dtails(1, Convert.ToInt32(d2.Rows[i]["cod_id"]), (long)count_val, emp_no, usr_id, Convert.ToInt32(emp[cur_row]["vac_cod"]), 0, "");
                }
            }

            // Rules flagged add_mov add a line under the rule's own cod_id, sized from the
            // info_sal salary rather than from an existing line; one rule can yield lines in both
            // loops.
            for (int j = 0; j < v_vac_cod.Count; j++)
            {
                if (Convert.ToInt32(v_vac_cod[j]["add_mov"]) == 1)
                {
                    decimal count_val = (long)(Convert.ToDecimal(inf[cur_row2]["salary"]) * Convert.ToDecimal(v_vac_cod[j]["amount"]));
                    if (count_val != 0)
                        ch_count_dtails(1, Convert.ToInt32(v_vac_cod[j]["cod_id"]), (long)count_val, emp_no, usr_id, Convert.ToInt32(emp[cur_row]["vac_cod"]), 0, "");
                }
            }
        }

        private static void cont_upgrd_emp()
        {

            int g_emp = get_g_id("upgrd_emp");
            DataView emp = (DataView)grids[g_emp].DataSource;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_emp]["currow"]);



            int g_inf = get_g_id("raises");
            DataView inf = (DataView)grids[g_inf].DataSource;
            int cur_row1 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            if (Convert.ToInt32(emp[cur_row]["apply"]) == 1)
                apply_upgrd();
            else rmov_upgrd();
        }

        /// <summary>
        /// Puts the current raises row back one grade step below the pending upgrade's target,
        /// using the helpers with upgrd false, recomputes its salary and clears diff_sal. The cap
        /// is the max_deg of the raises row's cert_no in cer_cod. Under rule 3 the tab 2 line is
        /// rebuilt with a zero period and zero difference, so no code 16 line is added, and
        /// count_vac and count_sal_cut run again.
        /// </summary>
        private static void rmov_upgrd()
        {
            int g_emp = get_g_id("upgrd_emp");
            DataView emp = (DataView)grids[g_emp].DataSource;
            if (emp.Count == 0)
                return;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_emp]["currow"]);
            int g_inf = get_g_id("raises");
            DataView inf = (DataView)grids[g_inf].DataSource;
            int cur_row1 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            int c1 = cer_cod.Find(Convert.ToInt32(inf[cur_row1]["cert_no"]));

            // Stepping down: lev_id 1 with levl_c 0 becomes lev_id 6 one deg_id higher, lev_id 1
            // with levl_c 1 becomes lev_id 11 with levl_c 0, and any other lev_id drops by one.
            int deg_id = get_deg_id(Convert.ToInt32(emp[cur_row]["deg_id"]),
            Convert.ToInt32(emp[cur_row]["lev_id"]), Convert.ToInt32(emp[cur_row]["levl_c"]), Convert.ToInt32(cer_cod[c1]["max_deg"]), false);
            int lev_id = get_lev_id(Convert.ToInt32(emp[cur_row]["deg_id"]),
                Convert.ToInt32(emp[cur_row]["lev_id"]), Convert.ToInt32(emp[cur_row]["levl_c"]), Convert.ToInt32(cer_cod[c1]["max_deg"]), false);
            int levl_c = get_lev_c(Convert.ToInt32(emp[cur_row]["deg_id"]),
                    Convert.ToInt32(emp[cur_row]["lev_id"]), Convert.ToInt32(emp[cur_row]["levl_c"]), false);

            inf[cur_row1]["deg_id"] = deg_id;
            inf[cur_row1]["lev_id"] = lev_id;
            inf[cur_row1]["levl_c"] = levl_c;
            inf[cur_row1]["salary"] = get_salary(deg_id, lev_id, levl_c);
            inf[cur_row1]["diff_sal"] = 0;
            set_ico_img(inf, cur_row1, 2);
            // typ_id 1 selects the second label for the coding lines; every other value keeps the
            // first.
            string descp1 = "علاوة ";
            if (Convert.ToInt32(emp[cur_row]["typ_id"]) == 1)
                descp1 = "ترفيع ";
            if (rul_id==3)
            {
                del_cod_id(2, -1);
                get_coding_val(Convert.ToInt32(inf[cur_row1]["job_id"]), 2, 0, 0, descp1);
                count_vac();
                count_sal_cut();
            }

        }
        /// <summary>
        /// Copies the pending upgrade's grade onto the current raises row once the working month
        /// has reached the row's dsrv_da, storing the salary gain in diff_sal. Under rule 3, with
        /// the raises row not at stut 3 and the upgrade flagged applied, the gain is coded on tab
        /// 2, and vacation and cut amounts are recomputed.
        /// </summary>
        private static void apply_upgrd()
        {
            int g_emp = get_g_id("upgrd_emp");
            DataView emp = (DataView)grids[g_emp].DataSource;
            int cur_row = Convert.ToInt32(g_prop.Rows[g_emp]["currow"]);

            DateTime to = Convert.ToDateTime(contr_var[13][1]);
            // Rebuilding the date from its year and month moves it to the first of the month, so
            // the due check compares whole months with dsrv_da.
            to = Convert.ToDateTime(to.Year.ToString() + "-" + to.Month.ToString() + "-01");
            // If it is too early, a row flagged applied is reset to 0 and a message is shown;
            // nothing else changes.
            if (to < Convert.ToDateTime(emp[cur_row]["dsrv_da"]))
            {
                if (Convert.ToInt32(emp[cur_row]["apply"]) == 1)
                {
                    emp[cur_row]["apply"] = 0;
                    MessageBox.Show("لا يمكن التفعيل قبل تاريخ الاستحقاق");
                }
                return;
            }

            int g_inf = get_g_id("raises");
            DataView inf = (DataView)grids[g_inf].DataSource;
            int cur_row1 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);

            // The old salary is read before the grade is overwritten; chk_upg_da calls rmov_upgrd
            // first, so there the gain is measured from the pre-upgrade grade. Example: 350000
            // before and 365000 after give 15000.
            decimal dif_sal = Convert.ToDecimal(inf[cur_row1]["salary"]);
            inf[cur_row1]["deg_id"] = Convert.ToInt32(emp[cur_row]["deg_id"]);
            inf[cur_row1]["lev_id"] = Convert.ToInt32(emp[cur_row]["lev_id"]);
            inf[cur_row1]["levl_c"] = Convert.ToInt32(emp[cur_row]["levl_c"]);
            inf[cur_row1]["salary"] = get_salary(Convert.ToInt32(emp[cur_row]["deg_id"]), Convert.ToInt32(emp[cur_row]["lev_id"]), Convert.ToInt32(emp[cur_row]["levl_c"]));

            DateTime nxtupg_da = Convert.ToDateTime(inf[cur_row1]["nxtupg_da"]);
            nxtupg_da = Convert.ToDateTime(nxtupg_da.Year.ToString() + "-" + nxtupg_da.Month.ToString() + "-01");
            decimal dif_sal1 = Convert.ToDecimal(inf[cur_row1]["salary"]) - dif_sal;

            inf[cur_row1]["diff_sal"] = (long)dif_sal1;

            set_ico_img(inf, cur_row1, 2);
            string descp1 = "علاوة ";
            if (Convert.ToInt32(emp[cur_row]["typ_id"]) == 1)
                descp1 = "ترفيع ";

            if (rul_id == 3)
            {
                del_cod_id(2, -1);
                if (Convert.ToInt32(inf[cur_row1]["stut"]) != 3 && Convert.ToInt32(emp[cur_row]["apply"]) == 1)
                {
                    // The period is the day count from the first of the nxtupg_da month to the
                    // first of the working month, so it is 0 in the same month and 31 when the
                    // working month is one 31-day month later.
                    get_coding_val(Convert.ToInt32(inf[cur_row1]["job_id"]), 2, (to - nxtupg_da).TotalDays
                        , dif_sal1, descp1);
                    count_vac();
                    count_sal_cut();
                }
            }


        }

        /// <summary>
        /// Returns 1 only for lev_id 6 with levl_c 0, the step at which get_lev_id may wrap lev_id
        /// back to 1; every other grade gives 0.
        /// </summary>
        private static int get_typ_id(int deg_id, int lev_id, int levl_c, bool upgrd)
        {

            int typ_id = 0;
            if (lev_id == 6 && levl_c == 0)
            {
                typ_id = 1;
            }
            return typ_id;
        }
        /// <summary>
        /// Switches between the levl_c 0 and levl_c 1 tracks: on upgrade, lev_id 11 with levl_c 0
        /// switches to 1, and on downgrade, lev_id 1 with levl_c 1 switches back to 0. Any other
        /// input is returned as given. It pairs with get_lev_id, which maps those same inputs to
        /// lev_id 1 and 11.
        /// </summary>
        private static int get_lev_c(int deg_id, int lev_id, int levl_c, bool upgrd)
        {
            if (upgrd)
            {
                if (lev_id == 11 && levl_c == 0)
                {
                    levl_c = 1;
                }
            }
            else
            {
                if (lev_id == 1 && levl_c == 1)
                    levl_c = 0;

            }


            return levl_c;
        }
        /// <summary>
        /// Steps lev_id one level and wraps at the track ends. On upgrade, lev_id 6 with levl_c 0
        /// becomes 1 when deg_id is at or above maxdeg and 7 otherwise, lev_id 11 with levl_c 0
        /// becomes 1, and others add one. Downgrade reverses this: lev_id 1 with levl_c 0 becomes
        /// 6, lev_id 1 with levl_c 1 becomes 11, and others subtract one.
        /// </summary>
        private static int get_lev_id(int deg_id, int lev_id, int levl_c, int maxdeg, bool upgrd)
        {
            if (upgrd)
            {
                if (lev_id == 6 && levl_c == 0)
                {

                    if (deg_id >= maxdeg)
                        lev_id = 0;
                }
                else if (lev_id == 11 && levl_c == 0)
                {
                    lev_id = 0;
                }
                lev_id++;

            }
            else
            {
                if (lev_id == 1 && levl_c == 0)
                {
                    lev_id = 7;
                }
                else if (lev_id == 1 && levl_c == 1)
                {
                    lev_id = 12;
                }
                lev_id--;
            }
            return lev_id;
        }
        /// <summary>
        /// Changes deg_id only at the wrap points of get_lev_id. Upgrading from lev_id 6 with
        /// levl_c 0 lowers deg_id by one when it is at or above maxdeg, and downgrading from lev_id
        /// 1 with levl_c 0 raises it by one. Example: deg_id 5, maxdeg 4, lev_id 6 upgrades to
        /// deg_id 4, lev_id 1, which downgrades back to 5 and 6.
        /// </summary>
        private static int get_deg_id(int deg_id, int lev_id, int levl_c, int maxdeg, bool upgrd)
        {

            if (upgrd)
            {
                if (deg_id >= maxdeg)
                    if (lev_id == 6 && levl_c == 0)
                        deg_id--;
            }
            else
            {
                if (lev_id == 1 && levl_c == 0)
                {
                    deg_id++;
                }
            }
            return deg_id;
        }
        /// <summary>
        /// Sets the current raises row's next upgrade month to upgrad_da plus 12 - monupg months
        /// and keeps the upgrd_emp view in step. Once the working month reaches the month before
        /// that due month, it creates or refreshes the pending upgrade row; before then it reverts
        /// the row and clears its flag. stop_evnt stays true from the first line to the last, and
        /// monupg is written back at the end.
        /// </summary>
        private static void chk_upg_da(int monupg)
        {
            stop_evnt = true;
            int g_inf = get_g_id("raises");
            DataView inf = (DataView)grids[g_inf].DataSource;
            int cur_row1 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            int emp_no = Convert.ToInt32(inf[cur_row1]["emp_no"]);

            int g_emp = get_g_id("upgrd_emp");
            DataView emp = (DataView)grids[g_emp].DataSource;

            // The tab 2 line is cleared on every run; under rule 3, rmov_upgrd and apply_upgrd
            // below rebuild it.
            del_cod_id(2, -1);


            DateTime to = Convert.ToDateTime(contr_var[13][1]);
            to = Convert.ToDateTime(to.Year.ToString() + "-" + to.Month.ToString() + "-01");
            DateTime from = Convert.ToDateTime(inf[cur_row1]["upgrad_da"]);
            from = Convert.ToDateTime(from.Year.ToString() + "-" + from.Month.ToString() + "-01");

            // Thanks shorten the wait and penalties lengthen it: monupg 3 puts the due month 9
            // months after the upgrad_da month, and monupg -2 puts it 14 months after.
            inf[cur_row1]["nxtupg_da"] = from.AddMonths(12 - monupg);
            // The stored value is replaced by the first ten characters of its own string form.
            inf[cur_row1]["nxtupg_da"] = Convert.ToString(inf[cur_row1]["nxtupg_da"]).Substring(0, 10);


            if (emp.Count > 0)
                emp[0]["dsrv_da"] = from.AddMonths(12 - monupg);

            // Eligibility starts one month early: with monupg 0 the due month is 12 months after
            // the upgrad_da month, and the pending row appears from 11 months after it.
            if (to >= from.AddMonths(12 - monupg - 1))
            {
                int stt = 1;
                int cur_ = 0;
                DataRowView dv;
                if (emp.Count == 0)
                {
                    // A new pending row takes the grid's next auto value as upg_id, becomes the
                    // grid's current row and starts unapplied, so the apply branch below is not
                    // reached for it.
                    g_prop.Rows[g_emp]["auto"] = Convert.ToInt32(g_prop.Rows[g_emp]["auto"]) + 1;

                    dv = emp.AddNew();
                    g_prop.Rows[g_emp]["currow"] = emp.Count - 1;
                    cur_ = emp.Count - 1;

                    dv["apply"] = 0;
                    dv["upg_id"] = Convert.ToInt32(g_prop.Rows[g_emp]["auto"]);
                    dv["emp_no"] = Convert.ToInt32(inf[cur_row1]["emp_no"]);
                    dv["usr_id"] = Convert.ToInt32(inf[cur_row1]["usr_id"]);
                    from = from.AddMonths(12 - monupg);
                    set_ico_img(inf, cur_row1, 2);
                    to = to.AddMonths(1);
                    dv["dsrv_da"] = from;
                }
                else
                {
                    // An existing pending row is taken from index 0 and is passed to set_ico_img
                    // with 2 instead of 1.
                    dv = emp[0];
                    stt = 2;
                }
                // An unapplied row gets the next grade worked out from the raises row with upgrd
                // true, so its target follows any grade change on the raises row.
                if (Convert.ToInt32(dv["apply"]) != 1)
                {
                    int c1 = cer_cod.Find(Convert.ToInt32(inf[cur_row1]["cert_no"]));
                    int deg_id = get_deg_id(Convert.ToInt32(inf[cur_row1]["deg_id"]),
                    Convert.ToInt32(inf[cur_row1]["lev_id"]), Convert.ToInt32(inf[cur_row1]["levl_c"]), Convert.ToInt32(cer_cod[c1]["max_deg"]), true);
                    int lev_id = get_lev_id(Convert.ToInt32(inf[cur_row1]["deg_id"]),
                        Convert.ToInt32(inf[cur_row1]["lev_id"]), Convert.ToInt32(inf[cur_row1]["levl_c"]), Convert.ToInt32(cer_cod[c1]["max_deg"]), true);
                    int levl_c = get_lev_c(Convert.ToInt32(inf[cur_row1]["deg_id"]),
                            Convert.ToInt32(inf[cur_row1]["lev_id"]), Convert.ToInt32(inf[cur_row1]["levl_c"]), true);
                    int typ_id = get_typ_id(Convert.ToInt32(inf[cur_row1]["deg_id"]),
    Convert.ToInt32(inf[cur_row1]["lev_id"]), Convert.ToInt32(inf[cur_row1]["levl_c"]), true);

                    dv["deg_id"] = deg_id;
                    dv["lev_id"] = lev_id;
                    dv["levl_c"] = levl_c;
                    dv["typ_id"] = typ_id;

                    set_ico_img(emp, cur_, stt);

                }
                // An applied row is reverted and then reapplied, so the raises row, diff_sal and
                // the tab 2 line follow the new due date; apply_upgrd clears the flag again if the
                // working month now falls before dsrv_da.
                if (Convert.ToInt32(dv["apply"]) == 1)
                {
                    rmov_upgrd();
                    apply_upgrd();
                }

            }
            else
            {
                // Not yet eligible: the raises row is set one step below the pending target, and
                // the pending row, if there is one, is unflagged.
                rmov_upgrd();
                if (emp.Count > 0)
                {
                    emp[0]["apply"] = 0;
                    set_ico_img(emp, 0, -1);
                }

            }
            inf[cur_row1]["monupg"] = monupg;
            set_ico_img(inf, cur_row1, 5);
            stop_evnt = false;
        }

        /// <summary>
        /// Nets the month adjustments of all thanks and penalty rows whose stut is not 3 and
        /// rechecks the upgrade date with the result; rule 2 skips this. Example: thanks of 2 and 1
        /// months against a 4-month penalty give -1, which puts the due month 13 months after
        /// upgrad_da.
        /// </summary>
        private static void cont_monupg()
        {
            if (rul_id == 2)
                return;
            int g_thnk = get_g_id("thanks");
            int pnlt = get_g_id("penalty");
            int mony = 0;
            DataView pn = (DataView)grids[pnlt].DataSource;
            DataView th = (DataView)grids[g_thnk].DataSource;
            for (int i = 0; i < th.Count; i++)
                if (Convert.ToInt32(th[i]["stut"]) != 3)
                {
                    mony += Convert.ToInt32(th[i]["mon_nxt"]);
                }
            for (int i = 0; i < pn.Count; i++)
                if (Convert.ToInt32(pn[i]["stut"]) != 3)
                {
                    mony -= Convert.ToInt32(pn[i]["mon_bak"]);
                }
            chk_upg_da(mony);
        }

        /// <summary>
        /// Copies mon_nxt from the first thnk_cod entry matching the current thanks row's code,
        /// commits the edit and rechecks the upgrade date. With no match the row keeps its old
        /// mon_nxt, but the recheck still runs.
        /// </summary>
        private static void cont_thnk()
        {
            int g_thnk = get_g_id("thanks");
            DataView thnk = (DataView)grids[g_thnk].DataSource;

            int cur_row = Convert.ToInt32(g_prop.Rows[g_thnk]["currow"]);

            for (int i = 0; i < thnk_cod.Count; i++)
                if (Convert.ToInt32(thnk_cod[i]["thnk_cod"]) == Convert.ToInt32(thnk[cur_row]["thnk_cod"]))
                {
                    thnk[cur_row]["mon_nxt"] = Convert.ToInt32(thnk_cod[i]["mon_nxt"]);
                    thnk[cur_row].EndEdit();
                    break;
                }
            cont_monupg();
        }
        /// <summary>
        /// Same as cont_thnk, for the penalty row's mon_bak from plnty_cod.
        /// </summary>
        private static void cont_pnlty()
        {
            int g_pnlty = get_g_id("penalty");
            DataView pnlt = (DataView)grids[g_pnlty].DataSource;

            int cur_row = Convert.ToInt32(g_prop.Rows[g_pnlty]["currow"]);


            for (int i = 0; i < plnty_cod.Count; i++)
                if (Convert.ToInt32(plnty_cod[i]["pnlty_cod"]) == Convert.ToInt32(pnlt[cur_row]["pnlty_cod"]))
                {
                    pnlt[cur_row]["mon_bak"] = Convert.ToInt32(plnty_cod[i]["mon_bak"]);
                    pnlt[cur_row].EndEdit();
                    break;
                }

            cont_monupg();
        }

        /// <summary>
        /// Uses the first salary_cod row with this deg_id and adds its bonus_amount for each level
        /// above 1; with no matching row the result is 0. Example: base 300000, bonus 5000, lev_id
        /// 3, levl_c 0 gives 310000.
        /// </summary>
        private static decimal get_salary(int deg_id, int lev_id, int levl_c)
        {
            decimal salary = 0;
            int x1 = 0;
            for (int i = 0; i < salary_cod.Count; i++)
            {
                if (Convert.ToInt32(salary_cod[i]["deg_id"]) == deg_id)
                {


                    if (levl_c == 0)
                        salary = Convert.ToDecimal(salary_cod[i]["salary"]) + Convert.ToDecimal(salary_cod[i]["bonus_amount"]) * (lev_id - 1);
                    else
                    {
                        // On the levl_c 1 track this row's bonus is counted for 11 steps first,
                        // then each further level uses the bonus of the previous row in salary_cod
                        // order, or this row's own bonus for deg_id 4. Example: base 300000, bonus
                        // 5000, previous-row bonus 6000, lev_id 2 gives 300000 + 55000 + 6000 =
                        // 361000.
                        if (deg_id == 4)
                            x1 = i;
                        else
                            x1 = i - 1;
                        salary = Convert.ToDecimal(salary_cod[i]["salary"]) + Convert.ToDecimal(salary_cod[i]["bonus_amount"]) * 11 + Convert.ToDecimal(salary_cod[x1]["bonus_amount"]) * (lev_id - 1);
                    }
                    break;
                }
            }
            return salary;
        }

        /// <summary>
        /// Fills defaults into the current info_ma row, rebuilds its name and salary, then runs the
        /// whole chain: tab 1 coding, the upgrade check with the stored monupg, vacation amounts
        /// and the salary cut. Rule 2 skips all of it.
        /// </summary>
        private static void count_raises()
        {
            if (rul_id == 2)
                return;
            int g_inf = get_g_id("info_ma");
            int cur_row3 = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            DataView inf = (DataView)grids[g_inf].DataSource;
            if (inf.Count == 0)
                return;
            // Convert.ToString gives an empty string for DBNull, so these checks catch both null
            // and blank cells; grop_id defaults to 1, pos_id to 53 and upgrad_da to the working
            // date, and the rest to 0.
            if (Convert.ToString(inf[cur_row3]["hsb_emp"]) == "")
                inf[cur_row3]["hsb_emp"] = 0;
            if (Convert.ToString(inf[cur_row3]["child_no"]) == "")
                inf[cur_row3]["child_no"] = 0;
            if (Convert.ToString(inf[cur_row3]["Currency"]) == "")
                inf[cur_row3]["Currency"] = 0;
            if (Convert.ToString(inf[cur_row3]["monupg"]) == "")
                inf[cur_row3]["monupg"] = 0;
            if (Convert.ToString(inf[cur_row3]["levl_c"]) == "")
                inf[cur_row3]["levl_c"] = 0;
            if (Convert.ToString(inf[cur_row3]["diff_sal"]) == "")
                inf[cur_row3]["diff_sal"] = 0;
            if (Convert.ToString(inf[cur_row3]["job_id"]) == "")
                inf[cur_row3]["job_id"] = 0;
            if (Convert.ToString(inf[cur_row3]["grop_id"]) == "")
                inf[cur_row3]["grop_id"] = 1;
            if (Convert.ToString(inf[cur_row3]["pos_id"]) == "")
                inf[cur_row3]["pos_id"] = 53;
            if (Convert.ToString(inf[cur_row3]["upgrad_da"]) == "")
                inf[cur_row3]["upgrad_da"] = contr_var[13][1];
            // The four name parts are joined with single spaces, so an empty part leaves a double
            // space.
            inf[cur_row3]["emp_nam"] = Convert.ToString(inf[cur_row3]["nam1"]) + " " + Convert.ToString(inf[cur_row3]["nam2"]) + " " + Convert.ToString(inf[cur_row3]["nam3"]) + " " + Convert.ToString(inf[cur_row3]["nam4"]);
            inf[cur_row3]["salary"] = get_salary(Convert.ToInt32(inf[cur_row3]["deg_id"]), Convert.ToInt32(inf[cur_row3]["lev_id"]), Convert.ToInt32(inf[cur_row3]["levl_c"]));




            get_coding_val(Convert.ToInt32(inf[cur_row3]["job_id"]), 1, 0, 0, "");

            // monupg was defaulted above, so a row without one passes 0 here.
            chk_upg_da(Convert.ToInt32(inf[cur_row3]["monupg"]));
            count_vac();
            count_sal_cut();

        }

        /// <summary>
        /// Prices one code from its v_coding row according to co_meth_no. Methods 0, 4 and 5 each
        /// take amount percent of salary, 1 takes the amount itself, 2 takes amount percent of
        /// all_salary, 3 runs tax, and 6 takes the contr_var[18] value per child; any other method
        /// gives 0. Example: salary 400000, method 0, amount 5 gives 20000.
        /// </summary>
        private static decimal get_cod_mony(decimal salary, decimal all_salary, int mar_status, int sex_no, int hsb_emp, int child_no, DateTime birth_dat, int cod_id)
        {
            decimal co_money = 0;

            int acod_id = v_coding.Find(cod_id);
            switch (Convert.ToInt32(v_coding[acod_id]["co_meth_no"]))
            {

                case 0://من الراتب
                    co_money = salary * Convert.ToDecimal(v_coding[acod_id]["amount"]) / 100;
                    break;
                case 1://رقم ثابت
                    co_money = Convert.ToDecimal(v_coding[acod_id]["amount"]);
                    break;
                case 2://من اجمالي الراتب
                    co_money = all_salary * Convert.ToDecimal(v_coding[acod_id]["amount"]) / 100;
                    break;
                case 3://حساب الضريبة
                    co_money = tax(salary, mar_status, sex_no, hsb_emp, child_no, birth_dat);
                    break;
                case 4://ساعات عمل عادية
                    co_money = salary * Convert.ToDecimal(v_coding[acod_id]["amount"]) / 100;
                    break;
                case 5://ساعات عمل اضافي
                    co_money = salary * Convert.ToDecimal(v_coding[acod_id]["amount"]) / 100;
                    break;
                case 6:
                    co_money = Convert.ToDecimal(contr_var[18][1]) * child_no;//احسب مخصصات العائلة
                    break;
            }

            // When Signal returns less than 2, the value is truncated and multiplied by it: -1
            // turns 20000.6 into -20000, and 0 gives 0. A return of 2 or more leaves the value
            // untruncated.
            int cdz = Signal(cod_id);
            if (cdz < 2)
                co_money = cdz * (long)co_money;
            return co_money;
        }

        /// <summary>
        /// Except under rule 1, resets all_salary on the current info_sal row to 0 and prices each
        /// qualifying count_dtalis line, filing each nonzero amount with the caller's tab_no,
        /// period and label rather than the line's own tab. all_salary is passed as 0, so method 2
        /// codes price to 0 here. A nonzero dif_sal1 adds a code 16 line without truncation.
        /// </summary>
        private static void get_coding_val(int job_id, int tab_no, double porid, decimal dif_sal1, string descp1)
         {
            if (rul_id == 1)
                return;
            int g_emp = get_g_id("count_dtalis");

            int g_inf = get_g_id("info_sal");
            int yy = Convert.ToInt32(g_prop.Rows[g_inf]["currow"]);
            DataView inf = (DataView)grids[g_inf].DataSource;
            DataView emp = (DataView)grids[g_emp].DataSource;
            int emp_no = Convert.ToInt32(inf[Convert.ToInt32(g_prop.Rows[g_inf]["currow"])]["emp_no"]);
            int usr_id = Convert.ToInt32(inf[Convert.ToInt32(g_prop.Rows[g_inf]["currow"])]["usr_id"]);
            inf[yy]["all_salary"] = 0;
            DataView dv = (DataView)grids[g_emp].DataSource;
            // As in count_vac, the loop reads a copy, so lines added below are not revisited.
            var d2 = dv.ToTable("xx1", false, "cod_id", "tab_no");
            decimal count_val;
            for (int i = 0; i < d2.Rows.Count; i++)
            {

                int val1 = v_coding.Find(Convert.ToInt32(d2.Rows[i]["cod_id"]));

                // The trailing clause repeats the tab_no 4-or-1 test, so a row passes whenever
                // cod_id is not 16 and tab_no is 4 or 1, whatever its fixed flag.
                if (Convert.ToInt32(d2.Rows[i]["cod_id"]) != 16 && (Convert.ToInt32(d2.Rows[i]["tab_no"]) == 4 || Convert.ToInt32(d2.Rows[i]["tab_no"]) == 1)
                    && (!(Convert.ToInt32(v_coding[val1]["fixed"]) == 1 && Convert.ToInt32(d2.Rows[i]["tab_no"]) != 7 && Convert.ToInt32(d2.Rows[i]["tab_no"]) != 6) || (Convert.ToInt32(d2.Rows[i]["tab_no"]) == 4 || Convert.ToInt32(d2.Rows[i]["tab_no"]) == 1)))
                {

                    count_val = get_cod_mony(Convert.ToDecimal(inf[yy]["salary"]), 0, Convert.ToInt32(inf[yy]["mar_status"]), Convert.ToInt32(inf[yy]["sex_no"]), Convert.ToInt32(inf[yy]["hsb_emp"])
                            , Convert.ToInt32(inf[yy]["child_no"]), Convert.ToDateTime(inf[yy]["birth_dat"]), Convert.ToInt32(d2.Rows[i]["cod_id"]));
                    int v1 = 1;
                    if (count_val != 0)
                        ch_count_dtails(v1, Convert.ToInt32(d2.Rows[i]["cod_id"]), (long)count_val, emp_no, usr_id, tab_no, porid, descp1);
                }

            }
            if (dif_sal1 != 0)
                ch_count_dtails(1, 16, dif_sal1, emp_no, usr_id, tab_no, porid, descp1);
        }


        /// <summary>
        /// Computes a monthly tax: annual pay less 10% and a personal allowance, taxed in bands of
        /// 3%, 5%, 10% and 15%, then divided by 12. Example with no allowance: monthly 100000 gives
        /// 1080000 taxable and bands of 7500 + 12500 + 50000 + 12000 = 82000, so about 6833.33 a
        /// month.
        /// </summary>
        private static decimal tax(decimal salary, int mar_status, int sex_no, int hsb_emp, int child_no, DateTime birth_dat)
        {

            decimal D1 = 0, total = 0, net = 0;
            DateTime today = Convert.ToDateTime(contr_var[13][1]);
            // The first matching status rule sets the base allowance; a combination that matches
            // none leaves it at 0 before the child and age additions.
            if (mar_status == 1 || hsb_emp == 1 || (sex_no == 1 && (mar_status == 3 || mar_status == 4)))
                D1 = Convert.ToDecimal(contr_var[5][1]);
            else if (hsb_emp == 0 && mar_status == 2)
                D1 = Convert.ToDecimal(contr_var[6][1]);
            else if (sex_no == 0 && mar_status == 5)
                D1 = Convert.ToDecimal(contr_var[7][1]);
            else if (sex_no == 0 && (mar_status == 3 || mar_status == 4))
                D1 = Convert.ToDecimal(contr_var[8][1]);
            if (mar_status != 0)
            {
                // Children count only when mar_status is not 0 and are capped at contr_var[17];
                // the cap changes only the local parameter.
                if (child_no > Convert.ToInt32(contr_var[17][1]))
                    child_no = Convert.ToInt32(contr_var[17][1]);
                D1 = D1 + Convert.ToDecimal(contr_var[9][1]) * child_no; ;
            }
            // Age is days over 360, rounded to nearest by Convert.ToInt32, so 59.6 counts as 60
            // against the contr_var[2] threshold.
            if (Convert.ToInt32((today - birth_dat).TotalDays / 360) >= Convert.ToInt32(contr_var[2][1]))
                D1 += Convert.ToDecimal(contr_var[10][1]); ;


            salary = salary * 12;
            total = salary - salary * 10 / 100;
            total -= D1;
            // The first band: 3% up to 250000, a flat 7500 above it, then 250000 is removed
            // before the 5% band.
            if (total > 0)
            {
                if (total > 0)
                {
                    if (total <= 250000)
                        net += (total * 3) / 100;
                    else
                        net += 7500;
                    total -= 250000;
                }
            }
            // Each later band stops at a flat amount equal to its rate times the band width (5% of
            // 250000, 10% of 500000); once subtracting a width makes total zero or negative, no
            // later band adds anything.
            if (total > 0)
            {

                if (total < 250000)
                    net += (total * 5) / 100;
                else
                    net += 12500;
                total -= 250000;

            }
            if (total > 0)
            {

                if (total < 500000)
                    net += (total * 10) / 100;
                else
                    net += 50000;
                total -= 500000;

            }
            if (total > 0)
            {
                net += (total * 15) / 100;
            }
            // The annual figure is returned as a monthly one, without rounding.
            net /= 12;
            return net;
        }


    }
}
