// Stand-in for the DevExpress web controls: upload control, drop-down edit, page control and popup.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class UploadedFile
    {
        readonly HttpPostedFile file;
        internal UploadedFile(HttpPostedFile file) { this.file = file; }
        public string FileName => file == null ? "" : Path.GetFileName(file.FileName);
        public long ContentLength => file?.ContentLength ?? 0;
        public string ContentType => file?.ContentType;
        public bool IsValid => file != null && file.ContentLength > 0;
        public Stream FileContent => file?.InputStream ?? Stream.Null;
        public byte[] FileBytes
        {
            get
            {
                if (file == null) return new byte[0];
                var s = file.InputStream;
                s.Position = 0;
                var b = new byte[file.ContentLength];
                int read = 0, n;
                while (read < b.Length && (n = s.Read(b, 0, b.Length - read)) > 0) read += n;
                return b;
            }
        }
        public HttpPostedFile PostedFile => file;
        public void SaveAs(string fileName) => file.SaveAs(fileName);
        public void SaveAs(string fileName, bool allowOverwrite)
        {
            if (!allowOverwrite && File.Exists(fileName)) throw new IOException(fileName + " exists");
            file.SaveAs(fileName);
        }
    }

    public class FileUploadCompleteEventArgs : EventArgs
    {
        public FileUploadCompleteEventArgs(UploadedFile file) { UploadedFile = file; }
        public UploadedFile UploadedFile { get; }
        public bool IsValid { get; set; } = true;
        public string CallbackData { get; set; }
        public string ErrorText { get; set; }
    }

    public delegate void FileUploadCompleteEventHandler(object sender, FileUploadCompleteEventArgs e);

    public class UploadControlValidationSettings
    {
        public string AllowedFileExtensions { get; set; }
        public long MaxFileSize { get; set; }
    }

    /// <summary>A file input; the uploaded file raises FileUploadComplete on the postback that carries it.</summary>
    public class ASPxUploadControl : ASPxWebControl, IPostBackDataHandler
    {
        public ASPxUploadControl() : base(HtmlTextWriterTag.Input) { }
        /// <summary>
        /// ShowUploadButton, AutoStartUpload and UploadMode are only stored and change nothing
        /// here: the file travels with the next page postback, while DevExpress uploads it in a
        /// request of its own.
        /// </summary>
        public bool ShowUploadButton { get; set; }
        public bool AutoStartUpload { get; set; }
        public string UploadMode { get; set; }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public UploadControlValidationSettings ValidationSettings { get; } = new UploadControlValidationSettings();
        public event FileUploadCompleteEventHandler FileUploadComplete;
        public UploadedFile UploadedFile { get; private set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page?.Form != null) Page.Form.Enctype = "multipart/form-data";
            Page?.RegisterRequiresPostBack(this);
        }

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            base.AddAttributesToRender(w);
            w.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            var ext = ValidationSettings.AllowedFileExtensions;
            if (!string.IsNullOrEmpty(ext)) w.AddAttribute("accept", ext);
        }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            var f = Page?.Request.Files[key];
            if (f == null || f.ContentLength == 0) return false;
            UploadedFile = new UploadedFile(f);
            return true;
        }

        public void RaisePostDataChangedEvent()
        {
            var ext = ValidationSettings.AllowedFileExtensions;
            var ok = string.IsNullOrEmpty(ext) || ext.Split(',').Any(x => UploadedFile.FileName.EndsWith(x.Trim(), StringComparison.OrdinalIgnoreCase));
            if (ValidationSettings.MaxFileSize > 0 && UploadedFile.ContentLength > ValidationSettings.MaxFileSize) ok = false;
            FileUploadComplete?.Invoke(this, new FileUploadCompleteEventArgs(UploadedFile) { IsValid = ok });
        }
    }

    /// <summary>A text box with a drop-down holding its DropDownWindowTemplate (for example a list box).</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxDropDownEdit : ASPxEditBase, INamingContainer
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(ASPxDropDownEdit))]
        public ITemplate DropDownWindowTemplate { get; set; }
        public override string Text { get => VS("Text", ""); set => ViewState["Text"] = value; }
        public override object Value { get => Text; set => Text = Convert.ToString(value); }
        public bool ClientEnabled { get => VS("CE", true); set => ViewState["CE"] = value; }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            DropDownWindowTemplate?.InstantiateIn(this);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        public override Control FindControl(string id)
        {
            EnsureChildControls();
            return base.FindControl(id);
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (!ClientVisible) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            w.RenderBeginTag("details");
            w.RenderBeginTag("summary");
            w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            w.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            w.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            w.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
            if (!IsEnabled || !ClientEnabled) w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (!Width.IsEmpty) w.AddStyleAttribute(HtmlTextWriterStyle.Width, Width.ToString());
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
            w.RenderEndTag();
            RenderChildren(w);
            w.RenderEndTag();
        }
    }

    public class TabPage
    {
        public TabPage() { }
        public TabPage(string text) { Text = text; }
        internal Hashtable State = new Hashtable();
        public string Text { get => State["Text"] as string ?? ""; set => State["Text"] = value; }
        public string Name { get; set; }
        public bool Visible { get => !(State["Visible"] is bool b) || b; set => State["Visible"] = value; }
        public bool ClientVisible { get => !(State["CV"] is bool b) || b; set => State["CV"] = value; }
        public int Index { get; internal set; }
        internal ContentControl Content { get; } = new ContentControl();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ContentControlCollection ContentCollection => contents ?? (contents = new ContentControlCollection(Content));
        ContentControlCollection contents;
        public ControlCollection Controls => Content.Controls;
        public Control FindControl(string id) => Content.FindControl(id);
    }

    public class TabPageCollection : Collection<TabPage>
    {
        readonly ASPxPageControl owner;
        internal TabPageCollection(ASPxPageControl owner) { this.owner = owner; }
        public TabPage FindByName(string name) => this.FirstOrDefault(t => t.Name == name);
        protected override void InsertItem(int index, TabPage item)
        {
            base.InsertItem(index, item);
            item.Content.ID = "T" + Count;
            owner.Controls.Add(item.Content);
            for (int i = 0; i < Count; i++) this[i].Index = i;
        }
    }

    /// <summary>Tabs: every page is rendered (inactive ones hidden) so their inputs post back; ActiveTabIndex is posted.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class ASPxPageControl : ASPxWebControl, INamingContainer, IPostBackDataHandler
    {
        public ASPxPageControl() { TabPages = new TabPageCollection(this); }
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public TabPageCollection TabPages { get; }
        public int ActiveTabIndex { get => VS("ati", 0); set => ViewState["ati"] = value; }
        public bool AutoPostBack { get; set; }
        public event EventHandler ActiveTabChanged;

        protected override object SaveViewState() => new object[] { base.SaveViewState(), TabPages.Select(t => t.State).ToArray() };
        protected override void LoadViewState(object state)
        {
            var a = (object[])state;
            base.LoadViewState(a[0]);
            var t = (object[])a[1];
            if (t.Length == TabPages.Count) for (int i = 0; i < t.Length; i++) TabPages[i].State = (Hashtable)t[i];
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page?.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string key, NameValueCollection post)
        {
            if (!int.TryParse(post[UniqueID + "$tab"], out var i) || i == ActiveTabIndex) return false;
            ActiveTabIndex = i;
            return true;
        }

        public void RaisePostDataChangedEvent() => ActiveTabChanged?.Invoke(this, EventArgs.Empty);

        protected override void RenderContents(HtmlTextWriter w)
        {
            var field = ClientID + "_tab";
            w.Write("<input type=\"hidden\" id=\"" + field + "\" name=\"" + UniqueID + "$tab\" value=\"" + ActiveTabIndex + "\"/><div class=\"dxtcTabs\">");
            var show = "var p=document.getElementById('" + ClientID + "').querySelectorAll(':scope>div.dxtcPage');for(var i=0;i<p.length;i++)p[i].style.display=i=={0}?'':'none';document.getElementById('" + field + "').value={0};";
            foreach (var t in TabPages.Where(t => t.Visible))
            {
                var click = AutoPostBack && Page != null ? "document.getElementById('" + field + "').value=" + t.Index + ";" + PostBackRef("") : string.Format(show, t.Index);
                w.Write("<button type=\"button\"" + (t.ClientVisible ? "" : " style=\"display:none\"") + (t.Index == ActiveTabIndex ? " class=\"active\"" : "") + " onclick=\"" + WebHelpers.Enc(click) + "\">" + WebHelpers.Enc(t.Text) + "</button> ");
            }
            w.Write("</div>");
            foreach (var t in TabPages)
            {
                w.Write("<div class=\"dxtcPage\"" + (t.Index == ActiveTabIndex && t.Visible ? "" : " style=\"display:none\"") + ">");
                if (t.Visible) t.Content.RenderControl(w);
                w.Write("</div>");
            }
        }
    }

    public enum PopupHorizontalAlign { NotSet, LeftSides, Center, RightSides, WindowCenter, OutsideLeft, OutsideRight }
    public enum PopupVerticalAlign { NotSet, TopSides, Middle, BottomSides, WindowCenter, Above, Below }

    /// <summary>A popup window: shown when ShowOnPageLoad is set (or by Show() on the client), else hidden.</summary>
    public class ASPxPopupControl : ASPxPanelContainer
    {
        public string HeaderText { get => VS("HT", ""); set => ViewState["HT"] = value; }
        public bool ShowOnPageLoad { get => VS("SOPL", false); set => ViewState["SOPL"] = value; }
        public bool ShowHeader { get; set; } = true;
        /// <summary>
        /// Modal, AllowDragging, CloseAction and both align properties are only stored; the popup
        /// is always fixed near the top centre with no modal overlay or dragging, unlike
        /// DevExpress, which applies them.
        /// </summary>
        public bool Modal { get; set; }
        public bool AllowDragging { get; set; }
        public PopupHorizontalAlign PopupHorizontalAlign { get; set; }
        public PopupVerticalAlign PopupVerticalAlign { get; set; }
        public string CloseAction { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            base.AddAttributesToRender(w);
            w.AddStyleAttribute("position", "fixed");
            w.AddStyleAttribute("top", "10%");
            w.AddStyleAttribute("left", "50%");
            w.AddStyleAttribute("transform", "translateX(-50%)");
            w.AddStyleAttribute("background", "#fff");
            w.AddStyleAttribute("border", "1px solid #888");
            w.AddStyleAttribute("padding", "8px");
            w.AddStyleAttribute("z-index", "1000");
            if (!ShowOnPageLoad) w.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }

        protected override void RenderContents(HtmlTextWriter w)
        {
            if (ShowHeader)
                w.Write("<div class=\"dxpcHeader\"><b>" + WebHelpers.Enc(HeaderText) + "</b> <a href=\"#\" style=\"float:right\" onclick=\"this.parentNode.parentNode.style.display='none';return false;\">&#x2715;</a></div>");
            base.RenderContents(w);
        }
    }
}
