/*
 * Adds, saves and cancels records in grid-bound DataViews and keeps the SQLite tables behind them
 * in step. Each grid's settings sit in the g_prop row at the grid's Tag: parent names its master
 * grid, g_efct lists its detail grids as three-digit indices, currow tracks the current row and
 * auto the last key handed out. Rows carry stut (0 unchanged, 1 new, 2 changed, 3 marked for
 * deletion) and orgstut, which is 1 for a row not yet stored. Saving a pay-code row first rebuilds
 * that code's count_dtalis lines and then recomputes every employee's totals in main_info.
 * stop_evnt is raised while most of these routines run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using MetroFramework;
using MetroFramework.Forms;
using ExcelDataReader;
using iTextSharp.text;
using iTextSharp.text.pdf;



namespace gensalary2019
{
    public partial class project_functions
    {
        /// <summary>
        /// Appends a blank row to the active grid's view and gives it a key. Nothing is added when
        /// the grid's g_stut is 0 to 3, or when its master grid is empty. Then each grid that
        /// shares the view and has g_stut 4 to 7 is moved to the new row and has its auto counter
        /// raised.
        /// </summary>
        static void add_rec()
        {
            if (activg == null) return;
            stop_evnt = true;
            DataView data_v,data_v2 = null;
            data_v = (DataView)activg.DataSource;
            // Grids with g_stut 0, 1, 2 or 3 take no new rows, and stop_evnt is cleared before the
            // early return.
            if (Convert.ToInt16(g_prop.Rows[Convert.ToInt32(activg.Tag)]["g_stut"]) == 0 ||
                Convert.ToInt16(g_prop.Rows[Convert.ToInt32(activg.Tag)]["g_stut"]) == 1 ||
                Convert.ToInt16(g_prop.Rows[Convert.ToInt32(activg.Tag)]["g_stut"]) == 2 ||
                Convert.ToInt16(g_prop.Rows[Convert.ToInt32(activg.Tag)]["g_stut"]) == 3)
            {
                stop_evnt = false;
                return;
            }

            // get_g_id turns the parent name into a grid index. It gives -1 when the grid has no
            // master.
            int back_f = get_g_id(Convert.ToString(g_prop.Rows[Convert.ToInt32(activg.Tag)]["parent"]));
            if (back_f != -1)
            {
                data_v2 = (DataView)grids[back_f].DataSource;
                // A detail row copies its keys from the master's current row, so an empty master
                // means there is nothing to link to.
                if (data_v2.Count == 0) 
                {
                    stop_evnt = false;
                    return; 
                }
            }
            // Keeps the row that was current before the add, but only when the view had a row.
            if (data_v.Count > 0)
                rbefadd = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["currow"]);
            DataRowView newrow1 = data_v.AddNew();
            // A currow of -1 marks a row still being added. strt_cncel_cur_rec checks for this and
            // removes the last row instead of reloading it.
            g_prop.Rows[Convert.ToInt32(activg.Tag)]["currow"] = -1;
            if (data_v2 != null)
            {
                // The master's emp_no and usr_id tie the new detail row to the master row that is
                // current.
                newrow1["emp_no"] = data_v2[Convert.ToInt32(g_prop.Rows[back_f]["currow"])]["emp_no"];
                newrow1["usr_id"] = data_v2[Convert.ToInt32(g_prop.Rows[back_f]["currow"])]["usr_id"];
            }
            if (data_v.Table.TableName == "main_info")
            {
                // The new employee number is one past the grid's auto counter, so auto 41 gives
                // emp_no 42. The office id comes from contr_var[0][1].
                newrow1["emp_no"] = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["auto"]) + 1;
                newrow1["usr_id"] = Convert.ToInt32(contr_var[0][1]);
            }
            else
            {
                // Other tables hold their running key at column ordinal 3. get_dv reloads from
                // this column on, and strt_cncel_cur_rec looks rows up by it.
                newrow1[3] = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(activg.Tag)]["auto"]) + 1;
                // A row with no master belongs to this office, as a new main_info row does.
                if (data_v2 == null && data_v.Table.Columns.Contains("usr_id"))
                    newrow1["usr_id"] = Convert.ToInt32(contr_var[0][1]);
            }
            // The active grid and any other grid bound to the same view are updated together.
            for (int i = 0; i < grids.Count; i++)
            {
                if (grids[i].DataSource == activg.DataSource && 
                    (Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 4 ||
                    Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 5 ||
                    Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 6 ||
                    Convert.ToInt16(g_prop.Rows[i]["g_stut"]) == 7)) 
                {
                    g_prop.Rows[i]["currow"] = -1;
                    // Scrolls to the appended row, which is always the last one in the view.
                    grids[i].FirstDisplayedScrollingRowIndex = data_v.Count-1;
                    set_ico_img(data_v, data_v.Count-1, 1);
                    // Raising auto keeps the next add from reusing the key. With auto 42 the next
                    // row gets 43.
                    g_prop.Rows[i]["auto"] = Convert.ToInt32(g_prop.Rows[i]["auto"])+1;
                }
            }
            stop_evnt = false;
        }
        /// <summary>
        /// opration1 1 adds a row and then refreshes each detail grid of datag1. opration1 2
        /// refreshes the detail grids and sets each one's current row to 0. Any other value does
        /// nothing except raise and clear stop_evnt.
        /// </summary>
        static private void proc1(DataGridView datag1,int opration1)
        {
            stop_evnt = true;
            DataView data_v1 = (DataView)datag1.DataSource;
            string acteff;
            int neff1;
            switch (opration1)
            {
                case 1:
                    add_rec();
                    acteff = Convert.ToString(g_prop.Rows[Convert.ToInt32(datag1.Tag)]["g_efct"]);
                    // g_efct is read three characters at a time, so "003007" names grids 3 and 7.
                    for(int i=0;i<acteff.Length;i+=3)
                    {
                        neff1 = Convert.ToInt32(acteff.Substring(i, 3));
                        refull(grids[neff1]); 
                    }
                    break;
                case 2:
                    acteff = Convert.ToString(g_prop.Rows[Convert.ToInt32(datag1.Tag)]["g_efct"]);
                    for(int i=0;i<acteff.Length;i+=3)
                    {
                        neff1 = Convert.ToInt32(acteff.Substring(i, 3));
                        refull(grids[neff1]);
                        g_prop.Rows[Convert.ToInt32(grids[neff1].Tag)]["currow"] = 0;
                        grids[neff1].Refresh();
                    }
                    break;
            }
            stop_evnt = false;
        }
        /// <summary>
        /// opration1 1 adds a row to the active grid, 3 shows a message box, and other values do
        /// nothing.
        /// </summary>
        static private void proc2(DataGridView datag1,int opration1)
        {
            switch(opration1)
            {
                case 1:
                    add_rec();
                    break;
                case 3:
                    MessageBox.Show("hfgukgug");
                    break;
            }
        }
        /// <summary>
        /// Brings count_dtalis in line with one job_coding row. job_id1 holds the job the code was
        /// last applied to. Lines built for that job are deleted first, and unless del is set,
        /// lines are then generated for the job now in job_id. Both steps treat job 0 as every
        /// employee, and lines with tab_no 4 are never deleted.
        /// </summary>
        static private void chang_cod_id_job(DataRowView dr_job,bool del)
        {
            string qr1 = "";
            // An empty job_id1 means the code was never applied, so there are no lines to remove;
            // it is set to 0 instead.
            if (Convert.ToString(dr_job["job_id1"]) != "")
            {
                if (Convert.ToInt32(dr_job["job_id1"]) != 0)
                    exeut_qu("delete from count_dtalis where id_sal in (select b.id_sal from main_info a"+
                        " inner join count_dtalis b on a.emp_no=b.emp_no and a.usr_id=b.usr_id " +
                        " and b.tab_no<>4 and a.job_id="+Convert.ToString(dr_job["job_id1"])+
                        " and  b.cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");
                else
                    exeut_qu("delete from count_dtalis where id_sal in (select b.id_sal from main_info a" +
                        " inner join count_dtalis b on a.emp_no=b.emp_no and a.usr_id=b.usr_id" +
                        " and b.tab_no<>4 " +
                      " and  b.cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");               
            }
            else
                dr_job["job_id1"] = 0;
            // On deletion only the old lines are removed. job_id1 and the totals are left as they
            // are.
            if (del) return;
            // An empty add_cod counts as 0, which generates no lines.
            if (Convert.ToString(dr_job["add_cod"]) == "")
                dr_job["add_cod"] = 0;
            if (Convert.ToInt32(dr_job["add_cod"]) == 1)
            {
                int sal_nu = 1;
                // Signal's result for the code multiplies every amount generated below.
                sal_nu = Signal(Convert.ToInt32(dr_job["cod_id"]));

                // r1 is the code's row in v_coding. Its co_meth_no chooses how the amount is
                // worked out.
                int r1 = v_coding.Find((Convert.ToInt32(dr_job["cod_id"])));
                DataView dview1;
                int nid;
                // New ids continue from the current maximum (0 while the table is empty). Each insert
                // pre-increments, so with a maximum of 120 the first new line gets 121 and the next gets 122.
                nid = Convert.ToInt32(creatDataView("SELECT ifnull(max(id_sal),0) from count_dtalis")[0][0]);
                int code_cod1 = Convert.ToInt32(v_coding[r1]["co_meth_no"]);
                decimal mmo1;
                string qr2;
                // Method 0 takes a percentage of salary. With Signal 1, amount 5 and salary
                // 400000, SQLite gets 1*salary*0.05, which is 20000. The fraction is written into
                // the SQL text as a literal.
                switch (code_cod1)
                {
                    case 0:
                        // The NOT IN test on emp_no || usr_id skips employees who already have a
                        // line for this code, so running this again adds no duplicates.
                        if (Convert.ToInt32(dr_job["job_id"]) != 0)
                            dview1 = creatDataView(" select emp_no,usr_id," + sal_nu + "*salary*" +
                            (Convert.ToDecimal(v_coding[r1]["amount"]) / 100) +
                               " as mc_money," + Convert.ToString(dr_job["cod_id"]) + " as cod_id from main_info where job_id=" +
                               Convert.ToString(dr_job["job_id"]) +" and emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id="+ Convert.ToString(dr_job["cod_id"]) + ")");
                        else
                            dview1 = creatDataView(" select emp_no,usr_id," + sal_nu + "*salary*" +
                           (Convert.ToDecimal(v_coding[r1]["amount"]) / 100) +
                              " as mc_money," + Convert.ToString(dr_job["cod_id"]) + " as cod_id from main_info "+
                             " where  emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");


                        // Each result row becomes one insert appended to qr1. When the query
                        // returns no rows, qr1 stays empty.
                        for (int i = 0; i < dview1.Count; i++)
                        {
                                
                            mmo1 = Convert.ToDecimal(dview1[i]["mc_money"]);
                            // The (long) cast drops any fraction, so 20000.75 is stored as 20000.
                            // mc_money and orgn_mony start equal, with tab_no 1 and stop_cod and
                            // rec_stut 0.
                            qr2 = "insert into count_dtalis(id_sal,emp_no,usr_id, mc_money, orgn_mony, cod_id,tab_no, stop_cod,rec_stut ) values(" +
                            Convert.ToString(++nid) + "," + Convert.ToString(dview1[i]["emp_no"]) + "," + Convert.ToString(dview1[i]["usr_id"]) + "," + Convert.ToString((long)mmo1) + "," +
                            Convert.ToString((long)mmo1) + "," + Convert.ToString(dview1[i]["cod_id"]) + ",1,0,0);";
                            qr1 += qr2;
                        }
                        break;
                    // Method 1 is a fixed amount times Signal's result, so an amount of 25000 with
                    // Signal 1 gives 25000 for every employee selected.
                    case 1:
                         if (Convert.ToInt32(dr_job["job_id"]) != 0)
                        dview1 = creatDataView(" select emp_no,usr_id," + sal_nu + "*" +
                            (Convert.ToDecimal(v_coding[r1]["amount"])) +
                               " as mc_money," + Convert.ToString(dr_job["cod_id"]) + " as cod_id from main_info where job_id=" +
                               Convert.ToString(dr_job["job_id"]) + "  and emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");
                         else
                         dview1 = creatDataView(" select emp_no,usr_id," + sal_nu + "*" +                             
                            (Convert.ToDecimal(v_coding[r1]["amount"])) +
                           " as mc_money," + Convert.ToString(dr_job["cod_id"]) + " as cod_id from main_info where emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");
                            

                        for (int i = 0; i < dview1.Count; i++)
                        {
                            mmo1 = Convert.ToDecimal(dview1[i]["mc_money"]);
                            qr2 = "insert into count_dtalis(id_sal,emp_no,usr_id, mc_money, orgn_mony, cod_id,tab_no, stop_cod,rec_stut ) values(" +
                            Convert.ToString(++nid) + "," + Convert.ToString(dview1[i]["emp_no"]) + "," + Convert.ToString(dview1[i]["usr_id"]) + "," + Convert.ToString((long)mmo1) + "," +
                            Convert.ToString((long)mmo1) + "," + Convert.ToString(dview1[i]["cod_id"]) + ",1,0,0);";
                            qr1 += qr2;
                        }
                        break;
                    // Method 3 takes each employee's tax from tax() and negates it, so a tax of
                    // 12000 is stored as -12000. count_sum_all_emp adds cut_sum, so deductions
                    // have to be negative.
                    case 3:
                       if (Convert.ToInt32(dr_job["job_id"]) != 0)
                        dview1 = creatDataView(" select emp_no,usr_id, salary, mar_status, sex_no, hsb_emp, child_no, birth_dat,"+Convert.ToString(dr_job["cod_id"])+ " as cod_id" +                            
                               " from main_info where job_id=" +
                               Convert.ToString(dr_job["job_id"]) + "  and emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");
                       else
                        dview1 = creatDataView(" select emp_no,usr_id,salary, mar_status, sex_no, hsb_emp, child_no, birth_dat, " +Convert.ToString(dr_job["cod_id"])+
                          " as cod_id from main_info where emp_no || usr_id not in (select emp_no || usr_id from count_dtalis where cod_id=" + Convert.ToString(dr_job["cod_id"]) + ")");

                        for (int i = 0; i < dview1.Count; i++)
                        {
                            mmo1 = -tax(Convert.ToDecimal(dview1[i]["salary"]), Convert.ToInt32(dview1[i]["mar_status"]), Convert.ToInt32(dview1[i]["sex_no"]), Convert.ToInt32(dview1[i]["hsb_emp"]), Convert.ToInt32(dview1[i]["child_no"]), Convert.ToDateTime(dview1[i]["birth_dat"]));
                            // A zero tax makes no line at all.
                            if (mmo1 == 0) continue;
                            qr2 = "insert into count_dtalis(id_sal,emp_no,usr_id, mc_money, orgn_mony, cod_id,tab_no, stop_cod,rec_stut ) values(" +
                            Convert.ToString(++nid) + "," + Convert.ToString(dview1[i]["emp_no"]) + "," + Convert.ToString(dview1[i]["usr_id"]) + "," + Convert.ToString((long)mmo1) + "," +
                            Convert.ToString((long)mmo1) + "," + Convert.ToString(dview1[i]["cod_id"]) + ",1,0,0);";
                            qr1 += qr2;
                        }
                        break;                 
                 }
                 // For any co_meth_no other than 0, 1 or 3, no case matches and qr1 reaches this
                 // call empty.
                 exeut_qu(qr1);
             }

            // Records the job now applied, so the next change or deletion of this row removes
            // exactly these lines.
            dr_job["job_id1"] = Convert.ToInt32(dr_job["job_id"]);
            // Totals are recomputed whenever lines were removed or added.
            count_sum_all_emp();
        }

        /// <summary>
        /// Stops or restarts every count_dtalis line of a code, depending on the code's flag for
        /// the payroll month taken from contr_var[13][1]. The month picks a column: March gives m03
        /// and October gives m10. Lines stay active only when that column is 1 and hide is not 1.
        /// </summary>
        static private void chang_cod_id_stut(DataRowView dr_cod)
        {
            DateTime dad = Convert.ToDateTime(contr_var[13][1]);
            string m_name = "m";

            if (dad.Month > 9)
                m_name += Convert.ToString(dad.Month);
            else
                m_name +="0"+ Convert.ToString(dad.Month);
            // An empty month flag is stored as 0, so the code's lines are stopped.
            if (Convert.ToString(dr_cod[m_name]) == "")
                dr_cod[m_name] = 0;
            if (Convert.ToInt32(dr_cod[m_name]) != 1 || Convert.ToInt32(dr_cod["hide"]) == 1)
                exeut_qu("update count_dtalis  set stop_cod=1 where cod_id=" + Convert.ToString(dr_cod["cod_id"]));
            else
                exeut_qu("update count_dtalis  set stop_cod=0 where cod_id=" + Convert.ToString(dr_cod["cod_id"]));
            count_sum_all_emp();
        }

        /// <summary>
        /// Called after count_dtalis lines change, so that main_info totals reflect the new lines,
        /// the stopped ones and the deleted ones.
        /// </summary>
        static private void count_sum_all_emp()
        {
            // Pumps pending window messages and advances the progress bar pb by one step before
            // running the update.
            Application.DoEvents();
            pb.PerformStep();
            // Sums each employee's active lines by code type: 1 into mot_sum, -1 into cut_sum and
            // 2 into salary1. Lines with stop_cod 1 or rec_stut 3 are skipped. IFNULL gives 0 rather than NULL
            // to an employee with no lines. The final statement must run after the three sums,
            // since it reads them. cut_sum is added, not subtracted, so deductions must be stored
            // as negative amounts. For example, salary 500000, salary1 0, mot_sum 100000 and
            // cut_sum -30000 give all_salary 600000 and end_salary 570000. Only employees with
            // stop_sal = 0 get new totals; the three sums are refreshed for everyone.
            string qr2 = "update  main_info  "+
                " set mot_sum= IFNULL( (SELECT  SUM(mc_money)  "+
                "FROM count_dtalis t " +
                "INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=1 and t.stop_cod<>1 and t.rec_stut<>3 "+
                "where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id " +
                "group by t.emp_no || t.usr_id),0);" +
                "update  main_info  set cut_sum= IFNULL( (SELECT  SUM(mc_money) " +
                "FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=-1 "+
                " and t.stop_cod<>1 and t.rec_stut<>3 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id " +
                "group by t.emp_no || t.usr_id),0); "+
                "update  main_info  set salary1= IFNULL( (SELECT  SUM(mc_money)  " +
                "FROM count_dtalis t " +
                "INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=2 and " +
                " t.stop_cod <>1 and t.rec_stut<>3 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id " +
                "group by t.emp_no || t.usr_id),0) ;UPDATE  main_info SET " +
                "all_salary=salary+salary1+mot_sum,"+
                "end_salary= salary+salary1+mot_sum+cut_sum WHERE stop_sal = 0;";
            // All four statements go in a single exeut_qu call and run in the order written.
            exeut_qu(qr2);
        }
        
        /// <summary>
        /// Saves the current row of the master grid for what is on screen, together with its
        /// details, inside one transaction. When the coding grid is active in section 10 the
        /// info_ma grid is saved instead. Otherwise the active grid's master is saved, or the
        /// active grid itself when it has none. Returns false without saving if stop_evnt is
        /// already set or stop_sys__msg() returns true.
        /// </summary>
        public static bool savrecoftab()
        {
            if (stop_evnt || stop_sys__msg()) return false;
            bool succ = true;
            stop_evnt = true;
            int curgrid = -1;
            int work_gr_id = get_g_id("coding");
            if (work_gr_id != -1 && grids[work_gr_id] == activg && cur_sec_id == 10)
                curgrid = get_g_id("info_ma");
            else curgrid = get_g_id(Convert.ToString(g_prop.Rows[Convert.ToInt32(activg.Tag)]["parent"]));
            if (curgrid == -1)
                curgrid = Convert.ToInt32(activg.Tag);
            DataView grids2 = (DataView)grids[curgrid].DataSource;
            // An empty view is reported as saved without opening the connection.
            if(grids2.Count==0)
            {
                stop_evnt = false;
                return true;
            }
            // The transaction covers everything savcurrec does for this row. On any exception it
            // is rolled back and the exception is rethrown.
            sqlit_con.Open();
            SQLiteTransaction trans = sqlit_con.BeginTransaction();
            // Only the master's current row is saved here; savcurrec saves its detail rows with
            // it. A failure is rolled back and frees the connection and the grids before it is shown.
            try { savcurrec(curgrid, Convert.ToInt32(g_prop.Rows[curgrid]["currow"])); }
            catch { trans.Rollback(); sqlit_con.Close(); stop_evnt = false; throw; }

            trans.Commit();
            sqlit_con.Close();

            if (!succ)
            {
                msgForm mysms = new msgForm(4, "  لم يتم الخزن لان بعض القيود بياناتها خاطئة ");
                mysms.ShowDialog();
            }

            else
            {
                // On success a confirmation dialog is shown before returning.
                msgForm mysms = new msgForm(4, "  تم الخزن ");
                mysms.ShowDialog();
            }
            stop_evnt = false;
            return succ;

        }

        /// <summary>
        /// Calls savonetab for every grid without a parent. Detail grids are saved through their
        /// masters.
        /// </summary>
        static bool savalltab()
        {
            bool succ = false;
            for (int i = 0; i < grids.Count; i++)
            {
                if (Convert.ToString(g_prop.Rows[i]["parent"]) == "")
                {
                    savonetab(i, true);
                }
                
            }
            return succ;
        }
        /// <summary>
        /// Saves every changed row of a grid's master, or of the grid itself when it has no master,
        /// in one transaction. Afterwards it clears the row filter, resets the g_change flags and
        /// restores the current row in the grid and in comboBox1.
        /// </summary>
        static private void savonetab(int gno,bool all_tab)
        {
            stop_evnt = true;
            DataView grids1;
            bool succ = false;
            // A detail grid is redirected to its master, since detail rows are saved along with
            // their master rows.
            int nonoparent = get_g_id(Convert.ToString(g_prop.Rows[gno]["parent"]));
            if (nonoparent != -1) 
            {
                gno = nonoparent;
            }

            grids1 = (DataView)grids[gno].DataSource;
            // The current row is kept before saving because deletions shift row positions.
            int rcu = Convert.ToInt32(g_prop.Rows[gno]["currow"]);
            sqlit_con.Open();
            SQLiteTransaction trans = sqlit_con.BeginTransaction();
            for (int j = 0; j < grids1.Count; j++)
            {
                // Rows with stut 0 are unchanged and are skipped.
                // A deleted row leaves the view, and the next row takes its index.
                if (Convert.ToInt32(grids1[j]["stut"]) != 0)
                {
                    int cnt = grids1.Count;
                    try { savcurrec(gno, j); }
                    catch { trans.Rollback(); sqlit_con.Close(); stop_evnt = false; throw; }
                    // Steps back by the number of rows removed. Say j is 2, the count was 5 and is
                    // now 4: j becomes 1, and the loop's j++ brings it back to 2, the row that
                    // moved up.
                    j -= cnt - grids1.Count;
                }

            }
            trans.Commit();
            sqlit_con.Close();
            // save or not save
            grids1.RowFilter = "";
            if (!succ)
            {
                
                // Resets g_change on the saved grid and on each of its detail grids.
                g_prop.Rows[gno]["g_change"] = false;
                string sefect = Convert.ToString(g_prop.Rows[Convert.ToInt32(grids[gno].Tag)]["g_efct"]);
                if (sefect != "")
                {
                    for (int j = 0; j < sefect.Length; j += 3)
                    {
                        g_prop.Rows[Convert.ToInt32(sefect.Substring(j, 3))]["g_change"] = false;
                    }
                }
            }
            // A grid with no current row stored (-1: never entered) keeps its current cell. When
            // the last row was deleted, the row before it is current.
            rcu = Math.Min(rcu, grids1.Count - 1);
            if (rcu >= 0)
                grids[gno].CurrentCell = grids[gno][0, rcu];
            g_prop.Rows[gno]["currow"] = rcu;
            // When comboBox1 on mainp is visible, it follows the current main_info row.
            ComboBox mcbx1 = (ComboBox)mainp.Controls["comboBox1"];
            if (mcbx1.Visible && grids1.Table.TableName == "main_info")
                mcbx1.SelectedIndex = rcu;
            stop_evnt = false;
        }
        /// <summary>
        /// Writes one row and its detail rows according to stut. Updates and deletes are collected
        /// in qrty and run near the end, while inserts go through insert_qu at the point they are
        /// reached. In section 6, job_coding and coding rows first rebuild or stop their
        /// count_dtalis lines. Deleting a master deletes or drops its details as well.
        /// </summary>
        static private void savcurrec(int gno, int row_no)
        {
            string qrty = "";
            bool stop_emp=false;
            int Gi,i1;
            string sefct = "";
            DataView grads = (DataView)grids[gno].DataSource;
            // A row with an empty stut is left alone.
            if (Convert.ToString(grads[row_no]["stut"]) == "") { }
            else
            {
                // Rows with stut 4 are never written.
                if (Convert.ToInt32(grads[row_no]["stut"]) == 4) return;
                sefct = Convert.ToString(g_prop.Rows[Convert.ToInt32(grids[gno].Tag)]["g_efct"]);
                // check/////////////
                DataView grads2;
                // If any detail row has stut 4, neither the master nor any of its details is
                // saved.
                if (sefct != "")
                {
                    for (Gi = 0; Gi < sefct.Length; Gi += 3)
                    {
                        i1 = Convert.ToInt32(sefct.Substring(Gi, 3));
                        grads2 = (DataView)grids[i1].DataSource;
                        for (int j = 0; j < grads2.Count; j++)
                        {
                            if (Convert.ToInt32(grads2[j]["stut"]) == 4)
                            {
                                stop_emp = true;
                                break;
                            }
                        }
                        if (stop_emp) break;
                    }
                }
                if (stop_emp) return;
                // save row
                int cusr_id = 0;
                // usr_id is taken only from a main_info row. For any other master, cusr_id stays 0
                // in the detail filters below.
                if (grads.Table.TableName == "main_info")
                {
                    cusr_id = Convert.ToInt32(grads[row_no]["usr_id"]);
                }
                bool changekey = false;
                int mord2;
                int getoid1;
                
                // mord2 is the pending action. getoid1 is orgstut, where 1 means the row was never
                // stored.
                mord2 = Convert.ToInt32(grads[row_no]["stut"]);
                getoid1=Convert.ToInt32( grads[row_no]["orgstut"]);
                switch (mord2)
                {
                    case 1:
                        
                        // In section 6 the pay lines are rebuilt before the coding row itself is
                        // written.
                        if(cur_sec_id==6)
                        {
                            if(grads.Table.TableName== "job_coding")
                            {
                                chang_cod_id_job(grads[row_no],false);
                            }
                            else if( grads.Table.TableName== "coding")
                            {
                                chang_cod_id_stut(grads[row_no]);
                            }
                        }
                       
                        // changekey means the master is new, so every changed detail row below is
                        // inserted regardless of its own stut.
                        insert_qu(grads[row_no], gno);                        
                        set_ico_img(grads, row_no, 0);
                        changekey = true;
                        break;
                    case 2:
                        if (cur_sec_id == 6)
                        {
                            if (grads.Table.TableName == "job_coding")
                            {
                                chang_cod_id_job(grads[row_no],false);
                            }
                            else if (grads.Table.TableName == "coding")
                            {
                                chang_cod_id_stut(grads[row_no]);
                            }
                        }

                        // The update text waits in qrty and runs after the detail rows are
                        // handled.
                        qrty += updat_qu(grads[row_no], gno);
                        set_ico_img(grads, row_no, 0);
                        break;
                    case 3:
                        // In section 6 a job_coding row also has its lines removed and is deleted
                        // from the view here. Other deleted masters leave the view in the detail
                        // block below, and only if they have detail grids and were stored.
                        qrty += delet_qu(grads, gno, row_no);

                        if (grads.Table.TableName == "job_coding" && cur_sec_id==6)
                        {
                            chang_cod_id_job(grads[row_no], true);
                            grads[row_no].Delete();
                        }
                        break;
                }
                // save child rows
                if (sefct != "")
                {
                    if (mord2 != 3)
                    {
                        for (Gi = 0; Gi < sefct.Length; Gi += 3)
                        {
                            i1 = Convert.ToInt32(sefct.Substring(Gi, 3));
                            grads2 = (DataView)grids[i1].DataSource;
                            if (grads2.Count == 0) continue;
                            if (changekey)
                            {
                                // Each pass handles row 0. The loop ends only once the handled row
                                // no longer matches the stut<>0 filter.
                                grads2.RowFilter = "stut<>0 and emp_no=" + Convert.ToString(grads[row_no]["emp_no"]) + " and usr_id=" + Convert.ToString(cusr_id);
                                while (grads2.Count > 0)
                                {
                                    insert_qu(grads2[0], i1);
                                    set_ico_img(grads2, 0, 0);
                                }
                                continue;
                            }
                            grads2.RowFilter = "stut<>0  and  emp_no=" + Convert.ToString(grads[row_no]["emp_no"]) + " and usr_id=" + Convert.ToString(cusr_id);
                            // Same loop for an existing master: each changed detail row is
                            // inserted, updated or deleted according to its own stut.
                            while (grads2.Count > 0)
                            {
                                switch (Convert.ToInt32(grads2[0]["stut"]))
                                {
                                    case 1:
                                        insert_qu(grads2[0], i1);
                                        set_ico_img(grads2, 0, 0);
                                        break;
                                    case 2:
                                        qrty += updat_qu(grads2[0], i1);
                                        set_ico_img(grads2, 0, 0);
                                        break;
                                    case 3:

                                        qrty += delet_qu(grads2, i1, 0);
                                        grads2[0].Delete();
                                        break;
                                }
                            }

                        }

                    }
                    else// mord2==3
                    {//delete detail wuith master
                        // For a stored master, delet_child_qu removes its details using the first
                        // detail row's emp_no and cusr_id, and then the master row is deleted.
                        if (getoid1 != 1)// mast is okay in database
                        {
                            for (Gi = 0; Gi < sefct.Length; Gi += 3)
                            {
                                i1 = Convert.ToInt32(sefct.Substring(Gi, 3));
                                grads2 = (DataView)grids[i1].DataSource;
                                if (grads2.Count > 0) delet_child_qu(grads2, i1, Convert.ToInt32(grads2[0]["emp_no"]), cusr_id);
                            }
                            // delete master row
                            grads[row_no].Delete();

                        }
                        else//  mast is not okay in database
                        {
                            // For a master that was never stored, its detail rows exist only in
                            // the views. They are ended and deleted one by one, and any failure to
                            // delete is ignored.
                            for (Gi = 0; Gi < sefct.Length; Gi += 3)
                            {
                                i1 = Convert.ToInt32(sefct.Substring(Gi, 3));
                                grads2 = (DataView)grids[i1].DataSource;
                                while (grads2.Count > 0)
                                {
                                    grads2[0].EndEdit();
                                    try
                                    {
                                        grads2[0].Delete();
                                    }
                                    catch { }
                                }
                            }

                        }
                    }
                }

                // A deleted master has left the view: its grids are not re-filtered on it.
                if (sefct != "" && mord2 != 3)
                {
                    // Detail views go back to showing all of this master's rows, hiding rows
                    // marked for deletion and, where the table has stop_cod, stopped pay lines.
                    for (Gi = 0; Gi < sefct.Length; Gi += 3)
                    {
                        i1 = Convert.ToInt32(sefct.Substring(Gi, 3));
                        grads2 = (DataView)grids[i1].DataSource;
                        if(grads2.Table.Columns.Contains("stop_cod")) 
                        grads2.RowFilter = "emp_no=" + Convert.ToString(grads[row_no]["emp_no"]) + " and stut<>3 and usr_id=" + cusr_id+ " and stop_cod<>1";
                        else
                            grads2.RowFilter = "emp_no=" + Convert.ToString(grads[row_no]["emp_no"]) + " and usr_id=" + cusr_id;
                    }
                }
                // Runs the collected update and delete text in one call. It is empty when only
                // inserts happened.
                exeut_qu(qrty);
                // A deleted master's grids are refilled on the row now current, as a pick in the
                // combo does, and the combo shows that row (Mono's grid moves it one row on).
                if (sefct != "" && mord2 == 3)
                {
                    main_cont(grids[gno], 2);
                    // stop_evnt is raised again after main_cont, so the rest of this method and
                    // the caller continue with it set.
                    stop_evnt = true;
                    ComboBox mcbx1 = (ComboBox)mainp.Controls["comboBox1"];
                    if (mcbx1.Visible && grads.Table.TableName == "main_info" && grads.Count > 0)
                        mcbx1.SelectedIndex = Convert.ToInt32(g_prop.Rows[gno]["currow"]);
                }
            }

        }
       
        /// <summary>
        /// Reloads one row of a view from its table and marks it unchanged. Columns 0 to 2 are not
        /// reloaded. A table with columns a, b, c, x, y gives "select x,y from" the table.
        /// main_info rows are matched on emp_no and usr_id, and other tables on the column at fno.
        /// Rows with rec_stut 3 are ignored.
        /// </summary>
        static private void get_dv(DataView gds2, int currow1,int fno)
        {
            string qr1 = "";
            DataTable dt2 = new DataTable();
            for (int j = 3; j < gds2.Table.Columns.Count; j++)
            {
                qr1 += gds2.Table.Columns[j].ColumnName;
                if (j + 1 < gds2.Table.Columns.Count)
                    qr1 += ",";
            }
            if (currow1 < 0)
                qr1 = " select " + qr1 + " from " + gds2.Table.TableName +
                    " where rec_stut<>3";
            else
            if (gds2.Table.TableName == "main_info")
                qr1 = " select " + qr1 + " from " + gds2.Table.TableName +
                   " where emp_no=" + Convert.ToString(gds2[currow1]["emp_no"]) +
                   "  and rec_stut<>3 and usr_id=" + Convert.ToString(gds2[currow1]["usr_id"]);
            else
            qr1 = " select " + qr1 + " from " + gds2.Table.TableName +
                    " where " + gds2.Table.Columns[fno].ColumnName + "=" +
                    Convert.ToString(gds2[currow1][fno])+ " and rec_stut<>3"; 
            SQLiteDataAdapter sdadp = new SQLiteDataAdapter();
            sdadp.SelectCommand = new SQLiteCommand();
            // The select runs on the connection returned by local_con().
            sdadp.SelectCommand.Connection = local_con();
            sdadp.SelectCommand.CommandText = qr1;
            sdadp.Fill(dt2);
            // Result column i-3 fills row column i, so result column 2 goes into column 5. Only
            // the first result row is read.
            for (int i = 3; i < gds2.Table.Columns.Count; i++)
                gds2[currow1][i] = dt2.DefaultView[0][i - 3];
            gds2[currow1].EndEdit();
            set_ico_img(gds2, currow1, 0);
        }

        /// <summary>
        /// Cancels unsaved edits to the current row of the active grid's master, or of the active
        /// grid when it has no master. Then it redraws through main_cont mode 2, resets rowerr and
        /// calls enbl_con(3, true). Does nothing while stop_evnt is set.
        /// </summary>
        public static void cncel_cur_rec()
        {
            int m_id = -1;
            if (stop_evnt) return;
            stop_evnt = true;
            
            int back_f = get_g_id(Convert.ToString(g_prop.Rows[Convert.ToInt32(activg.Tag)]["parent"]));
            if (back_f != -1)
                m_id = back_f;
            else m_id = Convert.ToInt32(activg.Tag);
            DataView data_v = (DataView)grids[m_id].DataSource;
            strt_cncel_cur_rec(m_id, Convert.ToInt32(g_prop.Rows[m_id]["currow"]));

            cncl_ch = true;
            main_cont(grids[m_id], 2);
            rowerr = 0;
            enbl_con(3, true);
            stop_evnt = false;
        }

        /// <summary>
        /// Rolls back one row of grid g_id. A negative currow1 drops the row add_rec appended. A
        /// row never stored is removed along with every detail row in view. A stored row is
        /// reloaded from the database, together with its detail rows.
        /// </summary>
        private static void strt_cncel_cur_rec(int g_id, int currow1)
        {
            DataView data_v = (DataView)grids[g_id].DataSource;
            if(currow1<0)
            {
                // add_rec always appends at the end, so the last row is the one being added.
                data_v.Delete(data_v.Count - 1);
                if (data_v.Count > 0)
                g_prop.Rows[g_id]["currow"] = data_v.Count - 1;
            }
            else
            {
                if (data_v.Count == 0) return;
                string mchfd;
                mchfd = Convert.ToString(g_prop.Rows[g_id]["g_efct"]);
                // An unchanged row with no detail grids has nothing to undo. An empty stut skips
                // this test.
                if (Convert.ToString(data_v[currow1]["stut"]) != "")
                if (Convert.ToInt32(data_v[currow1]["stut"]) == 0 && mchfd=="")
                        return;
                int m_ed;
                DataView data_v2;
                if (Convert.ToInt32(data_v[currow1]["orgstut"]) == 1)
                {
                    if (Convert.ToInt32(g_prop.Rows[g_id]["currow"]) == currow1)
                        g_prop.Rows[g_id]["currow"] = Convert.ToInt32(g_prop.Rows[g_id]["currow"]) - 1;
                    data_v.Delete(currow1);
                    for (int i1 = 0; i1 < mchfd.Length; i1 += 3)
                    {
                        m_ed = Convert.ToInt32(mchfd.Substring(i1, 3));
                        data_v2 = (DataView)grids[m_ed].DataSource;
                        // Every row currently in each detail view is removed, because a master
                        // that was never stored can have no stored details.
                        while (data_v2.Count > 0)
                        {
                            data_v2.Delete(0);
                        }
                    }

                }
                else
                {
                    // A stored row has its error marks cleared and is reloaded from the database,
                    // which can take it out of a view filtered on changed rows.
                    for (int i = 0; i < grids[g_id].ColumnCount; i++)
                        grids[g_id].Rows[currow1].Cells[i].ErrorText = "";
                    // Column 3 holds the key for tables other than main_info, the same column
                    // add_rec fills.
                    get_dv(data_v, currow1,3);
                    for (int i1 = 0; i1 < mchfd.Length; i1 += 3)
                    {
                        m_ed = Convert.ToInt32(mchfd.Substring(i1, 3));
                        data_v2 = (DataView)grids[m_ed].DataSource;
                        if (data_v2.Count == 0) continue;
                        for (int j = 0; j < data_v2.Count; j++)
                        {
                            grids[m_ed].Rows[j].ErrorText = "";
                            if (Convert.ToInt32(data_v2[j]["orgstut"]) == 1)
                            {
                                // New detail rows are dropped. The j-- makes the loop look again
                                // at the row that moved into index j.
                                data_v2.Delete(j);
                                j--;
                            }
                            else
                            if (Convert.ToInt32(data_v2[j]["stut"]) != 0)
                                get_dv(data_v2, j,3);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Marks count_dtalis rows through set_ico_img. Passing 0 and 0 marks every row with mode
        /// 2. Passing -1 and -1 marks rows whose cod_id is missing from v_vac_cod. Passing tab_no
        /// -1 marks rows of that cod_id. Any other tab_no marks rows with that tab_no and ignores
        /// cod_id, so (5, 9) marks all tab_no 5 rows. The last three cases use mode -1.
        /// </summary>
        private static void del_cod_id(int tab_no,int cod_id)
        {
            int zam = 0;
            zam = get_g_id("count_dtalis");
            DataView data_v2 = (DataView)grids[zam].DataSource;
            int j;
            if (tab_no==0 && cod_id == 0)//all
                for (j = 0; j < data_v2.Count; j++)
                {
                    set_ico_img(data_v2,j, 2);
                }
            else
            if (tab_no == -1 && cod_id == -1)//not
            {
                int r1 = -1;
                
                for (j = 0; j < data_v2.Count; j++)
                {
                    // Find returns -1 when the code is not in v_vac_cod.
                    r1 = v_vac_cod.Find(Convert.ToInt32(data_v2[j]["cod_id"]));
                    if (r1 == -1)
                    {
                        set_ico_img(data_v2, j, -1);
                    }

                }
            }
            else
            if (tab_no == -1)
                for (j = 0; j < data_v2.Count; j++)
                {
                    // Only rows whose cod_id equals the argument are marked. A code with no rows
                    // marks nothing.
                    if (Convert.ToInt32(data_v2[j]["cod_id"]) == cod_id)
                    {
                        set_ico_img(data_v2,j, -1);
                    }

                }

            else
            {
                for (j = 0; j < data_v2.Count; j++)
                {
                    // cod_id plays no part in this case.
                    if (Convert.ToInt32(data_v2[j]["tab_no"]) == tab_no)
                    {
                        set_ico_img(data_v2,j, -1);
                    }

                }

            }
        }        
        
    }
}
