// Stand-in for the DevExpress web controls: list editors (combo box, list box, radio and check box lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web.UI;

namespace DevExpress.Web
{
    public class ListEditItem
    {
        public ListEditItem() { }
        public ListEditItem(string text) : this(text, text) { }
        public ListEditItem(string text, object value) { Text = text; Value = value; }
        public ListEditItem(string text, object value, string imageUrl) : this(text, value) { ImageUrl = imageUrl; }
        public string Text { get; set; }
        public object Value { get; set; }
        public string ImageUrl { get; set; }
        public bool Selected { get; set; }
        public int Index { get; internal set; } = -1;
        public override string ToString() => Text;
    }

    public class ListEditItemCollection : Collection<ListEditItem>
    {
        readonly bool owner = true;
        public ListEditItemCollection() { }
        internal ListEditItemCollection(IEnumerable<ListEditItem> items) { owner = false; foreach (var i in items) Add(i); }
        public ListEditItem Add(string text) => Add(text, text);
        public ListEditItem Add(string text, object value)
        {
            var item = new ListEditItem(text, value);
            Add(item);
            return item;
        }
        public void AddRange(IEnumerable items)
        {
            foreach (var o in items) Add(o as ListEditItem ?? new ListEditItem(Convert.ToString(o)));
        }
        public bool IsEmpty => Count == 0;
        public int IndexOfValue(object value)
        {
            for (int i = 0; i < Count; i++)
                if (Equals(this[i].Value, value) || (value != null && Convert.ToString(this[i].Value) == Convert.ToString(value))) return i;
            return -1;
        }
        public int IndexOfText(string text)
        {
            for (int i = 0; i < Count; i++) if (this[i].Text == text) return i;
            return -1;
        }
        public ListEditItem FindByValue(object value) { var i = IndexOfValue(value); return i < 0 ? null : this[i]; }
        public ListEditItem FindByText(string text) { var i = IndexOfText(text); return i < 0 ? null : this[i]; }
        protected override void InsertItem(int index, ListEditItem item) { base.InsertItem(index, item); Renumber(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Renumber(); }
        void Renumber() { if (owner) for (int i = 0; i < Count; i++) this[i].Index = i; }
    }

