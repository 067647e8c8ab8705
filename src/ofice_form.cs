using System;
using System.Windows.Forms;

namespace gensalary2019
{
    /// <summary>
    /// The office's names (ministry, office, sub-office) that the upload registers on the server.
    /// </summary>
    public partial class ofice_form : Form
    {
        public ofice_form()
        {
            InitializeComponent();
            txt_mintry.Text = project_functions.minst1();
            txt_univ.Text = project_functions.unvr1();
            txt_colge.Text = project_functions.colg1();
        }

        private void but_save_Click(object sender, EventArgs e)
        {
            project_functions.savinfo1(txt_mintry.Text, txt_univ.Text, txt_colge.Text);
            Close();
        }
    }
}
