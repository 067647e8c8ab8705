using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace gensalary2019
{
    public static class Program
    {
        [DllImport("libc")]
        static extern int symlink(string target, string link);

        /// <summary>
        /// Makes the program's folder the working folder, where every path of the code points, and
        /// gives it the font of the reports.
        /// </summary>
        public static void work_folder()
        {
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
        }
    }
}