    /// <summary>Lets markup write ValueType="System.Int32".</summary>
    public class TypeNameConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext c, Type t) => t == typeof(string) || base.CanConvertFrom(c, t);
        public override object ConvertFrom(ITypeDescriptorContext c, CultureInfo culture, object value) =>
            value is string s ? Type.GetType(s, true) : base.ConvertFrom(c, culture, value);
    }

    public class ListBoxColumn
    {
        public ListBoxColumn() { }
        public ListBoxColumn(string fieldName) { FieldName = fieldName; }
        public ListBoxColumn(string fieldName, string caption) : this(fieldName) { Caption = caption; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
    }

    /// <summary>Items live in ViewState; the posted form carries item indexes.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public abstract class ASPxListEdit : ASPxEditBase
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListEditItemCollection Items { get; } = new ListEditItemCollection();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Collection<ListBoxColumn> Columns { get; } = new Collection<ListBoxColumn>();
        public object DataSource { get; set; }
        public string TextField { get; set; }
        public string ValueField { get; set; }
        public string ImageUrlField { get; set; }
        /// <summary>
        /// TextFormatString is stored but never read in this stub, so DataBind builds text from
        /// several columns by joining their values with a space, whereas in DevExpress the format
        /// string shapes each item's text.
        /// </summary>
        public string TextFormatString { get; set; }
        [TypeConverter(typeof(TypeNameConverter))]
        public Type ValueType { get; set; }
        public event EventHandler SelectedIndexChanged;

        protected virtual bool Multi => false;

        // Markup sets SelectedIndex before it reads <Items>: the index is kept and applied at Init, once the items exist.
        int selectedIndex = -1;
        public int SelectedIndex
        {
            get { for (int i = 0; i < Items.Count; i++) if (Items[i].Selected) return i; return -1; }
            set { selectedIndex = value; for (int i = 0; i < Items.Count; i++) Items[i].Selected = i == value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (SelectedIndex < 0) SelectedIndex = selectedIndex;
        }
        public ListEditItem SelectedItem
        {
            get { var i = SelectedIndex; return i < 0 ? null : Items[i]; }
            set => SelectedIndex = value == null ? -1 : Items.IndexOf(value);
        }
        public ListEditItemCollection SelectedItems
        {
            get => new ListEditItemCollection(Items.Where(x => x.Selected));
        }
        public List<object> SelectedValues => Items.Where(x => x.Selected).Select(x => x.Value).ToList();
        public override object Value
        {
            get => SelectedItem?.Value;
            set => SelectedIndex = value == null ? -1 : Items.IndexOfValue(value);
        }
        public override string Text
        {
            get => SelectedItem?.Text ?? "";
            set => SelectedIndex = Items.IndexOfText(value);
        }
        public void SelectAll() { foreach (var i in Items) i.Selected = true; }
        public void UnselectAll() { foreach (var i in Items) i.Selected = false; }

        public override void DataBind()
        {
            base.DataBind();
            var rows = WebHelpers.Items(DataSource);
            if (rows == null) return;
            var keep = Value;
            Items.Clear();
            foreach (var row in rows)
            {
                var text = string.IsNullOrEmpty(TextField) ? Convert.ToString(row) : Convert.ToString(WebHelpers.Get(row, TextField));
                if (Columns.Count > 0 && string.IsNullOrEmpty(TextField))
                    text = string.Join(" ", Columns.Select(c => Convert.ToString(WebHelpers.Get(row, c.FieldName))));
                var value = string.IsNullOrEmpty(ValueField) ? row : WebHelpers.Get(row, ValueField);
                if (ValueType != null && value != null && value.GetType() != ValueType) value = WebHelpers.Conv(Convert.ToString(value, CultureInfo.InvariantCulture), ValueType);
                Items.Add(new ListEditItem(text, WebHelpers.Keep(value), string.IsNullOrEmpty(ImageUrlField) ? null : Convert.ToString(WebHelpers.Get(row, ImageUrlField))));
            }
            if (keep != null) Value = keep;
        }

        protected override object SaveViewState() =>
            new object[] { base.SaveViewState(), Items.Select(i => new object[] { i.Text, i.Value, i.Selected, i.ImageUrl }).ToArray() };

        protected override void LoadViewState(object state)
        {
            var a = (object[])state;
            base.LoadViewState(a[0]);
            Items.Clear();
            foreach (object[] i in (object[])a[1]) Items.Add(new ListEditItem((string)i[0], i[1], (string)i[3]) { Selected = (bool)i[2] });
        }

        public override bool LoadPostData(string key, NameValueCollection post)
        {
            if (!IsEnabled || ReadOnly) return false;
            var posted = new HashSet<int>((post.GetValues(key) ?? new string[0]).Select(s => int.TryParse(s, out var n) ? n : -1));
            if (!Multi && posted.Count == 0) return false;
            bool changed = false;
            for (int i = 0; i < Items.Count; i++)
            {
                var sel = posted.Contains(i);
                if (Items[i].Selected != sel) { Items[i].Selected = sel; changed = true; }
            }
            return changed;
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        protected string ChangeScript => AutoPostBack && Page != null ? PostBackRef("") : null;

        // Renders one check box or radio per item (check box list, radio list, list box with check column).
        protected void RenderChoices(HtmlTextWriter w, string type)
        {
            AddAttributesToRender(w);
            w.RenderBeginTag(HtmlTextWriterTag.Div);
            for (int i = 0; i < Items.Count; i++)
            {
                w.RenderBeginTag(HtmlTextWriterTag.Label);
                w.AddAttribute(HtmlTextWriterAttribute.Type, type);
                w.AddAttribute(HtmlTextWriterAttribute.Name, PostKey);
                w.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                if (Items[i].Selected) w.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                if (!IsEnabled || ReadOnly) w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                if (ChangeScript != null) w.AddAttribute("onchange", ChangeScript);
                w.RenderBeginTag(HtmlTextWriterTag.Input);
                w.RenderEndTag();
                w.WriteEncodedText(" " + Items[i].Text);
                w.RenderEndTag();
                w.Write(RepeatDirection == System.Web.UI.WebControls.RepeatDirection.Horizontal ? " " : "<br/>");
            }
            w.RenderEndTag();
        }

        protected void RenderSelect(HtmlTextWriter w, int size)
        {
            AddAttributesToRender(w);
            w.AddAttribute(HtmlTextWriterAttribute.Name, PostKey);
            if (Multi) w.AddAttribute("multiple", "multiple");
            if (size > 0) w.AddAttribute(HtmlTextWriterAttribute.Size, size.ToString());
            if (ReadOnly) w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (ChangeScript != null) w.AddAttribute("onchange", ChangeScript);
            w.RenderBeginTag(HtmlTextWriterTag.Select);
            if (!Multi && SelectedIndex < 0)
            {
                w.AddAttribute(HtmlTextWriterAttribute.Value, "-1");
                w.RenderBeginTag(HtmlTextWriterTag.Option);
                w.WriteEncodedText(NullText ?? "");
                w.RenderEndTag();
            }
            for (int i = 0; i < Items.Count; i++)
            {
                w.AddAttribute(HtmlTextWriterAttribute.Value, i.ToString());
                if (Items[i].Selected) w.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                w.RenderBeginTag(HtmlTextWriterTag.Option);
                w.WriteEncodedText(Items[i].Text ?? "");
                w.RenderEndTag();
            }
            w.RenderEndTag();
        }

        public System.Web.UI.WebControls.RepeatDirection RepeatDirection { get; set; } = System.Web.UI.WebControls.RepeatDirection.Vertical;
        /// <summary>
        /// RepeatColumns is never read in this stub, so choices always render in one line or one
        /// column, whereas DevExpress spreads the items over that many columns.
        /// </summary>
        public int RepeatColumns { get; set; }
    }

    public enum DropDownStyle { DropDownList, DropDown }
    public enum IncrementalFilteringMode { None, StartsWith, Contains }
    public enum ListEditSelectionMode { Single, Multiple, CheckColumn }

    public class ASPxComboBox : ASPxListEdit
    {
        /// <summary>
        /// DropDownStyle is ignored in this stub, which always renders a fixed select element,
        /// whereas in DevExpress the DropDown style lets the user type a value that is not in the
        /// list.
        /// </summary>
        public DropDownStyle DropDownStyle { get; set; }
        /// <summary>
        /// IncrementalFilteringMode is ignored as well: this stub does no client-side filtering of
        /// the items as the user types, which DevExpress provides.
        /// </summary>
        public IncrementalFilteringMode IncrementalFilteringMode { get; set; }
        protected override void Render(HtmlTextWriter w) => RenderSelect(w, 0);
    }

    public class ASPxListBox : ASPxListEdit
    {
        public ListEditSelectionMode SelectionMode { get; set; }
        protected override bool Multi => SelectionMode != ListEditSelectionMode.Single;
        protected override void Render(HtmlTextWriter w)
        {
            if (SelectionMode == ListEditSelectionMode.CheckColumn) RenderChoices(w, "checkbox");
            else RenderSelect(w, Math.Max(2, Math.Min(Items.Count, 10)));
        }
    }

    public class ASPxRadioButtonList : ASPxListEdit
    {
        protected override void Render(HtmlTextWriter w) => RenderChoices(w, "radio");
    }

    public class ASPxCheckBoxList : ASPxListEdit
    {
        protected override bool Multi => true;
        protected override void Render(HtmlTextWriter w) => RenderChoices(w, "checkbox");
    }
}
