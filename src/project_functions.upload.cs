/*
 * Uploads records from local SQLite tables to a central SQL Server database, and also runs the
 * registration check and the server downloads. upload_data registers the installation with the
 * server to get user_id and deletes that user's main_info and count_dtalis rows. Then, for each
 * upload table, it calls get_select to fill the shared insertsqlcmd and updatsqlcmd with one typed
 * parameter per field and to get the column list. It reads the local rows whose rec_stut is
 * nonzero, passes each to get_uplod_qu, and sends whatever allqu holds as one server batch.
 * exe_instr runs SQL Server style text against the local SQLite database inside one transaction,
 * while registrition and getfromserver prompt the user and then call the server and download
 * helpers.
 */
using System;
using System.Data.SqlClient;
using MetroFramework.Forms;
using System.Data.SQLite;
using System.Data;
using ExcelDataReader;
using System.Linq;

namespace gensalary2019
{
    public partial class project_functions
    {
        static private string get_select(int id1, string tabnam1, int own_usr)
        {
            // cmntxt collects every field name with a trailing comma, cmntxt_upd collects the SET
            // assignments, and cmntxtkey_where collects the key conditions.
            string cmntxt = ""; string cmntxt_upd = ""; string cmntxtkey_where = "";

            SQLiteCommand sqlcom = new SQLiteCommand();
            sqlcom.Connection = local_con();
            // id1 is the id of a uplod_tab row, so only that table's fields come back, each
            // matched to its type by both fid and rul_id.
            sqlcom.CommandText = "select fn.field_name,ft.type from upload_field fn,rul_fild ft where fn.id=" + Convert.ToString(id1) + "  and fn.fid=ft.fid  and fn.rul_id=ft.rul_id  order by order_f";
            SQLiteDataReader sqldr = null;
            sqlcom.Connection.Open();
            sqldr = sqlcom.ExecuteReader();

            while (sqldr.Read())
            {
                // Every row lands in the column list whatever its type, key fields included, so
                // the select and insert column lists contain keys while the SET list does not.
                cmntxt += Convert.ToString(sqldr.GetValue(0)).Trim() + ",";

                switch (Convert.ToString(sqldr.GetValue(1)))
                {
                    //  النصوص متنوعة حسب التحقق البرمجي
                    case "arbtxt":
                        // arbtxt, rlytxt and htxt are bound as NVarChar of size 60, while engtxt
                        // below is bound as non-Unicode VarChar of size 60.
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "engtxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.VarChar, 60);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.VarChar, 60);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "numtxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "rlytxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                              + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "rlymon":
                        // rlymon, montxt and hmon all map to SqlDbType.Money; numtxt, int, hnum,
                        // the checkbox and combo types and key all map to Int.
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    case "alltxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar);
                        // Size -1 on an NVarChar parameter means NVarChar(max), so the update
                        // parameter has no length cap.
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, -1);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "montxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    case "checkbox":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    case "rcheckbox":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    //انواع الارقام 
                    case "int":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    case "date":
                        // date and rdate are bound identically as DateTime.
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.DateTime);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.DateTime);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "rdate":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.DateTime);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.DateTime);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "combobox":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                            + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    case "rcombo":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                          + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;

                    //انواع الارقام 
                    case "key":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        // The first key starts the WHERE clause and later keys are prefixed with
                        // and, so keys a and b give a=@a and b=@b.
                        if (cmntxtkey_where == "")
                            cmntxtkey_where = Convert.ToString(sqldr.GetValue(0)).Trim() + "=@"
                                        + Convert.ToString(sqldr.GetValue(0)).Trim();
                        else
                            cmntxtkey_where = cmntxtkey_where + " and " + Convert.ToString(sqldr.GetValue(0)).Trim() + "=@"
                                        + Convert.ToString(sqldr.GetValue(0)).Trim();
                        break;
                    //عنوان
                    case "htxt":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.NVarChar, 60);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                              + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                    case "hnum":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Int);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0))
                             .Trim() + ",";
                        break;
                    case "hmon":
                        insertsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        updatsqlcmd.Parameters.Add("@" + Convert.ToString(sqldr.GetValue(0)).Trim(), SqlDbType.Money);
                        cmntxt_upd = cmntxt_upd + Convert.ToString(sqldr.GetValue(0)).Trim()
                             + "=@" + Convert.ToString(sqldr.GetValue(0)).Trim() + ",";
                        break;
                }
            }
            // The reader is closed before closconn releases the SQLite connection; @own_usr is
            // added after the loop, so it comes last in both parameter collections.
            sqldr.Close();
            closconn(sqlcom);
            insertsqlcmd.Parameters.Add("@own_usr", SqlDbType.Int);
            updatsqlcmd.Parameters.Add("@own_usr", SqlDbType.Int);
            // own_usr carries the user_id that upload_data got from user_tmp_reg, so every
            // inserted or updated row is tagged with the current installation.
            insertsqlcmd.Parameters["@own_usr"].Value = own_usr;
            updatsqlcmd.Parameters["@own_usr"].Value = own_usr;


            // The insert column list is the returned column list plus own_usr.
            insertsqlcmd.CommandText = "insert into " + tabnam1 + "(" + cmntxt.Substring(0, cmntxt.Length - 1)
                    + ",own_usr"
                    + ") values(";
            // own_usr=@own_usr follows cmntxt_upd directly, which absorbs that list's trailing
            // comma.
            updatsqlcmd.CommandText = "update " + tabnam1 + " set " + cmntxt_upd + "own_usr=@own_usr  "
                                         +   "where " + cmntxtkey_where;


            // Returns the column list without its final comma; if no field rows came back, cmntxt
            // is empty and Substring(0, -1) throws ArgumentOutOfRangeException.
            return cmntxt.Substring(0, cmntxt.Length - 1);
        }

        /// <summary>
        /// Passes one local row to upload_insert_qu; the string returned here is always empty, and
        /// upload_data ignores it.
        /// </summary>
        static private string get_uplod_qu(DataRowView dvr, string tnam)
        {
            string qu = "";
            upload_insert_qu(dvr);

            return qu;
        }

        /// <summary>
        /// Order matters: user_id must come back from user_tmp_reg before the delete and before
        /// get_select, because both use it. main_serv_con is opened and closed around each single
        /// command rather than held open across the loop.
        /// </summary>
        public static void upload_data()
        {
            title.Text = "جاري تهيئة البيانات للرفع...الرجاء الانتظار";
            title.Refresh();
            // Tables with rul_id 0 are included whatever the current rul_id is.
            DataView dvtb = creatDataView("select id,tab_name from  uplod_tab where rul_id=0 or rul_id=" + Convert.ToString(rul_id));
            String selctim = "";

            main_serv_con = new SqlConnection("Data Source=sqlserver.example,1433;Initial Catalog=BELNORIA;User ID=<db-user>;Password=<db-password>");
            DataView dvio;
            SqlCommand server_cmd = new SqlCommand();
            server_cmd.Connection = main_serv_con;
            server_cmd.CommandType = CommandType.StoredProcedure;
            server_cmd.CommandText = "user_tmp_reg";
            // The three procedure inputs come from slots 30, 31 and 32 of contr_var, each taking
            // element 1.
            server_cmd.Parameters.Add("@mistry", SqlDbType.NVarChar, 50).Value = Convert.ToString(contr_var[30][1]);
            server_cmd.Parameters.Add("@ofice", SqlDbType.NVarChar, 50).Value = Convert.ToString(contr_var[31][1]);
            server_cmd.Parameters.Add("@sub_ofice", SqlDbType.NVarChar, 50).Value = Convert.ToString(contr_var[32][1]);
            SqlParameter get_id = new SqlParameter("@user_id", SqlDbType.Int);
            // The procedure's RETURN value, not a result set, is read back as user_id.
            get_id.Direction = ParameterDirection.ReturnValue;
            server_cmd.Parameters.Add(get_id);
            main_serv_con.Open();
            server_cmd.ExecuteNonQuery();
            user_id = (int)server_cmd.Parameters["@user_id"].Value;
            main_serv_con.Close();

            title.Text = "جاري رفع البيانات ...الرجاء الانتظار";
            title.Refresh();
            // Fresh command objects are created for this run, and get_select fills them table by
            // table.
            insertsqlcmd = new SqlCommand();
            updatsqlcmd = new SqlCommand();


            SqlCommand del_db = new SqlCommand();
            del_db.Connection = main_serv_con;
            // Runs once, before the table loop, as two statements in one batch; del_db is then
            // reused as the batch command for each table.
            del_db.CommandText = "delete from main_info where usr_id=" + user_id + ";" + "delete from count_dtalis where usr_id=" + user_id;
            main_serv_con.Open();
            del_db.ExecuteNonQuery();
            main_serv_con.Close();

            for (int i = 0; i < dvtb.Count; i++)
            {
                // allqu is reset for each table, so each table's batch holds only its own rows.
                allqu = "";
                pb.Minimum = 1;
                // The bar starts at 2 with step 1, and Maximum is set below to the row count plus
                // 20, so 50 rows move it from 2 to 52 out of 70.
                pb.Value = 2;
                pb.Step = 1;
                // Parameters and command texts are cleared before get_select, which only adds to
                // them, so each table's commands carry only that table's fields and own_usr.
                insertsqlcmd.Parameters.Clear();
                updatsqlcmd.Parameters.Clear();

                insertsqlcmd.CommandText = "";
                updatsqlcmd.CommandText = "";
                selctim = get_select(Convert.ToInt32(dvtb[i]["id"]), Convert.ToString(dvtb[i]["tab_name"]), user_id);
                dvio = null;
                // Only rows with nonzero rec_stut are read, highest rec_stut first, with rec_stut
                // appended after the configured columns.
                dvio = creatDataView("select " +
                    selctim + ",rec_stut from " +
                    Convert.ToString(dvtb[i]["tab_name"]) + " where rec_stut<>0 order by rec_stut  DESC");
                // A table with no such rows is skipped without touching the server.
                if (dvio.Count == 0)
                    continue;
                pb.Visible = true;
                pb.Maximum = dvio.Count + 20;
                for (int j = 0; j < dvio.Count; j++)
                {
                    pb.PerformStep();
                    // DoEvents lets the form repaint the progress bar while this loop runs on the
                    // UI thread.
                    System.Windows.Forms.Application.DoEvents();
                    get_uplod_qu(dvio[j], Convert.ToString(dvtb[i]["tab_name"]));
                }
                // The text gathered for the table goes to the server as one ExecuteNonQuery batch
                // after all its rows are processed.
                del_db.CommandText = allqu;
                main_serv_con.Open();
                del_db.ExecuteNonQuery();
                main_serv_con.Close();
            }
            // Nothing in this method catches exceptions, so the title is restored and the bar
            // hidden only if every server call above succeeded.
            title.Text = "نظام الادارة المركزي (نسخة تجريبية  Beta Version)";
            title.Refresh();
            pb.Visible = false;
        }

        static void exe_instr(string instr)
        {
            // Blank or whitespace-only input returns without opening the SQLite connection.
            if (instr.Trim() == "")
                return;
            // Drops the SQL Server style N prefix from string literals and keeps the quoted text.
            // Each match consumes a whole literal, doubled quotes included, so an N' inside a
            // literal is left alone. Example: values(N'a''b',N'c') becomes values('a''b','c').
            instr = System.Text.RegularExpressions.Regex.Replace(instr, @"(\bN)?('(?:[^']|'')*')", "$2");
            // The statements run inside one transaction; instr must end its last statement with a
            // semicolon, or the appended COMMIT runs into it.
            instr = "BEGIN TRANSACTION;" + instr + "COMMIT;";
            sqlit_con.Open();
            exeut_qu(instr);
            sqlit_con.Close();
        }
        /// <summary>
        /// Sends key to the check_reg procedure, and a returned row means the key was accepted. Any
        /// exception inside the try, including one from sav_contr_var or getexefromserver, is
        /// reported as no internet connection.
        /// </summary>
        public static void registrition(string key)
        {
            System.Windows.Forms.MessageBox.Show("الرجاء التاكد من وجود اتصال بالانترنيت ثم اضغط ok");
            SqlConnection con = new SqlConnection("Data Source=sqlserver.example,1433;Initial Catalog=BELNORIA;User ID=<db-user>;Password=<db-password>");
            SqlCommand com = new SqlCommand();
            try
            {
                
                com.Connection = con;
                com.CommandType = CommandType.StoredProcedure;
                com.CommandText = "check_reg";
                com.Parameters.Add("@keyreg", SqlDbType.VarChar, 200).Value = key;
                com.Connection.Open();
                SqlDataReader sqldr = com.ExecuteReader();
                if (sqldr.HasRows)
                {
                    // Only the first row is read; its first column is passed to sav_contr_var with
                    // indexes 0 and 27 before getexefromserver runs.
                    sqldr.Read();
                    string contno = Convert.ToString(sqldr.GetValue(0));
                    string notid = Convert.ToString(sqldr.GetValue(1)); //رقم الكتاب
                    string notdt = Convert.ToString(sqldr.GetValue(2)); //تاريخ الكتاب
                    sav_contr_var(contno, 0);
                    sav_contr_var(contno, 27);
                    getexefromserver();

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("رمز التسجيل خاطئ");
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("لا يوجد اتصال بالانترنيت");
            }
            finally
            {
                // Runs on every path; closing a connection that never opened has no effect.
                com.Connection.Close();
            }

        }
        /// <summary>
        /// After the user confirms the prompt, calls stgetfromserver and then getexefromserver, in
        /// that order.
        /// </summary>
        public static void getfromserver(bool dirct)
        {
            // stop_evnt stays true only while the downloads run. If one throws, the flag is not
            // reset to false.
            stop_evnt = true;
            System.Windows.Forms.MessageBox.Show("ok تأكد من وجود اتصال بالانترنيت ثم اضغط ");
            stop_sys = 0;
            stgetfromserver();
            getexefromserver();
            stop_evnt = false;
        }


        
    }
}
