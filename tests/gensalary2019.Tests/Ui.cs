using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace gensalary2019.Tests
{
    /// <summary>Works the program's modal dialogs as a person would: typing and clicking what is shown.</summary>
    static class Ui
    {
        /// <summary>Once a form of type T is shown, does act on it.</summary>
        public static void When<T>(Action<T> act) where T : Form
        {
            When(f => f is T, f => act((T)f));
        }

        /// <summary>Once a form that fits is shown, does act on it.</summary>
        static void When(Func<Form, bool> fits, Action<Form> act)
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (fits(f) && f.Visible)
                    {
                        t.Stop();
                        t.Dispose();
                        act(f);
                        return;
                    }
            };
            t.Start();
        }

        /// <summary>Closes every MessageBox shown while it stands, and keeps their texts.</summary>
        public sealed class Messages : IDisposable
        {
            public readonly List<string> texts = new List<string>();
            readonly Timer t = new Timer { Interval = 50 };

            public Messages()
            {
                t.Tick += (s, e) =>
                {
                    List<Form> shown = new List<Form>();
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                            shown.Add(f);
                    foreach (Form f in shown)
                    {
                        texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        f.Close();
                    }
                };
                t.Start();
            }

            public void Dispose()
            {
                t.Stop();
                t.Dispose();
            }
        }

        /// <summary>Once a form of type T is shown, clicks its button of that name.</summary>
        public static void Answer<T>(string button) where T : Form
        {
            When<T>(f => click(f, button));
        }

        /// <summary>Clicks the button of that name; where it is not shown, closes the form instead.</summary>
        public static void click(Form f, string button)
        {
            Button b = (Button)f.Controls.Find(button, true)[0];
            if (b.Visible && b.Enabled)
                b.PerformClick();
            else
                f.Close();
        }

        /// <summary>Clicks a button of the form, such as one of the main window's toolbar.</summary>
        public static void press(Form f, string button)
        {
            ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        /// <summary>Edits the open section and adds a row to the detail grid of that name, shown.</summary>
        public static DataGridView new_row_in(Form f, string grid)
        {
            press(f, "but_edit");
            DataGridView g = Ui.grid(grid);
            ((TabControl)g.Parent.Parent).SelectedTab = (TabPage)g.Parent;
            g.Focus();
            press(f, "but_add");
            return g;
        }

        /// <summary>The grid of the open section that has that name.</summary>
        public static DataGridView grid(string name)
        {
            return project_functions.grids.Find(g => g.Name == name);
        }

        /// <summary>Clicks the menu item of that name in the form's menu.</summary>
        public static void menu(Form f, string item)
        {
            foreach (ToolStripMenuItem top in f.MainMenuStrip.Items)
                if (top.DropDownItems.ContainsKey(item))
                {
                    top.DropDownItems[item].PerformClick();
                    return;
                }
        }

        /// <summary>
        /// Types text into a cell of the grid (a date as yyyy-MM-dd, a combo box's item by its name; or ticks a check box: "True", "False"), then ends
        /// the edit as a person leaving the cell would.
        /// </summary>
        public static void edit(DataGridView g, int row, string column, string text)
        {
            g.Focus();
            g.CurrentCell = g.Rows[row].Cells[column];
            g.BeginEdit(true);
            if (g.EditingControl is DateTimePicker)
                ((IDataGridViewEditingControl)g.EditingControl).EditingControlFormattedValue = text;
            else if (g.EditingControl != null)
                g.EditingControl.Text = text;
            else
                ((IDataGridViewEditingCell)g.CurrentCell).EditingCellFormattedValue = bool.Parse(text);
            g.NotifyCurrentCellDirty(true);
            g.EndEdit();
        }

        /// <summary>Types into the cell of the grid, its editor opened with its text selected, key by key as a keyboard does.</summary>
        public static void keys(DataGridView g, int row, string column, string text)
        {
            g.Focus();
            g.CurrentCell = g.Rows[row].Cells[column];
            g.BeginEdit(true);
            foreach (char c in text)
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(g.EditingControl, new object[] { Message.Create(g.EditingControl.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) });
            g.EndEdit();
        }

        /// <summary>Clicks the middle of a cell with the mouse, as a person would.</summary>
        public static void click_cell(DataGridView g, int row, string column)
        {
            g.Focus();
            int col = g.Columns[column].Index;
            System.Drawing.Rectangle r = g.GetCellDisplayRectangle(col, row, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                typeof(DataGridView).GetMethod(m, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { e });
        }

        /// <summary>Clicks the header of a row of the grid.</summary>
        public static void click_row_header(DataGridView g, int row)
        {
            typeof(DataGridView).GetMethod("OnRowHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(g, new object[] { new DataGridViewCellMouseEventArgs(-1, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
        }

        /// <summary>Once Mono's file dialog is shown, types the path as the file name and opens it.</summary>
        public static void choose_file(string path)
        {
            When(f => f.GetType().Name == "DialogForm" && f.Text == "Open", f =>
            {
                foreach (Control c in f.Controls)
                    if (c.GetType() == typeof(ComboBox) && c.Text == "")
                        c.Text = path;
                foreach (Control c in f.Controls)
                    if (c is Button && c.Text == "Open")
                        ((Button)c).PerformClick();
            });
        }

        public static void type(Form f, string box, string text)
        {
            f.Controls.Find(box, true)[0].Text = text;
        }
    }
}
