// Stand-in for the central Microsoft SQL Server of the payroll program, which can't run here.
// A small server that speaks TDS 7.4 without encryption on 127.0.0.1:1433, accepts any login,
// keeps each database (Initial Catalog) as a SQLite file in its data folder (made from <name>.sql
// beside it when there is one), runs SQL batches on it (T-SQL's N'' read as '', isnull as ifnull,
// convert(nvarchar(n),x) as text),
// answers the catalog views it reads (sys.databases, INFORMATION_SCHEMA) and the stored
// procedures the program calls (Procedures.cs).
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace sqlserver
{
    public static class Server
    {
        public static string data_folder;

        public static void Main(string[] args)
        {
            start(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:1433, data in " + data_folder);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:1433; each client is served on a thread of its own.</summary>
        public static TcpListener start(string data)
        {
            data_folder = Path.GetFullPath(data);
            Directory.CreateDirectory(data_folder);
            // Only the loopback address on the fixed port 1433 is served, so other machines cannot
            // connect, unlike a networked SQL Server.
            TcpListener l = new TcpListener(IPAddress.Loopback, 1433);
            l.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient c = l.AcceptTcpClient();
                        new Thread(() => new Session(c).run()) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        /// <summary>Opens a database: data/<name>.sqlite, made from <name>.sql when it is new.</summary>
        public static SQLiteConnection open(string name)
        {
            string file = Path.Combine(data_folder, name + ".sqlite");
            bool is_new = !File.Exists(file);
            SQLiteConnection con = new SQLiteConnection("Data Source=" + file + ";Version=3;");
            con.Open();
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".sql");
            if (is_new && File.Exists(schema))
                new SQLiteCommand(File.ReadAllText(schema), con).ExecuteNonQuery();
            catalog(con);
            return con;
        }

        /// <summary>
        /// The catalog views of SQL Server that SQLite lacks, as tables filled when a database is
        /// opened: sys.databases (those of the data folder and of the .sql files beside the
        /// stand-in), INFORMATION_SCHEMA.TABLES and INFORMATION_SCHEMA.COLUMNS of this database.
        /// </summary>
        static void catalog(SQLiteConnection con)
        {
            // These views are copies made once, when the database is opened. Tables that a session
            // creates later are missing from INFORMATION_SCHEMA until the database is opened
            // again, where SQL Server's views follow the current catalog. Only table name, type,
            // column name and position are filled.
            new SQLiteCommand("ATTACH ':memory:' AS sys; ATTACH ':memory:' AS INFORMATION_SCHEMA;" +
                " CREATE TABLE sys.databases (name TEXT);" +
                " CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_NAME TEXT, TABLE_TYPE TEXT);" +
                " CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_NAME TEXT, COLUMN_NAME TEXT, ORDINAL_POSITION INTEGER);" +
                " INSERT INTO INFORMATION_SCHEMA.TABLES SELECT name, 'BASE TABLE' FROM main.sqlite_master WHERE type = 'table';" +
                " INSERT INTO INFORMATION_SCHEMA.COLUMNS SELECT m.name, p.name, p.cid + 1 FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table';", con).ExecuteNonQuery();
            SortedSet<string> names = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string f in Directory.GetFiles(data_folder, "*.sqlite"))
                names.Add(Path.GetFileNameWithoutExtension(f));
            foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.sql"))
                names.Add(Path.GetFileNameWithoutExtension(f));
            SQLiteCommand add = new SQLiteCommand("INSERT INTO sys.databases VALUES (@name)", con);
            add.Parameters.Add("@name", System.Data.DbType.String);
            foreach (string n in names)
            {
                add.Parameters[0].Value = n;
                add.ExecuteNonQuery();
            }
        }

        /// <summary>T-SQL that SQLite reads otherwise: N'..', isnull(a,b) and convert(nvarchar(n),x).</summary>
        public static string to_sqlite(string sql)
        {
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            // The length n is dropped and the value becomes text of any length, where SQL Server's
            // convert(nvarchar(n), x) cuts it to n characters.
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*nvarchar\s*\(\d+\)\s*,", "''||(", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
        }
    }

    /// <summary>One client: TDS messages in, token streams out.</summary>
    class Session
    {
        readonly NetworkStream s;
        SQLiteConnection con;
        const int packet = 4096;

        public Session(TcpClient c)
        {
            s = c.GetStream();
        }

        public void run()
        {
            try
            {
                while (true)
                {
                    int type;
                    byte[] msg = read_message(out type);
                    if (msg == null) break;
                    switch (type)
                    {
                        case 0x12: prelogin(); break;
                        case 0x10: login(msg); break;
                        case 0x01: batch(msg); break;
                        case 0x03: rpc(msg); break;
                        case 0x06: { Reply r = new Reply(); r.done(0xFD, 0x0020, 0, 0); send(r); break; }
                        default: { Reply r = new Reply(); r.error("unsupported request " + type); r.done(0xFD, 0x0002, 0, 0); send(r); break; }
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                con?.Close();
                s.Close();
            }
        }

        byte[] read_message(out int type)
        {
            MemoryStream m = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] h = read(8);
                if (h == null) return null;
                type = h[0];
                int len = (h[2] << 8) | h[3];
                byte[] body = read(len - 8);
                if (body == null) return null;
                m.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) return m.ToArray();
            }
        }

        byte[] read(int n)
        {
            byte[] b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) return null;
                got += k;
            }
            return b;
        }

        void send(Reply r)
        {
            byte[] data = r.bytes();
            int pos = 0, id = 1;
            do
            {
                int n = Math.Min(packet - 8, data.Length - pos);
                bool last = pos + n >= data.Length;
                byte[] p = new byte[n + 8];
                p[0] = 0x04;
                p[1] = (byte)(last ? 0x01 : 0x00);
                p[2] = (byte)((n + 8) >> 8);
                p[3] = (byte)((n + 8) & 0xFF);
                p[6] = (byte)id++;
                Buffer.BlockCopy(data, pos, p, 8, n);
                s.Write(p, 0, p.Length);
                pos += n;
            } while (pos < data.Length);
        }

        void prelogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, terminator.
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            MemoryStream m = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                m.WriteByte((byte)i);
                m.WriteByte((byte)(offset >> 8)); m.WriteByte((byte)offset);
                m.WriteByte(0); m.WriteByte((byte)opts[i].Length);
                offset += opts[i].Length;
            }
            m.WriteByte(0xFF);
            foreach (byte[] o in opts) m.Write(o, 0, o.Length);
            Reply r = new Reply();
            r.w.Write(m.ToArray());
            send(r);
        }

        void login(byte[] msg)
        {
            // User and password are not read, so every login succeeds. A database name with no
            // file yet is made into a new SQLite file, where SQL Server refuses a login to a
            // database that does not exist.
            int ib = BitConverter.ToUInt16(msg, 68), cch = BitConverter.ToUInt16(msg, 70);
            string db = Encoding.Unicode.GetString(msg, ib, cch * 2).Trim();
            if (db == "") db = "master";
            con = Server.open(db);
            Reply r = new Reply();
            r.envchange(1, Reply.b_varchar(db), Reply.b_varchar("master"));
            r.envchange(7, new byte[] { 5, 0x01, 0x04, 0xD0, 0x00, 0x00 }, new byte[] { 0 });
            r.envchange(4, Reply.b_varchar(packet.ToString()), Reply.b_varchar(packet.ToString()));
            // LOGINACK: SQL_TSQL, TDS 7.4, the program name and version 15.0.
            MemoryStream a = new MemoryStream();
            a.WriteByte(1);
            a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            byte[] prog = Reply.b_varchar("Microsoft SQL Server");
            a.Write(prog, 0, prog.Length);
            a.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            r.w.Write((byte)0xAD);
            r.w.Write((ushort)a.Length);
            r.w.Write(a.ToArray());
            r.done(0xFD, 0, 0, 0);
            send(r);
        }

        static int skip_headers(byte[] msg)
        {
            return (int)BitConverter.ToUInt32(msg, 0);
        }

        void batch(byte[] msg)
        {
            int h = skip_headers(msg);
            string sql = Encoding.Unicode.GetString(msg, h, msg.Length - h);
            Reply r = new Reply();
            try
            {
                run_sql(r, sql, null, 0xFD);
                r.done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                r.error(e.Message);
                r.done(0xFD, 0x0002, 0, 0);
            }
            send(r);
        }

        /// <summary>Runs sql on the database; each result set and the rows changed go into r.</summary>
        public void run_sql(Reply r, string sql, Dictionary<string, object> pars, byte done_token)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(Server.to_sqlite(sql), con))
            {
                if (pars != null)
                    foreach (KeyValuePair<string, object> p in pars)
                        cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                using (SQLiteDataReader rd = cmd.ExecuteReader())
                {
                    do
                    {
                        if (rd.FieldCount == 0) continue;
                        List<string> names = new List<string>();
                        for (int i = 0; i < rd.FieldCount; i++) names.Add(rd.GetName(i));
                        List<object[]> rows = new List<object[]>();
                        while (rd.Read())
                        {
                            object[] v = new object[rd.FieldCount];
                            rd.GetValues(v);
                            rows.Add(v);
                        }
                        r.table(names, rows, done_token);
                    } while (rd.NextResult());
                    // Changed rows are reported once, as one total for the whole batch, where SQL
                    // Server sends a count after each statement.
                    if (rd.RecordsAffected > 0) r.done(done_token, 0x0011, 0, rd.RecordsAffected);
                }
            }
        }

        /// <summary>The first value that sql gives, or null.</summary>
        public object scalar(string sql, Dictionary<string, object> pars)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, con))
            {
                foreach (KeyValuePair<string, object> p in pars)
                    cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                object v = cmd.ExecuteScalar();
                return v == DBNull.Value ? null : v;
            }
        }

        void rpc(byte[] msg)
        {
            BinaryReader b = new BinaryReader(new MemoryStream(msg));
            b.BaseStream.Position = skip_headers(msg);
            int len = b.ReadUInt16();
            string proc = len == 0xFFFF ? "#" + b.ReadUInt16() : Encoding.Unicode.GetString(b.ReadBytes(len * 2));
            b.ReadUInt16();
            Dictionary<string, object> pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            while (b.BaseStream.Position < msg.Length)
            {
                string name = Encoding.Unicode.GetString(b.ReadBytes(b.ReadByte() * 2));
                // The status byte of each parameter is skipped, so output parameters are never
                // sent back; only the return status and the result sets reach the client.
                b.ReadByte();
                object v = Values.read(b);
                pars[name] = v;
                names.Add(name);
                values.Add(v);
            }
            Reply r = new Reply();
            try
            {
                int status = 0;
                if (proc == "#10" || proc.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    // The statement and the declarations of its parameters come first, then the values.
                    string sql = Convert.ToString(values[0]);
                    Dictionary<string, object> args = new Dictionary<string, object>();
                    // Values start at the third parameter, and the declarations in the second are
                    // not read, so the declared types are not applied to the values.
                    for (int i = 2; i < names.Count; i++) args[names[i]] = values[i];
                    run_sql(r, sql, args, 0xFF);
                }
                else
                    status = Procedures.call(proc, pars, this, r);
                r.w.Write((byte)0x79);
                r.w.Write(status);
                r.done(0xFE, 0, 0, 0);
            }
            catch (Exception e)
            {
                r.error(e.Message);
                r.done(0xFE, 0x0002, 0, 0);
            }
            send(r);
        }
    }

    /// <summary>A token stream being written.</summary>
    class Reply
    {
        readonly MemoryStream m = new MemoryStream();
        public readonly BinaryWriter w;

        public Reply()
        {
            w = new BinaryWriter(m);
        }

        public byte[] bytes()
        {
            w.Flush();
            return m.ToArray();
        }

        public static byte[] b_varchar(string t)
        {
            byte[] b = Encoding.Unicode.GetBytes(t);
            byte[] r = new byte[b.Length + 1];
            r[0] = (byte)t.Length;
            Buffer.BlockCopy(b, 0, r, 1, b.Length);
            return r;
        }

        public void envchange(byte type, byte[] now, byte[] old)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + now.Length + old.Length));
            w.Write(type);
            w.Write(now);
            w.Write(old);
        }

        public void done(byte token, ushort status, ushort cmd, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(cmd);
            w.Write(count);
        }

        public void error(string text)
        {
            byte[] t = Encoding.Unicode.GetBytes(text);
            byte[] srv = b_varchar("sqlserver"), proc = b_varchar("");
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + t.Length + srv.Length + proc.Length + 4));
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)text.Length);
            w.Write(t);
            w.Write(srv);
            w.Write(proc);
            w.Write(1);
        }

        /// <summary>A result set: its columns typed by their first value that is not null, its rows.</summary>
        public void table(List<string> names, List<object[]> rows, byte done_token)
        {
            char[] kinds = new char[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                // A column whose values are all null is sent as nvarchar, and values of another
                // kind later in the column are converted to the first value's kind when written.
                kinds[i] = 's';
                foreach (object[] row in rows)
                    if (row[i] != null && row[i] != DBNull.Value)
                    {
                        kinds[i] = Values.kind(row[i]);
                        break;
                    }
            }
            w.Write((byte)0x81);
            w.Write((ushort)names.Count);
            for (int i = 0; i < names.Count; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                Values.write_type(w, kinds[i]);
                w.Write(b_varchar(names[i]));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < names.Count; i++) Values.write(w, kinds[i], row[i]);
            }
            done(done_token, 0x0011, 0xC1, rows.Count);
        }
    }

    /// <summary>TDS values: the parameters read from requests (the types the program sends: int, bigint,
    /// datetime2, varchar and nvarchar), the columns written in results.</summary>
    static class Values
    {
        static readonly DateTime y1900 = new DateTime(1900, 1, 1);

        public static char kind(object v)
        {
            if (v is long || v is int || v is short || v is byte || v is bool) return 'i';
            if (v is double || v is float || v is decimal) return 'f';
            if (v is DateTime) return 'd';
            if (v is byte[]) return 'b';
            return 's';
        }

        public static void write_type(BinaryWriter w, char k)
        {
            switch (k)
            {
                // All integers, booleans included, go out as 8-byte integers and all reals as
                // 8-byte floats, so the client gets long and double where SQL Server would keep
                // the column's declared type.
                case 'i': w.Write((byte)0x26); w.Write((byte)8); break;
                case 'f': w.Write((byte)0x6D); w.Write((byte)8); break;
                case 'd': w.Write((byte)0x6F); w.Write((byte)8); break;
                case 'b': w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(new byte[] { 0x01, 0x04, 0xD0, 0x00, 0x00 }); break;
            }
        }

        public static void write(BinaryWriter w, char k, object v)
        {
            bool nul = v == null || v == DBNull.Value;
            switch (k)
            {
                case 'i':
                    if (nul) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToInt64(v)); }
                    break;
                case 'f':
                    if (nul) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
                    break;
                case 'd':
                    if (nul) w.Write((byte)0);
                    else
                    {
                        DateTime d = Convert.ToDateTime(v);
                        w.Write((byte)8);
                        w.Write((d.Date - y1900).Days);
                        // Every date goes out as datetime, in three-hundredths of a second, so
                        // fractions finer than about 3 ms are rounded, unlike a datetime2 column
                        // on SQL Server.
                        w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    }
                    break;
                default:
                    if (nul) { w.Write(ulong.MaxValue); break; }
                    byte[] b = k == 'b' ? (byte[])v : Encoding.Unicode.GetBytes(Convert.ToString(v));
                    w.Write((ulong)b.Length);
                    if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                    w.Write(0);
                    break;
            }
        }

        public static object read(BinaryReader r)
        {
            byte type = r.ReadByte();
            int len;
            switch (type)
            {
                case 0x26: // INTN
                    r.ReadByte();
                    len = r.ReadByte();
                    if (len == 0) return null;
                    if (len == 4) return r.ReadInt32();
                    return r.ReadInt64();
                case 0x2A: // DATETIME2N
                    {
                        byte scale = r.ReadByte();
                        len = r.ReadByte();
                        if (len == 0) return null;
                        byte[] t = r.ReadBytes(len - 3);
                        long ticks = 0;
                        for (int i = t.Length - 1; i >= 0; i--) ticks = ticks * 256 + t[i];
                        for (int i = scale; i < 7; i++) ticks *= 10;
                        return date3(r).AddTicks(ticks);
                    }
                case 0xA7: // BIGVARCHAR
                    {
                        int max = r.ReadUInt16();
                        byte[] coll = r.ReadBytes(5);
                        byte[] b = max == 0xFFFF ? plp(r) : short_bytes(r);
                        int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
                        return b == null ? null : Encoding.GetEncoding(new System.Globalization.CultureInfo(lcid).TextInfo.ANSICodePage).GetString(b);
                    }
                case 0xE7: // NVARCHAR
                    {
                        int max = r.ReadUInt16();
                        r.ReadBytes(5);
                        byte[] b = max == 0xFFFF ? plp(r) : short_bytes(r);
                        return b == null ? null : Encoding.Unicode.GetString(b);
                    }
                default:
                    // Any parameter type other than int, bigint, datetime2, varchar and nvarchar,
                    // such as bit, float or decimal, throws here, where SQL Server accepts them.
                    throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
            }
        }

        static DateTime date3(BinaryReader r)
        {
            byte[] d = r.ReadBytes(3);
            return new DateTime(1, 1, 1).AddDays(d[0] | (d[1] << 8) | (d[2] << 16));
        }

        static byte[] short_bytes(BinaryReader r)
        {
            int len = r.ReadUInt16();
            return len == 0xFFFF ? null : r.ReadBytes(len);
        }

        static byte[] plp(BinaryReader r)
        {
            ulong total = r.ReadUInt64();
            if (total == ulong.MaxValue) return null;
            MemoryStream m = new MemoryStream();
            while (true)
            {
                int n = r.ReadInt32();
                if (n == 0) return m.ToArray();
                m.Write(r.ReadBytes(n), 0, n);
            }
        }
    }
}
