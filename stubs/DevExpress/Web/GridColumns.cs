// Stand-in for the DevExpress web controls: grid columns, column properties and grid settings.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Utils;

namespace DevExpress.Web
{
    public enum GridViewRowType { Data, Group, Header, Footer, InlineEdit, EditForm, EmptyDataRow, Detail, Filter, Preview }
    public enum GridViewCustomButtonVisibility { AllDataRows, BrowsableRow, EditableRow, FilterRow, Invisible }
    public enum GridViewSelectAllCheckBoxMode { None, Page, AllPages }
    public enum GridViewEditingMode { Inline, EditForm, PopupEditForm, EditFormAndDisplayRow, Batch }
    public enum GridViewPagerMode { ShowPager, ShowAllRecords, EndlessPaging }

    /// <summary>A column; Caption, Visible and the button flags are kept in the grid's ViewState (see State).</summary>
    public class GridViewColumn
    {
        internal Hashtable State = new Hashtable();
        protected T S<T>(string k, T d) => State[k] is T v ? v : d;
        /// <summary>
        /// With no caption set, this returns the FieldName exactly as written, then Name.
        /// DevExpress instead builds the caption from the field name split into words.
        /// </summary>
        public string Caption { get => S("Caption", (this as GridViewDataColumn)?.FieldName ?? Name ?? ""); set => State["Caption"] = value; }
        public string Name { get; set; } = "";
        public bool Visible { get => S("Visible", true); set => State["Visible"] = value; }
        public int VisibleIndex { get => S("VI", -1); set => State["VI"] = value; }
        public Unit Width { get; set; }
        public string ToolTip { get; set; }
        public int Index { get; internal set; }
        public ASPxGridView Grid { get; internal set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle HeaderStyle { get; } = new TableItemStyle();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TableItemStyle CellStyle { get; } = new TableItemStyle();
        public override string ToString() => Caption;
    }

    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
        readonly ASPxGridView grid;
        public GridViewColumnCollection(ASPxGridView grid) { this.grid = grid; }
        public GridViewColumn this[string name] =>
            this.FirstOrDefault(c => c.Name == name) ?? this.OfType<GridViewDataColumn>().FirstOrDefault(c => c.FieldName == name)
            ?? this.FirstOrDefault(c => c.Caption == name);
        protected override void InsertItem(int index, GridViewColumn item) { base.InsertItem(index, item); Renumber(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); }
        protected override void ClearItems() { base.ClearItems(); }
        void Renumber() { for (int i = 0; i < Count; i++) { this[i].Index = i; this[i].Grid = grid; } }
    }

    public class EditPropertiesBase
    {
        public string DisplayFormatString { get; set; }
        public string NullText { get; set; }
    }
    public class TextEditProperties : EditPropertiesBase { public int MaxLength { get; set; } }
    public class DateEditProperties : EditPropertiesBase { public string EditFormatString { get; set; } public EditFormat EditFormat { get; set; } }
    public class TimeEditProperties : EditPropertiesBase { public string EditFormatString { get; set; } }
    public class SpinEditProperties : EditPropertiesBase
    {
        public SpinEditNumberType NumberType { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public int DecimalPlaces { get; set; }
    }
    public class CheckBoxProperties : EditPropertiesBase { }
    public class ColorEditProperties : EditPropertiesBase { }
    public class ImageEditProperties : EditPropertiesBase { public Unit ImageWidth { get; set; } public Unit ImageHeight { get; set; } }

    [ParseChildren(true)]
    public class ComboBoxProperties : EditPropertiesBase
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();
        public object DataSource { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        [TypeConverter(typeof(TypeNameConverter))]
        public Type ValueType { get; set; }

        // The items: the bound data source when set, else the declared items.
        internal ListEditItemCollection GetItems()
        {
            var rows = WebHelpers.Items(DataSource);
            if (rows == null) return Items;
            var c = new ListEditItemCollection();
            foreach (var r in rows)
                c.Add(new ListEditItem(Convert.ToString(string.IsNullOrEmpty(TextField) ? r : WebHelpers.Get(r, TextField)), string.IsNullOrEmpty(ValueField) ? r : WebHelpers.Get(r, ValueField)));
            return c;
        }
    }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        public GridViewDataItemTemplateContainer(ASPxGridView grid, GridViewDataColumn column, int visibleIndex, object dataItem)
        {
            Grid = grid; Column = column; VisibleIndex = visibleIndex; DataItem = dataItem;
        }
        public ASPxGridView Grid { get; }
        public GridViewDataColumn Column { get; }
        public int VisibleIndex { get; }
        public object DataItem { get; internal set; }
        public object KeyValue => Grid.GetRowKey(VisibleIndex);
        public string Text => Convert.ToString(Grid.GetRowValues(VisibleIndex, Column.FieldName));
        public int DataItemIndex => VisibleIndex;
        public int DisplayIndex => VisibleIndex;
    }

    public class GridViewDataColumn : GridViewColumn
    {
        public GridViewDataColumn() { }
        public GridViewDataColumn(string fieldName) { FieldName = fieldName; }
        public GridViewDataColumn(string fieldName, string caption) : this(fieldName) { Caption = caption; }
        public string FieldName { get; set; }
        public bool ReadOnly { get; set; }
        public string UnboundExpression { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewDataColumnSettings Settings { get; } = new GridViewDataColumnSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridColumnEditFormSettings EditFormSettings { get; } = new GridColumnEditFormSettings();
        public virtual EditPropertiesBase PropertiesEdit => null;
    }

