/*
 * Runs the monthly payroll rollover and holds small helpers for saving the current screen,
 * reporting the system stop state and checking an account number. new_date_pro first advances and
 * stores the account date, then builds one SQL string covering instalments, leave lines, promotion
 * records and per-employee totals, and runs it as a single transaction. savall and new_date_pro
 * both call stop_sys__msg first and stop when it reports a block. Both also share static state
 * with the rest of the class: contr_var, stop_sys, msg_chos, stop_evnt, the progress bar pb and
 * the title caption.
 */
using System;
using System.Data;
using System.Windows;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using DevComponents.DotNetBar.Metro;

namespace gensalary2019
{
   public partial class project_functions
    {
        #region توليد قيود العمليات الشهرية
        /// <summary>
        /// The method returns before touching any table if the licence checks fail or the user
        /// declines. Otherwise every change is appended to s and executed once at the end, with the
        /// progress bar stepped after each stage.
        /// </summary>
        public static void new_date_pro()                                       //تنفيذ حساب الرواتب وتغيير تاريخ الحساب الى الشهر التالي
        {
            DateTime dt;
            // contr_var[13][1] holds the account month as text in yyyy-MM-dd form, the same form
            // this method writes back below.
            dt = Convert.ToDateTime(contr_var[13][1]);
        string s = "";
         // When the account year passes a fixed limit, stop_sys becomes 1, which stop_sys__msg
         // persists and reports. The register dialog then opens and the method returns before the
         // connection is opened.
         if (dt.Year> 2024 ) { stop_sys = 1;stop_sys__msg();register r=new register(); r.ShowDialog();    return; }
            // Any other blocking stop state ends the method here too; state 2 only reloads from
            // the server and lets the rollover go on.
            if (stop_sys__msg()) return;

            sqlit_con.Open();
            // The connection is open from here on, so the refusal path below closes it before
            // returning.
            msgForm m = new msgForm(5, "هل اكملت كل حسابات الشهر الحالي وتريد الانتقال الى الشهر التالي ؟");
            m.ShowDialog();

            // The rollover goes ahead only on "نعم" (msg_chos 3).
            if (msg_chos != 3) { sqlit_con.Close(); return; }
            string last_title = title.Text; title.Text = " جاري الانتقال الى الشهر التالي...الرجاء الانتظار وعدم اطفاء الحاسبة"; pb.Visible = true;

            #region تحدبث تاريخ الانتقال

                // DateTime.AddMonths keeps the day where it can and clamps it to the month's last
                // day otherwise, so day 31 becomes 30 on entering a 30-day month and stays 30 from
                // then on.
                dt = dt.AddMonths(1);
            string mm = Convert.ToString(dt.Month);
            // Month and day are zero-padded so the stored text keeps fixed positions, which the
            // Substring(5, 2) for the coding column relies on. Example: month 9 and day 5 give
            // "09" and "05".
            if (dt.Month < 10) mm = "0" + Convert.ToString(dt.Month);
            string dd = Convert.ToString(dt.Day);
            if (dt.Day < 10) dd = "0" + Convert.ToString(dt.Day);

                contr_var[13][1] = Convert.ToString(dt.Year) + "-" + mm + "-" + dd;
                // The new date is persisted at once, before any of the queued statements run.
                sav_contr_var(Convert.ToString(contr_var[13][1]), 13);
            #endregion

            #region ايجاد السنه والشهر التالي للترقيات

                // A second step forward gives the promotion cut-off, the month after the new
                // account month; from month 12 it rolls to month 1 of the next year. mm stays
                // unpadded because the SQL compares it as a number.
                dt = dt.AddMonths(1);
            string yy = Convert.ToString(dt.Year);
                mm = Convert.ToString(dt.Month);
            #endregion
            #region تهيئة شريط تقدم العمل
                  // There are more PerformStep calls below than the twenty steps set here;
                  // PerformStep stops at Maximum, so the last calls leave the bar full.
                  pb.Minimum = 1;
                  pb.Maximum = 20;
                  pb.Value = 1;
                  pb.Step = 1;
            #endregion

            DataView dv;
      #region تكويد المتغيرات الجديدة

            dv = creatDataView("SELECT max(id_sal) from count_dtalis");
             int id_sal = 0;   if(Convert.ToString(dv[0][0]) != "") id_sal = Convert.ToInt32(dv[0][0]);
             dv = creatDataView("SELECT max(upg_id) from upgrd_emp");
             // The same applies to upgrd_emp, whose promotion inserts take upg_id + 1 onward.
             int upg_id = 0;    if (Convert.ToString(dv[0][0]) !="") upg_id = Convert.ToInt32(dv[0][0]);
                #endregion

            #region تنفيذ عمليات CUT الشهرية

                // Lines kept across months are those with tab_no 1, 4, 5 or 8. The leave lines
                // written below carry their vac_cod as tab_no, so they are cleared here next month
                // unless that code is one of these four.
                s += "delete from count_dtalis where tab_no<>1 and  tab_no<>4 and tab_no<>5 and tab_no<>8;";
                   Application.DoEvents(); pb.PerformStep();

                 s += "delete from cut_sal;  ";
                     Application.DoEvents(); pb.PerformStep();

               // Debt lines are dropped together with their debts once d_rest has reached 0. The
               // correlated conditions pair each line with its debt by emp_no, usr_id and cod_id.
               s += "delete from count_dtalis where emp_no || usr_id in( select dept.emp_no  || dept.usr_id from dept where count_dtalis.emp_no=dept.emp_no and   count_dtalis.usr_id=dept.usr_id and count_dtalis.cod_id=dept.cod_id and dept.d_rest=0 ); ";  Application.DoEvents(); pb.PerformStep();
                   s += " delete  FROM dept  where d_rest=0 ;";

                   Application.DoEvents(); pb.PerformStep();
                 // For a debt in its last instalment (rest below the part amount), the line
                 // becomes the negative rest. This must run before the next update zeroes d_rest.
                 // A rest exactly equal to the part amount keeps the line's current value.
                 s += " update count_dtalis set mc_money =IFNULL((select -dept.d_rest from dept where count_dtalis.emp_no=dept.emp_no and count_dtalis.usr_id=dept.usr_id and count_dtalis.cod_id=dept.cod_id and dept.d_rest<d_part_mount),mc_money) ;";
               // Zeroing runs before subtracting so each debt steps only once. Example: with rest
               // 150 and part 100, this update skips it and the next leaves 50. In the reverse
               // order, 150 would become 50 and then 0 in the same month.
               s += " update dept set d_rest=0 where d_rest<=d_part_mount ;";
              s += " update dept set d_rest=d_rest-d_part_mount where d_rest>d_part_mount; ";
                Application.DoEvents(); pb.PerformStep();

               // This is the same close-out as for debts, applied to differences and limited to
               // tab_no 8 lines.
               s += "delete from count_dtalis where emp_no || usr_id in( select diff_emp.emp_no  || diff_emp.usr_id from diff_emp where count_dtalis.emp_no=diff_emp.emp_no and   count_dtalis.usr_id=diff_emp.usr_id and count_dtalis.tab_no=8 and diff_emp.diff_rest=0 ); ";
                 s += " delete  FROM diff_emp  where diff_rest=0; ";
                    Application.DoEvents(); pb.PerformStep();
               // The last instalment's lines are what is left, each with its own sign: the
               // difference's code the rest, code 1 beside code 16 a tenth of it, as count_differ
               // prices them.
               s += " update count_dtalis set mc_money =IFNULL((select (case when count_dtalis.mc_money<0 then -1 else 1 end)*(case when count_dtalis.cod_id=diff_emp.cod_id then diff_emp.diff_rest else cast(diff_emp.diff_rest/10 as int) end) from diff_emp where count_dtalis.emp_no=diff_emp.emp_no and count_dtalis.usr_id=diff_emp.usr_id and count_dtalis.tab_no=8 and diff_emp.diff_rest<diff_part_mount),mc_money); ";
              // As with debts, zeroing comes before subtracting, so each difference drops by at
              // most one part per month.
              s += " update diff_emp set diff_rest=0 where diff_rest<=diff_part_mount; ";
              s += " update diff_emp set diff_rest=diff_rest-diff_part_mount where diff_rest>diff_part_mount; ";


                    Application.DoEvents(); pb.PerformStep();

                  // Runs at once instead of being queued in s, so it is outside the transaction
                  // below, and the leave query that follows already sees the advanced cur_mon. A
                  // leave that had already reached its last month is removed first, unpriced; one
                  // that reaches it now is priced once more and removed after the month's lines.
                  exeut_qu(" delete from vacations where cur_mon>=mon_num; update vacations set cur_mon=cur_mon+1 where cur_mon<mon_num; update vacations set vac_end='True' where cur_mon>=mon_num ");

                     Application.DoEvents(); pb.PerformStep();

         // Prices each leave while cur_mon lies between a vac_cods rule's st_mon and end_mon,
         // where end_mon 0 means no end. The first four branches scale the employee's non-fixed
         // tab 1 and tab 4 lines by amount, by precedence. A rule naming both the code and the job
         // category always applies. A code-only rule yields to a job-category rule for that code
         // or for all codes. A category-only rule yields to a rule naming this code and category.
         // The general rule yields to the others. The last two branches price code 16 from
         // main_info.salary, and the general code-16 rule yields to any job-category rule for that
         // leave.
         dv = creatDataView("SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod,s.job_c_id " +
                " FROM main_info t,count_dtalis b ,vacations f, vac_cods d,jobtitle s,coding b1 " +
                "where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and  t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and" +
                "  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0 and cod_id<>16 and( job_c_id=d.job_c_id))) and  s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id))) " +
                "union " +
                " SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod ,s.job_c_id" +
                " FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s ,coding b1 " +
                "where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod " +
                " and  d.cod_id<>16 and  d.cod_id=0 and d.job_c_id<>0 and d.job_c_id=s.job_c_id and f.cur_mon>= d.st_mon " +
                "and (f.cur_mon<=d.end_mon or d.end_mon=0) and  b.cod_id || f.vac_cod not in (SELECT distinct cod_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( cod_id<>0  and cod_id<>16 and( job_c_id=d.job_c_id))) " +
                "union " +
                " SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod ,s.job_c_id" +
                " FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s ,coding b1 " +
                " where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and   b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and" +
                "  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id and d.job_c_id=0 and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0 and(cod_id=0 or cod_id=b.cod_id)))  " +
                "union " +
                " SELECT d.rec_id,b.mc_money*d.amount as salary  ,b.cod_id,t.emp_no ,t.usr_id , f.vac_cod ,s.job_c_id" +
                " FROM main_info t,count_dtalis b ,vacations f,vac_cods d,jobtitle s  ,coding b1 " +
                " where  ( b.tab_no=1 or b.tab_no=4) and  t.emp_no=b.emp_no and t.job_id=s.job_id and t.usr_id= b.usr_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  b1.cod_id=b.cod_id and b1.fixed=0  and d.vac_cod=f.vac_cod  and" +
                "  d.cod_id<>16 and  d.cod_id<>0 and  d.cod_id=b.cod_id  and d.job_c_id<>0 and d.job_c_id=s.job_c_id and  f.cur_mon>= d.st_mon and (f.cur_mon<=d.end_mon or d.end_mon=0)  "+
                "union " +
                "  SELECT d.rec_id,t.salary*d.amount as salary  ,16 as cod_id ,t.emp_no ,t.usr_id , f.vac_cod ,s.job_c_id" +
                " FROM main_info t ,vacations f,vac_cods d,jobtitle s " +
                " where  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=s.job_c_id) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0)  " +
                "union " +
                " SELECT d.rec_id,t.salary*d.amount as salary  ,16 as cod_id ,t.emp_no ,t.usr_id , f.vac_cod ,s.job_c_id " +
                " FROM main_info t ,vacations f,vac_cods d,jobtitle s where  t.job_id=s.job_id and t.emp_no=f.emp_no and t.usr_id=f.usr_id and  d.vac_cod=f.vac_cod  and  d.cod_id=16   and ( d.job_c_id=0) and f.cur_mon>= d.st_mon and  (f.cur_mon<=d.end_mon or d.end_mon=0) and   s.job_c_id || f.vac_cod not in (SELECT distinct job_c_id || vac_cod  FROM vac_cods  where  f.cur_mon>= st_mon and  (f.cur_mon<=end_mon or end_mon=0) and ( job_c_id<>0))  order by salary  ");

             for (int i = 0; i < dv.Count; i++)
                {

                    // Each priced row becomes a new line with tab_no set to its vac_cod and
                    // rec_stut 0; the values are written into the SQL text as read.
                    s += "insert into count_dtalis (id_sal,usr_id,emp_no,cod_id,mc_money,tab_no,rec_stut) values(" + Convert.ToString(id_sal = id_sal + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["cod_id"]) + "," + Convert.ToString(dv[i]["salary"]) + "," + Convert.ToString(dv[i]["vac_cod"]) + ",0);";
                }
                      Application.DoEvents(); pb.PerformStep(); Application.DoEvents(); pb.PerformStep();

                 s += " delete from vacations where vac_end='True'; ";
                      Application.DoEvents(); pb.PerformStep();

            #endregion
            #region PROCEDUCR ALL


                   
                // A candidate is anyone whose nxtupg_da, read as yyyy-MM text, falls in an earlier
                // year than yy, or in year yy up to month mm. This query covers level 6 holders
                // above their certificate's max_deg: it proposes degree minus one at level 1 with
                // typ_id 1. Unlike the later queries, it skips anyone with any upgrd_emp row,
                // whatever its rec_stut.
                dv = creatDataView("  SELECT emp_no,a.usr_id, deg_id-1 as deg_id,1 as lev_id,0 as levl_c,1 as typ_id,nxtupg_da,0 as apply " +
                    "FROM main_info a  INNER JOIN cert_cod b ON  a.cert_no= b.cer_id" +
                    " WHERE lev_id=6 and levl_c=0 and a.deg_id>b.max_deg and emp_no ||a.usr_id not in (select emp_no || usr_id  from upgrd_emp) and ((CAST(substr(nxtupg_da,1,4) as int)=" + yy + " and CAST(substr(nxtupg_da,6,2) as int)<=" + mm + ")or(CAST(substr(nxtupg_da,1,4) as int)<" + yy + "))");
                for (int i = 0; i < dv.Count; i++)
                {
                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) + "," + Convert.ToString(dv[i]["levl_c"]) + "," + Convert.ToString(dv[i]["typ_id"]) + ",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";
                }

