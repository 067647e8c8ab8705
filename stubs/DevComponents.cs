// Stand-in for DevComponents DotNetBar, an outside Windows Forms control suite that no registry
// serves. A small working replacement on plain Windows Forms with only the members the program
// calls: a date column edited with a DateTimePicker in its CustomFormat, a number column, and an
// integer box. The style members are kept so the program's settings compile; they draw nothing.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
}

namespace DevComponents.DotNetBar
{
    public enum eCornerType { Square }

    public enum eShortcut { F2 = Keys.F2 }

    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public Color TextColor { get; set; }
    }

    public class InputButtonSettings
    {
        public bool Visible { get; set; }
        public eShortcut Shortcut { get; set; }
    }
}

namespace DevComponents.DotNetBar.Metro
{
}

namespace DevComponents.DotNetBar.Schedule
{
}

namespace DevComponents.DotNetBar.SuperGrid
{
}

namespace DevComponents.DotNetBar.SuperGrid.Style
{
}

namespace DevComponents.Editors
{
    public enum eHorizontalAlignment { Center }

    public enum eDateTimePickerFormat { Custom }

    /// <summary>An integer box: a NumericUpDown without decimals.</summary>
    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public DevComponents.DotNetBar.ElementStyle BackgroundStyle { get; } = new DevComponents.DotNetBar.ElementStyle();
        public DevComponents.DotNetBar.InputButtonSettings ButtonFreeText { get; } = new DevComponents.DotNetBar.InputButtonSettings();
        /// <summary>
        /// DisplayFormat is only stored, and the number shows as NumericUpDown formats it.
        /// </summary>
        public string DisplayFormat { get; set; }

        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = value; }
        }

        public int MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = value; }
        }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    public class MonthCalendarAdv
    {
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public DevComponents.DotNetBar.ElementStyle BackgroundStyle { get; } = new DevComponents.DotNetBar.ElementStyle();
        public DevComponents.DotNetBar.ElementStyle CommandsBackgroundStyle { get; } = new DevComponents.DotNetBar.ElementStyle();
        public DateTime DisplayMonth { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public DevComponents.DotNetBar.ElementStyle NavigationBackgroundStyle { get; } = new DevComponents.DotNetBar.ElementStyle();
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    using DevComponents.Editors;

    /// <summary>A date column: cells show their date in CustomFormat and edit it in a DateTimePicker.</summary>
    public class DataGridViewDateTimeInputColumn : DataGridViewColumn
    {
        public DataGridViewDateTimeInputColumn() : base(new DataGridViewDateTimeInputCell())
        {
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings { Visible = true };
        public bool DisplayControlForCurrentCellOnly { get; set; }
        public eHorizontalAlignment InputHorizontalAlignment { get; set; }
        /// <summary>
        /// The marked dates, first day of week and styles are only stored; the cell is edited in a
        /// plain DateTimePicker that shows none of them, unlike DotNetBar's calendar, which draws
        /// marked dates.
        /// </summary>
        public DevComponents.Editors.DateTimeAdv.MonthCalendarAdv MonthCalendar { get; } = new DevComponents.Editors.DateTimeAdv.MonthCalendarAdv();
        public bool AutoAdvance { get; set; }
        public string CustomFormat { get; set; } = "yyyy/MM/dd";
        public eDateTimePickerFormat Format { get; set; }
        public bool ShowCheckBox { get; set; }
    }

    public class DataGridViewDateTimeInputCell : DataGridViewTextBoxCell
    {
        public override Type EditType => typeof(DataGridViewDateTimeInputEditingControl);

        string CustomFormat => (OwningColumn as DataGridViewDateTimeInputColumn)?.CustomFormat ?? "yyyy/MM/dd";

        /// <summary>The cell's value as a date, or null when it holds none.</summary>
        internal static DateTime? ToDate(object value)
        {
            if (value is DateTime d) return d;
            if (value == null || value == DBNull.Value) return null;
            DateTime p;
            if (DateTime.TryParse(Convert.ToString(value), CultureInfo.InvariantCulture, DateTimeStyles.None, out p)) return p;
            return null;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            DateTime? d = ToDate(value);
            if (d == null) return cellStyle.NullValue is string s ? s : "";
            return d.Value.ToString(CustomFormat, CultureInfo.InvariantCulture);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter formattedValueTypeConverter, System.ComponentModel.TypeConverter valueTypeConverter)
        {
            string text = Convert.ToString(formattedValue);
            if (text == "") return DBNull.Value;
            DateTime d;
            if (!DateTime.TryParseExact(text, CustomFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                d = DateTime.Parse(text, CultureInfo.InvariantCulture);
            if (ValueType == typeof(DateTime)) return d;
            // When the column's value type is not DateTime, the date goes back as text in
            // yyyy-MM-dd, whatever CustomFormat shows.
            return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The text box cell's own set-up wants a text box: this cell sets up its picker itself.
            var ctl = (DataGridViewDateTimeInputEditingControl)DataGridView.EditingControl;
            var col = OwningColumn as DataGridViewDateTimeInputColumn;
            ctl.Format = DateTimePickerFormat.Custom;
            ctl.CustomFormat = CustomFormat;
            ctl.ShowCheckBox = col != null && col.ShowCheckBox;
            // DateTimePicker can hide its drop-down button only by switching to up-down mode, so a
            // hidden ButtonDropDown gives a spin picker here.
            ctl.ShowUpDown = col != null && !col.ButtonDropDown.Visible;
            DateTime? d = ToDate(Value);
            ctl.Value = d ?? DateTime.Today;
            ctl.empty = d == null;
            if (ctl.ShowCheckBox) ctl.Checked = d != null;
        }
    }

    /// <summary>The editing control of a date cell.</summary>
    public class DataGridViewDateTimeInputEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        internal bool empty;

        /// <summary>True while the value may be changed: the checkbox, where shown, is ticked.</summary>
        public bool LockUpdateChecked => !ShowCheckBox || Checked;

        /// <summary>Clears the value: the cell is left empty.</summary>
        public void ResetValue()
        {
            empty = true;
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            empty = ShowCheckBox && !Checked;
            EditingControlValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
        }

        public DataGridView EditingControlDataGridView { get; set; }
        public int EditingControlRowIndex { get; set; }
        public bool EditingControlValueChanged { get; set; }
        public Cursor EditingPanelCursor => Cursors.Default;
        public bool RepositionEditingControlOnValueChange => false;

        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            set
            {
                DateTime? d = DataGridViewDateTimeInputCell.ToDate(value);
                if (d == null && value is string s && s != "")
                {
                    DateTime p;
                    if (DateTime.TryParseExact(s, CustomFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out p)) d = p;
                }
                empty = d == null;
                if (d != null) Value = d.Value;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return empty ? "" : Value.ToString(CustomFormat, CultureInfo.InvariantCulture);
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        /// <summary>
        /// selectAll is ignored, so nothing is selected when editing starts.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }
    }

    /// <summary>A number column: cells are edited as text and parsed into the column's number type.</summary>
    public class DataGridViewDoubleInputColumn : DataGridViewColumn
    {
        public DataGridViewDoubleInputColumn() : base(new DataGridViewTextBoxCell())
        {
        }

        /// <summary>
        /// ShowUpDown and Increment are only stored; cells are plain text boxes without spin
        /// buttons, unlike DotNetBar's double input column.
        /// </summary>
        public bool ShowUpDown { get; set; }
        public bool DisplayControlForCurrentCellOnly { get; set; }
        public double Increment { get; set; } = 1;

        public string DisplayFormat
        {
            get { return DefaultCellStyle.Format; }
            set { DefaultCellStyle.Format = value; }
        }
    }
}
