/*
 * Builds a tabbed form of data grids, one per table-structure row in a group that applies to the
 * current rule. For each row it has project_functions create a grid and its commands. It then
 * binds the newest grid to a query over that row's table and shows the grid on its own tab unless
 * the grid's status is -1.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace gensalary2019
{
    public partial class multygrid : Form
    {
        public multygrid(int tab_id,TabPage tp1,int sec_id)
        {
            InitializeComponent();
            
            
         
            System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand();
            cmd.Connection = project_functions.local_con();
            // tab_id is matched against dgroup. Rows with rul_id 0 apply under every rule, and
            // order_t sets the tab order.
            cmd.CommandText = "SELECT tab_struc.id,proce,[cap],tab_stut,tab_name,parent,fil_no FROM [tab_struc],rul_tab where dgroup=" + Convert.ToString(tab_id) + "  and tab_struc.id=rul_tab.tab_id and (rul_tab.rul_id=" + Convert.ToString(project_functions.rul_id) + " or rul_tab.rul_id=0) order by order_t";
            cmd.Connection.Open();
            System.Data.SQLite.SQLiteDataReader dre = cmd.ExecuteReader();
            string sq = "";
            while (dre.Read())
            {


                sq = project_functions.creat_grid(Convert.ToInt32(dre.GetValue(0)), Convert.ToInt32(dre.GetValue(1)), Convert.ToString(dre.GetValue(2)), Convert.ToInt16(dre.GetValue(3)), Convert.ToString(dre.GetValue(5)), Convert.ToInt32(dre.GetValue(6)), Convert.ToString(dre.GetValue(4)), sec_id, Convert.ToString(dre.GetValue(4)), true);
                 project_functions.creat_cmmands(Convert.ToString(dre.GetValue(4)));

                // Drops the last character of creat_grid's text, so creat_grid must return at
                // least one character.
                sq = "select " + sq.Substring(0, sq.Length - 1) + " from " + Convert.ToString(dre.GetValue(4));
                project_functions.grids[project_functions.grids.Count - 1].DataSource = project_functions.cdt(sq, Convert.ToString(dre.GetValue(4)), Convert.ToString(dre.GetValue(5)));
                // Grids and g_prop rows are matched by position: the grid at index Count-1 pairs
                // with row Count-1. A status of -1 keeps the bound grid but gives it no tab.
                if (Convert.ToInt32(project_functions.g_prop.Rows[project_functions.grids.Count - 1]["g_stut"]) == -1)
                {
                    continue;
                }

                else
                {
                    tabControl1.TabPages.Add(Convert.ToString(dre.GetValue(2)));
                    tabControl1.TabPages[tabControl1.TabPages.Count - 1].Controls.Add(project_functions.grids[project_functions.grids.Count - 1]);
                }
            }
            dre.Close();
            cmd.Connection.Close();
        }

        /// <summary>
        /// Each tab holds exactly one grid, added above, so Controls[0] is that grid.
        /// </summary>
        private void tabControl1_Click(object sender, EventArgs e)
        {
            project_functions.setrowwidth((DataGridView)tabControl1.SelectedTab.Controls[0]);
        }

    }
}
