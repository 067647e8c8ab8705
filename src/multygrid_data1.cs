/*
 * Builds a scrolling form that stacks one group box per table-structure row of a group and puts a
 * grid in each. All the grids show columns of the same table, tnam. Column lists from creat_grid
 * are joined across rows into one query, and the single DataView it produces is shared by every
 * grid created here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace gensalary2019
{
    public partial class multygrid_data1 : Form
    {
        public multygrid_data1(int dgroup,string tnam,int sec_id)
        {
            InitializeComponent();
            System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand();
            cmd.Connection = project_functions.local_con();
            // A row applies when its rule and section are 0 or match the current ones. distinct
            // drops duplicate joined rows.
            cmd.CommandText = "SELECT distinct tab_struc.[id],proce,[cap],tab_stut, parent,  fil_no,tab_name FROM [tab_struc],rul_tab where tab_id=tab_struc.id and dgroup=" + Convert.ToString(dgroup) + "   and( rul_id=0 or rul_id=" + Convert.ToString(project_functions.rul_id) + " ) and (sec_id=0 or sec_id="+Convert.ToString(sec_id)+") order by order_t";
            cmd.Connection.Open();
            System.Data.SQLite.SQLiteDataReader dre = cmd.ExecuteReader();
            string sq = "";
            int cnt=0;
            string parnt ="";
            GroupBox b;
            bool first = true;
            while (dre.Read())
            {
                cnt++;
                b = new GroupBox();
                b.Dock = DockStyle.Top;
                b.Location = new System.Drawing.Point(0, 0);
                b.Name = "Box"+ Convert.ToString(cnt);
                b.Size = new System.Drawing.Size(1037, 55);
                b.TabIndex = 2;
                b.TabStop = false;
                b.Text = Convert.ToString(dre.GetValue(2));
                // A status of -1 hides the box, and with it the grid later placed inside.
                if (Convert.ToInt16(dre.GetValue(3)) == -1) b.Visible = false;
                // first is true only for the first row, and every row passes tnam as the table
                // name.
                sq += project_functions.creat_grid(Convert.ToInt32(dre.GetValue(0)), Convert.ToInt32(dre.GetValue(1)), Convert.ToString(dre.GetValue(2)), Convert.ToInt16(dre.GetValue(3)), Convert.ToString(dre.GetValue(4)), Convert.ToInt32(dre.GetValue(5)), Convert.ToString(dre.GetValue(6)),sec_id,tnam,first);

                panel1.Controls.Add(b);
                first = false;
            }
            dre.Close();
            cmd.Connection.Close();


            project_functions.creat_cmmands(tnam);
            sq = "select " + sq.Substring(0, sq.Length - 1) + " from " + tnam;

            DataView dv1 = project_functions.cdt(sq, tnam, parnt);

            // The last cnt entries of grids are taken as the ones created in this loop. With 3
            // rows and 10 grids, j runs from 7 to 9.
            int j = project_functions.grids.Count - cnt; 
            for (; j < project_functions.grids.Count ; j++)
            { project_functions.grids[j].DataSource = dv1;
                project_functions.grids[j].ScrollBars = ScrollBars.None;
            }

            int cx = 0;
            
            j = project_functions.grids.Count - cnt;
            for ( ; j < project_functions.grids.Count; j++)
            {
                // panel1 holds only these boxes, in creation order, so box cx receives the cx-th
                // new grid.
                b=(GroupBox)panel1.Controls[cx];
                b.Controls.Add(project_functions.grids[j]);
                cx++;
            }

        }

        private void tabControl1_Click(object sender, EventArgs e)
        {
            
        }

        private void slider1_ValueChanged(object sender, EventArgs e)
        {
            
        }
    }
}
