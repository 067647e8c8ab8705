namespace gensalary2019
{
    partial class multygrid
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
            this.gridp = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridp.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridp
            // 
            this.gridp.Controls.Add(this.panel1);
            this.gridp.Controls.Add(this.tabControl1);
            this.gridp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridp.Location = new System.Drawing.Point(0, 0);
            this.gridp.Name = "gridp";
            this.gridp.Size = new System.Drawing.Size(1037, 482);
            this.gridp.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabControl1.RightToLeftLayout = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1037, 482);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Click += new System.EventHandler(this.tabControl1_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1037, 482);
            this.panel1.TabIndex = 1;
            this.panel1.Visible = false;
            // 
            // multygrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1037, 482);
            this.ControlBox = false;
            this.Controls.Add(this.gridp);
            this.Name = "multygrid";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.gridp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel gridp;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Panel panel1;
    }
}
