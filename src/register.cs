using System;
using System.Windows.Forms;

namespace gensalary2019
{
    /// <summary>
    /// The licence dialog: the registration key goes to the central server (registrition).
    /// </summary>
    public partial class register : Form
    {
        public register()
        {
            InitializeComponent();
        }

        private void but_reg_Click(object sender, EventArgs e)
        {
            project_functions.registrition(txt_key.Text);
        }

        private void but_close_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
