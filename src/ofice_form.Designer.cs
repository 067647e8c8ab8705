namespace gensalary2019
{
    partial class ofice_form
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
            this.txt_mintry = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_univ = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_colge = new System.Windows.Forms.TextBox();
            this.but_save = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(300, 20);
            this.label1.Name = "label1";
            this.label1.Text = "الوزارة";
            // 
            // txt_mintry
            // 
            this.txt_mintry.Location = new System.Drawing.Point(20, 17);
            this.txt_mintry.Name = "txt_mintry";
            this.txt_mintry.Size = new System.Drawing.Size(270, 20);
            this.txt_mintry.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(300, 50);
            this.label2.Name = "label2";
            this.label2.Text = "الدائرة";
            // 
            // txt_univ
            // 
            this.txt_univ.Location = new System.Drawing.Point(20, 47);
            this.txt_univ.Name = "txt_univ";
            this.txt_univ.Size = new System.Drawing.Size(270, 20);
            this.txt_univ.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(300, 80);
            this.label3.Name = "label3";
            this.label3.Text = "القسم";
            // 
            // txt_colge
            // 
            this.txt_colge.Location = new System.Drawing.Point(20, 77);
            this.txt_colge.Name = "txt_colge";
            this.txt_colge.Size = new System.Drawing.Size(270, 20);
            this.txt_colge.TabIndex = 2;
            // 
            // but_save
            // 
            this.but_save.Location = new System.Drawing.Point(215, 115);
            this.but_save.Name = "but_save";
            this.but_save.Size = new System.Drawing.Size(75, 25);
            this.but_save.TabIndex = 3;
            this.but_save.Text = "حفظ";
            this.but_save.Click += new System.EventHandler(this.but_save_Click);
            // 
            // ofice_form
            // 
            this.AcceptButton = this.but_save;
            this.ClientSize = new System.Drawing.Size(400, 155);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_mintry);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_univ);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_colge);
            this.Controls.Add(this.but_save);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ofice_form";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "بيانات الدائرة";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_mintry;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_univ;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_colge;
        private System.Windows.Forms.Button but_save;
    }
}
