// Stand-in for the DevExpress web controls: base classes and helpers (plain HTML, ViewState, postback events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    internal static class WebHelpers
    {
        public static string Enc(object o) => HttpUtility.HtmlEncode(Convert.ToString(o, CultureInfo.CurrentCulture));

        // Reads a field of a data item: DataRowView, DataRow, dictionary or property path.
        public static object Get(object item, string field)
        {
            if (item == null || string.IsNullOrEmpty(field)) return null;
            if (item is DataRowView rv) return rv.Row.Table.Columns.Contains(field) ? Db(rv[field]) : null;
            if (item is DataRow r) return r.Table.Columns.Contains(field) ? Db(r[field]) : null;
            if (item is IDictionary d) return d.Contains(field) ? d[field] : null;
            foreach (var part in field.Split('.'))
            {
                if (item == null) return null;
                var p = TypeDescriptor.GetProperties(item).Find(part, true);
                if (p == null) return null;
                item = p.GetValue(item);
            }
            return item;
        }

        static object Db(object o) => o == DBNull.Value ? null : o;

        public static bool Simple(object v) => v == null || v is string || v.GetType().IsPrimitive || v is decimal
            || v is DateTime || v is Guid || v is TimeSpan || v is System.Drawing.Color || v.GetType().IsEnum;

        public static object Keep(object v) => Simple(v) ? v : v.ToString();

        public static object Conv(string s, Type t)
        {
            if (t == null || t == typeof(string) || t == typeof(object)) return s;
            if (string.IsNullOrEmpty(s)) return null;
            t = Nullable.GetUnderlyingType(t) ?? t;
            try
            {
                if (t == typeof(Guid)) return Guid.Parse(s);
                if (t == typeof(bool)) return s == "on" || s == "1" || bool.Parse(s);
                if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
                if (t.IsEnum) return Enum.Parse(t, s);
                return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { return s; }
        }

        public static IEnumerable Items(object dataSource)
        {
            if (dataSource is DataTable dt) return dt.DefaultView;
            if (dataSource is DataSet ds) return ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null;
            if (dataSource is IListSource ls) return ls.GetList();
            return dataSource as IEnumerable;
        }

        public static string Json(object o)
        {
            if (o == null) return "null";
            if (o is bool b) return b ? "true" : "false";
            if (o is int || o is long || o is decimal || o is double || o is float) return Convert.ToString(o, CultureInfo.InvariantCulture);
            var sb = new StringBuilder("\"");
            foreach (var c in Convert.ToString(o, CultureInfo.InvariantCulture))
                sb.Append(c == '"' || c == '\\' ? "\\" + c : c < ' ' || c == '<' || c == '>' || c == '\'' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            return sb.Append('"').ToString();
        }
    }

    public class ASPxWebControl : WebControl
    {
        public ASPxWebControl() : base(HtmlTextWriterTag.Div) { }
        protected ASPxWebControl(HtmlTextWriterTag tag) : base(tag) { }

        protected T VS<T>(string key, T def) { var o = ViewState[key]; return o == null ? def : (T)o; }

        public bool ClientVisible { get => VS("CV", true); set => ViewState["CV"] = value; }
        public string ClientInstanceName { get; set; }
        public string Theme { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            base.AddAttributesToRender(w);
            if (!ClientVisible) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }

        protected string PostBackRef(string arg) => Page.ClientScript.GetPostBackEventReference(this, arg);

        // Client object named ClientInstanceName: PerformCallback becomes a postback; JSProperties are copied on it.
        protected void RenderClientObject(HtmlTextWriter w, IDictionary<string, object> props)
        {
            if (Page == null) return;
            var name = string.IsNullOrEmpty(ClientInstanceName) ? ClientID : ClientInstanceName;
            var sb = new StringBuilder("<script>(function(){var o=window['" + name + "']={el:document.getElementById('" + ClientID + "')};");
            // PerformCallback here posts the whole page back with "CB" plus the parameter;
            // DevExpress sends an asynchronous callback instead and re-renders only the control.
            sb.Append("o.PerformCallback=function(p){" + PostBackRef("CB").Replace("'CB'", "'CB'+(p==null?'':p)") + "};");
            sb.Append("o.Show=function(){o.el.style.display='';};o.Hide=function(){o.el.style.display='none';};");
            sb.Append("o.SetVisible=function(v){v?o.Show():o.Hide();};");
            // Any key is written to the client object here; DevExpress accepts only JSProperties
            // keys that start with "cp".
            if (props != null) foreach (var p in props) sb.Append("o[" + WebHelpers.Json(p.Key) + "]=" + WebHelpers.Json(p.Value) + ";");
            sb.Append("})();</script>");
            w.Write(sb.ToString());
        }
    }

    /// <summary>Editors: keep Value in ViewState and read it back from the posted form.</summary>
    public abstract class ASPxEditBase : ASPxWebControl, IPostBackDataHandler
    {
        protected ASPxEditBase() : base(HtmlTextWriterTag.Input) { }

        public virtual object Value { get => ViewState["Value"]; set => ViewState["Value"] = value; }
        public virtual string Text { get => Format(Value); set => Value = Parse(value); }
        public bool ReadOnly { get => VS("RO", false); set => ViewState["RO"] = value; }
        public string NullText { get => VS("NT", ""); set => ViewState["NT"] = value; }
        public bool AutoPostBack { get; set; }
        public string DisplayFormatString { get; set; }
        public event EventHandler ValueChanged;
        public event EventHandler TextChanged;
        internal string PostName;
        protected string PostKey => PostName ?? UniqueID;

        protected virtual object Parse(string s) => s;
        protected virtual string Format(object v) => Convert.ToString(v, CultureInfo.CurrentCulture);
        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page?.RegisterRequiresPostBack(this);
        }

        public virtual bool LoadPostData(string key, NameValueCollection post)
        {
            var s = post[key];
            if (s == null || !IsEnabled || ReadOnly) return false;
            var old = Value;
            Value = Parse(s);
            return !Equals(old, Value);
        }

        public void RaisePostDataChangedEvent() => OnValueChanged();

        protected void AddEditorAttributes(HtmlTextWriter w, string type, string value)
        {
            AddAttributesToRender(w);
            w.AddAttribute(HtmlTextWriterAttribute.Name, PostKey);
            if (type != null) w.AddAttribute(HtmlTextWriterAttribute.Type, type);
            if (value != null) w.AddAttribute(HtmlTextWriterAttribute.Value, value);
            if (ReadOnly) w.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (!string.IsNullOrEmpty(NullText)) w.AddAttribute("placeholder", NullText);
            if (AutoPostBack && Page != null) w.AddAttribute("onchange", PostBackRef(""));
        }

        protected override void Render(HtmlTextWriter w)
        {
            AddEditorAttributes(w, "text", Text);
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    /// <summary>Holds the controls declared inside a panel, tab page or popup.</summary>
    public class ContentControl : Control, INamingContainer { }
    public class PanelContent : ContentControl { }
    public class PopupControlContentControl : ContentControl { }

    public class ContentControlCollection : System.Collections.ObjectModel.Collection<ContentControl>
    {
        readonly Control owner;
        public ContentControlCollection(Control owner) { this.owner = owner; }
        protected override void InsertItem(int index, ContentControl item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item);
        }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxPanelContainer : ASPxWebControl
    {
        ContentControlCollection panels;
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentControlCollection PanelCollection => panels ?? (panels = new ContentControlCollection(this));
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentControlCollection ContentCollection => PanelCollection;
        public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();

        protected override void RenderContents(HtmlTextWriter w)
        {
            base.RenderContents(w);
            RenderClientObject(w, JSProperties);
        }
    }

    public class CallbackEventArgsBase : EventArgs
    {
        public CallbackEventArgsBase(string parameter) { Parameter = parameter; }
        public string Parameter { get; }
    }

    public class CallbackEventArgs : CallbackEventArgsBase
    {
        public CallbackEventArgs(string parameter) : base(parameter) { }
        public string Result { get; set; }
    }

    public delegate void CallbackEventHandlerBase(object sender, CallbackEventArgsBase e);
    public delegate void CallbackEventHandler(object sender, CallbackEventArgs e);

    /// <summary>A callback panel: PerformCallback on the client posts the page back and raises Callback.</summary>
    public class ASPxCallbackPanel : ASPxPanelContainer, IPostBackEventHandler
    {
        public event CallbackEventHandlerBase Callback;
        public void RaisePostBackEvent(string arg)
        {
            if (arg != null && arg.StartsWith("CB")) Callback?.Invoke(this, new CallbackEventArgsBase(arg.Substring(2)));
        }
    }

    /// <summary>A client callback: PerformCallback posts back; Result is handed to the client object.</summary>
    public class ASPxCallback : ASPxWebControl, IPostBackEventHandler
    {
        public event CallbackEventHandler Callback;
        public Dictionary<string, object> JSProperties { get; } = new Dictionary<string, object>();
        public void RaisePostBackEvent(string arg)
        {
            if (arg == null || !arg.StartsWith("CB")) return;
            var e = new CallbackEventArgs(arg.Substring(2));
            Callback?.Invoke(this, e);
            // Result reaches the client only as the "result" property rendered after the postback;
            // DevExpress passes it to the client CallbackComplete event instead.
            JSProperties["result"] = e.Result;
        }
        protected override void RenderContents(HtmlTextWriter w) => RenderClientObject(w, JSProperties);
    }
}