                // The six queries have non-overlapping conditions, and their inserts run only with
                // the final batch, so each main_info row gains at most one record per run. This
                // query raises the level by one, keeping the degree, for levels below 6 above
                // max_deg.
                dv = creatDataView("  SELECT emp_no,a.usr_id,  deg_id, lev_id+1 as lev_id,0 as levl_c,0 as typ_id,nxtupg_da,0 as apply "+
                    "FROM main_info a  INNER JOIN cert_cod b ON  a.cert_no= b.cer_id" +
                    " WHERE lev_id<6 and levl_c=0 and a.deg_id>b.max_deg and emp_no ||a.usr_id not in (select emp_no || usr_id  from upgrd_emp where rec_stut<>3 ) and ((CAST(substr(nxtupg_da,1,4) as int)="+yy+" and CAST(substr(nxtupg_da,6,2) as int)<=" +mm+")or(CAST(substr(nxtupg_da,1,4) as int)<"+yy+"))");
                for (int i = 0; i < dv.Count; i++)
                {
                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) +"," + Convert.ToString(dv[i]["levl_c"]) +"," + Convert.ToString(dv[i]["typ_id"]) +",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";
                }

                 Application.DoEvents(); pb.PerformStep();

                // A level 6 holder already at max_deg moves to level 7.
                dv = creatDataView("  SELECT emp_no,a.usr_id,deg_id,lev_id+1 as lev_id ,0 as levl_c,0 as typ_id,nxtupg_da,0 as apply "+
                    "FROM main_info a  INNER JOIN cert_cod b ON  a.cert_no= b.cer_id" +
                    " WHERE lev_id=6 and levl_c=0 and a.deg_id=b.max_deg and  emp_no || a.usr_id not in (select emp_no || usr_id  from upgrd_emp  where rec_stut<>3 ) and ((CAST(substr(nxtupg_da,1,4) as int)=" + yy + " and CAST(substr(nxtupg_da,6,2) as int)<=" + mm + ")or(CAST(substr(nxtupg_da,1,4) as int)<" + yy + "))");
                for (int i = 0; i < dv.Count; i++)
                {
                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) + "," + Convert.ToString(dv[i]["levl_c"]) + "," + Convert.ToString(dv[i]["typ_id"]) + ",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";
                }


                Application.DoEvents(); pb.PerformStep();

                // Levels under 11 but 6, which the query above takes.
                dv = creatDataView("  SELECT emp_no,a.usr_id,deg_id,lev_id+1  as lev_id,0 as levl_c,0 as typ_id,nxtupg_da,0 as apply " +
                    " FROM main_info a  INNER JOIN cert_cod b ON  a.cert_no= b.cer_id" +
                    " WHERE  levl_c=0 and a.deg_id=b.max_deg and lev_id<11 and lev_id<>6 and  emp_no || a.usr_id not in (select emp_no || usr_id from upgrd_emp where rec_stut<>3  ) and ((CAST(substr(nxtupg_da,1,4) as int)="+yy+" and CAST(substr(nxtupg_da,6,2) as int)<="+mm+")or(CAST(substr(nxtupg_da,1,4) as int)<"+yy+"))");

                for (int i = 0; i < dv.Count; i++)
                {
                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) + "," + Convert.ToString(dv[i]["levl_c"]) + "," + Convert.ToString(dv[i]["typ_id"]) + ",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";
                }


                Application.DoEvents(); pb.PerformStep();

                

                // Level 11 at max_deg restarts at level 1 with levl_c 1. After that, only the next
                // query, which ignores degree, advances the level.
                dv = creatDataView(" SELECT emp_no,a.usr_id, deg_id,1 as lev_id,1 as levl_c,0 as typ_id,nxtupg_da,0 as apply " +
                    "FROM main_info a  INNER JOIN " +
                    " cert_cod b ON  a.cert_no= b.cer_id " +
                    " WHERE  levl_c=0 and a.deg_id=b.max_deg and lev_id=11 and  emp_no || a.usr_id not in (select emp_no || usr_id from  upgrd_emp where rec_stut<>3  ) and ((CAST(substr(nxtupg_da,1,4) as int)=" + yy + " and CAST(substr(nxtupg_da,6,2) as int)<=" + mm + ")or(CAST(substr(nxtupg_da,1,4) as int)<" + yy + "))");

                for (int i = 0; i < dv.Count; i++)
                {
                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) + "," + Convert.ToString(dv[i]["levl_c"]) + "," + Convert.ToString(dv[i]["typ_id"]) + ",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";
                }

                 Application.DoEvents(); pb.PerformStep();

                // For levl_c 1 the level rises by one, with no upper level in the query.
                dv = creatDataView("SELECT emp_no,a.usr_id, deg_id,lev_id+1 as lev_id,1 as levl_c,0 as typ_id,nxtupg_da,0  as apply " +
                    " FROM main_info a INNER JOIN cert_cod b ON  a.cert_no= b.cer_id " +
                    "WHERE  levl_c=1  and emp_no || a.usr_id not in (select emp_no || usr_id from upgrd_emp where rec_stut<>3) and  ((CAST(substr(nxtupg_da,1,4) as int)=" + yy + " and CAST(substr(nxtupg_da,6,2) as int)<=" + mm + ")or(CAST(substr(nxtupg_da,1,4) as int)<" + yy + "))");

                for (int i = 0; i < dv.Count; i++)
                {

                    s += "insert into upgrd_emp (upg_id,usr_id,emp_no, deg_id,lev_id,levl_c,typ_id,dsrv_da,apply,rec_stut) values(" + Convert.ToString(upg_id = upg_id + 1) + "," + Convert.ToString(dv[i]["usr_id"]) + "," + Convert.ToString(dv[i]["emp_no"]) + "," + Convert.ToString(dv[i]["deg_id"]) + "," + Convert.ToString(dv[i]["lev_id"]) + "," + Convert.ToString(dv[i]["levl_c"]) + "," + Convert.ToString(dv[i]["typ_id"]) + ",'" + Convert.ToString(dv[i]["nxtupg_da"]) + "',0,0);";

                }
                 Application.DoEvents(); pb.PerformStep();

                     // Applied records are deleted only in the batch, after the selects above have
                     // already counted them in their NOT IN checks, so their employees get no new
                     // record this run.
                     s += " delete from upgrd_emp where apply=1 ;";
                     Application.DoEvents(); pb.PerformStep();


            #endregion
            #region حساب المجاميع

                // The month digits of the new date pick the coding column, so month "03" reads
                // b.m03. A code flagged 1 there activates its lines (stop_cod 0) and flag 0 stops
                // them; any other value leaves stop_cod unchanged.
                s= s + " update count_dtalis set stop_cod=0 where  id_sal in (select  t.id_sal  from count_dtalis t " +
                    " INNER JOIN coding b ON t.cod_id=b.cod_id and b.m"+Convert.ToString(contr_var[13][1]).Substring(5, 2)+"=1);";
                 Application.DoEvents(); pb.PerformStep();
                s = s + " update count_dtalis set stop_cod=1 where  id_sal in (select  t.id_sal  from count_dtalis t " +
                    " INNER JOIN coding b ON t.cod_id=b.cod_id and b.m" + Convert.ToString(contr_var[13][1]).Substring(5, 2) + "=0);";
                 Application.DoEvents(); pb.PerformStep();
                // Zero lines are removed only now, after the instalment and leave steps have set
                // their amounts.
                s += " delete from count_dtalis  where  mc_money=0;";
                 Application.DoEvents(); pb.PerformStep();
                // Active lines are summed per employee by codtyp: 1 into mot_sum, -1 into cut_sum
                // and 2 into salary1. IFNULL gives 0 to an employee with no such lines.
                s += " update  main_info  set mot_sum= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=1 and  t.stop_cod <>1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id),0); ";
                      Application.DoEvents(); pb.PerformStep();
                s += " update  main_info  set cut_sum= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=-1 and  t.stop_cod<>1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id),0) ; ";
                s += " update  main_info  set salary1= IFNULL( (SELECT  SUM(mc_money)  FROM count_dtalis t INNER JOIN coding b ON t.cod_id=b.cod_id and b.codtyp=2 and  t.stop_cod <>1 where main_info.emp_no=t.emp_no and main_info.usr_id=t.usr_id group by t.emp_no || t.usr_id),0) ;";
                 Application.DoEvents(); pb.PerformStep();

                // cut_sum is added, not subtracted, in line with the negative amount the debt step
                // writes. Example: salary 500, salary1 100, mot_sum 50 and cut_sum -30 give
                // all_salary 650 and end_salary 620. Rows with stop_sal other than 0 keep their
                // earlier totals.
                s += " UPDATE  main_info SET all_salary=salary+salary1+mot_sum,end_salary= salary+salary1+mot_sum+cut_sum WHERE stop_sal = 0 ;";
            #endregion
                // Everything queued in s commits or fails together; the date save and the leave
                // counter update have already run outside it.
                s = "BEGIN TRANSACTION;" + s + "COMMIT;";

            exeut_qu(s);


                   
              sqlit_con.Close();


            pb.Visible = false; title.Text = last_title;
        }
        #endregion
        #region خزن كل بيانات الشاشة الحالية
            /// <summary>
            /// Returns 3 without saving while another save is running or stop_sys__msg reports a
            /// block. stop_evnt guards against re-entry and is cleared once the save finishes.
            /// </summary>
            public static int savall()                                      //خزن كل بيانات الشاشة الحالية
            {
                  if (stop_evnt || stop_sys__msg()) return 3; else { stop_evnt = true; bool chk = false; string frm_name = activg.Parent.Name; if (frm_name == "") frm_name = activg.Parent.Text; else if (activg.Parent.Name.Substring(0, 3) == "Box") frm_name = activg.Parent.Parent.Parent.Parent.Text; else frm_name = activg.Parent.Parent.Parent.Text;
                
                   // msg_chos is set to 1 just before the tests, so only the active tab,
                   // identified by activg.Tag, is saved through savonetab. chk then stays false
                   // and the saved message shows; the all-tabs branch runs only for msg_chos 2.
                   msg_chos = 1;  if (msg_chos!=3){ if (msg_chos != 2) { savonetab(Convert.ToInt32(activg.Tag), false); } else { chk = savalltab(); }
                                                     if (chk) { msgForm m4 = new msgForm(4, "  هناك قيود لم يتم خزنها لان بيناتها خاطئة"); m4.ShowDialog(); }
                                                     else { msgForm m3 = new msgForm(4, "  تم الخزن "); m3.ShowDialog(); }}
                                   stop_evnt = false;
                }
                
                return msg_chos;
            }
        #endregion

       /// <summary>
       /// Persists stop_sys as control variable 20 on every call, then reports it. States 1 and 3
       /// to 6 show their message and return true to block the caller. State 2 asks for a
       /// connection, calls getfromserver(true) and returns false. Any other state returns false
       /// with no message.
       /// </summary>
       static bool stop_sys__msg()                           //التحقق من صحة البيانات وتقرير ايقاف النظام ومنعه من العمل
                    {
                        bool res = false;sav_contr_var(Convert.ToString(stop_sys), 20);
                        switch (stop_sys)
                        {
                            case 1: { res = true; MessageBox.Show("انتهت صلاحية الاستخدام يرجى تجديد الصلاحية"); break; }
                            case 2: { MessageBox.Show("OK تحقق من وجود اتصال بالانترنيت ثم اضغط "); getfromserver(true); break; }
                            case 3: { MessageBox.Show("OK تحقق من وجود اتصال بالانترنيت ثم اضغط "); res = true; break; }
                            case 4: { MessageBox.Show("يجب تصحيح تاريخ الحاسبة "); res = true; break; }
                            case 5: { MessageBox.Show("النسخة قديمة اتصل بادارة النظام للحصول على نسخة جديدة "); res = true; break; }
                            case 6: { MessageBox.Show("صلاحيتك حجبت الرجاء الاتصال بادارة النظام "); res = true; break; }
                        }
                        return res;
                    }

        /// <summary>
        /// Checks the text against a 23-character IBAN layout starting with the IQ country code.
        /// The four characters after the check digits select a fixed prefix, and the result is that
        /// prefix plus the three characters that follow. Any failed test or unlisted code gives an
        /// empty string.
        /// </summary>
        static string chk_iban1(string iban)
        {string res = "";
            int i = 0;
            if (iban.Length != 23) return "";
            if (iban.Substring(0, 2) != "IQ") return "";
            // Character codes 48 to 57 are '0' to '9'. The two check positions are tested here,
            // and the loop applies the same test to every character from index 9 to the end.
            i = Convert.ToChar(iban.Substring(2, 1)); if (i < 48 || i > 57) return "";i = Convert.ToChar(iban.Substring(3, 1));if (i < 48 || i > 57) return "";
            for (int j = 9;  j < iban.Length; j++) { i = Convert.ToChar(iban.Substring(j, 1)); if (i <48 || i > 57) { return""; } }
            switch (iban.Substring(4, 4))             {
                case "RAFB": { res = "RAFBIQB1" + iban.Substring(8, 3); break; }
                case "IDBQ": { res = "IDBQIQBA" + iban.Substring(8, 3); break; }
                case "TRIQ": { res = "TRIQIQBA" + iban.Substring(8, 3); break; }
                default: { return ""; }
            }

            return res;
        }
    }
}
