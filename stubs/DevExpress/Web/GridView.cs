// Stand-in for the DevExpress web controls: ASPxGridView renders its rows as an HTML table and raises its server events on postback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Web.Data;

namespace DevExpress.Web
{
    public class GridViewSelection
    {
        readonly ASPxGridView grid;
        internal GridViewSelection(ASPxGridView grid) { this.grid = grid; }
        public int Count => grid.SelectedKeys.Count;
        public bool IsRowSelected(int visibleIndex) => grid.SelectedKeys.Contains(grid.KeyString(visibleIndex));
        public void SelectAll() { UnselectAll(); for (int i = 0; i < grid.VisibleRowCount; i++) grid.SelectedKeys.Add(grid.KeyString(i)); }
        public void UnselectAll() => grid.SelectedKeys.Clear();
    }

    public class GridViewDetailRows
    {
        /// <summary>
        /// Empty in this stub, so nothing changes. In DevExpress this collapses every expanded
        /// detail row of the grid.
        /// </summary>
        public void CollapseAllRows() { }
    }

    /// <summary>
    /// The grid keeps a snapshot of the bound rows (the columns' fields and the key) in ViewState, so
    /// keys, selection and row values are known on a postback before the page binds again.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public abstract class ASPxGridBase : ASPxWebControl
    {
        public abstract List<object> GetSelectedFieldValues(params string[] fieldNames);
    }

    public class ASPxGridView : ASPxGridBase, INamingContainer, IPostBackDataHandler, IPostBackEventHandler
    {
        class Row { public object Item; public object[] Vals; }

        string[] fields = new string[0];
        List<Row> rows = new List<Row>();
        readonly Dictionary<string, GridViewDataItemTemplateContainer> containers = new Dictionary<string, GridViewDataItemTemplateContainer>();
        int builtFrom = -1, builtTo = -1;
        NameValueCollection posted;
        string rowError;

