// Stand-in for the DevExpress web controls: ASPxTreeView renders its nodes as a nested list; check boxes post back their state.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;

namespace DevExpress.Web
{
    public class TreeViewNode
    {
        public TreeViewNode() { }
        public TreeViewNode(string text) { Text = text; }
        public TreeViewNode(string text, string name) : this(text) { Name = name; }
        public string Text { get; set; }
        public string Name { get; set; }
        public bool Checked { get; set; }
        public bool Expanded { get; set; }
        public TreeViewNodeCollection Nodes { get; } = new TreeViewNodeCollection();

        internal object Save() => new object[] { Text, Name, Checked, Expanded, Nodes.Select(n => n.Save()).ToArray() };
        internal static TreeViewNode Load(object state)
        {
            var a = (object[])state;
            var n = new TreeViewNode((string)a[0], (string)a[1]) { Checked = (bool)a[2], Expanded = (bool)a[3] };
            foreach (var c in (object[])a[4]) n.Nodes.Add(Load(c));
            return n;
        }
    }

    public class TreeViewNodeCollection : List<TreeViewNode> { }

    /// <summary>Nodes are kept in ViewState; with AllowCheckNodes each node has a check box named by its path.</summary>
    public class ASPxTreeView : ASPxWebControl, IPostBackDataHandler
    {
        public TreeViewNodeCollection Nodes { get; private set; } = new TreeViewNodeCollection();
        public bool AllowCheckNodes { get; set; }
        /// <summary>
        /// CheckNodesRecursive only adds a browser script that copies a clicked box's state to the
        /// boxes below it; parents never follow their children and Checked set from code does not
        /// pass down, unlike DevExpress, where a parent shows a mixed state when only some children
        /// are checked.
        /// </summary>
        public bool CheckNodesRecursive { get; set; }
        public event EventHandler CheckedChanged;

        IEnumerable<KeyValuePair<string, TreeViewNode>> All(TreeViewNodeCollection nodes, string prefix) =>
            nodes.SelectMany((n, i) => new[] { new KeyValuePair<string, TreeViewNode>(prefix + i, n) }.Concat(All(n.Nodes, prefix + i + "_")));

        protected override object SaveViewState() => new object[] { base.SaveViewState(), Nodes.Select(n => n.Save()).ToArray() };
        protected override void LoadViewState(object state)
        {
            var a = (object[])state;
            base.LoadViewState(a[0]);
            Nodes = new TreeViewNodeCollection();
            Nodes.AddRange(((object[])a[1]).Select(TreeViewNode.Load));
        }

        protected override void OnPreRender(EventArgs e) { base.OnPreRender(e); Page?.RegisterRequiresPostBack(this); }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            if (!AllowCheckNodes || !IsEnabled) return false;
            var now = new HashSet<string>(post.GetValues(UniqueID) ?? new string[0]);
            bool changed = false;
            foreach (var n in All(Nodes, ""))
                if (n.Value.Checked != now.Contains(n.Key)) { n.Value.Checked = !n.Value.Checked; changed = true; }
            return changed;
        }

        public void RaisePostDataChangedEvent() => CheckedChanged?.Invoke(this, EventArgs.Empty);

        protected override void RenderContents(HtmlTextWriter w) => Render(w, Nodes, "");

        void Render(HtmlTextWriter w, TreeViewNodeCollection nodes, string prefix)
        {
            if (nodes.Count == 0) return;
            w.Write("<ul style=\"list-style:none;padding-left:1.2em\">");
            for (int i = 0; i < nodes.Count; i++)
            {
                var n = nodes[i];
                w.Write("<li>");
                if (n.Nodes.Count > 0) w.Write("<details" + (n.Expanded ? " open" : "") + "><summary>");
                if (AllowCheckNodes)
                    w.Write("<input type=\"checkbox\" name=\"" + UniqueID + "\" value=\"" + prefix + i + "\"" + (n.Checked ? " checked=\"checked\"" : "")
                        + (CheckNodesRecursive ? " onclick=\"var c=this.closest('li').querySelectorAll('input[type=checkbox]');for(var i=0;i<c.length;i++)c[i].checked=this.checked;\"" : "") + "/> ");
                w.Write(WebHelpers.Enc(n.Text));
                if (n.Nodes.Count > 0) { w.Write("</summary>"); Render(w, n.Nodes, prefix + i + "_"); w.Write("</details>"); }
                w.Write("</li>");
            }
            w.Write("</ul>");
        }
    }
}
