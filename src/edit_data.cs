/*
 * Builds a modal edit form at run time from a field-description table, fills each editor from a
 * grid row, and writes the edited values back into that row when the user confirms. The
 * constructor reads one description row per field: the label text, the editor kind, a query for
 * combo boxes, and a width. It places a label and an editor for each field and names each editor
 * "a" plus the field index. button1_Click later finds each editor by that name, and the Tag set at
 * creation decides which kinds are copied back. Field i always maps to grid cell i + 1, because
 * cell 0 holds the row image.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;

namespace gensalary2019
{
    /// <summary>
    /// Dialog whose editors exist only after the constructor has run. The caller keeps the row it
    /// passed in, and reads the edited values from that row once DialogResult is OK.
    /// </summary>
    public class edit_data : Form
    {
        /// <summary>
        /// Row being edited, kept so button1_Click can write into the same row object the caller
        /// passed in.
        /// </summary>
        DataGridViewRow dgf1;
        /// <summary>
        /// Number of field rows, which is also the number of "a"-named editors that button1_Click
        /// walks.
        /// </summary>
        int ccount = 0;
        private DevComponents.Editors.IntegerInput integerInput1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        private gensalaryDS gensalaryDS;
        private System.Windows.Forms.BindingSource empmotiveBindingSource;
        private gensalary2019.gensalaryDSTableAdapters.Emp_motiveTableAdapter emp_motiveTableAdapter;
        private System.Windows.Forms.BindingSource gensalaryDSBindingSource;
        private System.ComponentModel.IContainer components = null;

        public edit_data(DataTable df,string titel,DataGridViewRow dgf)
        {
            InitializeComponent();
            dgf1 = dgf;
            // The first loop uses this count, and button1_Click later relies on it to match the
            // number of editors.
            ccount = df.Rows.Count;
            Text = titel;
            Point loc = new Point();
            // Starts high so the first label's X always replaces it; afterwards it holds the
            // leftmost label edge, which every editor is aligned against.
            int xx = 1000000;
            Font f2  = new Font("Times New Roman", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            for (int i = 0; i < ccount; i++)
            {
                string k = Convert.ToString(df.Rows[i].ItemArray[1].ToString().Trim());
                Label l = new Label();
                l.RightToLeft = RightToLeft.No;
                l.AutoSize = true;
                l.Text=k;
                l.Font = f2;
                Size L = TextRenderer.MeasureText(k, f2);
                l.AutoSize = true;
                l.ForeColor = Color.Red;
                // Labels are right-aligned against x = 625. For example, a label 100 pixels wide
                // starts at X = 525, and rows are spaced 40 pixels apart (y = 40, 80, ...).
                loc.X = 625 -L.Width;
                loc.Y =40+(i*40);
                l.Location = loc;
                if (loc.X < xx) xx = loc.X;
                l.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Controls.Add(l);
            }
            for (int i = 0; i < df.Rows.Count; i++)
                {
                loc.Y = 40 + (i * 40);
                string x = Convert.ToString(df.Rows[i].ItemArray[2].ToString().Trim());
                // Any kind not listed here gets no editor named "a" + i, so button1_Click would
                // not find a control for that field.
                switch (x)
                {
                    case "TextBox":
                        TextBox t = new TextBox();
                        t.Name = "a" + Convert.ToString(i).Trim();
                        t.ForeColor = Color.Red;
                        t.Tag = "text";
                        // Puts the editor's right edge 10 pixels left of the leftmost label. With
                        // xx = 525 and width 150, X = 525 - 10 - 150 = 365.
                        loc.X = xx- 10-Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t.Location = loc;
                        // Cell i + 1 is used because cell 0 of the row holds the image set in
                        // button1_Click.
                        t.Text = Convert.ToString (dgf.Cells[i+1].Value);
                        t.RightToLeft = RightToLeft.Yes;
                        t.Width = Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        Controls.Add(t);
                        break;
                    case "Readonly":
                        Label  t2 = new Label();
                        t2.Name = "a" + Convert.ToString(i).Trim();
                        t2.ForeColor = Color.Red;
                        // This tag has no case in button1_Click, so read-only values are shown but
                        // never written back.
                        t2.Tag = "Readonly";
                        loc.X = xx - 10 - Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t2.Location = loc;
                        t2.Text = Convert.ToString(dgf.Cells[i + 1].Value);
                        t2.RightToLeft = RightToLeft.Yes;
                        t2.Width = Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        Controls.Add(t2);
                        break;
                    case "Int":
                        DevComponents.Editors.IntegerInput t3 = new DevComponents.Editors.IntegerInput();
                        t3.Name = "a" + Convert.ToString(i).Trim();
                        t3.ForeColor = Color.Red;
                        t3.Tag = "Int";
                        loc.X = xx - 10 - Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t3.Location = loc;
                        // Convert.ToInt32 turns a null cell into 0, but throws on text that is not
                        // numeric.
                        t3.Value= Convert.ToInt32(dgf.Cells[i + 1].Value);
                        t3.RightToLeft = RightToLeft.Yes;
                        t3.Width = Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        t3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        Controls.Add(t3);
                        break;
                    case "date":
                        DateTimePicker d = new DateTimePicker();
                        d.Name = "a" + Convert.ToString(i).Trim();
                        d.ForeColor = Color.Red;
                        d.Tag = "date";
                        loc.X = xx- 10-Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        d.Location = loc;
                        d.Text = Convert.ToString (dgf.Cells[i+1].Value);
                        d.RightToLeft = RightToLeft.Yes;
                        d.Width = Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        d.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        d.CustomFormat = "dd/MM/yyyy";
                        d.Format = DateTimePickerFormat.Custom;
                        Controls.Add(d);
                        break;
                    case "combobox":
                        ComboBox c = new ComboBox();
                        c.Name = "a" + Convert.ToString(i).Trim();
                        c.ForeColor = Color.Red;
                        c.Tag = "combobox";
                        loc.X = xx - 10- Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        c.Location = loc;
                        c.RightToLeft = RightToLeft.Yes;
                        c.Width = Convert.ToInt32(df.Rows[i].ItemArray[6].ToString().Trim());
                        c.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        c.RightToLeft = RightToLeft.Yes;
                        Controls.Add(c);
                        SQLiteCommand cmd = new SQLiteCommand();
                        SQLiteDataAdapter x1 = new SQLiteDataAdapter();
                        DataTable tt1 = new DataTable();
                        cmd.Connection = project_functions.local_con();
                        // Column 3 of the description row holds the SQL that supplies the choices.
                        // Its first result column becomes the value and its second the displayed
                        // text, so the query needs at least two columns.
                        cmd.CommandText= Convert.ToString(df.Rows[i].ItemArray[3].ToString().Trim());
                        x1.SelectCommand = cmd;
                        x1.Fill(tt1);
                        // If the query returns no rows, the box gets no data source; the Text
                        // assignment below still shows the cell's current value.
                        if (tt1.Rows.Count > 0)
                        {
                            c.DataSource = tt1;
                            c.DisplayMember = tt1.Columns[1].ColumnName;
                            c.ValueMember = tt1.Columns[0].ColumnName;
                        }
                        c.Text = Convert.ToString(dgf.Cells[i + 1].Value);
                        break;
                }
            }
        }

        private void ev_text_lost(object sender, EventArgs e)
        {
            ((TextBox)sender).Text = "شلونكم";
        }

        private void edit_data_Load(object sender, EventArgs e)
        {
            // Loads the Emp_motive table into the typed dataset. Because ClearBeforeFill is set,
            // any earlier rows are replaced.
            this.emp_motiveTableAdapter.Fill(this.gensalaryDS.Emp_motive);
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
        
            for (int i = 0; i < ccount; i++)
            {
                // label1 ends up showing the text of the last field processed.
                label1.Text = Controls["a" + i.ToString().Trim()].Text;
                // Every copied kind stores the control's Text, so Int and date values go back into
                // the cell as display strings, not as typed values.
                switch (Convert.ToString(Controls["a" + i.ToString().Trim()].Tag))
                {
                    case "text":
                        dgf1.Cells[i + 1].Value = Controls["a" + i.ToString().Trim()].Text;
                        break;
                    case "Int":
                        dgf1.Cells[i + 1].Value =  Controls["a" + i.ToString().Trim()].Text;
                        break;
                    case "date":
                        dgf1.Cells[i + 1].Value = Controls["a" + i.ToString().Trim()].Text;
                        break;
                    case "combobox":
                        dgf1.Cells[i + 1].Value = Controls["a" + i.ToString().Trim()].Text;
                        break;
                }
                // The row image is stored as bytes, as the engine's own images are.
                object im;
                // The using disposes the bitmap once it has been converted to bytes.
                using (Bitmap bm = Properties.Resources.application_form_edit)
                    im = new ImageConverter().ConvertTo(bm, typeof(byte[]));
                dgf1.Cells[0].Value= im;
                DialogResult = DialogResult.OK;
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // ControlBox is false, so this button and button1 are the only ways the form offers to
            // close.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed controls: the OK and Cancel buttons, label1, a spare integer input, and
        /// the typed dataset with its binding sources. The constructor then adds the field editors
        /// after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.integerInput1 = new DevComponents.Editors.IntegerInput();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gensalaryDS = new gensalary2019.gensalaryDS();
            this.empmotiveBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.emp_motiveTableAdapter = new gensalary2019.gensalaryDSTableAdapters.Emp_motiveTableAdapter();
            this.gensalaryDSBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.integerInput1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gensalaryDS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.empmotiveBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gensalaryDSBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // integerInput1
            // 
            this.integerInput1.BackgroundStyle.Class = "DateTimeInputBackground";
            this.integerInput1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.integerInput1.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.integerInput1.DisplayFormat = "999,999,999.999";
            this.integerInput1.Location = new System.Drawing.Point(29, 399);
            this.integerInput1.MaxValue = 999999999;
            this.integerInput1.Name = "integerInput1";
            this.integerInput1.Size = new System.Drawing.Size(41, 20);
            this.integerInput1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(79, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "موافق";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(3, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "الغاء";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(531, 406);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // gensalaryDS
            // 
            this.gensalaryDS.DataSetName = "gensalaryDS";
            this.gensalaryDS.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // empmotiveBindingSource
            // 
            this.empmotiveBindingSource.DataMember = "Emp_motive";
            this.empmotiveBindingSource.DataSource = this.gensalaryDS;
            // 
            // emp_motiveTableAdapter
            // 
            this.emp_motiveTableAdapter.ClearBeforeFill = true;
            // 
            // gensalaryDSBindingSource
            // 
            this.gensalaryDSBindingSource.DataSource = this.gensalaryDS;
            this.gensalaryDSBindingSource.Position = 0;
            // 
            // edit_data
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 448);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.integerInput1);
            this.MinimizeBox = false;
            this.Name = "edit_data";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Text = "edit_data";
            this.Load += new System.EventHandler(this.edit_data_Load);
            ((System.ComponentModel.ISupportInitialize)(this.integerInput1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gensalaryDS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.empmotiveBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gensalaryDSBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
