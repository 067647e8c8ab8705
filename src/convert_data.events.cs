/*
 * Runs a shared pick list for the grids that map source data to salary settings, and saves those
 * settings to the local SQLite database. A click, the Space key or focus on a label sets contrl
 * and calls actv_lst. actv_lst binds listBox1 to a DataTable chosen by contrl, by the grid in
 * curgrd and by that grid's current column, then places panel5 and shows it. Enter or a
 * double-click then runs list_sel, which writes the picked row back into curgrd's cells and hides
 * panel5. The grids' Enter handlers set curgrd, so it must point at the edited grid before either
 * method runs. chng_ocur and stop_evnt are shared state that gate the change tracking, validation
 * and reload handlers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;

namespace gensalary2019
{
    public partial class convert_data : Form
    {
        /// <summary>
        /// Applies the item picked in listBox1, using contrl to tell which mode opened the list. dt
        /// is the table actv_lst bound, so listBox1.SelectedIndex indexes its rows directly. In
        /// mode 1 each grid case copies extra columns of the picked row into other cells of the
        /// same row. The list text then goes into the current cell and focus returns to the grid.
        /// </summary>
        private void list_sel()
        {
            // DataSource is always a DataTable set by actv_lst. Every row lookup below assumes
            // SelectedIndex is a valid row of it.
            DataTable dt = (DataTable)listBox1.DataSource;
            switch (contrl)
            {
                case 1:
                    //=============================
                    switch (curgrd.Name)
                    {
                        case "grd_main_tab":
                           {
                               // Only column 0 triggers load_main_flds, and only when the pick
                               // differs from the cell's value, so picking the same value again
                               // skips the reload for this row.
                               if (curgrd.CurrentCell.ColumnIndex == 0)
                               {
                                    if (System.Convert.ToString(curgrd.CurrentCell.Value) != listBox1.Text)
                                    {
                                        load_main_flds(curgrd.CurrentCell.RowIndex, listBox1.Text);
                                    }
                               }
                           } break;


                        case "grd_main_data":
                            if (curgrd.CurrentCell.ColumnIndex == 1)//use when change base
                            {
                                // Column 0 of the picked row is kept both as the tooltip and in
                                // column 4 of the row. That way it is stored with the row when
                                // sav_grd writes every column.
                                curgrd.CurrentCell.ToolTipText = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[4].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                            }
                            break;
                        case "grd_mov_data_mf":
                            if (curgrd.CurrentCell.ColumnIndex == 1)
                            {
                                // Same pattern as grd_main_data, but the picked row's column 0
                                // goes into column 3 of this grid's row.
                                curgrd.CurrentCell.ToolTipText = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[3].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                            }
                            break;
                        case "grd_cod_data":
                            if (curgrd.CurrentCell.ColumnIndex == 2)
                            {
                                // Column 1 gets the picked row's column 1 and column 7 gets its
                                // column 2. Column 1's tooltip and column 6 take the tooltip of
                                // column 0 in the current grd_cod_fld row, which ties this data
                                // row to the code field selected there.
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[1].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][1]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[1].ToolTipText = System.Convert.ToString(grd_cod_fld.Rows[grd_cod_fld.CurrentCell.RowIndex].Cells[0].ToolTipText);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[6].Value = System.Convert.ToString(grd_cod_fld.Rows[grd_cod_fld.CurrentCell.RowIndex].Cells[0].ToolTipText);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[7].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][2]);
                            }
                            break;
                        case "grd_mov_data":
                            if (curgrd.CurrentCell.ColumnIndex == 2)//use when change Base
                            {
                                // A pick in column 2 stores dt column 0 in column 2 and dt column
                                // 2 in column 4. A pick in column 7 stores dt column 2 in column 8
                                // instead.
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[2].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[4].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][2]);
                            }
                            else if (curgrd.CurrentCell.ColumnIndex == 7) curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[8].Value = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][2]);
                            break;
                        case "grd_cod_fld":
                            if (curgrd.CurrentCell.ColumnIndex == 0)
                            {
                                // Column 0 keeps dt column 0 as the tooltip and copies it into
                                // column 4 so it is saved with the row.
                                curgrd.CurrentCell.ToolTipText = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[4].Value = curgrd.CurrentCell.ToolTipText;
                            }
                            else if (curgrd.CurrentCell.ColumnIndex == 1)
                            {
                                  // A pick in column 1 reloads dt_cod_fld at this row's index
                                  // through load_cods_flds; actv_lst later binds that table for
                                  // columns 2 and 3. A blank pick also empties those two cells, so
                                  // they hold no stale choice from the earlier table.
                                  dt_cod_fld[curgrd.CurrentCell.RowIndex] = load_cods_flds(listBox1.Text);
                                   if (listBox1.Text.Trim() == "")
                                   {

                                       curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[2].Value = "";
                                       curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[3].Value ="";
                                   }
                               
                            }
                            break;
                       case "grd_mov_cod":
                            if (curgrd.CurrentCell.ColumnIndex == 0)
                            {
                                // Column 0 keeps dt column 0 as the tooltip and copies it into
                                // column 5, which sav_grd stores with the row.
                                curgrd.CurrentCell.ToolTipText = System.Convert.ToString(dt.Rows[listBox1.SelectedIndex][0]);
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[5].Value = curgrd.CurrentCell.ToolTipText;

                            }
                            else if (curgrd.CurrentCell.ColumnIndex == 1)
                            {

                                // dt_def_fld_mov is the table actv_lst bound for this column, so
                                // this reads the same row dt would give. Its column 2 goes into
                                // column 6.
                                curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[6].Value = System.Convert.ToString(dt_def_fld_mov.Rows[listBox1.SelectedIndex][2]);
                            }
                            else if (curgrd.CurrentCell.ColumnIndex == 2)
                            {
                                // Works like grd_cod_fld column 1: dt_mov_cod is reloaded for this
                                // row, and a blank pick empties columns 3 and 4, which depend on
                                // it.
                                dt_mov_cod[curgrd.CurrentCell.RowIndex] = load_cods_flds(listBox1.Text);
                                if (listBox1.Text.Trim() == "")
                                {
                                    curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[3].Value = "";
                                    curgrd.Rows[curgrd.CurrentCell.RowIndex].Cells[4].Value = "";
                                }
                            }
                            break;
                        

                    }
                    //============================
                    curgrd.CurrentCell.Value = listBox1.Text;
                    // The current cell has just taken listBox1.Text, overwriting anything a case
                    // above put in it. Focus then returns to the grid so editing continues there.
                    curgrd.Focus();
                    break;

                case 2:
                     // In mode 2, opened from label12, the pick goes to crate_mov_list instead of
                     // into a grid cell.
                     crate_mov_list();
                    break;
                case 3://for confirm database or path
                    break;


            }
            // Runs for every contrl value, including 3 where nothing is applied, so the list
            // closes after any pick.
            panel5.Visible = false;
            

        }
        
        /// <summary>
        /// KeyChar is cast to int and compared with Keys values. Enter is 13 and Escape is 27, the
        /// same codes as the carriage-return and escape characters.
        /// </summary>
        private void listBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter applies the pick and Escape closes the list without changing
            // anything.
            switch((int)e.KeyChar )
            {
                case (int)Keys.Enter: list_sel() ; break;
                case (int)Keys.Escape: panel5.Visible = false; break;

            }

        }

        /// <summary>
        /// Opens the pick list for the current context. It binds listBox1 to a table, sets
        /// DisplayMember (and for some columns ValueMember), preselects the cell's text, moves
        /// panel5 horizontally and shows it with focus. A grid column with no case leaves panel5
        /// hidden, so clicking that column opens nothing. list_sel relies on the table bound here.
        /// </summary>
        private void actv_lst()
        {
            // Raises listBox1 above its sibling controls so the opened list is not hidden behind
            // them.
            listBox1.BringToFront();
            int locplst, cnt;
            switch (contrl)
            {
                case 1://list in cell
                    #region
                    switch (curgrd.Name)
                    {
                        case "grd_main_tab":
                            // The X position follows grd_main_tab's width. At width 678 it is 440,
                            // and each extra pixel moves it one to the left. At 1117 the formula
                            // gives 1, so wider grids are pinned at 1 and never go further left.
                            locplst = 440 - grd_main_tab.Width + 678;
                            if (grd_main_tab.Width >1117 ) locplst = 1;
                            panel5.Location = new Point(locplst, panel5.Location.Y);
                            switch (curgrd.CurrentCell.ColumnIndex)
                            {
                                case 0:
                                    // Column 0 lists the rows of main_tab, shown by their first
                                    // column. list_sel then reloads the row's fields when the pick
                                    // changes.
                                    listBox1.DataSource = main_tab;
                                    listBox1.DisplayMember = main_tab.Columns[0].ColumnName;
                                    listBox1.Text = System.Convert.ToString(grd_main_tab.CurrentCell.Value);
                                    panel5.Visible = true;

                                    listBox1.Focus();

                                    break;
                                case 1:
                                    // Column 1 needs the field table that column 0 loaded for this
                                    // row. If none is loaded yet, the method returns and no list
                                    // opens.
                                    if (dt_main_fld[curgrd.CurrentCell.RowIndex] == null) return;
                                    listBox1.DataSource = dt_main_fld[curgrd.CurrentCell.RowIndex];
                                    listBox1.DisplayMember = dt_main_fld[curgrd.CurrentCell.RowIndex].Columns[1].ColumnName;
                                    listBox1.Text = System.Convert.ToString(grd_main_tab.CurrentCell.Value);
                                    panel5.Visible = true;

                                    listBox1.Focus();
                                    break;

                            }

                            break;
                        case "grd_main_data":
                            {
                                locplst = 440 - grd_main_tab.Width + 678;
                                if (grd_main_tab.Width > 1117) locplst = 1;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 1:
                                        // For an Excel source the list always uses dt_main_fld[0].
                                        // Other sources use the field table of the row selected in
                                        // grd_main_tab, not of this grid's row.
                                        if (System.Convert.ToString(comboBox1.Text) == "MicroSoft Excel")
                                        {
                                            listBox1.DataSource = dt_main_fld[0];
                                            listBox1.DisplayMember = dt_main_fld[0].Columns[1].ColumnName;
                                            listBox1.Text = System.Convert.ToString(grd_main_data.CurrentCell.Value);
                                        }
                                        else
                                        {
                                            listBox1.DataSource = dt_main_fld[grd_main_tab.CurrentCell.RowIndex];
                                            listBox1.DisplayMember = dt_main_fld[grd_main_tab.CurrentCell.RowIndex].Columns[1].ColumnName;
                                            listBox1.Text = System.Convert.ToString(grd_main_data.CurrentCell.Value);
                                        }

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;

                                }
                            }
                            break;
                        case "grd_mov_data_mf":
                            {
                                locplst = 440 - grd_main_tab.Width + 678;
                                if (grd_main_tab.Width > 1117) locplst = 1;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 1:
                                        // Fields come from the grd_main_tab row in focus, so that
                                        // row must be selected before this grid's column 1 is
                                        // picked.
                                        listBox1.DataSource = dt_main_fld[grd_main_tab.CurrentCell.RowIndex];
                                        listBox1.DisplayMember = dt_main_fld[grd_main_tab.CurrentCell.RowIndex].Columns[1].ColumnName;
                                        listBox1.Text = System.Convert.ToString(grd_mov_data_mf.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;

                                }
                            }
                            break;
                        case "grd_cod_data":
                            {
                                // Code grids use a separate placement. At grd_main_tab width 213
                                // the panel lands at 1123 (1356 - 213 - 20), each wider pixel
                                // moves it one left, and narrower grids are held at 1123.
                                locplst = 1356 - grd_main_tab.Width - 20;
                                if (grd_main_tab.Width < 213) locplst = 1123;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 2:
                                        // The list opens only once dt_cod_data has entries. It is
                                        // indexed by the current grd_cod_fld row, which
                                        // grd_cod_fld_RowLeave fills through load_data.
                                        if (dt_cod_data.Count > 0)
                                        {
                                            listBox1.DataSource = dt_cod_data[grd_cod_fld.CurrentCell.RowIndex];
                                            listBox1.DisplayMember = dt_cod_data[grd_cod_fld.CurrentCell.RowIndex].Columns[0].ColumnName;
                                            listBox1.ValueMember = dt_cod_data[grd_cod_fld.CurrentCell.RowIndex].Columns[2].ColumnName;
                                            listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                            panel5.Visible = true;

                                            listBox1.Focus();
                                        }
                                        break;

                                }
                            }
                            break;
                        case "grd_mov_data":
                            {

                                // Movement data uses a fixed X of 50, except when grd_main_tab is
                                // narrower than 213.
                                locplst = 50;
                                if (grd_main_tab.Width < 213) locplst = 1123;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 2:
                                        // dt_mov_data is indexed by the grd_mov_cod row. So when
                                        // column 1 of this data row differs from the current
                                        // grd_mov_cod row's column 1, the loop moves grd_mov_cod
                                        // to the first row with the same value. If none matches,
                                        // the current row stays and its list is shown.
                                        if (System.Convert.ToString(grd_mov_cod.Rows[grd_mov_cod.CurrentCell.RowIndex].Cells[1].Value) != System.Convert.ToString(grd_mov_data.Rows[grd_mov_data.CurrentCell.RowIndex].Cells[1].Value))
                                        {
                                            for (cnt = 0; cnt < grd_mov_cod.Rows.Count; cnt++)
                                            {
                                                if (System.Convert.ToString(grd_mov_cod.Rows[cnt].Cells[1].Value) == System.Convert.ToString(grd_mov_data.Rows[grd_mov_data.CurrentCell.RowIndex].Cells[1].Value))
                                                {
                                                    grd_mov_cod.CurrentCell = grd_mov_cod[0, cnt];
                                                    break;
                                                }
                                            }
                                        }
                                        listBox1.DataSource = dt_mov_data[grd_mov_cod.CurrentCell.RowIndex];
                                        listBox1.DisplayMember = dt_mov_data[grd_mov_cod.CurrentCell.RowIndex].Columns[0].ColumnName;
                                        listBox1.ValueMember = dt_mov_data[grd_mov_cod.CurrentCell.RowIndex].Columns[2].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                    case 7:
                                        // Column 7 lists dt_mov_typ, with column 2 as the value.
                                        // radioButton3_CheckedChanged calls fill_grd_mov_data
                                        // while that table has no rows.
                                        listBox1.DataSource = dt_mov_typ;
                                        listBox1.DisplayMember = dt_mov_typ.Columns[0].ColumnName;
                                        listBox1.ValueMember = dt_mov_typ.Columns[2].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;

                                }

                            }
                            break;
                        case "grd_mov_cod":
                            {
                                locplst = 1356 - grd_main_tab.Width - 20;
                                if (grd_main_tab.Width < 213) locplst = 1123;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 0:
                                        // Column 0 offers the fields of the grd_main_tab row in
                                        // focus. list_sel copies the picked row's column 0 into
                                        // column 5.
                                        listBox1.DataSource = dt_main_fld[grd_main_tab.CurrentCell.RowIndex];
                                        listBox1.DisplayMember = dt_main_fld[grd_main_tab.CurrentCell.RowIndex].Columns[1].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                    case 1:
                                        // Column 1 lists dt_def_fld_mov. list_sel copies the
                                        // picked row's column 2 into column 6.
                                        listBox1.DataSource = dt_def_fld_mov;
                                        listBox1.DisplayMember = dt_def_fld_mov.Columns[1].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                    case 2:
                                        // Column 2 picks from main_tab. list_sel then reloads
                                        // dt_mov_cod for this row, which columns 3 and 4 list
                                        // from.
                                        listBox1.DataSource = main_tab;
                                        listBox1.DisplayMember = main_tab.Columns[0].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                    case 3:
                                    case 4:
                                        // Columns 3 and 4 need a value in column 2 first.
                                        // Convert.ToString turns a null cell into "", so a
                                        // never-filled cell also makes the method return without
                                        // opening the list.
                                        if (System.Convert.ToString((curgrd.Rows[curgrd.CurrentCell.RowIndex]).Cells[2].Value) == "") return;
                                        listBox1.DataSource = dt_mov_cod[curgrd.CurrentCell.RowIndex];
                                        listBox1.DisplayMember = dt_mov_cod[curgrd.CurrentCell.RowIndex].Columns[0].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                }

                            }
                            break;
                        case "grd_cod_fld":
                            {
                                locplst = 1356 - grd_main_tab.Width - 20;
                                if (grd_main_tab.Width < 213) locplst = 1123;
                                panel5.Location = new Point(locplst, panel5.Location.Y);
                                switch (curgrd.CurrentCell.ColumnIndex)
                                {
                                    case 0:
                                        cnt=0;//contn index of cur row if therefor
                                        // This converts the DataGridViewCell object, not its
                                        // value. A null CurrentCell gives "", so with no current
                                        // cell in grd_main_tab the list falls back to
                                        // dt_main_fld[0].
                                        if (System.Convert.ToString(grd_main_tab.CurrentCell) != "") cnt = grd_main_tab.CurrentCell.RowIndex;
                                        listBox1.DataSource = dt_main_fld[cnt];
                                        listBox1.DisplayMember = dt_main_fld[cnt].Columns[1].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);
                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;
                                    case 1:
                                        listBox1.DataSource = main_tab;
                                        listBox1.DisplayMember = main_tab.Columns[0].ColumnName;
                                        listBox1.Text = System.Convert.ToString(curgrd.CurrentCell.Value);

                                        panel5.Visible = true;

                                        listBox1.Focus();

                                        break;

                                    case 2:
                                    case 3:
                                        
                                        // Columns 2 and 3 need column 1 filled. A blank or null
                                        // column 1 returns without opening the list, because
                                        // dt_cod_fld for this row depends on it.
                                        if (System.Convert.ToString((curgrd.Rows[curgrd.CurrentCell.RowIndex]).Cells[1].Value) == "") return;
                                        listBox1.DataSource = dt_cod_fld[curgrd.CurrentCell.RowIndex];
                                        listBox1.DisplayMember = dt_cod_fld[curgrd.CurrentCell.RowIndex].Columns[0].ColumnName;
                                        listBox1.Text = System.Convert.ToString(grd_cod_fld.CurrentCell.Value);
                                        

                                    panel5.Visible = true;

                                    listBox1.Focus();

                                    break;
                                }
                            }
                            break;

                    }
                    #endregion
                    break;
                case 2://list rang
                    // Mode 2, from label12, lists the fields of the grd_main_tab row in focus
                    // without preselecting any text. It uses the same placement formula as the
                    // main grids.
                    locplst = 440 - grd_main_tab.Width + 678;
                    if (grd_main_tab.Width > 1117) locplst = 1;
                    panel5.Location = new Point(locplst, panel5.Location.Y);
                    listBox1.DataSource = dt_main_fld[grd_main_tab.CurrentCell.RowIndex];
                    listBox1.DisplayMember = dt_main_fld[grd_main_tab.CurrentCell.RowIndex].Columns[1].ColumnName;
                    panel5.Visible = true;
                    listBox1.Focus();

                    break;
                case 3://attach base
                    // Mode 3, from label13, shows the same list but leaves panel5 wherever it was
                    // last placed. list_sel only closes the list for this mode.
                    listBox1.DataSource = dt_main_fld[grd_main_tab.CurrentCell.RowIndex];
                    listBox1.DisplayMember = dt_main_fld[grd_main_tab.CurrentCell.RowIndex].Columns[1].ColumnName;
                    panel5.Visible = true;
                    listBox1.Focus();
                    break;


            }
        }

        /// <summary>
        /// Opens the pick list in mode 1 for whatever cell is current after the click.
        /// </summary>
        private void grd_main_tab_CellClick(object sender, DataGridViewCellEventArgs e)
        {            
            contrl = 1;
            this.actv_lst(); 
        }

        /// <summary>
        /// Leaving the list hides it without applying the pick and returns focus to curgrd, so
        /// clicking elsewhere acts like Escape.
        /// </summary>
        private void listBox1_Leave(object sender, EventArgs e)
        {
            panel5.Visible = false;
            curgrd.Focus();
        }

        private void listBox1_DoubleClick(object sender, EventArgs e)
        {
            list_sel(); 
        }

        private void grd_main_tab_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

                // chng_ocur 3 turns this check off. Convert.ToString maps a null value to "", so
                // an untouched cell is flagged as well as one holding only spaces.
                if (chng_ocur == 3) return;
                //0 علامة تعني أن حقل اسم الحقل لا يجب أن يترك فارغا
                if (System.Convert.ToString(grd_main_tab[0, e.RowIndex].Value).Trim() == "") grd_main_tab[0, e.RowIndex].ErrorText = "لا يمكن ترك الحقل فارغ";
                else grd_main_tab[0, e.RowIndex].ErrorText = "";

                //1 علامة تعني أن حقل اسم الجدول لا يجب أن يترك فارغا
                if (System.Convert.ToString(grd_main_tab[1, e.RowIndex].Value).Trim() == "") grd_main_tab[1, e.RowIndex].ErrorText = "لا يمكن ترك الحقل فارغ";
                else grd_main_tab[1, e.RowIndex].ErrorText = "";
        }


        private void grd_main_data_CellClick(object sender, DataGridViewCellEventArgs e)
        {

                // A click in this grid opens the pick list in mode 1, the same as the other grids.
                contrl = 1;
                this.actv_lst();
        
        }

        /// <summary>
        /// Entering a grid tints it and makes it curgrd, which actv_lst and list_sel both act on.
        /// The matching Leave handler sets the background back to silver.
        /// </summary>
        private void grd_main_data_Enter(object sender, EventArgs e)
        {
            grd_main_data.BackgroundColor = Color.FromArgb(192, 192, 255);
            curgrd = grd_main_data;

        }

        private void grd_cod_data_Enter(object sender, EventArgs e)
        {
            grd_cod_data.BackgroundColor = Color.FromArgb(192, 192, 255);

            curgrd = grd_cod_data;
        }

        private void grd_main_tab_Leave(object sender, EventArgs e)
        {
            // Resets the tint set on entering, so only the grid being edited stands out.
            grd_main_tab.BackgroundColor = Color.Silver;
        }

        private void grd_cod_fld_Leave(object sender, EventArgs e)
        {
            grd_cod_fld.BackgroundColor = Color.Silver;
        }

        private void grd_cod_data_Leave(object sender, EventArgs e)
        {
            grd_cod_data.BackgroundColor = Color.Silver;
        }

        private void grd_main_data_Leave(object sender, EventArgs e)
        {
            grd_main_data.BackgroundColor = Color.Silver;
 
        }


        private void grd_cod_fld_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                // Opens the pick list in mode 1 for the current cell of grd_cod_fld.
                contrl = 1;
                actv_lst();
            
        }

        private void grd_cod_data_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                contrl = 1;
                actv_lst();
        }



        /// <summary>
        /// When a code-field row is left, cells 0, 4, 1, 2 and 3 (in that argument order) go to
        /// load_data, and the result replaces dt_cod_data at that row index. This is skipped when
        /// chng_ocur is 3, when stop_evnt is set, or while panel5 is shown, so opening the pick
        /// list does not trigger a reload.
        /// </summary>
        private void grd_cod_fld_RowLeave(object sender, DataGridViewCellEventArgs e)
        {

            if (chng_ocur == 3 || stop_evnt) return;
            if(!panel5.Visible) dt_cod_data[e.RowIndex] = load_data(System.Convert.ToString(grd_cod_fld.Rows[e.RowIndex].Cells[0].Value), System.Convert.ToString(grd_cod_fld.Rows[e.RowIndex].Cells[4].Value), System.Convert.ToString(grd_cod_fld.Rows[e.RowIndex].Cells[1].Value), System.Convert.ToString(grd_cod_fld.Rows[e.RowIndex].Cells[2].Value),System.Convert.ToString ( grd_cod_fld.Rows[e.RowIndex].Cells[3].Value));

        }

        /// <summary>
        /// جميع معلومات التحويل كي يعاد تحميلها في برنامج الرواتب
        /// </summary>
        private void but_save_Click(object sender, EventArgs e)
        {
            // Saving runs first, so the confirmation appears only after save_all_sitting_data
            // returns without an exception.
            save_all_sitting_data();
            msgForm ms = new msgForm(4, "  تم الخزن ");
            ms.ShowDialog();            
        }

        /// <summary>
        /// Stores the connection (conv_contr_var 0-6, in the order Load_start_data reads them) and
        /// the mapping grids in their conv_* tables through the commands of creat_insrt_cmds, in
        /// one transaction, and marks the settings as saved. Of the two movement grids only the
        /// one shown is stored: the other was never loaded.
        /// </summary>
        private void save_all_sitting_data()
        {
            // The database file is found from the current working directory at call time, so a
            // changed working directory would point to another file.
            SQLiteConnection cn = new SQLiteConnection("Data Source=" + System.IO.Directory.GetCurrentDirectory() + "/salarydb.sqlite;Version=3;");
            cn.Open();
            // All the updates, deletes and inserts below run on cn, so they take effect together
            // when the transaction commits.
            SQLiteTransaction tr = cn.BeginTransaction();
            // Position i in this array is the var_id it is written to. The radio buttons are
            // stored as the strings "1"/"2" and "1"/"0".
            string[] vals = { comboBox1.Text, textBox1.Text, radioButton1.Checked ? "1" : "2", textBox2.Text, textBox3.Text, comboBox2.Text, radioButton3.Checked ? "1" : "0" };
            SQLiteCommand cmd = new SQLiteCommand("update conv_contr_var set var_val=@var_val where var_id=@var_id", cn);
            for (int i = 0; i < vals.Length; i++)
            {
                // The parameters are cleared and added again on each pass, so one command serves
                // all seven ids.
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@var_val", vals[i]);
                cmd.Parameters.AddWithValue("@var_id", i);
                cmd.ExecuteNonQuery();
            }
            // Each target table is emptied and refilled from its grid. Every cmd_sav_grd_* command
            // must have its parameters in column order, at least as many as the grid has columns.
            sav_grd(cn, grd_main_tab, cmd_sav_grd_main_tab, "conv_tab");
            sav_grd(cn, grd_main_data, cmd_sav_grd_main_data, "conv_fld_main_info");
            sav_grd(cn, grd_cod_fld, cmd_sav_grd_cod_fld, "conv_cod_fld");
            sav_grd(cn, grd_cod_data, cmd_sav_grd_cod_data, "conv_cod_data_main_info");
            sav_grd(cn, grd_mov_cod, cmd_sav_grd_mov_cod, "conv_mov_cod");
            if (radioButton3.Checked) sav_grd(cn, grd_mov_data_mf, cmd_sav_grd_mov_data_mf, "conv_mov_cod_mf");
            else sav_grd(cn, grd_mov_data, cmd_sav_grd_mov_data, "conv_cod_data_moves");
            tr.Commit();
            cn.Close();
            // Setting chng_ocur back to 0 lets the CellValueChanged handlers mark the next edit as
            // 2.
            chng_ocur = 0;
        }

        /// <summary>
        /// Replaces the rows of the table tab with those of the grid, a cell a parameter.
        /// </summary>
        private void sav_grd(SQLiteConnection cn, DataGridView grd, SQLiteCommand cmd, string tab)
        {
            // The whole table is cleared first, so a grid with no rows leaves its table empty.
            new SQLiteCommand("delete from " + tab, cn).ExecuteNonQuery();
            // Giving the command this connection puts its inserts in the same open transaction as
            // the delete above.
            cmd.Connection = cn;
            foreach (DataGridViewRow r in grd.Rows)
            {
                // The grid's placeholder row for new entries is not stored.
                if (r.IsNewRow) continue;
                // Parameters are filled by position, column c into parameter c, each as a string
                // with null becoming "". For example, cells 5 and null send "5" and "".
                for (int c = 0; c < grd.Columns.Count; c++)
                    cmd.Parameters[c].Value = System.Convert.ToString(r.Cells[c].Value);
                cmd.ExecuteNonQuery();
            }
        }

        private void grd_cod_fld_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        private void grd_main_tab_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space opens the pick list for the current cell, the keyboard counterpart of a click.
            // Other keys pass through.
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        private void grd_cod_fld_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        private void grd_main_data_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        private void grd_cod_data_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        

        private void label12_Enter(object sender, EventArgs e)
        {
            // Entering or clicking label12 both open the list in mode 2.
            contrl = 2;
            actv_lst();
        }

        
        private void label12_Click(object sender, EventArgs e)
        {
            contrl = 2;
            actv_lst();

        }

        private void label13_Enter(object sender, EventArgs e)
        {
            // Entering or clicking label13 both open the list in mode 3, which positions nothing
            // and applies nothing.
            contrl = 3;
            actv_lst();

        }
        private void label13_Click(object sender, EventArgs e)
        {
            contrl = 3;
            actv_lst();

        }
        /// <summary>
        /// Shows exactly one movement group box. groupBox7 with grd_mov_data_mf appears when
        /// radioButton3 is checked, groupBox8 with grd_mov_data otherwise. The chosen grid is
        /// filled the first time it is empty. The same radio state decides which grid
        /// save_all_sitting_data stores.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            groupBox8.Visible = false;
            groupBox7.Visible = false;
            if (radioButton3.Checked) 
            {
                 groupBox7.Visible = true;
                 groupBox7.BringToFront();
                 if (grd_mov_data_mf.Rows.Count == 0) fill_grd_mov_data_mf();
            }
            else
            {
                 groupBox8.Visible = true;
                  groupBox8.BringToFront();
                if (dt_mov_typ.Rows.Count == 0) fill_grd_mov_data();
            }
        }

        private void grd_mov_data_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                contrl = 1;
                // Opens the pick list in mode 1 for grd_mov_data's current cell.
                actv_lst();
        }

        private void grd_mov_data_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
            
        }

        private void grd_mov_data_Enter(object sender, EventArgs e)
        {
            grd_mov_data.BackgroundColor = Color.FromArgb(192, 192, 255);
            curgrd = grd_mov_data;


        }

        private void button1_Click(object sender, EventArgs e)
        {
            start_convrt_data();
        }

        private void grd_mov_cod_CellClick(object sender, DataGridViewCellEventArgs e)
        {
                contrl = 1;
                actv_lst();
            
        }

        private void grd_mov_cod_Enter(object sender, EventArgs e)
        {
            // The tint is applied even when chng_ocur is 4; in that case curgrd keeps the grid it
            // held before.
            grd_mov_cod.BackgroundColor = Color.FromArgb(192, 192, 255);
            if (chng_ocur != 4)//contrl mean chang by another sourse
                curgrd = grd_mov_cod;

        }

        private void grd_mov_cod_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        private void grd_mov_cod_Leave(object sender, EventArgs e)
        {
            grd_mov_cod.BackgroundColor = Color.Silver;
            // Leaving the code grid reloads the movement data, except when the leave comes from
            // opening the pick list.
            if(!panel5.Visible) load_mov_data();

        }

        private void grd_mov_cod_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Reloads the code data for the row being left, skipped while the pick list is open.
            if(!panel5.Visible)load_mov_cods_data(e.RowIndex);
        }

        /// <summary>
        /// Keeps grd_mov_data_err_co counting rows whose column 2 is blank. The row Tag marks a row
        /// as counted (1) or not (0; a null Tag converts to 0). Validating the same blank row twice
        /// counts it once, and filling it later sets Tag back to 0 and lowers the counter by one.
        /// </summary>
        private void grd_mov_data_RowValidated(object sender, DataGridViewCellEventArgs e)
        {

                if (System.Convert.ToString(grd_mov_data.Rows[e.RowIndex].Cells[2].Value).Trim() == "")
                {
                    if (System.Convert.ToInt32(grd_mov_data.Rows[e.RowIndex].Tag) == 0)
                    {
                        grd_mov_data.Rows[e.RowIndex].Tag = 1;
                        grd_mov_data_err_co++;
                    }
                    grd_mov_data.Rows[e.RowIndex].Cells[2].ErrorText = "لا يمكن ترك الحقل فارغا";
                }
                else
                {
                    if (System.Convert.ToInt32(grd_mov_data.Rows[e.RowIndex].Tag) == 1)
                    {
                        grd_mov_data.Rows[e.RowIndex].Tag = 0;
                        grd_mov_data_err_co--;
                    } 
                    grd_mov_data.Rows[e.RowIndex].Cells[2].ErrorText = "";
                }
        }

        private void grd_mov_data_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Marks unsaved grid edits. chng_ocur moves to 2 only from 0, so a pending path change
            // (1) or other state is kept. Changes made while stop_evnt is set are ignored.
            if(!stop_evnt && chng_ocur==0)chng_ocur=2;
        }

        

        

        private void button2_Click(object sender, EventArgs e)
        {
            // The filter is chosen by source type; any other type keeps the previous filter. A
            // cancelled dialog leaves textBox1 as it was, and label9 shows while the path is
            // blank.
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            switch (System.Convert.ToString(comboBox1.Text))
            {
                case "MicroSoft Access" : openFileDialog1.Filter= "Access files|*.mdb;*.accdb";break;
                case "MicroSoft Excel": openFileDialog1.Filter = "Excel files|*.xlsx;*.xls"; break;
                case "Microsoft Visual FoxPro": openFileDialog1.Filter = "Foxpro files|*.dbc"; break;
            }

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = openFileDialog1.FileName;
            }
            if (textBox1.Text.Trim() == "") label9.Visible = true; else label9.Visible = false;
        }

        private void textBox1_Leave(object sender, EventArgs e)
        {
           

        }

        private void textBox2_Leave(object sender, EventArgs e)
        {
            // label10 is shown while textBox2 is blank and hidden once it has text.
            if (textBox2.Text.Trim() == "") label10.Visible = true; else label10.Visible = false;
        }

        private void textBox3_Leave(object sender, EventArgs e)
        {
            // label11 is shown while textBox3 is blank and hidden once it has text.
            if (textBox3.Text.Trim() == "") label11.Visible = true; else label11.Visible = false;
        }

        private void comboBox2_Leave(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Tag holds the last text seen, so a real change can be detected. When there was an
        /// earlier path, the source is not SQL Server and no path change is pending, a different
        /// text clears the grid data (except for Excel) and sets chng_ocur to 1. A first text after
        /// an empty Tag is only recorded.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if(stop_evnt)return;
            label9.Visible = false;
            if (System.Convert.ToString(textBox1.Tag) != "" && comboBox1.Text!= "MicroSoft SQL SERVER" && chng_ocur != 1)
            {
                if (System.Convert.ToString(textBox1.Tag) != textBox1.Text)
                {
                    if (comboBox1.Text != "MicroSoft Excel") clear_grds_data();
                    chng_ocur = 1;
                }
            }
            // Updated on every pass past stop_evnt, so the next edit is compared with this text.
            textBox1.Tag = textBox1.Text;

            if (textBox1.Text.Trim() == "") label9.Visible = true;
           
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves grd_cod_fld to column 0 of the row with the selected index, so the combo items
            // and the grid rows must be in the same order.
            grd_cod_fld.CurrentCell = grd_cod_fld[0, comboBox4.SelectedIndex];
        }


        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same index matching as comboBox4, applied to grd_main_tab.
            grd_main_tab.CurrentCell = grd_main_tab[0, comboBox3.SelectedIndex];
        }


        private void comboBox1_Leave(object sender, EventArgs e)
        {
            

        }


        private void grd_cod_fld_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Same change marking as grd_mov_data: only a move from 0 to 2, and nothing while
            // stop_evnt is set.
            if (!stop_evnt && chng_ocur == 0) chng_ocur = 2;
        }

        private void grd_mov_cod_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!stop_evnt && chng_ocur == 0) chng_ocur = 2;
        }

        private void grd_main_data_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!stop_evnt && chng_ocur == 0) chng_ocur = 2;
        }

        private void grd_cod_data_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!stop_evnt && chng_ocur == 0) chng_ocur = 2;
        }

        private void convert_data_FormClosing(object sender, FormClosingEventArgs e)
        {
            
        }

        private void grd_mov_data_mf_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            contrl = 1;
            actv_lst();
        }

        private void grd_mov_data_mf_Enter(object sender, EventArgs e)
        {
            grd_mov_data_mf.BackgroundColor = Color.FromArgb(192, 192, 255);

            // Sets curgrd so picks from the list land in grd_mov_data_mf.
            curgrd = grd_mov_data_mf;
        }

        private void grd_mov_data_mf_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!stop_evnt && chng_ocur == 0) chng_ocur = 2;
        }

        private void grd_mov_data_mf_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch ((int)e.KeyChar)
            {
                case (int)Keys.Space:
                    contrl = 1;
                    actv_lst();
                    break;
            }
        }

        /// <summary>
        /// An empty handler still handles the event, which stops the grid's default dialog for data
        /// errors.
        /// </summary>
        private void grd_main_tab_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Same tagged counting as grd_mov_data_RowValidated, applied to column 1 and
        /// grd_mov_cod_err_co.
        /// </summary>
        private void grd_mov_cod_RowValidated(object sender, DataGridViewCellEventArgs e)
        {

            if (System.Convert.ToString(grd_mov_cod.Rows[e.RowIndex].Cells[1].Value).Trim() == "")
                {
                    if (System.Convert.ToInt32(grd_mov_cod.Rows[e.RowIndex].Tag) == 0)
                    { 
                        grd_mov_cod.Rows[e.RowIndex].Tag = 1;
                        grd_mov_cod_err_co++;
                    }
                    grd_mov_cod.Rows[e.RowIndex].Cells[1].ErrorText = "لا يمكن ترك الحقل فارغا";
                }
                else
                {
                    if (System.Convert.ToInt32(grd_mov_cod.Rows[e.RowIndex].Tag) == 1)
                    {
                        grd_mov_cod.Rows[e.RowIndex].Tag = 0;
                        grd_mov_cod_err_co--;
                    } 
                    grd_mov_cod.Rows[e.RowIndex].Cells[1].ErrorText = "";
                }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. They are disposed only when Dispose is
            // called with true, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