        public ASPxGridView()
        {
            Columns = new GridViewColumnCollection(this);
            Selection = new GridViewSelection(this);
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewColumnCollection Columns { get; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewTextSettings SettingsText { get; } = new ASPxGridViewTextSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewPagerSettings SettingsPager { get; } = new ASPxGridViewPagerSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewLoadingPanelSettings SettingsLoadingPanel { get; } = new ASPxGridViewLoadingPanelSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewCommandButtonsSettings SettingsCommandButton { get; } = new GridViewCommandButtonsSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewBehaviorSettings SettingsBehavior { get; } = new ASPxGridViewBehaviorSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewEditingSettings SettingsEditing { get; } = new ASPxGridViewEditingSettings();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ASPxGridViewSettings Settings { get; } = new ASPxGridViewSettings();
        public GridViewSelection Selection { get; }
        public GridViewDetailRows DetailRows { get; } = new GridViewDetailRows();
        public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();
        public string KeyFieldName { get; set; }
        public object DataSource { get; set; }
        public bool AutoGenerateColumns { get; set; }

        internal List<string> SelectedKeys { get; private set; } = new List<string>();
        int PageIndex { get => VS("pi", 0); set => ViewState["pi"] = value; }
        public int FocusedRowIndex { get => VS("fi", -1); set => ViewState["fi"] = value; }
        int EditingIndex { get => VS("ei", -2); set => ViewState["ei"] = value; }
        bool IsEditing => EditingIndex != -2;
        public bool IsNewRowEditing => EditingIndex == -1;
        public int VisibleRowCount => rows.Count;
        int PageCount => PageSize > 0 ? Math.Max(1, (rows.Count + PageSize - 1) / PageSize) : 1;
        int PageSize => SettingsPager.Mode == GridViewPagerMode.ShowAllRecords || PageIndex < 0 ? 0 : SettingsPager.PageSize;

        public event ASPxDataInsertingEventHandler RowInserting;
        public event ASPxDataUpdatingEventHandler RowUpdating;
        public event ASPxDataDeletingEventHandler RowDeleting;
        public event ASPxDataValidationEventHandler RowValidating;
        public event ASPxDataInitNewRowEventHandler InitNewRow;
        public event ASPxStartRowEditingEventHandler StartRowEditing;
        public event EventHandler CancelRowEditing;
        public event ASPxGridViewCustomButtonCallbackEventHandler CustomButtonCallback;
        public event ASPxGridViewCustomButtonEventHandler CustomButtonInitialize;
        public event ASPxGridViewCustomCallbackEventHandler CustomCallback;
        public event ASPxGridViewTableRowEventHandler HtmlRowCreated;
        public event ASPxGridViewTableRowEventHandler HtmlRowPrepared;
        public event ASPxGridViewTableDataCellEventHandler HtmlDataCellPrepared;
        public event ASPxGridViewColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event ASPxGridViewEditorEventHandler CellEditorInitialize;
        public event EventHandler SelectionChanged;
        public event EventHandler PageIndexChanged;
        public event EventHandler FocusedRowChanged;

        IEnumerable<GridViewColumn> VisibleColumns =>
            Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex).ThenBy(c => c.Index);

        // ---- data ----
        public override void DataBind()
        {
            // The template containers are bound below with the new rows; binding the old ones again
            // would read rows their table may no longer hold.
            OnDataBinding(EventArgs.Empty);
            var items = WebHelpers.Items(DataSource);
            var names = new List<string>();
            if (!string.IsNullOrEmpty(KeyFieldName)) names.AddRange(KeyFieldName.Split(';'));
            names.AddRange(Columns.OfType<GridViewDataColumn>().Select(c => c.FieldName).Where(f => !string.IsNullOrEmpty(f)));
            fields = names.Distinct().ToArray();
            rows = new List<Row>();
            if (items != null)
                foreach (var item in items)
                    rows.Add(new Row { Item = item, Vals = fields.Select(f => WebHelpers.Keep(WebHelpers.Get(item, f))).ToArray() });
            ApplySort();
            if (PageIndex >= PageCount) PageIndex = PageCount - 1;
            BuildContainers(true);
        }

        void ApplySort()
        {
            var field = ViewState["sf"] as string;
            if (string.IsNullOrEmpty(field)) return;
            var desc = (ColumnSortOrder)VS("so", ColumnSortOrder.Ascending) == ColumnSortOrder.Descending;
            var sorted = rows.OrderBy(r => Value(r, field) as IComparable, Comparer<IComparable>.Create(CompareValues));
            rows = (desc ? sorted.Reverse() : sorted).ToList();
        }

        static int CompareValues(IComparable a, IComparable b)
        {
            if (a == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            return a.GetType() == b.GetType() ? a.CompareTo(b) : string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        public void SortBy(GridViewColumn column, ColumnSortOrder order)
        {
            ViewState["sf"] = (column as GridViewDataColumn)?.FieldName;
            ViewState["so"] = order;
            ApplySort();
        }

        object Value(Row r, string field)
        {
            var i = Array.IndexOf(fields, field);
            return i >= 0 ? r.Vals[i] : WebHelpers.Get(r.Item, field);
        }

        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            if (visibleIndex < 0 || visibleIndex >= rows.Count) return null;
            var r = rows[visibleIndex];
            if (fieldNames.Length == 1) return Value(r, fieldNames[0]);
            return fieldNames.Select(f => Value(r, f)).ToArray();
        }

        // A row of a DataTable or DataView (whose empty cells are DBNull, as DevExpress gives them in the cell events).
        internal bool IsDataRow(int visibleIndex) =>
            visibleIndex >= 0 && visibleIndex < rows.Count && (rows[visibleIndex].Item is System.Data.DataRowView || rows[visibleIndex].Item is System.Data.DataRow);

        public object GetRowKey(int visibleIndex) =>
            string.IsNullOrEmpty(KeyFieldName) ? (object)visibleIndex : GetRowValues(visibleIndex, KeyFieldName.Split(';'));

        internal string KeyString(int visibleIndex)
        {
            var k = GetRowKey(visibleIndex);
            return k is object[] a ? string.Join("|", a.Select(x => Convert.ToString(x, CultureInfo.InvariantCulture))) : Convert.ToString(k, CultureInfo.InvariantCulture);
        }

        public object GetRow(int visibleIndex) => visibleIndex >= 0 && visibleIndex < rows.Count ? rows[visibleIndex].Item : null;
        public DataRow GetDataRow(int visibleIndex) => (GetRow(visibleIndex) as DataRowView)?.Row ?? GetRow(visibleIndex) as DataRow;

        public override List<object> GetSelectedFieldValues(params string[] fieldNames)
        {
            var result = new List<object>();
            for (int i = 0; i < rows.Count; i++)
                if (SelectedKeys.Contains(KeyString(i))) result.Add(GetRowValues(i, fieldNames));
            return result;
        }

        // ---- editing ----
        void StartEdit(int visibleIndex) { EditingIndex = visibleIndex; rowError = null; }
        void AddNewRow()
        {
            var nv = new OrderedDictionary();
            InitNewRow?.Invoke(this, new ASPxDataInitNewRowEventArgs(nv));
            ViewState["nv"] = nv.Keys.Cast<object>().Select(k => new Pair(k, WebHelpers.Keep(nv[k]))).ToArray();
            EditingIndex = -1;
            rowError = null;
        }
        public void CancelEdit() { EditingIndex = -2; ViewState["nv"] = null; rowError = null; }

        public void DeleteRow(int visibleIndex)
        {
            var row = GetDataRow(visibleIndex);
            var e = new ASPxDataDeletingEventArgs(Keys(visibleIndex), Values(visibleIndex));
            RowDeleting?.Invoke(this, e);
            // Bound to a table, the grid removes the row from it (and from its rows) unless the handler cancels.
            if (e.Cancel || row == null || row.RowState == DataRowState.Detached) return;
            row.Table.Rows.Remove(row);
            rows.RemoveAll(r => (r.Item as DataRowView)?.Row == row || r.Item == row);
        }

        OrderedDictionary Keys(int i)
        {
            var d = new OrderedDictionary();
            if (!string.IsNullOrEmpty(KeyFieldName)) foreach (var f in KeyFieldName.Split(';')) d[f] = GetRowValues(i, f);
            return d;
        }

        OrderedDictionary Values(int i)
        {
            var d = new OrderedDictionary();
            foreach (var c in Columns.OfType<GridViewDataColumn>().Where(c => !string.IsNullOrEmpty(c.FieldName)))
                d[c.FieldName] = i >= 0 ? GetRowValues(i, c.FieldName) : null;
            return d;
        }

        IEnumerable<GridViewDataColumn> EditColumns =>
            Columns.OfType<GridViewDataColumn>().Where(c => !string.IsNullOrEmpty(c.FieldName) && c.EditFormSettings.Visible != DefaultBoolean.False
                && (c.Visible || c.EditFormSettings.Visible == DefaultBoolean.True)).GroupBy(c => c.FieldName).Select(g => g.First());

        object EditValue(GridViewDataColumn c)
        {
            if (EditingIndex >= 0) return GetRowValues(EditingIndex, c.FieldName);
            var nv = ViewState["nv"] as Pair[];
            return nv?.FirstOrDefault(p => (string)p.First == c.FieldName)?.Second;
        }

        string EditorName(GridViewDataColumn c) => UniqueID + "$ed" + c.Index;

        ASPxEditBase CreateEditor(GridViewDataColumn c)
        {
            ASPxEditBase ed;
            switch (c)
            {
                case GridViewDataComboBoxColumn cb:
                    var combo = new ASPxComboBox();
                    foreach (var i in cb.PropertiesComboBox.GetItems()) combo.Items.Add(new ListEditItem(i.Text, i.Value));
                    ed = combo; break;
                case GridViewDataDateColumn d: ed = new ASPxDateEdit { EditFormat = d.PropertiesDateEdit.EditFormat, EditFormatString = d.PropertiesDateEdit.EditFormatString }; break;
                case GridViewDataTimeEditColumn t: ed = new ASPxTimeEdit { EditFormatString = t.PropertiesTimeEdit.EditFormatString }; break;
                case GridViewDataSpinEditColumn s: ed = new ASPxSpinEdit { NumberType = s.PropertiesSpinEdit.NumberType, MinValue = s.PropertiesSpinEdit.MinValue, MaxValue = s.PropertiesSpinEdit.MaxValue }; break;
                case GridViewDataCheckColumn _: ed = new ASPxCheckBox(); break;
                case GridViewDataColorEditColumn _: ed = new ASPxColorEdit(); break;
                default: ed = new ASPxTextBox(); break;
            }
            ed.PostName = EditorName(c);
            ed.ReadOnly = c.ReadOnly;
            var v = EditValue(c);
            if (ed is ASPxTimeEdit && v is TimeSpan ts) v = DateTime.Today + ts;
            try { ed.Value = v; } catch (InvalidCastException) { ed.Text = Convert.ToString(v); }
            return ed;
        }

        void DoUpdate()
        {
            if (!IsEditing) return;
            var isNew = IsNewRowEditing;
            var newValues = new OrderedDictionary();
            foreach (var c in EditColumns)
            {
                var ed = CreateEditor(c);
                if (posted != null) ed.LoadPostData(ed.PostName, posted);
                var v = ed.Value;
                newValues[c.FieldName] = v is string s && s.Length == 0 ? null : v;
            }
            var keys = isNew ? new OrderedDictionary() : Keys(EditingIndex);
            var old = isNew ? new OrderedDictionary() : Values(EditingIndex);
            var ve = new ASPxGridDataValidationEventArgs(EditingIndex, isNew, keys, old, newValues);
            RowValidating?.Invoke(this, ve);
            if (ve.HasErrors)
            {
                // Column errors are joined into one text, which is shown in a single red cell at
                // the end of the edit row, unless RowError is set. DevExpress marks each column
                // error beside that column's own editor instead.
                rowError = string.IsNullOrEmpty(ve.RowError) ? string.Join(" ", ve.Errors.Values) : ve.RowError;
                ViewState["nv"] = newValues.Keys.Cast<object>().Select(k => new Pair(k, WebHelpers.Keep(newValues[k]))).ToArray();
                return;
            }
            CancelEventArgs e;
            if (isNew) { var ie = new ASPxDataInsertingEventArgs(newValues); RowInserting?.Invoke(this, ie); e = ie; }
            else { var ue = new ASPxDataUpdatingEventArgs(keys, old, newValues); RowUpdating?.Invoke(this, ue); e = ue; }
            if (!e.Cancel) CancelEdit();
        }

        // ---- postback ----
        public bool LoadPostData(string key, NameValueCollection post)
        {
            posted = post;
            var shown = ViewState["pk"] as string[];
            if (shown != null && Columns.OfType<GridViewCommandColumn>().Any(c => c.Visible && c.ShowSelectCheckbox))
            {
                var now = new HashSet<string>(post.GetValues(UniqueID + "$sel") ?? new string[0]);
                var before = SelectedKeys.ToList();
                foreach (var k in shown) { SelectedKeys.Remove(k); if (now.Contains(k)) SelectedKeys.Add(k); }
                return !before.SequenceEqual(SelectedKeys);
            }
            return false;
        }

        /// <summary>
        /// Raised whenever the posted checkboxes change the selection, with no look at
        /// SettingsBehavior.ProcessSelectionChangedOnServer. DevExpress raises SelectionChanged on
        /// the server only when that setting is true.
        /// </summary>
        public void RaisePostDataChangedEvent() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Each command arrives here through a full page postback, so the whole page renders again.
        /// DevExpress handles paging, sorting, editing and custom callbacks through AJAX callbacks
        /// by default, and there only the grid is refreshed. Code that depends on other controls
        /// updating after these events behaves differently between the two.
        /// </summary>
        public void RaisePostBackEvent(string arg)
        {
            if (string.IsNullOrEmpty(arg)) return;
            if (arg.StartsWith("CB")) { CustomCallback?.Invoke(this, new ASPxGridViewCustomCallbackEventArgs(arg.Substring(2))); return; }
            var p = arg.Split('|');
            int n = p.Length > 1 && int.TryParse(p[p.Length - 1], out var x) ? x : 0;
            switch (p[0])
            {
                case "PAGE": PageIndex = n; BuildContainers(false); PageIndexChanged?.Invoke(this, EventArgs.Empty); break;
                // A header click sorts by that one field and replaces any earlier sort; a second
                // click on the same ascending field flips it to descending. The DevExpress grid
                // also supports Shift+click, which adds a column to a multi-column sort; there is
                // no such case here.
                case "SORT":
                    var same = ViewState["sf"] as string == p[1] && (ColumnSortOrder)VS("so", ColumnSortOrder.Ascending) == ColumnSortOrder.Ascending;
                    SortBy(Columns.OfType<GridViewDataColumn>().First(c => c.FieldName == p[1]), same ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending);
                    break;
                case "FOCUS": FocusedRowIndex = n; FocusedRowChanged?.Invoke(this, EventArgs.Empty); break;
                case "EDIT":
                    var se = new ASPxStartRowEditingEventArgs(GetRowKey(n));
                    StartRowEditing?.Invoke(this, se);
                    if (!se.Cancel) StartEdit(n);
                    break;
                case "NEW": AddNewRow(); break;
                case "CANCEL": CancelEdit(); CancelRowEditing?.Invoke(this, EventArgs.Empty); break;
                case "UPDATE": DoUpdate(); break;
                case "DELETE": DeleteRow(n); break;
                case "CUSTOM": CustomButtonCallback?.Invoke(this, new ASPxGridViewCustomButtonCallbackEventArgs(p[1], n)); break;
            }
        }

        // ---- template cells ----
        int PageFrom => PageSize > 0 ? Math.Max(0, PageIndex) * PageSize : 0;
        int PageTo => PageSize > 0 ? Math.Min(rows.Count, PageFrom + PageSize) : rows.Count;

        protected override void CreateChildControls() => BuildContainers(false);

        void BuildContainers(bool bind)
        {
            var templated = Columns.OfType<GridViewDataColumn>().Where(c => c.DataItemTemplate != null).ToList();
            if (templated.Count == 0) { ChildControlsCreated = true; return; }
            if (builtFrom != PageFrom || builtTo != PageTo)
            {
                Controls.Clear();
                containers.Clear();
                for (int i = PageFrom; i < PageTo; i++)
                    foreach (var c in templated)
                    {
                        var ct = new GridViewDataItemTemplateContainer(this, c, i, rows[i].Item) { ID = "r" + i + "c" + c.Index };
                        c.DataItemTemplate.InstantiateIn(ct);
                        Controls.Add(ct);
                        containers[ct.ID] = ct;
                    }
                builtFrom = PageFrom; builtTo = PageTo;
                bind = rows.Any(r => r.Item != null);
            }
            if (bind)
                foreach (var ct in containers.Values) { ct.DataItem = rows[ct.VisibleIndex].Item; ct.DataBind(); }
            ChildControlsCreated = true;
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            EnsureChildControls();
            foreach (var ct in containers.Values)
                if (ct.VisibleIndex == visibleIndex && (column == null || ct.Column == column))
                {
                    var found = ct.FindControl(id);
                    if (found != null) return found;
                }
            return null;
        }

        // ---- state ----
        protected override object SaveViewState()
        {
            var cols = Columns.Select(c => new object[] { c.State, (c as GridViewCommandColumn)?.CustomButtons.Select(b => b.State).ToArray(), c.GetType().AssemblyQualifiedName, (c as GridViewDataColumn)?.FieldName }).ToArray();
            return new object[] { base.SaveViewState(), fields, rows.Select(r => r.Vals).ToArray(), cols, SelectedKeys.ToArray() };
        }

        protected override void LoadViewState(object state)
        {
            var a = (object[])state;
            base.LoadViewState(a[0]);
            fields = (string[])a[1];
            rows = ((object[])a[2]).Select(v => new Row { Vals = (object[])v }).ToList();
            SelectedKeys = ((string[])a[4]).ToList();
            var cols = (object[])a[3];
            // Columns added at run time (after the markup's) are made again from their type and field; the rest is in their State.
            for (int i = Columns.Count; i < cols.Length; i++)
            {
                var col = (GridViewColumn)Activator.CreateInstance(Type.GetType((string)((object[])cols[i])[2]));
                if (col is GridViewDataColumn dc) dc.FieldName = (string)((object[])cols[i])[3];
                Columns.Add(col);
            }
            if (cols.Length != Columns.Count) return;
            for (int i = 0; i < cols.Length; i++)
            {
                var c = (object[])cols[i];
                Columns[i].State = (Hashtable)c[0];
                if (Columns[i] is GridViewCommandColumn cc && c[1] is object[] b && b.Length == cc.CustomButtons.Count)
                    for (int j = 0; j < b.Length; j++) cc.CustomButtons[j].State = (Hashtable)b[j];
            }
            if (ChildControlsCreated) BuildContainers(false);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            BuildContainers(false);
            ViewState["pk"] = Enumerable.Range(PageFrom, PageTo - PageFrom).Select(KeyString).ToArray();
            Page?.RegisterRequiresPostBack(this);
        }

        // ---- rendering ----
        string Cmd(string arg) => Page == null ? "" : PostBackRef(arg);

        static LiteralControl Lit(string html) => new LiteralControl(html);

        string Link(string text, string arg, string confirm = null) =>
            "<a href=\"#\" onclick=\"" + (confirm != null ? "if(!confirm(" + WebHelpers.Enc(WebHelpers.Json(confirm)) + "))return false;" : "") + WebHelpers.Enc(Cmd(arg)) + ";return false;\">" + WebHelpers.Enc(text) + "</a> ";

        public string DisplayText(GridViewDataColumn c, int i)
        {
            var v = GetRowValues(i, c.FieldName);
            string text;
            var fmt = c.PropertiesEdit?.DisplayFormatString;
            if (c is GridViewDataComboBoxColumn cb) text = cb.PropertiesComboBox.GetItems().FindByValue(v)?.Text ?? Convert.ToString(v);
            else if (!string.IsNullOrEmpty(fmt)) text = fmt.Contains("{") ? string.Format(CultureInfo.CurrentCulture, fmt, v) : v is IFormattable f ? f.ToString(fmt, CultureInfo.CurrentCulture) : Convert.ToString(v);
            else if (c is GridViewDataTimeEditColumn && v is DateTime t) text = t.ToString("HH:mm");
            else if (c is GridViewDataDateColumn && v is DateTime d) text = d.ToString("d", CultureInfo.CurrentCulture);
            else text = Convert.ToString(v, CultureInfo.CurrentCulture);
            var e = new ASPxGridViewColumnDisplayTextEventArgs(this, c, i, v, text);
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        class Host : Control
        {
            readonly Control target;
            public Host(Control target) { this.target = target; }
            protected override void Render(HtmlTextWriter w) => target.RenderControl(w);
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            var cols = VisibleColumns.ToList();
            var table = new Table { CellPadding = 3, GridLines = GridLines.Both, Width = Unit.Percentage(100) };
            table.Style["border-collapse"] = "collapse";
            if (Settings.ShowColumnHeaders) table.Rows.Add(HeaderRow(cols));
            if (IsNewRowEditing) table.Rows.Add(EditRow(cols));
            for (int i = PageFrom; i < PageTo; i++) table.Rows.Add(i == EditingIndex ? EditRow(cols) : DataRow(cols, i));
            if (rows.Count == 0 && !IsNewRowEditing)
            {
                var tr = new TableRow();
                tr.Cells.Add(new TableCell { ColumnSpan = Math.Max(1, cols.Count), Text = WebHelpers.Enc(SettingsText.EmptyDataRow) });
                table.Rows.Add(tr);
            }
            table.RenderControl(w);
            if (PageSize > 0 && SettingsPager.Visible && rows.Count > PageSize) RenderPager(w);
            RenderClientObject(w, JSProperties);
        }

        TableRow HeaderRow(List<GridViewColumn> cols)
        {
            var tr = new TableHeaderRow();
            foreach (var c in cols)
            {
                var th = new TableHeaderCell();
                th.ApplyStyle(c.HeaderStyle);
                if (!c.Width.IsEmpty) th.Width = c.Width;
                if (!string.IsNullOrEmpty(c.ToolTip)) th.ToolTip = c.ToolTip;
                if (c is GridViewCommandColumn cc)
                {
                    // The header checkbox only ticks the checkboxes on the rendered page, and the
                    // change takes effect on the next postback, whatever SelectAllCheckboxMode
                    // holds. In DevExpress, AllPages mode selects the rows on every page, not just
                    // the visible ones.
                    if (cc.ShowSelectCheckbox && cc.SelectAllCheckboxMode != GridViewSelectAllCheckBoxMode.None)
                        th.Controls.Add(Lit("<input type=\"checkbox\" onclick=\"var b=document.getElementsByName('" + UniqueID + "$sel');for(var i=0;i<b.length;i++)b[i].checked=this.checked;\"/> "));
                    if (cc.ShowNewButtonInHeader) th.Controls.Add(Lit(Link(SettingsCommandButton.NewButton.Text, "NEW")));
                }
                else if (c is GridViewDataColumn dc && SettingsBehavior.AllowSort && dc.Settings.AllowSort != DefaultBoolean.False && !string.IsNullOrEmpty(dc.FieldName))
                    th.Controls.Add(Lit(Link(c.Caption, "SORT|" + dc.FieldName)));
                else th.Controls.Add(Lit(WebHelpers.Enc(c.Caption)));
                tr.Cells.Add(th);
            }
            HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs(this, tr, GridViewRowType.Header, -1));
            HtmlRowPrepared?.Invoke(this, new ASPxGridViewTableRowEventArgs(this, tr, GridViewRowType.Header, -1));
            return tr;
        }

        TableRow DataRow(List<GridViewColumn> cols, int i)
        {
            var tr = new TableRow();
            if (i == FocusedRowIndex && SettingsBehavior.AllowFocusedRow) tr.Style["background-color"] = "#e8f0fe";
            // A click on the row (not on a link or editor in it) focuses it, as the real grid does.
            if (SettingsBehavior.AllowFocusedRow) tr.Attributes["onclick"] = "if(event.target.closest('a,input,select,textarea'))return;" + Cmd("FOCUS|" + i);
            foreach (var c in cols)
            {
                var td = new TableCell();
                td.ApplyStyle(c.CellStyle);
                if (c is GridViewCommandColumn cc) CommandCell(td, cc, i);
                else if (c is GridViewDataColumn dc)
                {
                    if (dc.DataItemTemplate != null && containers.TryGetValue("r" + i + "c" + dc.Index, out var ct)) td.Controls.Add(new Host(ct));
                    else if (dc is GridViewDataCheckColumn)
                        td.Controls.Add(Lit("<input type=\"checkbox\" disabled=\"disabled\"" + (Convert.ToBoolean(GetRowValues(i, dc.FieldName) ?? false) ? " checked=\"checked\"" : "") + "/>"));
                    else if (dc is GridViewDataImageColumn && GetRowValues(i, dc.FieldName) is string url && url.Length > 0)
                        td.Controls.Add(Lit("<img src=\"" + WebHelpers.Enc(ResolveClientUrl(url)) + "\" alt=\"\"/>"));
                    else if (dc is GridViewDataColorEditColumn)
                        td.Controls.Add(Lit("<span style=\"display:inline-block;width:16px;height:16px;background:" + WebHelpers.Enc(GetRowValues(i, dc.FieldName)) + "\"></span> " + WebHelpers.Enc(DisplayText(dc, i))));
                    else td.Controls.Add(Lit(WebHelpers.Enc(DisplayText(dc, i))));
                    HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs(this, td, dc, i));
                }
                tr.Cells.Add(td);
            }
            HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs(this, tr, GridViewRowType.Data, i));
            HtmlRowPrepared?.Invoke(this, new ASPxGridViewTableRowEventArgs(this, tr, GridViewRowType.Data, i));
            return tr;
        }

