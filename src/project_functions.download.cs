/*
 * Pulls two kinds of updates from a SQL Server database and applies them locally: data changes
 * that end up in a SQLite store, and a new copy of the program itself. stgetfromserver calls the
 * stored procedure gfromserver with values taken from contr_var and receives a timestamp and a
 * table of instruction texts. It runs them through exe_instr when the call succeeds, or parks them
 * in temp_save for the next successful run, and then recomputes salary totals in one SQLite
 * transaction. getexefromserver follows the same pattern with gexefromserver, but for binary
 * chunks: savexechnk and getexechnk keep partial downloads in numbered files until the whole
 * executable can be written and started. chk_reg tests three registry values, and the remaining
 * methods load or read settings held in contr_var.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.SuperGrid.Style;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.Editors;
using iTextSharp.text.xml;
using DevComponents.DotNetBar.Schedule;
using System.Diagnostics;
using iTextSharp.text.pdf;

namespace gensalary2019
{
    public partial class project_functions
    {
        /// <summary>
        /// Runs in three stages that share info1 and conctsucc: fetch from the server, apply or
        /// buffer the rows locally, then recalculate the salary tables. It updates the shared title
        /// label and pb progress bar while it works, and puts the title back at the end.
        /// </summary>
        static private void stgetfromserver()
        {
            // The current caption is kept here and restored once all stages finish, so the waiting
            // message shown during the download is temporary.
            string tmp_title = title.Text;
            title.Text = " جاري تنزيل البيانات من السيرفر...الرجاء الانتظار وعدم اطفاء الحاسبة";
            title.Refresh();
            pb.Visible = true;
            SqlDataReader sqldat = null;
            bool conctsucc = false;
            DataTable info1 = new DataTable();
            int succ = 0;
            // dat1 starts as the local clock time, but a successful read replaces it with the
            // server's timestamp before anything stores it.
            DateTime dat1 = DateTime.Now;
            SqlCommand conn = new SqlCommand();
            conn.Connection = server_con();
            // Captured before the call so the buffering branch can write the same value back to
            // slot 29. Only the success branch writes "0" to that slot.
            int saved_var29 = Convert.ToInt32(contr_var[29][1]);
            try
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.CommandText = "gfromserver";
                // Slots 0, 3, 11 and 12 supply the procedure's inputs. Later steps write a new
                // timestamp to slot 11 and a row id to slot 12, which lets the next request resume
                // from that point.
                conn.Parameters.Add("@usr_id", SqlDbType.Int).Value = Convert.ToInt32(contr_var[0][1]);
                conn.Parameters.Add("@pasword", SqlDbType.VarChar, 100).Value = Convert.ToString(contr_var[3][1]);
                conn.Parameters.Add("@Modf_da", SqlDbType.DateTime2).Value = Convert.ToDateTime(contr_var[11][1]);
                conn.Parameters.Add("@rec_id", SqlDbType.Int).Value = Convert.ToInt32(contr_var[12][1]);
                // The procedure's return code is read through a ReturnValue parameter and not
                // through a result set.
                SqlParameter erro_id = new SqlParameter("@err", SqlDbType.Int);
                erro_id.Direction = ParameterDirection.ReturnValue;
                conn.Parameters.Add(erro_id);
                conn.Connection.Open();
                sqldat = conn.ExecuteReader();
                // When the return value comes back empty, succ stays 0 and the normal read path
                // below is taken.
                if (Convert.ToString(erro_id.Value) != "")
                    succ =(int) erro_id.Value;
                // Code 1 drops the reader and calls getservernam. Code 3 sets stop_sys to 6 and
                // shows the stop message without reading any results.
                if (succ == 1)
                {
                    sqldat= null;
                    getservernam();
                }
                if (succ == 3)
                {
                    stop_sys = 6;
                    stop_sys__msg();
                }
                else
                {
                    // The bar is reset to 10 on a 1 to 100 scale, and each PerformStep adds 10.
                    pb.Minimum = 1;
                    pb.Maximum = 100;
                    pb.Value = 10;
                    pb.Step = 10;
                    
                    // The first result set holds one row whose first column is the server
                    // timestamp. The second result set is loaded into info1: column 0 is a row id
                    // and column 1 is an instruction text.
                    sqldat.Read();
                    dat1 = Convert.ToDateTime(sqldat.GetValue(0));
                    pb.PerformStep();
                    sqldat.NextResult();
                    info1.Load(sqldat);
                    pb.PerformStep();
                    conctsucc = true;
                    // When slot 15 holds a positive number, slot 16 is reset to "0". stop_sys is
                    // cleared only on this path.
                    if (Convert.ToInt32(contr_var[15][1]) > 0)
                        sav_contr_var("0", 16);
                    stop_sys = 0;
                }
            }
            catch (SqlException)
            {
                // Setting conctsucc is not needed here because it is still false at this point.
                // Any rows already in info1 therefore go to the buffering branch.
                MessageBox.Show("لا يوجد اتصال بالسيرفر سوف يكمل التحديث بعد الاتصال بالسيرفر");
            }
            catch (Exception)
            {
                // Any other failure also leads to buffering, so instructions that were already
                // loaded are not lost.
                conctsucc = false;
                MessageBox.Show("لا يوجد اتصال بالانترنيت سوف يكمل التحديث بعد الاتصال بالانترنيت");
            }
            finally
            {
                // The connection is closed only when it is open, because a failure during Open
                // leaves it closed.
                if (conn.Connection.State == ConnectionState.Open)
                    conn.Connection.Close();
            }
            // Both branches below share this command. Its connection is opened only inside the
            // replay block.
            SQLiteCommand savon = new SQLiteCommand();
            savon.Connection = local_con();
            // Success branch: first stores the server time, then replays the buffered
            // instructions, then applies the new ones.
            if (conctsucc)
            {
                       // The seconds use "s", which is not zero-padded, so 09:05:07 is written as
                       // "09:05:7".
                       sav_contr_var(dat1.ToString("yyyy-MM-dd HH:mm:s"), 11);
                if (info1.Rows.Count >0)
                {
                    title.Text = " جاري معالجة البيانات ...الرجاء الانتظار وعدم اطفاء الحاسبة";
                    title.Refresh();
                    #region
                    // Builds a yyyy-MM-dd date by hand. For example, month 3 becomes "03" and day
                    // 12 stays "12".
                    string m = Convert.ToString(dat1.Month);
                    if (dat1.Month < 10)
                        m = "0" + Convert.ToString(dat1.Month);
                    string d = Convert.ToString(dat1.Day);
                    if (dat1.Day < 10)
                        d = "0" + Convert.ToString(dat1.Day);
                    string startd = Convert.ToString(dat1.Year) + "-" + m + "-" + d;
                    // The if statement governs only the next line, so slot 13 is written only when
                    // it is empty. The braced block after it runs every time.
                    if (Convert.ToString(contr_var[13][1]) == "")
                        sav_contr_var(startd, 13);
                    {
                        sav_contr_var("0", 29);
                        SQLiteDataReader sqlsav = null;
                        // Instructions parked by earlier failed runs are executed first, in the
                        // order the reader returns them, so they run before this run's rows. The
                        // table is then dropped and recreated, which empties it so nothing is
                        // replayed twice.
                        savon.CommandText = "select instr from temp_save";
                        savon.Connection.Open();
                        sqlsav = savon.ExecuteReader();
                        pb.Minimum = 1;
                        pb.Maximum = 100;
                        pb.Value = 10;
                        pb.Step = 10;
                        while (sqlsav.Read())
                        {
                            exe_instr(Convert.ToString(sqlsav.GetValue(0)));
                            // DoEvents keeps the window responsive during long loops. Every loop
                            // in this file that executes or writes rows calls it.
                            Application.DoEvents();
                        }
                        sqlsav.Close();
                        savon.CommandText = "DROP TABLE temp_save";
                        savon.ExecuteNonQuery();
                        savon.CommandText = "CREATE TABLE temp_save(instr text)";
                        savon.ExecuteNonQuery();
                    }
                    for (int r = 0; r < info1.Rows.Count; r++)
                    {
                        // Each new instruction comes from column 1 of the downloaded table.
                        exe_instr(Convert.ToString(info1.Rows[r][1]));
                        Application.DoEvents();
                    }
                    // After every row has been applied, slot 12 goes back to "0", so the next
                    // request is sent with a @rec_id of 0.
                    sav_contr_var("0", 12);
                    #endregion
                }
            }
                else
                {
                    // Buffering branch: each non-blank instruction is inserted into temp_save so
                    // that a later successful run can replay it. Parameters are cleared on each
                    // pass so that only one @instr is bound.
                    for (int r = 0; r < info1.Rows.Count; r++)
                    {
                        if (Convert.ToString(info1.Rows[r][1]).Trim() == "")
                            continue;
                        savon.CommandText = "insert into temp_save (instr) values(@instr)";
                        savon.Parameters.Clear();
                        savon.Parameters.AddWithValue("@instr", Convert.ToString(info1.Rows[r][1]));
                        savon.ExecuteNonQuery();

                        Application.DoEvents();
                    }
                    // Writes back the slot 29 value that was read before the server call.
                    sav_contr_var(Convert.ToString(saved_var29), 29);
                    if (info1.Rows.Count > 0)
                    {
                        // Saves column 0 of the last buffered row in slot 12. The next request
                        // sends it as @rec_id.
                        sav_contr_var(Convert.ToString(info1.Rows[info1.Rows.Count - 1][0]), 12);
                    }
                }
            if (savon.Connection.State == ConnectionState.Open)
                closconn(savon);
            title.Text = " جاري خزن البيانات ...الرجاء الانتظار وعدم اطفاء الحاسبة";
            pb.Minimum = 1;
            pb.Maximum = 100;
            pb.Value = 10;
            pb.Step = 1;
            string qus = "";
            pb.PerformStep();
            // Recalculation runs only when rul_id is not 1 and some rows arrived. The statements
            // are collected into one string, and the progress steps along the way only move the
            // bar. Nothing is executed until exeut_qu is called.
            if (rul_id != 1 && info1.Rows.Count >0)
            {
                #region
                // Employees are matched by the concatenation emp_no || usr_id. Child rows whose
                // employee is no longer in main_info are removed from each detail table.
                qus += "delete from count_dtalis where emp_no || usr_id not in (select emp_no || usr_id from main_info); ";
                pb.PerformStep();
                qus += "delete from cut_sal where emp_no || usr_id not in (select emp_no|| usr_id  from main_info); ";
                pb.PerformStep();
                qus += "delete from penalty where emp_no || usr_id not in (select emp_no || usr_id from main_info); ";
                pb.PerformStep();
                qus += "delete from thanks where emp_no || usr_id not in (select emp_no || usr_id from main_info); ";
                pb.PerformStep();
                qus += "delete from upgrd_emp where emp_no || usr_id not in (select emp_no || usr_id from main_info); ";
                pb.PerformStep();
                qus += "delete from vacations where emp_no || usr_id not in (select emp_no || usr_id from main_info); ";
                // A negative rec_stut marks a record for recalculation. An employee with a pending
                // cut_sal row is marked as well, so the later statements include them.
                qus += "update  main_info  set rec_stut=-1 where emp_no || usr_id  in ( select emp_no || usr_id from  cut_sal where rec_stut<0 );";
                pb.PerformStep();
                // For marked employees, rows with tab_no 6 or 7 and rows with tab_no 2 are cleared
                // because they are regenerated below. Rows with zero money are dropped as well.
                qus += "delete from count_dtalis    where (tab_no=6 or tab_no=7) and (emp_no || usr_id  in ( select emp_no || usr_id from  cut_sal where rec_stut<0 )  or emp_no || usr_id  in ( select emp_no || usr_id from  main_info where rec_stut<0 ));";
                pb.PerformStep();
                qus += "delete from count_dtalis    where (tab_no=2) and emp_no || usr_id  in ( select emp_no || usr_id from  main_info where rec_stut<0 ); ";
                qus += "delete from count_dtalis    where ( mc_money=0) ; ";
                pb.PerformStep();
                // Sets percentage-based amounts to salary*amount*codtyp/100 for codes that are not
                // method 1 or 6 and not code 15. For example, salary 500000, amount 10 and codtyp
                // 1 give 50000. IFNULL keeps the old value when the subquery finds no row.
                qus += "update  count_dtalis  set mc_money=IFNULL((SELECT (t.salary*d.amount*d.codtyp)/100   FROM main_info t ,count_dtalis b ,coding d where b.emp_no=t.emp_no and b.usr_id=t.usr_id and d.cod_id=b.cod_id  and d.co_meth_no<>1 and  d.co_meth_no<>6 and d.cod_id<>15 and t.rec_stut<0 and ( b.tab_no=1 or b.tab_no=4 ) and b.id_sal=count_dtalis.id_sal),mc_money);";
                pb.PerformStep();
                // Code 15 is computed in C# by get_cod_mony, using each employee's salary and
                // personal fields. One UPDATE per id_sal is added to the script.
                DataView data6 = creatDataView("SELECT  salary,mar_status,sex_no,hsb_emp,child_no,birth_dat,b.cod_id,b.id_sal  FROM main_info t , count_dtalis b where b.emp_no=t.emp_no and b.usr_id=t.usr_id  and b.cod_id=15  and t.rec_stut<0 and( b.tab_no=1 or b.tab_no=4 )");
                for (int r = 0; r < data6.Count; r++)
                {
                    qus += "update  count_dtalis  set mc_money="+get_cod_mony(Convert.ToDecimal(data6[r]["salary"]), 0, Convert.ToInt32(data6[r]["mar_status"]), Convert.ToInt32(data6[r]["sex_no"]), Convert.ToInt32(data6[r]["hsb_emp"]), Convert.ToInt32(data6[r]["child_no"]), Convert.ToDateTime(data6[r]["birth_dat"]), Convert.ToInt32(data6[r]["cod_id"])) + " where id_sal = "+ Convert.ToString(data6[r]["id_sal"]) + ";";
                    pb.PerformStep();
                }
                // Adds derived rows for marked records. Raise rows use tab_no 2 and are based on
                // diff_sal. Salary cuts and returns use tab_no equal to cut_typ and are computed
                // as amount/30*cut_days, negated for cut_typ 6; for example, salary 600000 with 3
                // days and cut_typ 6 gives -60000. Vacation rows use tab_no equal to vac_cod and
                // take the vac_cods rule that matches cod_id or job_c_id, with NOT IN excluding
                // rows that have a more specific rule. Code 16 uses the base salary, and vac_cod
                // 19 has its own branch.
                qus += " insert into count_dtalis (usr_id,emp_no,cod_id,mc_money,descrp,tab_no,rec_stut)  SELECT  t.usr_id,t.emp_no ,b.cod_id, CASE WHEN d.cod_id=15 THEN cast((t.diff_sal*b.mc_money*d.codtyp)/salary as int) ELSE  cast((t.diff_sal*d.amount*d.codtyp)/100 as int) END as mc_money, CASE WHEN f.typ_id=0 THEN 'علاوة' ELSE 'ترفبع' END,2,0  FROM main_info t ,count_dtalis b,coding d,upgrd_emp f where b.emp_no=t.emp_no  and b.usr_id=t.usr_id and f.emp_no=t.emp_no and f.usr_id=t.usr_id and t.rec_stut<0 and t.diff_sal>0 and  d.cod_id=b.cod_id  and d.co_meth_no<>1 and d.co_meth_no<>6 union  SELECT t.usr_id,t.emp_no ,16, t.diff_sal as mc_money, CASE WHEN f.typ_id=0 THEN 'علاوة' ELSE 'ترفبع' END,2,0  FROM main_info t ,upgrd_emp f where t.usr_id and f.emp_no=t.emp_no and f.usr_id=t.usr_id and t.rec_stut<0 and t.diff_sal>0  union SELECT  t.usr_id,t.emp_no ,b.cod_id, CASE WHEN f.cut_typ=6 THEN ((b.mc_money)/30)*f.cut_days*-1 ELSE ((b.mc_money)/30)*f.cut_days END as mc_money,CASE WHEN f.cut_typ=6 THEN 'قطع راتب '+ f.cut_days+' ايام' ELSE 'اعادة راتب '+ f.cut_days+' ايام' END,f.cut_typ,0 FROM  main_info t,count_dtalis b ,cut_sal f,coding d where  b.emp_no=t.emp_no and b.usr_id=t.usr_id and  b.emp_no=f.emp_no and b.usr_id=f.usr_id  and d.cod_id=b.cod_id and d.co_meth_no<>1 and d.co_meth_no<>6 and f.usr_id=t.usr_id and (t.rec_stut<0 or f.rec_stut<0) and( b.tab_no=1 or b.tab_no=4) union SELECT  t.usr_id,t.emp_no ,16, CASE WHEN f.cut_typ=6 THEN ((t.salary)/30)*f.cut_days*-1 ELSE ((t.salary)/30)*f.cut_days END as salary,CASE WHEN f.cut_typ=6 THEN 'قطع راتب '+ f.cut_days+' ايام' ELSE 'اعادة راتب '+ f.cut_days+' ايام' END,f.cut_typ,0 FROM  main_info t,cut_sal f where   t.emp_no=f.emp_no and t.usr_id=f.usr_id   and (t.rec_stut<0 or f.rec_stut<0)  union SELECT  t.usr_id,t.emp_no ,b.cod_id,cast(b.mc_money*d.amount as int) as salary,''  , f.vac_cod,0  FROM main_info t, count_dtalis b ,vacations f, vac_cods d,jobtitle s,coding b1 where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id  and t.emp_no=f.emp_no and f.vac_cod<>19 and  (t.rec_stut<0 or f.rec_stut<0) and  t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0 and cod_id<>16 and( job_c_id=d.job_c_id))) and  s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id))) union  SELECT t.usr_id,t.emp_no ,b.cod_id,cast(b.mc_money*d.amount as int) as salary,''  , f.vac_cod,0   FROM main_info t,count_dtalis b , vacations f,vac_cods d,jobtitle s ,coding b1 where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  (t.rec_stut<0 or f.rec_stut<0) and f.vac_cod<>19 and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id<>0 and d.job_c_id=s.job_c_id and f.cur_mon>= d.st_mon  and (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0  and cod_id<>16 and( job_c_id=d.job_c_id))) union  SELECT t.usr_id,t.emp_no ,b.cod_id,cast(b.mc_money*d.amount as int) as salary,''  , f.vac_cod,0  FROM main_info t,count_dtalis b ,  vacations f,vac_cods d,jobtitle s ,coding b1  where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  (t.rec_stut<0 or f.rec_stut<0) and f.vac_cod<>19 and   b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id)))  union  SELECT t.usr_id,t.emp_no ,b.cod_id,cast(b.mc_money*d.amount as int) as salary,''  , f.vac_cod,0   FROM main_info t,count_dtalis b , vacations f,vac_cods d,jobtitle s  ,coding b1  where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  (t.rec_stut<0 or f.rec_stut<0) and f.vac_cod<>19 and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id  and d.job_c_id<>0 and d.job_c_id=s.job_c_id and  f.cur_mon>= d.st_mon and (f.cur_mon<=d.end_mon or d.end_mon=0)  union   SELECT t.usr_id,t.emp_no ,16,cast(t.salary*d.amount as int) as salary,''  , f.vac_cod,0   FROM main_info t ,vacations f,vac_cods d, jobtitle s  where  (t.rec_stut<0 or f.rec_stut<0) and f.vac_cod<>19 and  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=s.job_c_id) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0)  union  SELECT t.usr_id,t.emp_no ,16,cast(t.salary*d.amount as int) as salary,''  , f.vac_cod,0  FROM main_info t ,vacations f,vac_cods d,jobtitle s where  (t.rec_stut<0 or f.rec_stut<0) and f.vac_cod<>19 and  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=0) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0))  union  SELECT t.usr_id,t.emp_no ,d.cod_id,cast(t.salary*d.amount as int) as salary,''  , f.vac_cod,0  FROM main_info t ,vacations f,vac_cods d where  (t.rec_stut<0 or f.rec_stut<0) and d.amount<>0 and f.vac_cod=19 and  t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod   and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0)   order by salary ; ";
                // For employees with vac_cod 19, this keeps only the rows whose cod_id has a
                // matching vac_cods rule for code 19 in the current month range, and deletes the
                // rest.
                qus += "delete from count_dtalis where emp_no || usr_id in (select emp_no || usr_id from vacations where vac_cod=19) and id_sal not in (select id_sal from count_dtalis t,vacations f,vac_cods d where t.usr_id= f.usr_id and  (t.rec_stut<0 or f.rec_stut<0)  and f.cur_mon>= d.st_mon and (f.cur_mon<=d.end_mon or d.end_mon=0) and t.emp_no=f.emp_no and f.vac_cod=19 and  d.vac_cod=f.vac_cod and d.cod_id=t.cod_id) ;";
                qus += "delete  FROM count_dtalis  where mc_money=0 ;";
                // mot_sum totals the codtyp 1 rows and cut_sum totals the codtyp -1 rows, both for
                // marked employees. A missing total becomes 0.
                qus += "update  main_info  set mot_sum= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id ),0) where rec_stut<0; ";
                pb.PerformStep();
                qus += "update  main_info  set cut_sum= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=-1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id),0) where rec_stut<0;";
                pb.PerformStep();
                // salary1 totals the codtyp 2 rows, excluding those with stop_cod 1. It has no
                // rec_stut filter, so it is recomputed for every employee.
                qus += " update  main_info  set salary1= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=2 and  t.stop_cod <>1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id),0) ;";
                // all_salary = salary + salary1 + mot_sum, and end_salary adds cut_sum to that.
                // For example, 500000 + 0 + 100000 = 600000, and with cut_sum -60000 the result is
                // 540000. Deductions therefore lower the total only when they are stored as
                // negative amounts.
                qus += "update  main_info  set all_salary=salary+salary1+mot_sum where rec_stut<0;";
                pb.PerformStep();
                qus += "UPDATE  main_info SET end_salary= all_salary+cut_sum where rec_stut<0 ;";
                pb.PerformStep();
                // The marks are cleared only after the totals are computed. Every earlier
                // statement selects on rec_stut < 0, so moving these lines up would skip the
                // recalculation.
                qus += "UPDATE  main_info SET rec_stut=0 where rec_stut<0 ;";
                pb.PerformStep();
                qus += "UPDATE  upgrd_emp SET rec_stut=0 where rec_stut<0; ";
                pb.PerformStep();
                qus += "UPDATE  cut_sal SET rec_stut=0 where rec_stut<0 ;";
                pb.PerformStep();
                qus += "UPDATE  vacations SET rec_stut=0 where rec_stut<0 ;";
                pb.PerformStep();
                qus += "UPDATE  count_dtalis SET rec_stut=0 where rec_stut<0; ";
                pb.PerformStep();
                qus += "UPDATE  swft SET rec_stut=0 where rec_stut<0 ;";
                #endregion
                // Wrapping the script in one transaction makes all of the statements commit
                // together.
                qus = "BEGIN TRANSACTION;" + qus + "COMMIT;";
                // sqlit_con is assigned in loadcontr_var, so that method must run before this one.
                sqlit_con.Open();
                exeut_qu(qus);
                
                sqlit_con.Close();
            }


            pb.Visible = false;
            title.Text = tmp_title;


        }
        /// <summary>
        /// Writes one downloaded chunk to a file whose name is the current directory with the chunk
        /// number appended and no separator. For example, C:\app and chunk 5 give C:\app5.
        /// getexechnk reads the same name. Errors during the write are ignored.
        /// </summary>
        static private void savexechnk(int i, byte[] chnk)
        {
            string path = Directory.GetCurrentDirectory();
            FileStream fsrc = null;
            BinaryWriter bwrt = null;
            fsrc = new FileStream((path + i.ToString().Trim()), FileMode.OpenOrCreate, FileAccess.Write);
            bwrt = new BinaryWriter(fsrc);
            try
            {
                bwrt.Write(chnk, 0, chnk.Length);
            }
            catch
            {
            }
            fsrc.Close();
            bwrt.Close();
        }

        /// <summary>
        /// Reads a whole chunk file into a new array and deletes the file. Any exception is
        /// swallowed, and when the file cannot be opened the result is null, which getexefromserver
        /// treats as an incomplete download.
        /// </summary>
        static private byte[] getexechnk(int i)
        {
            string path = Directory.GetCurrentDirectory();
            FileStream fsrc = null;
            byte[] chnk = null;
            BinaryReader brd = null;
            try
            {
                fsrc = new FileStream((path + i.ToString().Trim()), FileMode.Open, FileAccess.Read);
                brd = new BinaryReader(fsrc);
                chnk = new byte[(int)fsrc.Length];
                brd.Read(chnk, 0, (int)fsrc.Length);
                File.Delete(path + i.ToString().Trim());
            }
            catch
            {
            }
            if (fsrc != null) fsrc.Close();
            if (brd != null) brd.Close();
            return chnk;
        }
        /// <summary>
        /// Same protocol as stgetfromserver, but it calls gexefromserver with slots 0, 3, 23 and 22
        /// and receives binary chunks: column 0 is a row id, column 1 is the bytes and column 2 is
        /// the chunk number. It returns false only when a stored chunk is missing during assembly
        /// and true in every other case, including when the server call failed.
        /// </summary>
        static private bool getexefromserver()
        {
            string tmp_title = title.Text;
            pb.Visible = true;
            pb.Minimum = 1;
            pb.Maximum = 100;
            pb.Value = 10;
            pb.Step = 10;
            pb.PerformStep();
            SqlDataReader sqldat = null;
            bool conctsucc = false;
            DataTable info1 = new DataTable();
            DateTime dat1 = DateTime.Now;
            SqlCommand conn = new SqlCommand();
            SqlConnection con11 = new SqlConnection("Data Source=db.example,1433;Initial Catalog=<DATABASE>;User ID=<USER_ID>;Password=<PASSWORD>");
            conn.Connection = con11;
            string adrsip ;
            try
            {
                conn.CommandType = CommandType.StoredProcedure;
                conn.CommandText = "gexefromserver";
                adrsip = Convert.ToString(contr_var[23][1]);
                conn.Parameters.Add("@usersrv_id", SqlDbType.Int).Value = Convert.ToInt32(contr_var[0][1]);
                conn.Parameters.Add("@pasword", SqlDbType.VarChar, 100).Value = Convert.ToString(contr_var[3][1]);
                conn.Parameters.Add("@Modf_da", SqlDbType.DateTime2).Value = Convert.ToDateTime(contr_var[23][1]);
                conn.Parameters.Add("@rec_id", SqlDbType.Int).Value = Convert.ToInt32(contr_var[22][1]);
                 SqlParameter erro_id = new SqlParameter("@err", SqlDbType.Int);
                erro_id.Direction = ParameterDirection.ReturnValue;
                conn.Parameters.Add(erro_id);
                conn.Connection.Open();
                sqldat = conn.ExecuteReader();
                 pb.PerformStep();
                int rslt =Convert.ToInt32(conn.Parameters["@err"].Value);
                sqldat.Read();
                dat1 = Convert.ToDateTime(sqldat.GetValue(0));
                pb.PerformStep();
                sqldat.NextResult();
                info1.Load(sqldat);
                // Raises Maximum to the row count so the bar has room for one step per received
                // chunk.
                if (info1.Rows.Count > pb.Maximum)
                    pb.Maximum = info1.Rows.Count;
               
                   conctsucc = true;
                
                
                
            }

            catch (Exception)
            {
               
               
                conctsucc = false;
            }
            finally
            {
                if (conn.Connection.State == ConnectionState.Open)
                    conn.Connection.Close();
            }
            if (conctsucc)
            {
              // The server timestamp goes to slot 23, the same slot that is read for @Modf_da.
              sav_contr_var(dat1.ToString("yyyy-MM-dd HH:mm:s"), 23);
                
                #region
                if (info1.Rows.Count > 0)
                 {
                    title.Text = "جاري تحديث النظام...الرجاء الانتظار وعدم اطفاء الحاسبة";
                    title.Refresh();

                    string path = Directory.GetCurrentDirectory();
                    FileStream fsrc = null;
                    BinaryWriter bwrt = null;
                    fsrc = new FileStream((path + "/d1xw2er.exe"), FileMode.OpenOrCreate, FileAccess.Write);
                    bwrt = new BinaryWriter(fsrc);
                     // Chunks saved by earlier attempts are appended first, starting from number
                     // 1. The upper bound is the last chunk number minus (rows − 1). For example,
                     // a last chunk of 10 with 4 rows means this batch holds 7 to 10, so files 1
                     // to 6 are read. Any missing file deletes the partial exe and aborts.
                     for (int r = 1; r < (System.Convert.ToInt32(info1.Rows[info1.Rows.Count - 1][2])-(info1.Rows.Count - 1)); r++)
                 {
                        
                         byte[] chnk = getexechnk(r);
                         if (chnk == null) { bwrt.Close(); File.Delete(path + "/d1xw2er.exe"); pb.Visible = false; title.Text = tmp_title; MessageBox.Show("لم يكتمل التحديث تاكد من وجود الانترنيت واضغط التحديث مرة اخى"); return false; }
                         bwrt.Write(chnk, 0, chnk.Length);
                         pb.PerformStep();
                         Application.DoEvents();
                     }
                    
                    // The chunks from this batch are then appended in the order they were
                    // received.
                    for (int r = 0; r < info1.Rows.Count; r++)
                    {

                        byte[] chnk = (byte[])info1.Rows[r][1];
                        bwrt.Write(chnk, 0, chnk.Length);
                        pb.PerformStep();
                        Application.DoEvents();
                    }
                    fsrc.Close();
                    bwrt.Close();
                    // Slot 22 is reset and slot 24 records the running program's file name. The
                    // application then exits and starts the assembled file.
                    sav_contr_var("0", 22);
                    sav_contr_var(Path.GetFileName(Application.ExecutablePath), 24);
                    Application.Exit();
                    Process.Start(path + "/d1xw2er.exe");
                 }
                #endregion
                
            }
            else
            {
                // Failure path: each received chunk is kept in a numbered file so a later attempt
                // can reuse it. The last row id goes to slot 22, to be sent as @rec_id next time.
                for (int r = 0; r < info1.Rows.Count; r++)
                 {
                    savexechnk(System.Convert.ToInt32(info1.Rows[r][2]), (byte[])info1.Rows[r][1]);
                    pb.PerformStep();
                    Application.DoEvents();
                 }

                if (info1.Rows.Count > 0)
                {
                    sav_contr_var(Convert.ToString(info1.Rows[info1.Rows.Count - 1][0]), 22);
                }
                MessageBox.Show("لم يكتمل التحديث تاكد من وجود الانترنيت واضغط التحديث مرة اخى");

            }
            pb.Visible = false;
            title.Text = tmp_title;
            return true;

        }
        /// <summary>
        /// Returns true only when all three values exist under HKEY_CURRENT_USER and are non-empty.
        /// It stops at the first key or value that is missing. The first key is opened writable.
        /// </summary>
        public static bool chk_reg()
        {
            string keyName1 = "Control Panel\\Desktop";
            Microsoft.Win32.RegistryKey st1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName1, true);
            if (st1 == null || Convert.ToString(st1.GetValue("TilepaperScopy")) == "")
            {
                if (st1 != null)
                    st1.Close();
                return false;
            }
            string keyName = "Console";
            Microsoft.Win32.RegistryKey st = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName);
            if (st == null || Convert.ToString(st.GetValue("LinesWrapUp")) == "")
            {
                if (st != null)
                    st.Close();
                return false;
            }
            string keyName2 = "Control Panel\\Desktop\\WindowMetrics";
            Microsoft.Win32.RegistryKey st2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName2);
            if (st2 == null || Convert.ToString(st2.GetValue("IconTW")) == "")
            {
                if (st2 != null)
                    st2.Close();
                return false;
            }
            st2.Close();
            return true;


        }
        /// <summary>
        /// Order matters: the views and settings are loaded before sqlit_con is created, and
        /// stgetfromserver opens that connection later.
        /// </summary>
        public static void loadcontr_var()
        {
            creatviwes();
            loadstting();
            sqlit_con = local_con();
        }
       
        /// <summary>
        /// Stores the three texts in slots 30 to 32, then refreshes rul_id from slot 27.
        /// stgetfromserver checks rul_id to decide whether to recalculate.
        /// </summary>
        public static void savinfo1(string mintry, string univ, string colge)
        {
            sav_contr_var(mintry, 30);
            sav_contr_var(univ, 31);
            sav_contr_var(colge, 32);
            rul_id = Convert.ToInt32(contr_var[27][1]);

        }
        /// <summary>
        /// minst1, unvr1 and colg1 return slots 30, 31 and 32 as strings, the values written by
        /// savinfo1.
        /// </summary>
        public static string minst1()
        {
            return Convert.ToString(contr_var[30][1]);
        }
        public static string unvr1()
        {
            return Convert.ToString(contr_var[31][1]);
        }
        public static string colg1()
        {
            return Convert.ToString(contr_var[32][1]);
        }
    }
}
