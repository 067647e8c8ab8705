using System;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace gensalary2019
{
    public static class Program
    {
        [DllImport("libc")]
        static extern int symlink(string target, string link);

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            work_folder();
            run();
        }

        /// <summary>
        /// The start past the working folder. Mono runs project_functions' static initialisers,
        /// which open the font, when it compiles a method that reads its fields; so they are read
        /// only here, after work_folder.
        /// </summary>
        static void run()
        {
            project_functions.loadcontr_var();
            // loadstting handed over to a program update and did not make g_prop's columns.
            if (project_functions.g_prop.Columns.Count == 0) return;
            main_form f = new main_form();
            if (!project_functions.chk_reg())
            {
                new register().ShowDialog();
                if (!project_functions.chk_reg()) return;
            }
            if (new login().ShowDialog() != DialogResult.OK) return;
            Application.Run(f);
        }

        /// <summary>
        /// Makes the program's folder the working folder, where every path of the code points, gives
        /// it the font of the reports and, when it has none, the database made from salarydb.sql.
        /// Dates show as yyyy-MM-dd, as the engine reads back the dates it writes.
        /// </summary>
        public static void work_folder()
        {
            CultureInfo c = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            c.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            CultureInfo.DefaultThreadCurrentCulture = c;
            System.Threading.Thread.CurrentThread.CurrentCulture = c;
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // project_functions and ITextEvents open c:\windows\fonts\times.ttf. On Linux that is a
            // name in the working folder: the check sees the name as written, and under MONO_IOMAP
            // the read opens c:/windows/fonts/times.ttf. Both link to a font with Arabic glyphs.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string font = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
                symlink(font, "c:\\windows\\fonts\\times.ttf");
                Directory.CreateDirectory("c:/windows/fonts");
                symlink(font, "c:/windows/fonts/times.ttf");
            }
            if (!File.Exists("salarydb.sqlite"))
                using (SQLiteConnection con = project_functions.local_con())
                {
                    con.Open();
                    new SQLiteCommand(File.ReadAllText("salarydb.sql"), con).ExecuteNonQuery();
                }
        }
    }
}
