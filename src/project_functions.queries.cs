/*
 * Moves grid rows between WinForms grids, a local SQLite database and a SQL Server database. Each
 * grid is described by a row of g_prop, found through the grid's Tag, that holds its parent grid
 * name, filter number, current row, state and command number. refull and cdt fill the DataViews
 * behind the grids from the local database, and the insert, update and delete helpers either run
 * prepared commands or build SQL text that marks rows through rec_stut. The shared flag stop_evnt
 * is set while refull reloads rows, and comb_ch does nothing while it is set.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using iTextSharp.text;
using iTextSharp.text.xml;
using System.Data.SQLite;
using System.Xml.XPath;
namespace gensalary2019
{
    public partial class project_functions
    {

        /// <summary>
        /// Runs a statement that returns no rows on the shared sqlit_con connection, and skips an
        /// empty string. The method does not open the connection itself.
        /// </summary>
        public static void exeut_qu(string qur) 
        {
            if (qur == "") return;
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.Connection = sqlit_con;
            cmd.CommandText = qur;
            cmd.ExecuteNonQuery();
          
           

        }
       /// <summary>
       /// Reloads the DataView behind dgv for the employee selected in its parent grid, reading
       /// from the local database only when that employee's rows are not already in the table, then
       /// filters the view to that parent row.
       /// </summary>
       public static void refull(DataGridView dgv) 
        {
            // Every normal exit, including the early return when no employee is selected, clears
            // stop_evnt again.
            stop_evnt=true;

            string str1="";
            string sel_emp = "";
            DataView dvparent = null;
       
            
            DataView dv1 = (DataView)dgv.DataSource;
            int child_curw=-1;
            int fil_no = Convert.ToInt32(g_prop.Rows[Convert.ToInt32 ( dgv.Tag)]["fil_no"]);

            // A parent value that get_g_id maps to -1 makes dgv a top-level grid, so the parent
            // block below is skipped and sel_emp stays empty.
            int parent_g_no=get_g_id(Convert.ToString(g_prop.Rows[Convert.ToInt32( dgv.Tag)]["parent"]));
            if (parent_g_no != -1)
            {
                child_curw = Convert.ToInt32(g_prop.Rows[Convert.ToInt32(grids[parent_g_no].Tag)]["currow"]);
                dvparent = (DataView)grids[parent_g_no].DataSource;
                // A current row equal to the count points past the last row, so it is stepped back
                // by one. For example, with 5 parent rows and currow 5, row 4 is used.
                if (dvparent.Count  == child_curw) child_curw--;
                  if(child_curw>=0) sel_emp = Convert.ToString(dvparent[child_curw]["emp_no"]);
                  

                  if (sel_emp == "") { stop_evnt = false; return; }
                
               
                // Keeps every grid bound to the same parent DataView on the same current row.
                for (int i = 0; i < grids.Count; i++)
                    if (grids[i].DataSource == grids[parent_g_no].DataSource)
                        g_prop.Rows[i]["currow"] = child_curw;
                
                if (dvparent.Table.TableName == "main_info")
                {


                    if (cncl_ch)
                    {


                     

                        cncl_ch = false;
                    }

 
                }

               
            }
           
            dv1.RowFilter = "";
            // Find searches the sort key, so column 4 is the one matched against the employee
            // number.
            dv1.Sort = dv1.Table.Columns[4].ColumnName;
        
            // -1 means this employee's rows are not yet in the table, so they are read from the
            // local database. A grid with no parent holds the whole table, read while it is empty.
            int g_no = sel_emp == "" ? dv1.Count - 1 : dv1.Find(Convert.ToInt32(sel_emp));
           
               if (g_no == -1)
               {
                   // The list starts at column 3 because cdt adds imgstut, stut and orgstut before
                   // filling, and those are not in the database table.
                   for (int s1 = 3; s1 < dv1.Table.Columns.Count; s1++)
                   {
                       str1 += dv1.Table.Columns[s1].ColumnName;
                       if (s1 + 1 < dv1.Table.Columns.Count) str1 += ",";
                   }
                   if (sel_emp == "")
                       str1 = " select " + str1 + " from " + dv1.Table.TableName + " where rec_stut<>3";
                   else                                                                                    
                       str1 = " select " + str1 + " from " + dv1.Table.TableName + "  where emp_no= @emp_no and usr_id=@usr_id  and rec_stut<>3";
                   SQLiteDataAdapter da1 = new SQLiteDataAdapter();
                   da1.SelectCommand = new SQLiteCommand();
                   da1.SelectCommand.Connection = local_con();
                   da1.SelectCommand.CommandText = str1;
                   if (sel_emp != "")
                   {
                       da1.SelectCommand.Parameters.AddWithValue("@emp_no", Convert.ToInt32(sel_emp));
                       // usr_id comes from the parent row, so only rows for the same employee and
                       // user are loaded.
                       da1.SelectCommand.Parameters.AddWithValue("@usr_id", dvparent[child_curw]["usr_id"]);
                   }
                   // Fill appends to the existing table, so rows loaded earlier for other
                   // employees stay in it, and the row filter later narrows what is shown.
                   da1.Fill(dv1.Table);
                   if (dv1.Count > 0 && dvparent != null)
                       dv1.RowFilter = filters(dv1, dvparent[child_curw], 1);
                    // The loop runs over the rows the filter leaves visible, and marks each one
                    // with the image and with stut and orgstut set to 0.
                    for (int s1 = 0; s1 < dv1.Count; s1++)
                    {
                        
                        dv1[s1]["imgstut"] = img;
                        dv1[s1]["stut"] = 0;
                        dv1[s1]["orgstut"] = 0;
                        dv1[s1].EndEdit();
                       
                    }
                   
               
               }
               
               // The final filter uses this grid's own filter number on the parent's current row.
               if (dvparent != null) dv1.RowFilter = filters(dv1, dvparent[child_curw], fil_no); ;
               dv1.Sort = "";
               // For count_dtalis, each row of the coding grid gets add_cod 1 when its cod_id
               // appears among the visible rows here, and add_cod 0 otherwise.
               if (dv1.Table.TableName == "count_dtalis")
               {
                   dv1.Sort = "cod_id"; 
                   int cod_g_no = get_g_id("coding");
                   DataView dvcod = (DataView)grids[cod_g_no].DataSource;

                for (int cr = 0; cr < dvcod.Count; cr++)
                  {
                      dvcod[cr]["add_cod"] = 0;
                      for (int cs = 0; cs < dv1.Count; cs++)
                          if (Convert.ToInt32(dv1[cs]["cod_id"]) == Convert.ToInt32(dvcod[cr]["cod_id"]))
                          {
                              dvcod[cr]["add_cod"] = 1;
                              break;

                          }
                      // EndEdit commits the add_cod change to the coding row.
                      dvcod[cr].EndEdit();
                  }
               }

               stop_evnt = false;
           
               
        }

       /// <summary>
       /// Fills a new DataTable from any query on the local connection. Unlike cdt, it adds no
       /// status columns and sets no table name.
       /// </summary>
       public static DataTable cdtc(string qur)
       {
           DataTable dt=new DataTable();
           SQLiteDataAdapter da = new SQLiteDataAdapter();
           da.SelectCommand = new SQLiteCommand();
           da.SelectCommand.Connection = local_con();
           da.SelectCommand.CommandText = qur;
           da.Fill(dt);
           return dt;
       
       }
        /// <summary>
        /// Builds the starting DataView for a grid. It adds a WHERE clause chosen by the table
        /// name, fills the table after the three status columns, and sets the icon of each row.
        /// </summary>
        public static DataView cdt(string qur, string tabnam, string parnt)
        {
            DataTable dt = new DataTable();
            DataView dv = new DataView();
            // A grid with a parent starts empty, because emp_no=-1 matches no employee; refull
            // loads its rows later for each selected employee.
            if(parnt.Trim() !="") qur += " where emp_no=-1";
               if(tabnam=="main_info")qur +=" where rec_stut<>3 order by emp_nam";
               // Section 6 also lists coding rows whose hide flag is 1; any other section leaves
               // them out.
               if(tabnam=="coding")
                   if (cur_sec_id == 6)
                   {
                       qur +=" where ctr_cod<>1 and ctr_cod<>2 and amount<>-1  order by cod_nam";  
                   }
                   else
                        qur +="  where  coding.hide<>1 and ctr_cod<>1 and amount<>-1  order by cod_nam";
               if(tabnam=="jobtitle")qur +=" order by job_nam";
               if(tabnam=="events") qur += " where typ=5 order by evnt_nam";
            // Adding these columns before Fill makes them columns 0 to 2, which refull and
            // updat_qu rely on when they count columns from index 3.
            dt.Columns.Add("imgstut", typeof(byte[]));

         
            dt.Columns.Add("stut", typeof(int));
            dt.Columns.Add("orgstut", typeof(int));

            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = new SQLiteCommand();
            da.SelectCommand.Connection = local_con();
            da.SelectCommand.CommandText = qur;
            da.Fill(dt);
           
            dv = dt.DefaultView;
            for (int s1 = 0; s1 < dv.Count; s1++)
            {
                set_ico_img(dv, s1, 0);
            }
            
            
            // refull, updat_qu and delet_qu choose their SQL by this name, so it has to match the
            // table's real name.
            dt.TableName = tabnam;
           

            return dv;

        }

        static void insert_qu(DataRowView drv, int g_no) 
        {

            int insrnum=Convert.ToInt32(  g_prop.Rows[g_no]["cmd_num"]);
            for (int k = 0; k < insertcmd[insrnum].Parameters.Count; k++)
            {
                insertcmd[insrnum].Parameters[insertcmd[insrnum].Parameters[k].ParameterName].Value = drv[insertcmd[insrnum].Parameters[k].ParameterName.Substring(1, insertcmd[insrnum].Parameters[k].ParameterName.Length - 1)];
           
            }
            insertcmd[insrnum].ExecuteNonQuery();
        }

        /// <summary>
        /// Adds an insert statement to the text batch in allqu instead of running it. The loop
        /// skips the last parameter, and user_id plus ");" is written in its place, so CommandText
        /// has to end where the value list begins.
        /// </summary>
        static void upload_insert_qu(DataRowView drv) 
        {

          

            string paneltext="";
            for (int k = 0; k < insertsqlcmd.Parameters.Count-1; k++)
            {
                paneltext += uplodgetvaltyp(insertsqlcmd.Parameters[insertsqlcmd.Parameters[k].ParameterName].DbType.ToString(), drv[insertsqlcmd.Parameters[k].ParameterName.Substring(1, insertsqlcmd.Parameters[k].ParameterName.Length - 1)].ToString())+",";
           
            }
            allqu = allqu + insertsqlcmd.CommandText  + paneltext +  user_id + ");";
           
        
        
        }
        /// <summary>
        /// Any value that parses as a date becomes a quoted year-month-day string with zero-padded
        /// month and day, whatever fild says; for example, day 5 is written "05". An empty value
        /// becomes null.
        /// </summary>
        static string getvaltyp(string fild, string val) 
        {
            string retval = "null";
            if (val == "") return retval;
            bool iscatch=false;
            try
            {
                DateTime dt = Convert.ToDateTime(val);
                string daystr = dt.Day.ToString();
                string monthstr = dt.Month.ToString();
                if (dt.Day < 10) daystr = "0" + daystr;
                if (dt.Month < 10) monthstr = "0" + monthstr;
                retval = "'" + dt.Year + "-" + monthstr + "-" + daystr + "'";
                iscatch=true;
            }
            catch { }
            // iscatch is true only when the date parse succeeded, so this branch handles values
            // that are not dates.
            if (iscatch == false)
            {
                switch (fild)
                {
                    case "System.String": retval = "'" + val.Replace("'", "''") + "'";
                        break;
                    case "System.Boolean": retval = "'" + val.Replace("'", "''") + "'";
                        break;
                    default: retval = val;
                        break;
                }
            
            }
         
         return retval;

        }

        /// <summary>
        /// Turns a value into SQL Server text by its DbType name. Strings become N'...' with
        /// doubled quotes, and dates are not zero-padded, so month 3 is written "3". Other types
        /// are written as they are.
        /// </summary>
        static string uplodgetvaltyp(string ftyp, string val)
        {
            if (val == "") return "null";
            string retval = val;
            switch (ftyp)
            {
                case "AnsiString":
                case "String": retval = "N'" + val.Replace("'", "''") + "'";
                    break;
                case "DateTime": DateTime dt = Convert.ToDateTime(val);
                    retval = "'" + dt.Year  + "-" + dt.Month + "-" + dt.Day + "'";

                    break;
            }
            return retval;


        }

        /// <summary>
        /// Runs the grid's prepared update with parameters filled as in insert_qu, then returns,
        /// without running it, SQL that sets rec_stut to 2 on the same row unless it is still at 1.
        /// </summary>
        static string updat_qu(DataRowView drv, int g_no) 
        {
            string retstr = "";
            int upnum = Convert.ToInt32( g_prop.Rows[g_no]["cmd_num"]);
            for (int k = 0; k < updatcmd[upnum].Parameters.Count; k++)
            {
                updatcmd[upnum].Parameters[updatcmd[upnum].Parameters[k].ParameterName].Value = 
                    drv[updatcmd[upnum].Parameters[k].ParameterName.Substring(1, updatcmd[upnum].Parameters[k].ParameterName.Length - 1)];

            }
            updatcmd[upnum].ExecuteNonQuery();

            // main_info rows are keyed by emp_no, and other tables by their column 3.
            if (drv.DataView.Table.TableName == "main_info")
                retstr = "update " + drv.DataView.Table.TableName + " set rec_stut=2 where emp_no=" + sqlval(drv["emp_no"])+" and rec_stut<>1";
                
            else
                retstr = "update " + drv.DataView.Table.TableName + " set rec_stut=2 where " + drv.DataView.Table.Columns[3].ColumnName + "=" + sqlval(drv[3])+ " and rec_stut<>1";
            // Section 6 leaves out the usr_id condition, so the statement matches the key for
            // every user.
            if(cur_sec_id==6)
                retstr+=";";
            else 
                 retstr += " and usr_id=" + sqlval(drv["usr_id"]) + ";";
                
            return retstr;

        
        }
        /// <summary>
        /// Fills every parameter but the last from the row's columns and runs the update at once.
        /// The last parameter keeps the value it already has.
        /// </summary>
        static void upload_updat_qu(DataRowView drv) 
        {
            for (int k = 0; k < updatsqlcmd.Parameters.Count - 1; k++)
            {
                updatsqlcmd.Parameters[updatsqlcmd.Parameters[k].ParameterName].Value =
                    drv[updatsqlcmd.Parameters[k].ParameterName.Substring(1, updatsqlcmd.Parameters[k].ParameterName.Length - 1)];

            }
            updatsqlcmd.ExecuteNonQuery();
        
        }

       /// <summary>
       /// Keys the delete on the row's first column, and adds usr_id only when the row's table has
       /// that column. The table name comes from tab_nam, not from the view.
       /// </summary>
       static string upload_delet_qu(DataRowView drv, string tab_nam) 
        {
            string retstr = "";
            retstr = "delete from   " + tab_nam
                + " where " + drv.DataView.Table.Columns[0].ColumnName + "=" + sqlval(drv[0]);
            if (drv.DataView.Table.Columns.Contains("usr_id"))
                retstr += " and usr_id=" + sqlval(drv["usr_id"]);
            return retstr;
        
 
        }

       /// <summary>
       /// Quotes strings and doubles their quotes, so ab'c becomes 'ab''c'. Any other value is
       /// written with Convert.ToString and no quotes.
       /// </summary>
       private static string sqlval(object val)
       {
           string s = val as string;
           if (s != null) return "'" + s.Replace("'", "''") + "'";
           return Convert.ToString(val);
       }
      /// <summary>
      /// Returns two statements for the row: one deletes copies still at rec_stut=1, the other
      /// marks the rest rec_stut=3. A row whose orgstut is 1 produces no SQL, and the grid's
      /// current row is reset either way.
      /// </summary>
      static string delet_qu(DataView dt1,int gno,int rno1) 
       {
           string retstr = "";
           string retstr2 = "";
           if ( Convert.ToInt32(dt1[rno1]["orgstut"]) != 1)
           {
               if (dt1.Table.TableName == "main_info")
               {

                   retstr = "delete from   " + dt1.Table.TableName
                     + "  where  rec_stut=1 and emp_no=" + sqlval(dt1[rno1]["emp_no"]) + " and usr_id=" + sqlval(dt1[rno1]["usr_id"]) + ";";
                   retstr2 += retstr;
                   retstr = "update   " + dt1.Table.TableName
                       + " set rec_stut=3 where emp_no=" + sqlval(dt1[rno1]["emp_no"]) + " and usr_id=" + sqlval(dt1[rno1]["usr_id"]) + ";";
                   retstr2 += retstr;
               }
               else
               {
                   retstr = "delete from  " + dt1.Table.TableName
                             + "   where rec_stut=1 and " + dt1.Table.Columns[3].ColumnName + "=" + sqlval(dt1[rno1][3]) + ";";
                   retstr2 += retstr;
                   retstr = "update   " + dt1.Table.TableName
                       + " set rec_stut=3 where " + dt1.Table.Columns[3].ColumnName + "=" + sqlval(dt1[rno1][3]) + " and usr_id=" + sqlval(dt1[rno1]["usr_id"]) + ";";
                   retstr2 += retstr;
               }
           }
           // currow becomes 0 while any row is left, and -1 when the view is empty.
           if (dt1.Count > 0)
              g_prop.Rows[gno]["currow"] = 0;
           else
               g_prop.Rows[gno]["currow"] = -1;
           return retstr2;
       }
      /// <summary>
      /// Removes every row from the view, then at once marks all of this employee's rows for the
      /// user with rec_stut=3 through exeut_qu. delet_qu only returns its SQL.
      /// </summary>
      static  void delet_child_qu(DataView dt1, int gno, int emp_no1, int usr_id1) 

        { string retstr = "";
        retstr = "update   " + dt1.Table.TableName
                       + " set rec_stut=3 where emp_no=" + Convert.ToString(emp_no1) + " and usr_id=" + usr_id1;
               // Each Delete takes the row out of the view, so index 0 moves on to the next row
               // until the count reaches zero.
               while (dt1.Count>0)
               {
                   try
                   {
                       dt1[0].EndEdit();
                       dt1[0].Delete();
                   }
                   catch { }
               }
               
            g_prop.Rows[gno]["currow"] = -1;
            exeut_qu(retstr);

        }



        /// <summary>
        /// Handles three event codes. 0 makes every grid read-only, 1 makes grids editable by their
        /// state, and 2 moves the grids to the employee chosen in comboBox1. All of them are
        /// skipped while stop_evnt is set or no grid is active.
        /// </summary>
        public static void comb_ch(int comb_ev)
        {
            if (stop_evnt || activg == null) return;

            
            switch (comb_ev)
            {
                //noedit & not allaw changing
                case 0:

                    for (int k = 0; k < grids.Count; k++)
                    {

                        grids[k].ReadOnly = true;
                    }
                    break;

                    // allow changing
                case 1:
                    // A grid becomes editable only when allowchang is set and its g_stut is 2, 3,
                    // 6 or 7. Grids with any other state keep their ReadOnly value.
                    for (int k = 0; k < grids.Count; k++)
                        if (allowchang && (Convert.ToInt16(g_prop.Rows[k]["g_stut"]) == 2
                            || Convert.ToInt16(g_prop.Rows[k]["g_stut"]) == 3
                            || Convert.ToInt16(g_prop.Rows[k]["g_stut"]) == 6
                            || Convert.ToInt16(g_prop.Rows[k]["g_stut"]) == 7
                            )
                            )
                            grids[k].ReadOnly = false;
                    break;
                case 2://حركة اختيار موظف
                    ComboBox thecombo = (ComboBox)mainp.Controls["comboBox1"];
                    if (activg == null || stop_evnt || thecombo == null) return;
                    int part_g_no = get_g_id(grids[0].Name);
                    // The combo's index is used directly as a row index, so its items must be in
                    // the same order as the rows of the first grid's view.
                    int curr = thecombo.SelectedIndex;
                    DataView dv1= (DataView)grids[part_g_no].DataSource;
                    // With no rows, or no employee picked, there is nothing to select or scroll to.
                    if (dv1.Count == 0 || curr == -1) return;
                    // Every grid that shares the view is moved to the row and scrolled so that the
                    // row is at the top.
                    for (int k = 0; k < grids.Count; k++)
                    {
                        if (grids[k].DataSource == dv1)
                        {
                            g_prop.Rows[k]["currow"]=curr;
                            grids[k].FirstDisplayedScrollingRowIndex=curr;
                        }


                    }
                    main_cont(grids[part_g_no], 2);
                    break;


            }
        }

       /// <summary>
       /// Calls the stored procedure get_user_server on a new SQL Server connection and saves the
       /// server name it returns. On a SqlException it shows a message, other errors are ignored,
       /// and in either case slot 28 is not written.
       /// </summary>
       static void getservernam() 
      {  
            main_serv_con = new SqlConnection(
           "Data Source=db.example,1433;Initial Catalog=payrolldb;User ID=<DB_USER>;Password=<DB_PASSWORD>");
            SqlCommand sqlcmd = new SqlCommand();
            try
            {
                sqlcmd.Connection = main_serv_con;
               sqlcmd.CommandType = CommandType.StoredProcedure;
                sqlcmd.CommandText = "get_user_server";
                // The user's server id comes from contr_var[0][1], and the name returned is stored
                // in slot 28, where server_con takes it.
                sqlcmd.Parameters.Add("@user_server_id", SqlDbType.Int).Value = Convert.ToInt32(contr_var[0][1]);
                // The name comes back through an output parameter of up to 100 characters.
                SqlParameter funret = new SqlParameter("@servernam", SqlDbType.VarChar, 100);
                funret.Direction = ParameterDirection.Output;
                sqlcmd.Parameters.Add(funret);
                sqlcmd.Connection.Open();
                sqlcmd.ExecuteNonQuery();
                sav_contr_var((string)sqlcmd.Parameters["@servernam"].Value, 28);
            }
            catch (SqlException)
            {
                try { MessageBox.Show("لا يوجد اتصال بالسيرفر سوف يكمل التحديث بعد الاتصال بالسيرفر"); }
                catch { }
                // Error in execution
            }
            catch { }
            finally
            {
                // The connection is closed whether or not the call succeeded, but only if it was
                // opened.
                if (sqlcmd.Connection.State == ConnectionState.Open) sqlcmd.Connection.Close();
            }
        
        }

    }
}
