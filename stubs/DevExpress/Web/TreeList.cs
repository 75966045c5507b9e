// Stand-in for the DevExpress web controls: ASPxTreeList renders its data as a nested list with selection check boxes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;

namespace DevExpress.Web.ASPxTreeList
{
    public class TreeListNode
    {
        internal TreeListNode(ASPxTreeList owner, string key, string parentKey, object dataItem, string text)
        {
            TreeList = owner; Key = key; ParentKey = parentKey; DataItem = dataItem; Text = text;
        }
        internal string ParentKey, Text;
        public ASPxTreeList TreeList { get; }
        public string Key { get; }
        public object DataItem { get; internal set; }
        public TreeListNode ParentNode => TreeList.FindNodeByKeyValue(ParentKey);
        public List<TreeListNode> ChildNodes => TreeList.AllNodes.Where(n => n.ParentKey == Key && n != this).ToList();
        public bool HasChildren => ChildNodes.Count > 0;
        public int Level => ParentNode == null ? 1 : ParentNode.Level + 1;
        public bool Selected { get => TreeList.SelectedKeys.Contains(Key); set { TreeList.SelectedKeys.Remove(Key); if (value) TreeList.SelectedKeys.Add(Key); } }
        /// <summary>
        /// Nodes start expanded here, and a branch opened or closed in the browser is not posted
        /// back, so Expanded changes only from server code, unlike DevExpress, which keeps the
        /// state the user leaves.
        /// </summary>
        public bool Expanded { get => !TreeList.CollapsedKeys.Contains(Key); set { TreeList.CollapsedKeys.Remove(Key); if (!value) TreeList.CollapsedKeys.Add(Key); } }
        public object GetValue(string fieldName) => WebHelpers.Get(DataItem, fieldName);
        public object this[string fieldName] => GetValue(fieldName);
        public void Focus() => TreeList.FocusedNodeKey = Key;
    }

    public class TreeListDataColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class TreeListSettingsSelection
    {
        public bool Enabled { get; set; }
        public bool Recursive { get; set; }
        /// <summary>
        /// AllowSelectAll is never read in this stub, so no select-all box is drawn, unlike
        /// DevExpress, which puts one in the header when it is set.
        /// </summary>
        public bool AllowSelectAll { get; set; }
    }

    /// <summary>Nodes come from DataSource rows linked by KeyFieldName and ParentFieldName; keys, texts and selection are kept in ViewState.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxTreeList : ASPxWebControl, IPostBackDataHandler
    {
        List<TreeListNode> nodes = new List<TreeListNode>();

        public object DataSource { get; set; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        /// <summary>
        /// PreviewFieldName is kept but never read, so no preview text appears under a node, unlike
        /// DevExpress, which shows that field's value in a preview row.
        /// </summary>
        public string PreviewFieldName { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Collection<TreeListDataColumn> Columns { get; } = new Collection<TreeListDataColumn>();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TreeListSettingsSelection SettingsSelection { get; } = new TreeListSettingsSelection();
        public event EventHandler SelectionChanged;

        internal List<TreeListNode> AllNodes => nodes;
        internal List<string> SelectedKeys { get; private set; } = new List<string>();
        internal List<string> CollapsedKeys { get; private set; } = new List<string>();
        internal string FocusedNodeKey { get => ViewState["foc"] as string; set => ViewState["foc"] = value; }

        public List<TreeListNode> Nodes => nodes.Where(n => n.ParentNode == null).ToList();
        public TreeListNode FocusedNode => FindNodeByKeyValue(FocusedNodeKey);

        static string Str(object o) => Convert.ToString(o, CultureInfo.InvariantCulture);

        public override void DataBind()
        {
            base.DataBind();
            var items = WebHelpers.Items(DataSource);
            if (items == null) return;
            // Only the first visible column's field becomes the node text, and with no visible
            // column the row's own string is used, whereas DevExpress renders a cell for every
            // visible column.
            var textField = Columns.FirstOrDefault(c => c.Visible)?.FieldName;
            nodes = items.Cast<object>().Select(i => new TreeListNode(this, Str(WebHelpers.Get(i, KeyFieldName)), Str(WebHelpers.Get(i, ParentFieldName)), i,
                textField == null ? Str(i) : Str(WebHelpers.Get(i, textField)))).ToList();
        }

        public TreeListNode FindNodeByKeyValue(string key) => key == null ? null : nodes.FirstOrDefault(n => n.Key == key);
        public List<TreeListNode> GetSelectedNodes() => nodes.Where(n => n.Selected).ToList();
        public void SelectAll() { foreach (var n in nodes) n.Selected = true; }
        public void UnselectAll() => SelectedKeys.Clear();
        public void ExpandAll() => CollapsedKeys.Clear();

        protected override object SaveViewState() =>
            new object[] { base.SaveViewState(), nodes.Select(n => new[] { n.Key, n.ParentKey, n.Text }).ToArray(), SelectedKeys.ToArray(), CollapsedKeys.ToArray() };

        protected override void LoadViewState(object state)
        {
            var a = (object[])state;
            base.LoadViewState(a[0]);
            nodes = ((object[])a[1]).Cast<string[]>().Select(s => new TreeListNode(this, s[0], s[1], null, s[2])).ToList();
            SelectedKeys = ((string[])a[2]).ToList();
            CollapsedKeys = ((string[])a[3]).ToList();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page?.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            if (!SettingsSelection.Enabled || !IsEnabled) return false;
            var now = (post.GetValues(UniqueID + "$sel") ?? new string[0]).ToList();
            if (now.OrderBy(k => k).SequenceEqual(SelectedKeys.OrderBy(k => k))) return false;
            SelectedKeys.Clear();
            SelectedKeys.AddRange(now);
            return true;
        }

        public void RaisePostDataChangedEvent() => SelectionChanged?.Invoke(this, EventArgs.Empty);

        protected override void RenderContents(HtmlTextWriter w)
        {
            RenderLevel(w, Nodes);
        }

        void RenderLevel(HtmlTextWriter w, List<TreeListNode> level)
        {
            if (level.Count == 0) return;
            w.Write("<ul style=\"list-style:none;padding-left:1.2em\">");
            foreach (var n in level)
            {
                var kids = n.ChildNodes;
                w.Write("<li>");
                if (kids.Count > 0) w.Write("<details" + (n.Expanded ? " open" : "") + "><summary>");
                if (SettingsSelection.Enabled)
                {
                    var recurse = SettingsSelection.Recursive ? " onclick=\"var c=this.closest('li').querySelectorAll('input[type=checkbox]');for(var i=0;i<c.length;i++)c[i].checked=this.checked;\"" : "";
                    w.Write("<input type=\"checkbox\" name=\"" + UniqueID + "$sel\" value=\"" + WebHelpers.Enc(n.Key) + "\"" + (n.Selected ? " checked=\"checked\"" : "")
                        + (IsEnabled ? "" : " disabled=\"disabled\"") + recurse + "/> ");
                }
                w.Write(WebHelpers.Enc(n.Text));
                if (kids.Count > 0) { w.Write("</summary>"); RenderLevel(w, kids); w.Write("</details>"); }
                w.Write("</li>");
            }
            w.Write("</ul>");
        }
    }
}
