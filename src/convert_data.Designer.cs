namespace gensalary2019
{
    partial class convert_data
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.but_add = new System.Windows.Forms.Button();
            this.but_edit = new System.Windows.Forms.Button();
            this.but_save = new System.Windows.Forms.Button();
            this.but_del = new System.Windows.Forms.Button();
            this.but_cancel = new System.Windows.Forms.Button();
            this.but_open = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.grd_main_tab = new System.Windows.Forms.DataGridView();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.grd_cod_fld = new System.Windows.Forms.DataGridView();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.grd_mov_cod = new System.Windows.Forms.DataGridView();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.grd_main_data = new System.Windows.Forms.DataGridView();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.grd_cod_data = new System.Windows.Forms.DataGridView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.grd_mov_data = new System.Windows.Forms.DataGridView();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.grd_mov_data_mf = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.panel5 = new System.Windows.Forms.Panel();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tab_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fld_key = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cond = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_caption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fsorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_loc_ordr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mtab_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_cod_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_val_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_disply_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctab_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_des_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_des_dsply = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_sorc_dsply = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_des_val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_loc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fsorc_loc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cdtab_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_sorc_val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cod_des_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_mov_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.def_caption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_mov_cod_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_mov_val_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_mov_disply_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mov_tab_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.f_mov_des_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_sorc_cod_id_dsply = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_def_caption = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_des_cod_id_dsply = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_sorc_cod_id_val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_des_cod_id_val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_dtab_sorc_nam = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_des_tab_no_dsply = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmov_des_tab_no_val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.day_no = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_nam_mf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fsorc_nam_mf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fdes_val_mf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mtab_sorc_nam_mf = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel1.Controls.Add(this.but_add, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.but_edit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.but_save, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.but_del, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.but_cancel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.but_open, 5, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1360, 40);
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
            this.but_edit.Name = "but_edit";
            this.but_edit.Text = "تعديل";
            this.but_edit.Click += new System.EventHandler(this.but_edit_Click);
            // 
            // but_save
            // 
            this.but_save.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_save.Name = "but_save";
            this.but_save.Text = "خزن";
            this.but_save.Click += new System.EventHandler(this.but_save_Click);
            // 
            // but_del
            // 
            this.but_del.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_del.Name = "but_del";
            this.but_del.Text = "حذف";
            this.but_del.Click += new System.EventHandler(this.but_del_Click);
            // 
            // but_cancel
            // 
            this.but_cancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_cancel.Name = "but_cancel";
            this.but_cancel.Text = "تراجع";
            // 
            // but_open
            // 
            this.but_open.Dock = System.Windows.Forms.DockStyle.Fill;
            this.but_open.Name = "but_open";
            this.but_open.Text = "خروج";
            this.but_open.Click += new System.EventHandler(this.but_open_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tabControl2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "تحويل البيانات من نظام اخر";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Controls.Add(this.tabPage6);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel1);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "الاتصال بالمصدر";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1150, 30);
            this.label2.Name = "label2";
            this.label2.Text = "نوع المصدر";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Items.AddRange(new object[] {
            "MicroSoft SQL SERVER",
            "ORACLE",
            "MicroSoft Access",
            "MicroSoft Excel",
            "Microsoft Visual FoxPro"});
            this.comboBox1.Location = new System.Drawing.Point(800, 27);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(330, 21);
            this.comboBox1.TabIndex = 0;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            this.comboBox1.Leave += new System.EventHandler(this.comboBox1_Leave);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Red;
            this.label13.Location = new System.Drawing.Point(600, 30);
            this.label13.Name = "label13";
            this.label13.Text = "اختر نوع المصدر";
            this.label13.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1150, 70);
            this.label3.Name = "label3";
            this.label3.Text = "File Path";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(800, 67);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(330, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(750, 65);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(40, 24);
            this.button2.TabIndex = 2;
            this.button2.Text = "...";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(600, 70);
            this.label9.Name = "label9";
            this.label9.Text = "ادخل المسار او اسم السيرفر";
            this.label9.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBox2);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.textBox3);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.comboBox2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Location = new System.Drawing.Point(500, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(780, 200);
            this.groupBox1.Text = "تسجيل الدخول";
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(500, 25);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "SQL Server Authentication";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(250, 25);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "Windows Authentication";
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(650, 65);
            this.label6.Name = "label6";
            this.label6.Text = "User name";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(300, 62);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(330, 20);
            this.textBox2.Leave += new System.EventHandler(this.textBox2_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Red;
            this.label10.Location = new System.Drawing.Point(100, 65);
            this.label10.Name = "label10";
            this.label10.Text = "ادخل اسم المستخدم";
            this.label10.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(650, 105);
            this.label7.Name = "label7";
            this.label7.Text = "Password";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(300, 102);
            this.textBox3.Name = "textBox3";
            this.textBox3.PasswordChar = '*';
            this.textBox3.Size = new System.Drawing.Size(330, 20);
            this.textBox3.Leave += new System.EventHandler(this.textBox3_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Red;
            this.label11.Location = new System.Drawing.Point(100, 105);
            this.label11.Name = "label11";
            this.label11.Text = "ادخل كلمة المرور";
            this.label11.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(650, 145);
            this.label8.Name = "label8";
            this.label8.Text = "Database";
            // 
            // comboBox2
            // 
            this.comboBox2.Location = new System.Drawing.Point(300, 142);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(330, 21);
            this.comboBox2.Enter += new System.EventHandler(this.comboBox2_Enter);
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            this.comboBox2.Leave += new System.EventHandler(this.comboBox2_Leave);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(100, 145);
            this.label12.Name = "label12";
            this.label12.Text = "اختر قاعدة البيانات";
            this.label12.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.splitContainer1);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "الجداول";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer1.Size = new System.Drawing.Size(1340, 560);
            this.splitContainer1.SplitterDistance = 450;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.grd_main_tab);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Text = "جداول الموظفين";
            // 
            // grd_main_tab
            // 
            this.grd_main_tab.AllowUserToAddRows = false;
            this.grd_main_tab.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_main_tab.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tab_nam,
            this.fld_key,
            this.cond});
            this.grd_main_tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_main_tab.Name = "grd_main_tab";
            this.grd_main_tab.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_CellClick);
            this.grd_main_tab.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_CellEnter);
            this.grd_main_tab.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_CellLeave);
            this.grd_main_tab.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_CellValueChanged);
            this.grd_main_tab.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grd_main_tab_DataError);
            this.grd_main_tab.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.grd_main_tab_EditingControlShowing);
            this.grd_main_tab.Enter += new System.EventHandler(this.grd_main_tab_Enter);
            this.grd_main_tab.Leave += new System.EventHandler(this.grd_main_tab_Leave);
            this.grd_main_tab.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_main_tab_KeyPress);
            this.grd_main_tab.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_RowEnter);
            this.grd_main_tab.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_RowLeave);
            this.grd_main_tab.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_tab_RowValidated);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Panel1.Controls.Add(this.groupBox5);
            this.splitContainer3.Panel2.Controls.Add(this.groupBox9);
            this.splitContainer3.Size = new System.Drawing.Size(886, 560);
            this.splitContainer3.SplitterDistance = 280;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.grd_cod_fld);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Text = "الحقول المرمزة";
            // 
            // grd_cod_fld
            // 
            this.grd_cod_fld.AllowUserToAddRows = false;
            this.grd_cod_fld.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_cod_fld.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.f_sorc_nam,
            this.tab_cod_nam,
            this.f_val_nam,
            this.f_disply_nam,
            this.ctab_sorc_nam,
            this.f_des_nam});
            this.grd_cod_fld.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_cod_fld.Name = "grd_cod_fld";
            this.grd_cod_fld.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_fld_CellClick);
            this.grd_cod_fld.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_fld_CellValueChanged);
            this.grd_cod_fld.Enter += new System.EventHandler(this.grd_cod_fld_Enter);
            this.grd_cod_fld.Leave += new System.EventHandler(this.grd_cod_fld_Leave);
            this.grd_cod_fld.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_cod_fld_KeyPress);
            this.grd_cod_fld.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_fld_RowEnter);
            this.grd_cod_fld.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_fld_RowLeave);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.grd_mov_cod);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Text = "حقول الحركات";
            // 
            // grd_mov_cod
            // 
            this.grd_mov_cod.AllowUserToAddRows = false;
            this.grd_mov_cod.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_mov_cod.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.f_mov_sorc_nam,
            this.def_caption,
            this.tab_mov_cod_nam,
            this.f_mov_val_nam,
            this.f_mov_disply_nam,
            this.mov_tab_sorc_nam,
            this.f_mov_des_nam});
            this.grd_mov_cod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_mov_cod.Name = "grd_mov_cod";
            this.grd_mov_cod.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_cod_CellClick);
            this.grd_mov_cod.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_cod_CellValueChanged);
            this.grd_mov_cod.Enter += new System.EventHandler(this.grd_mov_cod_Enter);
            this.grd_mov_cod.Leave += new System.EventHandler(this.grd_mov_cod_Leave);
            this.grd_mov_cod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_mov_cod_KeyPress);
            this.grd_mov_cod.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_cod_RowLeave);
            this.grd_mov_cod.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_cod_RowValidated);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.splitContainer4);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "الحقول";
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Panel1.Controls.Add(this.groupBox4);
            this.splitContainer4.Panel2.Controls.Add(this.groupBox6);
            this.splitContainer4.Size = new System.Drawing.Size(1340, 560);
            this.splitContainer4.SplitterDistance = 670;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.grd_main_data);
            this.groupBox4.Controls.Add(this.tableLayoutPanel2);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Text = "حقول الموظف";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBox3, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.Size = new System.Drawing.Size(660, 30);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Name = "label1";
            this.label1.Text = "الجدول";
            // 
            // comboBox3
            // 
            this.comboBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.SelectedIndexChanged += new System.EventHandler(this.comboBox3_SelectedIndexChanged);
            // 
            // grd_main_data
            // 
            this.grd_main_data.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_main_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fdes_caption,
            this.fsorc_nam,
            this.fdes_nam,
            this.fdes_loc_ordr,
            this.mtab_sorc_nam});
            this.grd_main_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_main_data.Name = "grd_main_data";
            this.grd_main_data.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_data_CellClick);
            this.grd_main_data.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_main_data_CellValueChanged);
            this.grd_main_data.Enter += new System.EventHandler(this.grd_main_data_Enter);
            this.grd_main_data.Leave += new System.EventHandler(this.grd_main_data_Leave);
            this.grd_main_data.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_main_data_KeyPress);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.grd_cod_data);
            this.groupBox6.Controls.Add(this.tableLayoutPanel3);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Text = "قيم الحقول المرمزة";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.comboBox4, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.Size = new System.Drawing.Size(660, 30);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Name = "label4";
            this.label4.Text = "الحقل المرمز";
            // 
            // comboBox4
            // 
            this.comboBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // grd_cod_data
            // 
            this.grd_cod_data.AllowUserToAddRows = false;
            this.grd_cod_data.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_cod_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cod_des_dsply,
            this.cod_sorc_nam,
            this.cod_sorc_dsply,
            this.cod_des_val,
            this.fdes_loc,
            this.fsorc_loc,
            this.cdtab_sorc_nam,
            this.cod_sorc_val,
            this.cod_des_nam});
            this.grd_cod_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_cod_data.Name = "grd_cod_data";
            this.grd_cod_data.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_data_CellClick);
            this.grd_cod_data.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_cod_data_CellValueChanged);
            this.grd_cod_data.Enter += new System.EventHandler(this.grd_cod_data_Enter);
            this.grd_cod_data.Leave += new System.EventHandler(this.grd_cod_data_Leave);
            this.grd_cod_data.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_cod_data_KeyPress);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.panel2);
            this.tabPage5.Controls.Add(this.panel3);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "الحركات";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButton3);
            this.panel3.Controls.Add(this.radioButton4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1340, 40);
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(1000, 10);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Text = "مفردات الراتب حقول في جدول الموظفين";
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(600, 10);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Text = "مفردات الراتب في جدول حركات";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox8);
            this.panel2.Controls.Add(this.groupBox7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Name = "panel2";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.grd_mov_data);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Text = "قيم الحركات";
            // 
            // grd_mov_data
            // 
            this.grd_mov_data.AllowUserToAddRows = false;
            this.grd_mov_data.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_mov_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cmov_sorc_cod_id_dsply,
            this.cmov_def_caption,
            this.cmov_des_cod_id_dsply,
            this.cmov_sorc_cod_id_val,
            this.cmov_des_cod_id_val,
            this.cmov_sorc_nam,
            this.cmov_dtab_sorc_nam,
            this.cmov_des_tab_no_dsply,
            this.cmov_des_tab_no_val,
            this.day_no});
            this.grd_mov_data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_mov_data.Name = "grd_mov_data";
            this.grd_mov_data.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_data_CellClick);
            this.grd_mov_data.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_data_CellValueChanged);
            this.grd_mov_data.Enter += new System.EventHandler(this.grd_mov_data_Enter);
            this.grd_mov_data.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_mov_data_KeyPress);
            this.grd_mov_data.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_data_RowValidated);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.grd_mov_data_mf);
            this.groupBox7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Text = "مفردات الراتب";
            // 
            // grd_mov_data_mf
            // 
            this.grd_mov_data_mf.AllowUserToAddRows = false;
            this.grd_mov_data_mf.BackgroundColor = System.Drawing.Color.Silver;
            this.grd_mov_data_mf.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.fdes_nam_mf,
            this.fsorc_nam_mf,
            this.fdes_val_mf,
            this.mtab_sorc_nam_mf});
            this.grd_mov_data_mf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_mov_data_mf.Name = "grd_mov_data_mf";
            this.grd_mov_data_mf.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_data_mf_CellClick);
            this.grd_mov_data_mf.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.grd_mov_data_mf_CellValueChanged);
            this.grd_mov_data_mf.Enter += new System.EventHandler(this.grd_mov_data_mf_Enter);
            this.grd_mov_data_mf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grd_mov_data_mf_KeyPress);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.tableLayoutPanel4);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Text = "تحويل البيانات";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.progressBar2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.label5, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.dataGridView1, 0, 3);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.button1.Name = "button1";
            this.button1.Text = "بدء التحويل";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // progressBar2
            // 
            this.progressBar2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Name = "label5";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column1,
            this.Column2});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            // 
            // tab_nam
            // 
            this.tab_nam.HeaderText = "الجدول";
            this.tab_nam.Name = "tab_nam";
            this.tab_nam.ReadOnly = true;
            // 
            // fld_key
            // 
            this.fld_key.HeaderText = "حقل رقم الموظف";
            this.fld_key.Name = "fld_key";
            this.fld_key.ReadOnly = true;
            // 
            // cond
            // 
            this.cond.HeaderText = "الشرط";
            this.cond.Name = "cond";
            // 
            // fdes_caption
            // 
            this.fdes_caption.HeaderText = "الحقل في برنامج الرواتب";
            this.fdes_caption.Name = "fdes_caption";
            // 
            // fsorc_nam
            // 
            this.fsorc_nam.HeaderText = "الحقل في المصدر";
            this.fsorc_nam.Name = "fsorc_nam";
            this.fsorc_nam.ReadOnly = true;
            // 
            // fdes_nam
            // 
            this.fdes_nam.HeaderText = "اسم الحقل";
            this.fdes_nam.Name = "fdes_nam";
            // 
            // fdes_loc_ordr
            // 
            this.fdes_loc_ordr.HeaderText = "الترتيب";
            this.fdes_loc_ordr.Name = "fdes_loc_ordr";
            // 
            // mtab_sorc_nam
            // 
            this.mtab_sorc_nam.HeaderText = "جدول المصدر";
            this.mtab_sorc_nam.Name = "mtab_sorc_nam";
            this.mtab_sorc_nam.ReadOnly = true;
            // 
            // f_sorc_nam
            // 
            this.f_sorc_nam.HeaderText = "الحقل المرمز";
            this.f_sorc_nam.Name = "f_sorc_nam";
            this.f_sorc_nam.ReadOnly = true;
            // 
            // tab_cod_nam
            // 
            this.tab_cod_nam.HeaderText = "جدول الرموز";
            this.tab_cod_nam.Name = "tab_cod_nam";
            this.tab_cod_nam.ReadOnly = true;
            // 
            // f_val_nam
            // 
            this.f_val_nam.HeaderText = "حقل الرمز";
            this.f_val_nam.Name = "f_val_nam";
            this.f_val_nam.ReadOnly = true;
            // 
            // f_disply_nam
            // 
            this.f_disply_nam.HeaderText = "حقل الاسم";
            this.f_disply_nam.Name = "f_disply_nam";
            this.f_disply_nam.ReadOnly = true;
            // 
            // ctab_sorc_nam
            // 
            this.ctab_sorc_nam.HeaderText = "جدول المصدر";
            this.ctab_sorc_nam.Name = "ctab_sorc_nam";
            this.ctab_sorc_nam.ReadOnly = true;
            // 
            // f_des_nam
            // 
            this.f_des_nam.HeaderText = "الحقل في برنامج الرواتب";
            this.f_des_nam.Name = "f_des_nam";
            // 
            // cod_des_dsply
            // 
            this.cod_des_dsply.HeaderText = "القيمة في برنامج الرواتب";
            this.cod_des_dsply.Name = "cod_des_dsply";
            this.cod_des_dsply.ReadOnly = true;
            // 
            // cod_sorc_nam
            // 
            this.cod_sorc_nam.HeaderText = "الحقل في المصدر";
            this.cod_sorc_nam.Name = "cod_sorc_nam";
            this.cod_sorc_nam.ReadOnly = true;
            // 
            // cod_sorc_dsply
            // 
            this.cod_sorc_dsply.HeaderText = "القيمة في المصدر";
            this.cod_sorc_dsply.Name = "cod_sorc_dsply";
            this.cod_sorc_dsply.ReadOnly = true;
            // 
            // cod_des_val
            // 
            this.cod_des_val.HeaderText = "cod_des_val";
            this.cod_des_val.Name = "cod_des_val";
            this.cod_des_val.ReadOnly = true;
            this.cod_des_val.Visible = false;
            // 
            // fdes_loc
            // 
            this.fdes_loc.HeaderText = "fdes_loc";
            this.fdes_loc.Name = "fdes_loc";
            this.fdes_loc.ReadOnly = true;
            this.fdes_loc.Visible = false;
            // 
            // fsorc_loc
            // 
            this.fsorc_loc.HeaderText = "fsorc_loc";
            this.fsorc_loc.Name = "fsorc_loc";
            this.fsorc_loc.ReadOnly = true;
            this.fsorc_loc.Visible = false;
            // 
            // cdtab_sorc_nam
            // 
            this.cdtab_sorc_nam.HeaderText = "cdtab_sorc_nam";
            this.cdtab_sorc_nam.Name = "cdtab_sorc_nam";
            this.cdtab_sorc_nam.ReadOnly = true;
            this.cdtab_sorc_nam.Visible = false;
            // 
            // cod_sorc_val
            // 
            this.cod_sorc_val.HeaderText = "cod_sorc_val";
            this.cod_sorc_val.Name = "cod_sorc_val";
            this.cod_sorc_val.ReadOnly = true;
            this.cod_sorc_val.Visible = false;
            // 
            // cod_des_nam
            // 
            this.cod_des_nam.HeaderText = "cod_des_nam";
            this.cod_des_nam.Name = "cod_des_nam";
            this.cod_des_nam.ReadOnly = true;
            this.cod_des_nam.Visible = false;
            // 
            // f_mov_sorc_nam
            // 
            this.f_mov_sorc_nam.HeaderText = "حقل الحركة";
            this.f_mov_sorc_nam.Name = "f_mov_sorc_nam";
            this.f_mov_sorc_nam.ReadOnly = true;
            // 
            // def_caption
            // 
            this.def_caption.HeaderText = "البيان";
            this.def_caption.Name = "def_caption";
            this.def_caption.ReadOnly = true;
            // 
            // tab_mov_cod_nam
            // 
            this.tab_mov_cod_nam.HeaderText = "جدول الرموز";
            this.tab_mov_cod_nam.Name = "tab_mov_cod_nam";
            this.tab_mov_cod_nam.ReadOnly = true;
            // 
            // f_mov_val_nam
            // 
            this.f_mov_val_nam.HeaderText = "حقل الرمز";
            this.f_mov_val_nam.Name = "f_mov_val_nam";
            this.f_mov_val_nam.ReadOnly = true;
            // 
            // f_mov_disply_nam
            // 
            this.f_mov_disply_nam.HeaderText = "حقل الاسم";
            this.f_mov_disply_nam.Name = "f_mov_disply_nam";
            this.f_mov_disply_nam.ReadOnly = true;
            // 
            // mov_tab_sorc_nam
            // 
            this.mov_tab_sorc_nam.HeaderText = "جدول المصدر";
            this.mov_tab_sorc_nam.Name = "mov_tab_sorc_nam";
            this.mov_tab_sorc_nam.ReadOnly = true;
            // 
            // f_mov_des_nam
            // 
            this.f_mov_des_nam.HeaderText = "f_mov_des_nam";
            this.f_mov_des_nam.Name = "f_mov_des_nam";
            this.f_mov_des_nam.ReadOnly = true;
            this.f_mov_des_nam.Visible = false;
            // 
            // cmov_sorc_cod_id_dsply
            // 
            this.cmov_sorc_cod_id_dsply.HeaderText = "القيمة في المصدر";
            this.cmov_sorc_cod_id_dsply.Name = "cmov_sorc_cod_id_dsply";
            this.cmov_sorc_cod_id_dsply.ReadOnly = true;
            // 
            // cmov_def_caption
            // 
            this.cmov_def_caption.HeaderText = "البيان";
            this.cmov_def_caption.Name = "cmov_def_caption";
            this.cmov_def_caption.ReadOnly = true;
            // 
            // cmov_des_cod_id_dsply
            // 
            this.cmov_des_cod_id_dsply.HeaderText = "القيمة في برنامج الرواتب";
            this.cmov_des_cod_id_dsply.Name = "cmov_des_cod_id_dsply";
            this.cmov_des_cod_id_dsply.ReadOnly = true;
            // 
            // cmov_sorc_cod_id_val
            // 
            this.cmov_sorc_cod_id_val.HeaderText = "cmov_sorc_cod_id_val";
            this.cmov_sorc_cod_id_val.Name = "cmov_sorc_cod_id_val";
            this.cmov_sorc_cod_id_val.ReadOnly = true;
            this.cmov_sorc_cod_id_val.Visible = false;
            // 
            // cmov_des_cod_id_val
            // 
            this.cmov_des_cod_id_val.HeaderText = "cmov_des_cod_id_val";
            this.cmov_des_cod_id_val.Name = "cmov_des_cod_id_val";
            this.cmov_des_cod_id_val.ReadOnly = true;
            this.cmov_des_cod_id_val.Visible = false;
            // 
            // cmov_sorc_nam
            // 
            this.cmov_sorc_nam.HeaderText = "cmov_sorc_nam";
            this.cmov_sorc_nam.Name = "cmov_sorc_nam";
            this.cmov_sorc_nam.ReadOnly = true;
            this.cmov_sorc_nam.Visible = false;
            // 
            // cmov_dtab_sorc_nam
            // 
            this.cmov_dtab_sorc_nam.HeaderText = "cmov_dtab_sorc_nam";
            this.cmov_dtab_sorc_nam.Name = "cmov_dtab_sorc_nam";
            this.cmov_dtab_sorc_nam.ReadOnly = true;
            this.cmov_dtab_sorc_nam.Visible = false;
            // 
            // cmov_des_tab_no_dsply
            // 
            this.cmov_des_tab_no_dsply.HeaderText = "نوع الحركة";
            this.cmov_des_tab_no_dsply.Name = "cmov_des_tab_no_dsply";
            this.cmov_des_tab_no_dsply.ReadOnly = true;
            // 
            // cmov_des_tab_no_val
            // 
            this.cmov_des_tab_no_val.HeaderText = "cmov_des_tab_no_val";
            this.cmov_des_tab_no_val.Name = "cmov_des_tab_no_val";
            this.cmov_des_tab_no_val.ReadOnly = true;
            this.cmov_des_tab_no_val.Visible = false;
            // 
            // day_no
            // 
            this.day_no.HeaderText = "عدد الايام";
            this.day_no.Name = "day_no";
            // 
            // fdes_nam_mf
            // 
            this.fdes_nam_mf.HeaderText = "المفردة";
            this.fdes_nam_mf.Name = "fdes_nam_mf";
            this.fdes_nam_mf.ReadOnly = true;
            // 
            // fsorc_nam_mf
            // 
            this.fsorc_nam_mf.HeaderText = "الحقل في المصدر";
            this.fsorc_nam_mf.Name = "fsorc_nam_mf";
            this.fsorc_nam_mf.ReadOnly = true;
            // 
            // fdes_val_mf
            // 
            this.fdes_val_mf.HeaderText = "fdes_val_mf";
            this.fdes_val_mf.Name = "fdes_val_mf";
            this.fdes_val_mf.ReadOnly = true;
            this.fdes_val_mf.Visible = false;
            // 
            // mtab_sorc_nam_mf
            // 
            this.mtab_sorc_nam_mf.HeaderText = "جدول المصدر";
            this.mtab_sorc_nam_mf.Name = "mtab_sorc_nam_mf";
            this.mtab_sorc_nam_mf.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "ت";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "الاسم او السطر";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "الملاحظة";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.listBox1);
            this.panel5.Location = new System.Drawing.Point(440, 150);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(230, 350);
            this.panel5.Visible = false;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Name = "listBox1";
            this.listBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listBox1_KeyPress);
            this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
            this.listBox1.Leave += new System.EventHandler(this.listBox1_Leave);
            // 
            // convert_data
            // 
            this.ClientSize = new System.Drawing.Size(1360, 680);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "convert_data";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تحويل البيانات";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.convert_data_FormClosing);
            this.Load += new System.EventHandler(this.convert_data_Load);
            this.ResumeLayout(false);
        }
    }
}
