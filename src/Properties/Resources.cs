using System.Drawing;

namespace gensalary2019.Properties
{
    /// <summary>
    /// The program's images. The art is missing: each one is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        static Bitmap blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap un => blank();
        internal static Bitmap page_edit_icon => blank();
        internal static Bitmap page => blank();
        internal static Bitmap application_form_edit => blank();
        internal static Bitmap page_add => blank();
        internal static Bitmap Delete => blank();
        internal static Bitmap iconfinder_Error_381599__6_ => blank();
    }
}