        void CommandCell(TableCell td, GridViewCommandColumn cc, int i)
        {
            if (cc.ShowSelectCheckbox)
                td.Controls.Add(Lit("<input type=\"checkbox\" name=\"" + UniqueID + "$sel\" value=\"" + WebHelpers.Enc(KeyString(i)) + "\"" + (Selection.IsRowSelected(i) ? " checked=\"checked\"" : "") + "/> "));
            if (cc.ShowEditButton) td.Controls.Add(Lit(Link(SettingsCommandButton.EditButton.Text, "EDIT|" + i)));
            if (cc.ShowNewButton) td.Controls.Add(Lit(Link(SettingsCommandButton.NewButton.Text, "NEW")));
            if (cc.ShowDeleteButton) td.Controls.Add(Lit(Link(SettingsCommandButton.DeleteButton.Text, "DELETE|" + i, SettingsBehavior.ConfirmDelete ? SettingsText.ConfirmDelete : null)));
            foreach (var b in cc.CustomButtons)
            {
                var e = new ASPxGridViewCustomButtonEventArgs(b, i, cc);
                CustomButtonInitialize?.Invoke(this, e);
                var visible = e.Visible == DefaultBoolean.Default ? b.Visibility != GridViewCustomButtonVisibility.Invisible : e.Visible == DefaultBoolean.True;
                if (!visible) continue;
                var text = string.IsNullOrEmpty(e.Text) ? b.ID : e.Text;
                if (!string.IsNullOrEmpty(b.Image.Url))
                    text = "<img src=\"" + WebHelpers.Enc(ResolveClientUrl(b.Image.Url)) + "\" alt=\"" + WebHelpers.Enc(text) + "\" title=\"" + WebHelpers.Enc(text) + "\"/>";
                else text = WebHelpers.Enc(text);
                td.Controls.Add(Lit(e.Enabled ? "<a href=\"#\" onclick=\"" + WebHelpers.Enc(Cmd("CUSTOM|" + b.ID + "|" + i)) + ";return false;\">" + text + "</a> " : text + " "));
            }
        }