    public class GridViewDataColumnSettings { public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default; public DefaultBoolean AllowAutoFilter { get; set; } = DefaultBoolean.Default; }
    public class GridColumnEditFormSettings { public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default; public int ColumnSpan { get; set; } }

    public class GridViewDataTextColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TextEditProperties PropertiesTextEdit { get; } = new TextEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesTextEdit;
    }
    public class GridViewDataDateColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public DateEditProperties PropertiesDateEdit { get; } = new DateEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesDateEdit;
    }
    public class GridViewDataTimeEditColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TimeEditProperties PropertiesTimeEdit { get; } = new TimeEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesTimeEdit;
    }
    public class GridViewDataSpinEditColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SpinEditProperties PropertiesSpinEdit { get; } = new SpinEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesSpinEdit;
    }
    public class GridViewDataCheckColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public CheckBoxProperties PropertiesCheckEdit { get; } = new CheckBoxProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesCheckEdit;
    }
    public class GridViewDataComboBoxColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ComboBoxProperties PropertiesComboBox { get; } = new ComboBoxProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesComboBox;
    }
    public class GridViewDataImageColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ImageEditProperties PropertiesImage { get; } = new ImageEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesImage;
    }
    public class GridViewDataColorEditColumn : GridViewDataColumn
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ColorEditProperties PropertiesColorEdit { get; } = new ColorEditProperties();
        public override EditPropertiesBase PropertiesEdit => PropertiesColorEdit;
    }

    public class GridViewCommandColumnCustomButton
    {
        internal Hashtable State = new Hashtable();
        public string ID { get; set; }
        public string Text { get => State["Text"] as string ?? ""; set => State["Text"] = value; }
        public GridViewCustomButtonVisibility Visibility
        {
            get => State["Vis"] is GridViewCustomButtonVisibility v ? v : GridViewCustomButtonVisibility.BrowsableRow;
            set => State["Vis"] = value;
        }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ButtonImageProperties Image { get; } = new ButtonImageProperties();
    }

    public class GridViewCommandColumn : GridViewColumn
    {
        public bool ShowEditButton { get => S("Edit", false); set => State["Edit"] = value; }
        public bool ShowNewButtonInHeader { get => S("NewH", false); set => State["NewH"] = value; }
        public bool ShowNewButton { get => S("New", false); set => State["New"] = value; }
        public bool ShowDeleteButton { get => S("Del", false); set => State["Del"] = value; }
        public bool ShowSelectCheckbox { get => S("Sel", false); set => State["Sel"] = value; }
        public bool ShowClearFilterButton { get; set; }
        public GridViewSelectAllCheckBoxMode SelectAllCheckboxMode { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Collection<GridViewCommandColumnCustomButton> CustomButtons { get; } = new Collection<GridViewCommandColumnCustomButton>();
    }

    public class GridViewCommandButtonSettings { public string Text { get; set; } }
    public class GridViewCommandButtonsSettings
    {
        public GridViewCommandButtonSettings NewButton { get; } = new GridViewCommandButtonSettings { Text = "New" };
        public GridViewCommandButtonSettings EditButton { get; } = new GridViewCommandButtonSettings { Text = "Edit" };
        public GridViewCommandButtonSettings DeleteButton { get; } = new GridViewCommandButtonSettings { Text = "Delete" };
        public GridViewCommandButtonSettings UpdateButton { get; } = new GridViewCommandButtonSettings { Text = "Update" };
        public GridViewCommandButtonSettings CancelButton { get; } = new GridViewCommandButtonSettings { Text = "Cancel" };
    }

    public class ASPxGridViewTextSettings
    {
        public string GroupPanel { get; set; }
        public string EmptyDataRow { get; set; } = "No data to display";
        public string ConfirmDelete { get; set; } = "Confirm Delete?";
        public string Title { get; set; }
    }

    public class PagerButtonSettings { public string Text { get; set; } public bool Visible { get; set; } }
    public class PagerSummarySettings { public string AllPagesText { get; set; } = "Page {0} of {1} ({2} items)"; public string Text { get; set; } public bool Visible { get; set; } = true; }
    public class ASPxGridViewPagerSettings
    {
        public int PageSize { get; set; } = 10;
        public GridViewPagerMode Mode { get; set; }
        public bool Visible { get; set; } = true;
        public PagerButtonSettings AllButton { get; } = new PagerButtonSettings { Text = "All" };
        public PagerButtonSettings NextPageButton { get; } = new PagerButtonSettings { Text = "Next", Visible = true };
        public PagerButtonSettings PrevPageButton { get; } = new PagerButtonSettings { Text = "Prev", Visible = true };
        public PagerSummarySettings Summary { get; } = new PagerSummarySettings();
    }
    public class ASPxGridViewLoadingPanelSettings { public string Text { get; set; } }
    public class ASPxGridViewBehaviorSettings
    {
        public bool AllowSort { get; set; } = true;
        public bool AllowFocusedRow { get; set; }
        public bool ConfirmDelete { get; set; }
        public bool AllowSelectSingleRowOnly { get; set; }
        public bool AllowSelectByRowClick { get; set; }
    }
    public class ASPxGridViewEditingSettings { public GridViewEditingMode Mode { get; set; } }
    public class ASPxGridViewSettings
    {
        public bool ShowFilterRow { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowTitlePanel { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
    }
}
