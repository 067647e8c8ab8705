namespace gensalary2019
{
    partial class main_form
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnu_sec = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_server = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_ofice = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_upload = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_serv_rep = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_download = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_register = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_pay = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_next_month = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_make_reports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_open_reports = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_import = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_cancel_import = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_convert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_emp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_emp_cod = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_coding = new System.Windows.Forms.ToolStripMenuItem();
            this.mnu_lookup = new System.Windows.Forms.ToolStripMenuItem();
            this.tlp_tools = new System.Windows.Forms.TableLayoutPanel();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.but_add = new System.Windows.Forms.Button();
            this.but_edit = new System.Windows.Forms.Button();
            this.but_del = new System.Windows.Forms.Button();
            this.but_save = new System.Windows.Forms.Button();
            this.but_savall = new System.Windows.Forms.Button();
            this.but_cancel = new System.Windows.Forms.Button();
            this.but_cancel_all = new System.Windows.Forms.Button();
            this.lbl_month = new System.Windows.Forms.Label();
            this.pnl_status = new System.Windows.Forms.Panel();
            this.lbl_title = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tab_main = new System.Windows.Forms.TabControl();
            this.tab_detail = new System.Windows.Forms.TabControl();
            this.tp_main = new System.Windows.Forms.TabPage();
            this.tp_detail = new System.Windows.Forms.TabPage();
            this.menuStrip1.SuspendLayout();
            this.tlp_tools.SuspendLayout();
            this.pnl_status.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_sec,
            this.mnu_pay,
            this.mnu_server});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            // 
            // mnu_sec
            // 
            this.mnu_sec.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_emp,
            this.mnu_emp_cod,
            this.mnu_coding,
            this.mnu_lookup});
            this.mnu_sec.Name = "mnu_sec";
            this.mnu_sec.Text = "الاقسام";
            // 
            // mnu_emp
            // 
            this.mnu_emp.Name = "mnu_emp";
            this.mnu_emp.Text = "ملف الموظفين";
            this.mnu_emp.Click += new System.EventHandler(this.mnu_emp_Click);
            // 
            // mnu_emp_cod
            // 
            this.mnu_emp_cod.Name = "mnu_emp_cod";
            this.mnu_emp_cod.Text = "مفردات رواتب الموظفين";
            this.mnu_emp_cod.Click += new System.EventHandler(this.mnu_emp_cod_Click);
            // 
            // mnu_coding
            // 
            this.mnu_coding.Name = "mnu_coding";
            this.mnu_coding.Text = "ترميز المخصصات والاستقطاعات";
            this.mnu_coding.Click += new System.EventHandler(this.mnu_coding_Click);
            // 
            // mnu_lookup
            // 
            this.mnu_lookup.Name = "mnu_lookup";
            this.mnu_lookup.Text = "الجداول المساعدة";
            this.mnu_lookup.Click += new System.EventHandler(this.mnu_lookup_Click);
            // 
            // mnu_pay
            // 
            this.mnu_pay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_next_month,
            this.mnu_make_reports,
            this.mnu_open_reports,
            this.mnu_import,
            this.mnu_cancel_import,
            this.mnu_convert});
            this.mnu_pay.Name = "mnu_pay";
            this.mnu_pay.Text = "الرواتب";
            // 
            // mnu_next_month
            // 
            this.mnu_next_month.Name = "mnu_next_month";
            this.mnu_next_month.Text = "الانتقال الى الشهر التالي";
            this.mnu_next_month.Click += new System.EventHandler(this.mnu_next_month_Click);
            // 
            // mnu_make_reports
            // 
            this.mnu_make_reports.Name = "mnu_make_reports";
            this.mnu_make_reports.Text = "اعداد التقارير";
            this.mnu_make_reports.Click += new System.EventHandler(this.mnu_make_reports_Click);
            // 
            // mnu_open_reports
            // 
            this.mnu_open_reports.Name = "mnu_open_reports";
            this.mnu_open_reports.Text = "فتح تقارير الشهر";
            this.mnu_open_reports.Click += new System.EventHandler(this.mnu_open_reports_Click);
            // 
            // mnu_import
            // 
            this.mnu_import.Name = "mnu_import";
            this.mnu_import.Text = "استيراد الموظفين من اكسل";
            this.mnu_import.Click += new System.EventHandler(this.mnu_import_Click);
            // 
            // mnu_cancel_import
            // 
            this.mnu_cancel_import.Name = "mnu_cancel_import";
            this.mnu_cancel_import.Text = "ايقاف الاستيراد";
            this.mnu_cancel_import.Click += new System.EventHandler(this.mnu_cancel_import_Click);
            // 
            // mnu_convert
            // 
            this.mnu_convert.Name = "mnu_convert";
            this.mnu_convert.Text = "تحويل البيانات من نظام اخر";
            this.mnu_convert.Click += new System.EventHandler(this.mnu_convert_Click);
            // 
            // mnu_server
            // 
            this.mnu_server.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnu_ofice,
            this.mnu_upload,
            this.mnu_serv_rep,
            this.mnu_download,
            this.mnu_register});
            this.mnu_server.Name = "mnu_server";
            this.mnu_server.Text = "السيرفر";
            // 
            // mnu_ofice
            // 
            this.mnu_ofice.Name = "mnu_ofice";
            this.mnu_ofice.Text = "بيانات الدائرة";
            this.mnu_ofice.Click += new System.EventHandler(this.mnu_ofice_Click);
            // 
            // mnu_upload
            // 
            this.mnu_upload.Name = "mnu_upload";
            this.mnu_upload.Text = "رفع البيانات الى السيرفر";
            this.mnu_upload.Click += new System.EventHandler(this.mnu_upload_Click);
            // 
            // mnu_serv_rep
            // 
            this.mnu_serv_rep.Name = "mnu_serv_rep";
            this.mnu_serv_rep.Text = "تقارير السيرفر";
            this.mnu_serv_rep.Click += new System.EventHandler(this.mnu_serv_rep_Click);
            // 
            // mnu_download
            // 
            this.mnu_download.Name = "mnu_download";
            this.mnu_download.Text = "تنزيل البيانات وتحديث البرنامج";
            this.mnu_download.Click += new System.EventHandler(this.mnu_download_Click);
            // 
            // mnu_register
            // 
            this.mnu_register.Name = "mnu_register";
            this.mnu_register.Text = "تسجيل البرنامج";
            this.mnu_register.Click += new System.EventHandler(this.mnu_register_Click);
            // 
            // tlp_tools
            // 
            this.tlp_tools.ColumnCount = 9;
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tlp_tools.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_tools.Controls.Add(this.comboBox1, 0, 0);
            this.tlp_tools.Controls.Add(this.but_add, 1, 0);
            this.tlp_tools.Controls.Add(this.but_edit, 2, 0);
            this.tlp_tools.Controls.Add(this.but_del, 3, 0);
            this.tlp_tools.Controls.Add(this.but_save, 4, 0);
            this.tlp_tools.Controls.Add(this.but_savall, 5, 0);
            this.tlp_tools.Controls.Add(this.but_cancel, 6, 0);
            this.tlp_tools.Controls.Add(this.but_cancel_all, 7, 0);
            this.tlp_tools.Controls.Add(this.lbl_month, 8, 0);
            this.tlp_tools.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlp_tools.Name = "tlp_tools";
            this.tlp_tools.RowCount = 1;
            this.tlp_tools.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_tools.Size = new System.Drawing.Size(1100, 34);
            // 
            // comboBox1
            // 
            this.comboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Visible = false;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // but_add
            // 
            this.but_add.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_add.Name = "but_add";
            this.but_add.Text = "اضافة";
            this.but_add.Click += new System.EventHandler(this.but_add_Click);
            // 
            // but_edit
            // 
            this.but_edit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_edit.Image = global::gensalary2019.Properties.Resources.page_edit_icon;
            this.but_edit.Name = "but_edit";
            this.but_edit.Text = "تعديل";
            this.but_edit.Click += new System.EventHandler(this.but_edit_Click);
            // 
            // but_del
            // 
            this.but_del.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_del.Image = global::gensalary2019.Properties.Resources.un;
            this.but_del.Name = "but_del";
            this.but_del.Text = "حذف";
            this.but_del.Click += new System.EventHandler(this.but_del_Click);
            // 
            // but_save
            // 
            this.but_save.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_save.Name = "but_save";
            this.but_save.Text = "خزن القيد";
            this.but_save.Click += new System.EventHandler(this.but_save_Click);
            // 
            // but_savall
            // 
            this.but_savall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_savall.Name = "but_savall";
            this.but_savall.Text = "خزن الجدول";
            this.but_savall.Click += new System.EventHandler(this.but_savall_Click);
            // 
            // but_cancel
            // 
            this.but_cancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_cancel.Name = "but_cancel";
            this.but_cancel.Text = "الغاء القيد";
            this.but_cancel.Click += new System.EventHandler(this.but_cancel_Click);
            // 
            // but_cancel_all
            // 
            this.but_cancel_all.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_cancel_all.Name = "but_cancel_all";
            this.but_cancel_all.Text = "الغاء الجدول";
            this.but_cancel_all.Click += new System.EventHandler(this.but_cancel_all_Click);
            // 
            // lbl_month
            // 
            this.lbl_month.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_month.Name = "lbl_month";
            this.lbl_month.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnl_status
            // 
            this.pnl_status.Controls.Add(this.progressBar1);
            this.pnl_status.Controls.Add(this.lbl_title);
            this.pnl_status.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_status.Name = "pnl_status";
            this.pnl_status.Size = new System.Drawing.Size(1100, 26);
            // 
            // lbl_title
            // 
            this.lbl_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Text = "نظام الادارة المركزي (نسخة تجريبية  Beta Version)";
            this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(400, 26);
            this.progressBar1.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tab_main);
            this.splitContainer1.Panel2.Controls.Add(this.tab_detail);
            this.splitContainer1.Size = new System.Drawing.Size(1100, 620);
            this.splitContainer1.SplitterDistance = 270;
            // 
            // tab_main
            // 
            this.tab_main.Controls.Add(this.tp_main);
            this.tab_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_main.Name = "tab_main";
            this.tab_main.RightToLeftLayout = true;
            // 
            // tab_detail
            // 
            this.tab_detail.Controls.Add(this.tp_detail);
            this.tab_detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_detail.Name = "tab_detail";
            this.tab_detail.RightToLeftLayout = true;
            // 
            // tp_main
            // 
            this.tp_main.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F);
            this.tp_main.Name = "tp_main";
            this.tp_main.Text = "بيانات الموظف";
            // 
            // tp_detail
            // 
            this.tp_detail.Name = "tp_detail";
            // 
            // main_form
            // 
            this.ClientSize = new System.Drawing.Size(1100, 700);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.pnl_status);
            this.Controls.Add(this.tlp_tools);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "main_form";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "نظام الرواتب";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.main_form_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tlp_tools.ResumeLayout(false);
            this.pnl_status.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnu_sec;
        private System.Windows.Forms.ToolStripMenuItem mnu_server;
        private System.Windows.Forms.ToolStripMenuItem mnu_ofice;
        private System.Windows.Forms.ToolStripMenuItem mnu_upload;
        private System.Windows.Forms.ToolStripMenuItem mnu_serv_rep;
        private System.Windows.Forms.ToolStripMenuItem mnu_download;
        private System.Windows.Forms.ToolStripMenuItem mnu_register;
        private System.Windows.Forms.ToolStripMenuItem mnu_pay;
        private System.Windows.Forms.ToolStripMenuItem mnu_next_month;
        private System.Windows.Forms.ToolStripMenuItem mnu_make_reports;
        private System.Windows.Forms.ToolStripMenuItem mnu_open_reports;
        private System.Windows.Forms.ToolStripMenuItem mnu_import;
        private System.Windows.Forms.ToolStripMenuItem mnu_cancel_import;
        private System.Windows.Forms.ToolStripMenuItem mnu_convert;
        private System.Windows.Forms.ToolStripMenuItem mnu_emp;
        private System.Windows.Forms.ToolStripMenuItem mnu_emp_cod;
        private System.Windows.Forms.ToolStripMenuItem mnu_coding;
        private System.Windows.Forms.ToolStripMenuItem mnu_lookup;
        private System.Windows.Forms.TableLayoutPanel tlp_tools;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button but_add;
        private System.Windows.Forms.Button but_edit;
        private System.Windows.Forms.Button but_del;
        private System.Windows.Forms.Button but_save;
        private System.Windows.Forms.Button but_savall;
        private System.Windows.Forms.Button but_cancel;
        private System.Windows.Forms.Button but_cancel_all;
        private System.Windows.Forms.Label lbl_month;
        private System.Windows.Forms.Panel pnl_status;
        private System.Windows.Forms.Label lbl_title;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tab_main;
        private System.Windows.Forms.TabControl tab_detail;
        private System.Windows.Forms.TabPage tp_main;
        private System.Windows.Forms.TabPage tp_detail;
    }
}
