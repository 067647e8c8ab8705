using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace gensalary2019
{
    /// <summary>
    /// The main window: the toolbar the engine drives (tlp_tools), the progress bar of the long
    /// jobs, the payroll month and a menu that opens each section.
    /// </summary>
    public partial class main_form : Form
    {
        public main_form()
        {
            InitializeComponent();
            project_functions.def_ProgressBar(progressBar1, lbl_title);
            show_month();
        }

        void show_month()
        {
            DateTime da = Convert.ToDateTime(project_functions.cdtc("select var_val from contr_var where var_id=13").Rows[0][0], CultureInfo.InvariantCulture);
            lbl_month.Text = "الاحتساب لشهر " + Convert.ToString(da.Month) + " \\ " + Convert.ToString(da.Year);
        }

        /// <summary>
        /// Closes the open section and opens another: the main_info strips of data1_group (0: none)
        /// on the upper tab, the tables of grid_group on the lower one.
        /// </summary>
        public void open_sec(int data1_group, int grid_group, int sec_id, string cap)
        {
            if (project_functions.ck_any_ch()) return;
            close_sec();
            splitContainer1.Panel1Collapsed = data1_group == 0;
            tp_detail.Text = cap;
            if (data1_group != 0)
                host(new multygrid_data1(data1_group, "main_info", sec_id), tp_main);
            host(new multygrid(grid_group, tp_detail, sec_id), tp_detail);
            // Mono binds a grid's rows once its window exists: the grids on tabs not shown get
            // theirs now.
            foreach (DataGridView g in project_functions.grids)
                g.Handle.ToString();
            // Mono's grids take a row that the engine adds (AddNew) a second time when the view
            // commits it: the extra row is dropped.
            foreach (DataGridView g in project_functions.grids)
                ((DataView)g.DataSource).ListChanged += (s, e) => { while (g.Rows.Count > ((DataView)s).Count) g.Rows.RemoveAt(g.Rows.Count - 1); };
            // Several grids show one table: its defaults are read once.
            foreach (DataTable t in project_functions.grids.Select(g => ((DataView)g.DataSource).Table).Distinct())
                column_defaults(t);
            comboBox1.Visible = data1_group != 0;
            project_functions.setactivegrid(data1_group != 0, tlp_tools);
            // A section opens read-only, whatever the last one was left in.
            project_functions.allow_modify(false);
        }

        void close_sec()
        {
            // The grids leave while activg still stands, then the engine forgets them.
            foreach (TabPage tp in new[] { tp_main, tp_detail })
                while (tp.Controls.Count > 0)
                    tp.Controls[0].Dispose();
            project_functions.close_sec();
        }

        /// <summary>New rows take the column defaults of the table in salarydb, as a row inserted there would.</summary>
        static void column_defaults(DataTable t)
        {
            SQLiteCommand cmd = new SQLiteCommand("select name, dflt_value from pragma_table_info(@tab) where dflt_value is not null", project_functions.local_con());
            cmd.Parameters.AddWithValue("@tab", t.TableName);
            cmd.Connection.Open();
            SQLiteDataReader dr = cmd.ExecuteReader();
            while (dr.Read())
                if (t.Columns.Contains(dr.GetString(0)))
                {
                    DataColumn c = t.Columns[dr.GetString(0)];
                    string v = dr.GetString(1).Trim('\'');
                    c.DefaultValue = c.DataType == typeof(bool) ? v != "0" : Convert.ChangeType(v, c.DataType);
                }
            dr.Close();
            cmd.Connection.Close();
        }

        static void host(Form f, TabPage tp)
        {
            // Mono draws a cell's text only in a row taller than its font: the grids' rows are
            // made so before their windows bind them.
            foreach (DataGridView g in project_functions.grids)
                g.RowTemplate.Height = g.DefaultCellStyle.Font.Height + 6;
            f.TopLevel = false;
            f.FormBorderStyle = FormBorderStyle.None;
            f.Dock = DockStyle.Fill;
            tp.Controls.Add(f);
            f.Show();
        }

        private void mnu_emp_Click(object sender, EventArgs e)
        {
            open_sec(1, 2, 1, "تفاصيل الموظف");
        }

        private void mnu_emp_cod_Click(object sender, EventArgs e)
        {
            open_sec(1, 3, 10, "مفردات راتب الموظف");
        }

        private void mnu_coding_Click(object sender, EventArgs e)
        {
            open_sec(0, 4, 6, "ترميز المخصصات والاستقطاعات");
        }

        private void mnu_lookup_Click(object sender, EventArgs e)
        {
            open_sec(0, 5, 5, "الجداول المساعدة");
        }

        private void mnu_ofice_Click(object sender, EventArgs e)
        {
            new ofice_form().ShowDialog();
        }

        private void mnu_upload_Click(object sender, EventArgs e)
        {
            project_functions.upload_data();
        }

        private void mnu_serv_rep_Click(object sender, EventArgs e)
        {
            project_functions.get_servr_rep();
        }

        private void mnu_download_Click(object sender, EventArgs e)
        {
            project_functions.getfromserver(true);
        }

        private void mnu_next_month_Click(object sender, EventArgs e)
        {
            // The open section holds this month's rows: it is closed before the month moves.
            if (project_functions.ck_any_ch()) return;
            close_sec();
            project_functions.new_date_pro();
            show_month();
        }

        private void mnu_make_reports_Click(object sender, EventArgs e)
        {
            project_functions.mak_repots();
        }

        private void mnu_open_reports_Click(object sender, EventArgs e)
        {
            project_functions.brows_repots();
        }

        private void mnu_import_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog { Filter = "Excel|*.xlsx;*.xls" };
            if (d.ShowDialog() != DialogResult.OK || project_functions.ck_any_ch()) return;
            close_sec();
            // The import's cancel path puts this copy back in place of salarydb.
            File.Copy(Path.Combine(Directory.GetCurrentDirectory(), "salarydb.sqlite"), Path.Combine(Directory.GetCurrentDirectory(), "sxxx.sqlite"), true);
            project_functions.import_data(d.FileName);
        }

        private void mnu_convert_Click(object sender, EventArgs e)
        {
            // The conversion replaces the employees: the open section is closed first.
            if (project_functions.ck_any_ch()) return;
            close_sec();
            new convert_data().ShowDialog();
        }

        private void mnu_cancel_import_Click(object sender, EventArgs e)
        {
            project_functions.cacel_import = true;
        }

        private void mnu_register_Click(object sender, EventArgs e)
        {
            new register().ShowDialog();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            project_functions.comb_ch(2);
        }

        private void but_add_Click(object sender, EventArgs e)
        {
            project_functions.addnew();
        }

        private void but_edit_Click(object sender, EventArgs e)
        {
            project_functions.allow_modify(!project_functions.allowchang);
        }

        private void but_del_Click(object sender, EventArgs e)
        {
            project_functions.allowdel = !project_functions.allowdel;
        }

        private void but_save_Click(object sender, EventArgs e)
        {
            project_functions.savrecoftab();
        }

        private void but_savall_Click(object sender, EventArgs e)
        {
            project_functions.savall();
        }

        private void but_cancel_Click(object sender, EventArgs e)
        {
            project_functions.cncel_cur_rec();
        }

        private void but_cancel_all_Click(object sender, EventArgs e)
        {
            if (project_functions.activg != null)
                project_functions.cnclonetab(Convert.ToInt32(project_functions.activg.Tag));
        }

        private void main_form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = project_functions.ck_any_ch();
        }
    }
}
