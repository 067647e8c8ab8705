namespace gensalary2019
{
    partial class register
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txt_key = new System.Windows.Forms.TextBox();
            this.but_reg = new System.Windows.Forms.Button();
            this.but_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(300, 20);
            this.label1.Name = "label1";
            this.label1.Text = "رمز التسجيل";
            // 
            // txt_key
            // 
            this.txt_key.Location = new System.Drawing.Point(20, 17);
            this.txt_key.Name = "txt_key";
            this.txt_key.Size = new System.Drawing.Size(270, 20);
            this.txt_key.TabIndex = 0;
            // 
            // but_reg
            // 
            this.but_reg.Location = new System.Drawing.Point(215, 55);
            this.but_reg.Name = "but_reg";
            this.but_reg.Size = new System.Drawing.Size(75, 25);
            this.but_reg.TabIndex = 1;
            this.but_reg.Text = "تسجيل";
            this.but_reg.Click += new System.EventHandler(this.but_reg_Click);
            // 
            // but_close
            // 
            this.but_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.but_close.Location = new System.Drawing.Point(20, 55);
            this.but_close.Name = "but_close";
            this.but_close.Size = new System.Drawing.Size(75, 25);
            this.but_close.TabIndex = 2;
            this.but_close.Text = "خروج";
            this.but_close.Click += new System.EventHandler(this.but_close_Click);
            // 
            // register
            // 
            this.AcceptButton = this.but_reg;
            this.CancelButton = this.but_close;
            this.ClientSize = new System.Drawing.Size(400, 95);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_key);
            this.Controls.Add(this.but_reg);
            this.Controls.Add(this.but_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "register";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تسجيل البرنامج";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_key;
        private System.Windows.Forms.Button but_reg;
        private System.Windows.Forms.Button but_close;
    }
}