        /// <summary>
        /// Editing an existing row or a new row is always drawn as one inline table row, whatever
        /// SettingsEditing holds. DevExpress uses SettingsEditing.Mode, whose default is the
        /// EditForm layout, to choose between inline, edit form, popup or batch editing.
        /// </summary>
        TableRow EditRow(List<GridViewColumn> cols)
        {
            var tr = new TableRow();
            var editable = EditColumns.ToList();
            foreach (var c in cols)
            {
                var td = new TableCell { VerticalAlign = VerticalAlign.Top };
                if (c is GridViewCommandColumn)
                {
                    td.Controls.Add(Lit(Link(SettingsCommandButton.UpdateButton.Text, "UPDATE") + Link(SettingsCommandButton.CancelButton.Text, "CANCEL")));
                }
                else if (c is GridViewDataColumn dc && editable.Contains(dc))
                {
                    var ed = CreateEditor(dc);
                    CellEditorInitialize?.Invoke(this, new ASPxGridViewEditorEventArgs(dc, EditingIndex, ed, EditingIndex >= 0 ? GetRowKey(EditingIndex) : null, EditValue(dc)));
                    td.Controls.Add(ed);
                }
                tr.Cells.Add(td);
            }
            if (!cols.OfType<GridViewCommandColumn>().Any())
                tr.Cells.Add(new TableCell { Text = Link(SettingsCommandButton.UpdateButton.Text, "UPDATE") + Link(SettingsCommandButton.CancelButton.Text, "CANCEL") });
            foreach (var dc in editable.Where(x => !cols.Contains(x)))
            {
                var td = new TableCell();
                td.Controls.Add(Lit(WebHelpers.Enc(dc.Caption) + ": "));
                // Editors for edit columns that are not among the visible columns are created
                // without raising CellEditorInitialize. In DevExpress that event is raised for
                // every editor the grid creates for the edited row.
                td.Controls.Add(CreateEditor(dc));
                tr.Cells.Add(td);
            }
            if (!string.IsNullOrEmpty(rowError))
                tr.Cells.Add(new TableCell { Text = WebHelpers.Enc(rowError), ForeColor = System.Drawing.Color.Red });
            HtmlRowCreated?.Invoke(this, new ASPxGridViewTableRowEventArgs(this, tr, GridViewRowType.InlineEdit, EditingIndex));
            return tr;
        }

        void RenderPager(HtmlTextWriter w)
        {
            w.Write("<div class=\"dxgvPager\">");
            var pi = Math.Max(0, PageIndex);
            if (pi > 0 && SettingsPager.PrevPageButton.Visible) w.Write(Link(SettingsPager.PrevPageButton.Text, "PAGE|" + (pi - 1)));
            for (int p = 0; p < PageCount; p++)
                w.Write(p == pi ? "<b>" + (p + 1) + "</b> " : Link((p + 1).ToString(), "PAGE|" + p));
            if (pi < PageCount - 1 && SettingsPager.NextPageButton.Visible) w.Write(Link(SettingsPager.NextPageButton.Text, "PAGE|" + (pi + 1)));
            if (SettingsPager.AllButton.Visible) w.Write(Link(SettingsPager.AllButton.Text, "PAGE|-1"));
            if (SettingsPager.Summary.Visible)
                w.Write(WebHelpers.Enc(string.Format(SettingsPager.Summary.AllPagesText ?? "", pi + 1, PageCount, rows.Count)));
            w.Write("</div>");
        }

        // Rows and columns as the exporter writes them.
        internal IEnumerable<GridViewDataColumn> ExportColumns => VisibleColumns.OfType<GridViewDataColumn>();
    }
}
