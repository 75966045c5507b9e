// Stand-in for the DevExpress web controls: simple editors, label, image and button.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public class ASPxLabel : ASPxWebControl
    {
        public ASPxLabel() : base(HtmlTextWriterTag.Span) { }
        public string Text { get => VS("Text", ""); set => ViewState["Text"] = value; }
        public bool EncodeHtml { get; set; } = true;
        /// <summary>
        /// This is stored but not rendered: the stub always writes a span, whereas DevExpress
        /// renders a label element tied to the named control when it is set.
        /// </summary>
        public string AssociatedControlID { get; set; }
        protected override void RenderContents(HtmlTextWriter w) => w.Write(EncodeHtml ? WebHelpers.Enc(Text) : Text);
    }

    public class ASPxImage : ASPxWebControl
    {
        public ASPxImage() : base(HtmlTextWriterTag.Img) { }
        public string ImageUrl { get => VS("Url", ""); set => ViewState["Url"] = value; }
        public string AlternateText { get; set; }
        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            base.AddAttributesToRender(w);
            w.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(ImageUrl));
            w.AddAttribute(HtmlTextWriterAttribute.Alt, AlternateText ?? "");
        }
    }

    public class ButtonImageProperties
    {
        public string Url { get; set; }
    }

    /// <summary>A submit button raising Click and Command on the server; AutoPostBack=false makes it client-only.</summary>
    [DefaultEvent("Click")]
    public class ASPxButton : ASPxWebControl, IPostBackEventHandler
    {
        public ASPxButton() : base(HtmlTextWriterTag.Input) { }
        public string Text { get => VS("Text", ""); set => ViewState["Text"] = value; }
        public string CommandName { get => VS("CN", ""); set => ViewState["CN"] = value; }
        public string CommandArgument { get => VS("CA", ""); set => ViewState["CA"] = value; }
        public bool AutoPostBack { get; set; } = true;
        public bool CausesValidation { get; set; } = true;
        public string ValidationGroup { get; set; }
        /// <summary>
        /// UseSubmitBehavior, and Image below, are kept but not rendered by this stub, which always
        /// writes a plain input showing only Text. DevExpress draws the image and uses
        /// UseSubmitBehavior to choose between the browser's submit and a script postback.
        /// </summary>
        public bool UseSubmitBehavior { get; set; } = true;
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ButtonImageProperties Image { get; } = new ButtonImageProperties();
        public event EventHandler Click;
        public event CommandEventHandler Command;

        protected override void AddAttributesToRender(HtmlTextWriter w)
        {
            base.AddAttributesToRender(w);
            w.AddAttribute(HtmlTextWriterAttribute.Type, AutoPostBack ? "submit" : "button");
            w.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            w.AddAttribute(HtmlTextWriterAttribute.Value, Text);
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            if (CausesValidation) Page?.Validate(ValidationGroup);
            Click?.Invoke(this, EventArgs.Empty);
            var e = new CommandEventArgs(CommandName, CommandArgument);
            Command?.Invoke(this, e);
            RaiseBubbleEvent(this, e);
        }
    }

    public class ASPxTextEdit : ASPxEditBase
    {
        public int MaxLength { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (MaxLength > 0) w.AddAttribute(HtmlTextWriterAttribute.Maxlength, MaxLength.ToString());
            base.Render(w);
        }
    }

    public class ASPxTextBox : ASPxTextEdit
    {
        public bool Password { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (MaxLength > 0) w.AddAttribute(HtmlTextWriterAttribute.Maxlength, MaxLength.ToString());
            AddEditorAttributes(w, Password ? "password" : "text", Password ? "" : Text);
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    public class ASPxMemo : ASPxTextEdit
    {
        public int Rows { get; set; }
        public int Columns { get; set; }
        protected override void Render(HtmlTextWriter w)
        {
            if (Rows > 0) w.AddAttribute(HtmlTextWriterAttribute.Rows, Rows.ToString());
            if (Columns > 0) w.AddAttribute(HtmlTextWriterAttribute.Cols, Columns.ToString());
            AddEditorAttributes(w, null, null);
            w.RenderBeginTag(HtmlTextWriterTag.Textarea);
            w.WriteEncodedText(Text ?? "");
            w.RenderEndTag();
        }
    }

    /// <summary>Date editor: an HTML date input; Date is DateTime.MinValue when empty.</summary>
    public class ASPxDateEdit : ASPxEditBase
    {
        public DateTime Date { get => Value is DateTime d ? d : DateTime.MinValue; set => Value = value == DateTime.MinValue ? (object)null : value; }
        public DateTime MinDate { get => VS("Min", DateTime.MinValue); set => ViewState["Min"] = value; }
        public DateTime MaxDate { get => VS("Max", DateTime.MinValue); set => ViewState["Max"] = value; }
        public string EditFormatString { get; set; }
        public EditFormat EditFormat { get; set; }
        public event EventHandler DateChanged;

        protected override object Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            if (DateTime.TryParseExact(s, new[] { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
            return DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ? (object)d : null;
        }
        protected override string Format(object v) => v is DateTime d ? d.ToString(string.IsNullOrEmpty(DisplayFormatString) ? "d" : DisplayFormatString, CultureInfo.CurrentCulture) : "";
        bool WithTime => EditFormat == EditFormat.DateTime || (EditFormatString ?? "").Contains("H");
        protected override void OnValueChanged() { base.OnValueChanged(); DateChanged?.Invoke(this, EventArgs.Empty); }

        protected override void Render(HtmlTextWriter w)
        {
            var f = WithTime ? "yyyy-MM-ddTHH:mm" : "yyyy-MM-dd";
            if (MinDate != DateTime.MinValue) w.AddAttribute("min", MinDate.ToString(f, CultureInfo.InvariantCulture));
            if (MaxDate != DateTime.MinValue) w.AddAttribute("max", MaxDate.ToString(f, CultureInfo.InvariantCulture));
            AddEditorAttributes(w, WithTime ? "datetime-local" : "date", Value is DateTime d ? d.ToString(f, CultureInfo.InvariantCulture) : "");
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    public enum EditFormat { Date, DateTime, Time, Custom }

    /// <summary>Time editor: an HTML time input; the date part of the value is kept.</summary>
    public class ASPxTimeEdit : ASPxEditBase
    {
        public DateTime DateTime { get => Value is DateTime d ? d : DateTime.MinValue; set => Value = value; }
        public string EditFormatString { get; set; }
        public EditFormat EditFormat { get; set; }
        public event EventHandler DateChanged;
        bool Seconds => (EditFormatString ?? DisplayFormatString ?? "").Contains("s");

        protected override object Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            if (!TimeSpan.TryParse(s, CultureInfo.InvariantCulture, out var t)) return Value;
            var day = Value is DateTime d ? d.Date : DateTime.Today;
            return day + t;
        }
        protected override string Format(object v) => v is DateTime d ? d.ToString(string.IsNullOrEmpty(DisplayFormatString) ? (Seconds ? "HH:mm:ss" : "HH:mm") : DisplayFormatString, CultureInfo.CurrentCulture) : "";
        protected override void OnValueChanged() { base.OnValueChanged(); DateChanged?.Invoke(this, EventArgs.Empty); }

        protected override void Render(HtmlTextWriter w)
        {
            if (Seconds) w.AddAttribute("step", "1");
            AddEditorAttributes(w, "time", Value is DateTime d ? d.ToString(Seconds ? "HH:mm:ss" : "HH:mm", CultureInfo.InvariantCulture) : "");
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    public enum SpinEditNumberType { Float, Integer }

    /// <summary>Number editor: an HTML number input; Value is a decimal, an int when NumberType is Integer.</summary>
    public class ASPxSpinEdit : ASPxEditBase
    {
        public decimal Number { get => Value == null ? 0 : Convert.ToDecimal(Value, CultureInfo.InvariantCulture); set => Value = value; }
        public override object Value
        {
            get => NumberType == SpinEditNumberType.Integer && base.Value != null ? Convert.ToInt32(base.Value) : base.Value;
            set => base.Value = value == null || value is string ? Parse(value as string) : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
        public override string Text
        {
            get => Format(Value);
            set => Value = decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? d : Parse(value);
        }
        public decimal MinValue { get => VS("Min", 0m); set => ViewState["Min"] = value; }
        public decimal MaxValue { get => VS("Max", 0m); set => ViewState["Max"] = value; }
        public SpinEditNumberType NumberType { get; set; }
        /// <summary>
        /// DecimalPlaces and Increment are not used here: the step is always 1 or any, and values
        /// are neither rounded nor stepped. DevExpress spins by Increment and shows DecimalPlaces
        /// digits.
        /// </summary>
        public int DecimalPlaces { get; set; }
        public decimal Increment { get; set; } = 1;

        protected override object Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s)) return null;
            return decimal.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : Value;
        }
        protected override string Format(object v) => v == null ? "" : Convert.ToDecimal(v, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);

        protected override void Render(HtmlTextWriter w)
        {
            if (MinValue != 0 || MaxValue != 0)
            {
                w.AddAttribute("min", MinValue.ToString(CultureInfo.InvariantCulture));
                w.AddAttribute("max", MaxValue.ToString(CultureInfo.InvariantCulture));
            }
            w.AddAttribute("step", NumberType == SpinEditNumberType.Integer ? "1" : "any");
            AddEditorAttributes(w, "number", Value == null ? "" : Convert.ToDecimal(Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    /// <summary>Colour editor: an HTML colour input; Value is a System.Drawing.Color, its text "#RRGGBB".</summary>
    public class ASPxColorEdit : ASPxEditBase
    {
        protected override object Parse(string s) => string.IsNullOrWhiteSpace(s) ? null : (object)System.Drawing.ColorTranslator.FromHtml(s);
        protected override string Format(object v) => v is System.Drawing.Color c ? "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") : "";

        protected override void Render(HtmlTextWriter w)
        {
            AddEditorAttributes(w, "color", Text);
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
        }
    }

    public enum CheckState { Checked, Unchecked, Indeterminate }

    /// <summary>Check box: Checked is read from the posted form (an absent field means unchecked).</summary>
    public class ASPxCheckBox : ASPxEditBase
    {
        public bool Checked { get => VS("Checked", false); set => ViewState["Checked"] = value; }
        /// <summary>
        /// Indeterminate is read as Unchecked and can't be held here, unlike DevExpress, where a
        /// check box that allows a grayed state keeps it.
        /// </summary>
        public CheckState CheckState { get => Checked ? CheckState.Checked : CheckState.Unchecked; set => Checked = value == CheckState.Checked; }
        public override object Value { get => Checked; set => Checked = value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture); }
        public override string Text { get => VS("Text", ""); set => ViewState["Text"] = value; }
        public event EventHandler CheckedChanged;
        protected override void OnValueChanged() { base.OnValueChanged(); CheckedChanged?.Invoke(this, EventArgs.Empty); }

        public override bool LoadPostData(string key, NameValueCollection post)
        {
            if (!IsEnabled || ReadOnly) return false;
            var now = post[key] != null;
            if (now == Checked) return false;
            Checked = now;
            return true;
        }

        protected override void Render(HtmlTextWriter w)
        {
            w.RenderBeginTag(HtmlTextWriterTag.Label);
            AddEditorAttributes(w, "checkbox", "on");
            if (Checked) w.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
            if (ReadOnly) w.AddAttribute("onclick", "return false;");
            w.RenderBeginTag(HtmlTextWriterTag.Input);
            w.RenderEndTag();
            w.WriteEncodedText(" " + Text);
            w.RenderEndTag();
        }
    }
}
