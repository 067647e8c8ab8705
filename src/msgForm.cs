/*
 * Builds a choice box whose visible controls, captions and message text depend on a numeric mode
 * given to the constructor, and records which button closed it. The constructor hides every
 * control, then turns on the subset that the mode uses. Each button handler writes a fixed code
 * from 1 to 4 to both the shared static project_functions.msg_chos and the private val, then
 * closes the form. Callers read the result after the form closes, through chose_val or msg_chos.
 */
using System;
using System.Windows.Forms;
using gensalary2019.Properties;
namespace gensalary2019
{
    public partial class msgForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Code of the button that closed the form: 1 for b_save, 2 for b_save_all, 3 for b_yes, 4
        /// for b_cancel. It stays 0 if the form closes any other way.
        /// </summary>
        private int val;
        public int chose_val
        {
            get { return val; }

        }

        /// <summary>
        /// msg selects one of ten layouts. msgtxt is appended to b_save's caption in modes 1 and 2,
        /// shown in textBox1 in modes 4, 5 and 7 to 10, and ignored in modes 3 and 6.
        /// </summary>
        public msgForm(int msg,string msgtxt)
        {
            InitializeComponent();
            // Everything starts hidden, so each case only switches on what it uses. A msg outside
            // 1 to 10 leaves the form with no visible controls.
            textBox1.Visible = false;
            b_save.Visible = false;
            b_save_all.Visible = false;
            b_cancel.Visible = false;
            b_yes.Visible = false;
            linkLabel1.Visible = false;
            switch (msg)
            {
                case 1:
                    {
                        b_save.Visible = true;
                        b_save_all.Visible = true;
                        b_cancel.Visible = true;
                        b_save.Text = " خـزن جدول  " + msgtxt;
                        b_save_all.Text = "خـزن كل الجداول";
                        b_cancel.Text = "رجوع";
                        break;
                    }
                case 2:
                    {
                        b_save.Visible = true;
                        b_save_all.Visible = true;
                        b_cancel.Visible = true;
                        b_save.Text = " الغاء تحديث جدول " + msgtxt;
                        b_save_all.Text = "الغاء تحديث كل الجداول";
                        b_cancel.Text = "رجوع";
                        // ActiveControl sets which button has focus when the form opens, so
                        // pressing Enter triggers that button.
                        ActiveControl = b_cancel;
                        break;
                    }
                case 3:
                    {
                        b_save.Visible = true;
                        b_save_all.Visible = true;
                        b_cancel.Visible = true;
                        b_save.Text = " الغاء تحديث القيد الحالي";
                        // Mode 3 turns b_save_all on and then off again, leaving only b_save and
                        // b_cancel.
                        b_save_all.Visible = false;
                        b_cancel.Text = "رجوع";
                        ActiveControl = b_cancel;
                        break;
                    }
                case 4:
                    {
                        b_save.Visible = false;
                        b_save_all.Visible = false;
                        b_cancel.Visible = true;
                        textBox1.Visible = true;
                        textBox1.Text = msgtxt;
                        b_cancel.Text = "رجوع";
                        ActiveControl = b_cancel;
                        break;
                    }
                // Mode 5 is a two-button prompt: b_yes returns 3 and b_cancel returns 4.
                case 5:
                    {
                        textBox1.Visible = true;
                        b_cancel.Visible = true;
                        textBox1.Text = msgtxt;
                        b_yes.Visible = true;
                        b_save.Visible = false;
                        b_save_all.Visible = false;
                        b_cancel.Text = "كلا";
                        ActiveControl = b_cancel;
                        break;
                    }
                case 6:
                    {
                        b_save.Visible = true;
                        b_save_all.Visible = true;
                        b_cancel.Visible = true;
                        b_save.Text = " خزن الكل";
                        b_save_all.Text = "الرجوع الى الشاشة";
                        b_cancel.Text = "الغاء الكل";
                        break;
                    }
                // The returned code follows the button, not its caption. Here b_save_all still
                // yields 2, b_yes 3 and b_cancel 4.
                case 7:
                    {
                        textBox1.Visible = true;
                        textBox1.Text = msgtxt;
                        b_save_all.Visible = true;
                        b_yes.Visible = true;
                        b_cancel.Visible = true;
                        b_save_all.Text = " خزن ";
                        b_cancel.Text = "الرجوع الى الشاشة";
                        b_yes.Text = "لا تخزن";
                        ActiveControl = b_save_all;
                        break;
                    }

                case 8:
                    {
                        textBox1.Visible = true;
                        b_cancel.Visible = true;
                        // Modes 8 to 10 lay the message out left to right, while the form itself
                        // stays right to left.
                        textBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
                        textBox1.Text = msgtxt;
                        b_save.Visible = false;
                        b_save_all.Visible = false;
                        b_cancel.Text = "رجوع";
                        ActiveControl = b_cancel;
                        break;
                    }
                case 9:
                    {
                        b_cancel.Visible = true;
                        // Modes 9 and 10 set the same controls. They add linkLabel1, which sits
                        // inside the area of the message box.
                        linkLabel1.Visible = true;
                        linkLabel1.Text = "اضغط هنا";
                        textBox1.Visible = true;
                        textBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
                        textBox1.Text = msgtxt;
                        b_save.Visible = false;
                        b_save_all.Visible = false;
                        b_cancel.Text = "رجوع";
                        ActiveControl = b_cancel;
                        break;
                    }
                     case 10:
                    {
                        
                        linkLabel1.Visible = true;
                        b_cancel.Visible = true;
                        linkLabel1.Text = "اضغط هنا";
                        textBox1.Visible = true;
                        textBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
                        textBox1.Text = msgtxt;
                        b_save.Visible = false;
                        b_save_all.Visible = false;
                        b_cancel.Text = "رجوع";
                        ActiveControl = b_cancel;
                        break;
                    }
            }

           

        }
      
        private void msgForm_Load(object sender, EventArgs e)
        {  }

        /// <summary>
        /// Both values are stored before Close, so the result is in place when the caller reads it.
        /// </summary>
        private void b_save_all_Click(object sender, EventArgs e)
        {
            project_functions.msg_chos = 2;
            val = 2;
            this.Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            project_functions.msg_chos = 1;val = 1;

            this.Close();
        }

        /// <summary>
        /// Wired to b_yes in the designer; it returns code 3.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            project_functions.msg_chos = 3;val = 3;

            this.Close();
        }

        private void linkLabel1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns code 4 whatever b_cancel's caption is, including mode 6, where b_cancel is the
        /// third choice.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            project_functions.msg_chos = 4; val = 4;

            this.Close();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
        }
    }
}
