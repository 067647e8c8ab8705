using System;
using System.Windows.Forms;

namespace gensalary2019
{
    /// <summary>
    /// Sign-in: the user name and password go to enter_sys, which sets rul_id when they match.
    /// </summary>
    public partial class login : Form
    {
        public login()
        {
            InitializeComponent();
        }

        private void but_ok_Click(object sender, EventArgs e)
        {
            project_functions.enter_sys(txt_user.Text, txt_pass.Text);
            if (project_functions.rul_id != 0)
                DialogResult = DialogResult.OK;
        }
    }
}
