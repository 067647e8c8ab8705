// The stored procedures of the SQL Server stand-in (see Server.cs). Sign-in is a plain stand-in:
// its users are the lines of users.csv beside the program. check_reg is a licence server's and
// always refuses. The rest work on the tables of the database the client logged in to; the
// downloads answer the rows made after @Modf_da (the time the last download was answered).
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace sqlserver
{
    static class Procedures
    {
        /// <summary>Runs the procedure; its result sets go into r; returns its return value.</summary>
        public static int call(string proc, Dictionary<string, object> p, Session s, Reply r)
        {
            switch (proc.ToLowerInvariant())
            {
                case "get_user_server":
                    {
                        List<object[]> rows = new List<object[]>();
                        string[] u = user(p, "@user_nam");
                        if (u != null)
                            rows.Add(new object[] { long.Parse(u[2]), long.Parse(u[3]), DateTime.Parse(u[4]) });
                        r.table(new List<string> { "usr_id", "rul_id", "sal_date" }, rows, 0xFF);
                        return 0;
                    }
                case "check_reg":
                    r.table(new List<string> { "contno", "notid", "notdt" }, new List<object[]>(), 0xFF);
                    return 0;
                case "user_tmp_reg":
                    s.run_sql(r, "create table if not exists offices(id integer primary key, mistry text, ofice text, sub_ofice text)", null, 0xFF);
                    return Convert.ToInt32(s.scalar("select id from offices where mistry=@mistry and ofice=@ofice and sub_ofice=@sub_ofice", p)
                        ?? s.scalar("insert into offices(mistry, ofice, sub_ofice) values(@mistry, @ofice, @sub_ofice); select last_insert_rowid()", p));
                case "get_server_rep":
                    if (user(p, "@user_nam") != null)
                        s.run_sql(r, Convert.ToString(p["@rep_qu"]), null, 0xFF);
                    return 0;
                case "gfromserver":
                    r.table(new List<string> { "srv_date" }, new List<object[]> { new object[] { DateTime.Now } }, 0xFF);
                    s.run_sql(r, "select rec_id, instr from changes where usr_id=@usr_id and rec_id>@rec_id and modf_da>@Modf_da order by rec_id", p, 0xFF);
                    return 0;
                case "gexefromserver":
                    r.table(new List<string> { "srv_date" }, new List<object[]> { new object[] { DateTime.Now } }, 0xFF);
                    s.run_sql(r, "create table if not exists exe_chunks(rec_id integer primary key, chunk blob, seq integer, modf_da text default (datetime('now', 'localtime')));" +
                        "select rec_id, chunk, seq from exe_chunks where rec_id>@rec_id and modf_da>@Modf_da order by seq", p, 0xFF);
                    return 0;
                default:
                    throw new InvalidOperationException("Could not find stored procedure '" + proc + "'.");
            }
        }

        /// <summary>The line of users.csv (user,password,usr_id,rul_id,start date) that the name and password fit.</summary>
        static string[] user(Dictionary<string, object> p, string name)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.csv")))
            {
                string[] u = line.Split(',');
                if (u.Length == 5 && u[0] == Convert.ToString(p[name]) && u[1] == Convert.ToString(p["@pasword"]))
                    return u;
            }
            return null;
        }
    }
}
