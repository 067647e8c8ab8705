using System.Windows.Forms;

namespace gensalary2019.Tests
{
    /// <summary>Answers the program's modal dialogs as a person would: by clicking a visible button.</summary>
    static class Ui
    {
        /// <summary>
        /// Once a form of type T is shown, clicks its button of that name; where that button is not
        /// shown, closes the form instead.
        /// </summary>
        public static void Answer<T>(string button) where T : Form
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is T && f.Visible)
                    {
                        t.Stop();
                        t.Dispose();
                        Button b = (Button)f.Controls.Find(button, true)[0];
                        if (b.Visible && b.Enabled)
                            b.PerformClick();
                        else
                            f.Close();
                        return;
                    }
            };
            t.Start();
        }
    }
}
