// Stand-in for the DevExpress reporting library: report controls (labels, tables, pictures, lines, page info).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    public enum LineDirection { Horizontal, Vertical, Slant, BackSlant }

    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount) { PageIndex = pageIndex; PageCount = pageCount; }
        public int PageIndex { get; }
        public int PageCount { get; }
        public bool Cancel { get; set; }
    }

    /// <summary>Says which of a control's own style values win over its style sheet entry.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
    }

    /// <summary>Named style of the report's StyleSheet.</summary>
    public class XRControlStyle
    {
        public string Name { get; set; }
        public Color? BackColor { get; set; }
        public Color? ForeColor { get; set; }
        public Color? BorderColor { get; set; }
        public BorderSide? Borders { get; set; }
        public float? BorderWidth { get; set; }
        public DXFont Font { get; set; }
        public PaddingInfo? Padding { get; set; }
        public TextAlignment? TextAlignment { get; set; }
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] styles) { foreach (var s in styles) Add(s); }
        public XRControlStyle this[string name] => this.FirstOrDefault(s => s.Name == name);
    }

    /// <summary>Binds a control property to an expression over the current row ("[Field] + ' ' + [Other]").</summary>
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression)
        {
            EventName = eventName; PropertyName = propertyName; Expression = expression;
        }
        public ExpressionBinding(string propertyName, string expression) : this("BeforePrint", propertyName, expression) { }
        public string EventName { get; set; }
        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }

    /// <summary>Binds a control property to a data field.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null) { }
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString;
        }
        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; set; }
    }

    public class ExpressionBindingCollection : Collection<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] items) { foreach (var i in items) Add(i); }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        public void AddRange(XRBinding[] items) { foreach (var i in items) Add(i); }
        public XRBinding Add(string propertyName, object dataSource, string dataMember)
        {
            var b = new XRBinding(propertyName, dataSource, dataMember); Add(b); return b;
        }
    }

    /// <summary>Child list that sets the parent of what it holds.</summary>
    public class XRCollection<T> : Collection<T> where T : XRControl
    {
        readonly XRControl owner;
        internal XRCollection(XRControl owner) { this.owner = owner; }
        public void AddRange(T[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, T item) { item.Parent = owner; base.InsertItem(index, item); }
    }

    public class XRControlCollection : XRCollection<XRControl>
    {
        internal XRControlCollection(XRControl owner) : base(owner) { }
    }

    public class XRControl : Component, ISupportInitialize
    {
        DXFont font;
        Color? backColor, foreColor, borderColor;
        BorderSide? borders;
        float? borderWidth;
        PaddingInfo? padding;
        TextAlignment? textAlignment;
        internal float? width, height;
        internal float? SetHeight => height;

        public XRControl() { Controls = new XRControlCollection(this); }

        public string Name { get; set; }
        public virtual string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool CanGrow { get; set; } = true;
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public string TextFormatString { get; set; }
        public string StyleName { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; }
        public ExpressionBindingCollection ExpressionBindings { get; } = new ExpressionBindingCollection();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        public XRControl Parent { get; internal set; }

        public event CancelEventHandler BeforePrint;
        public event PrintOnPageEventHandler PrintOnPage;

        public PointFloat LocationFloat { get; set; }
        public Point Location
        {
            get => new Point((int)LocationFloat.X, (int)LocationFloat.Y);
            set => LocationFloat = new PointFloat(value.X, value.Y);
        }
        public SizeF SizeF
        {
            get => new SizeF(WidthF, HeightF);
            set { width = value.Width; height = value.Height; }
        }
        public virtual float WidthF { get => width ?? 100f; set => width = value; }
        public virtual float HeightF { get => height ?? 23f; set => height = value; }

        // Style values: the control's own, else its style sheet entry, else the parent's.
        XRControlStyle Style => Parent == null || StyleName == null ? null : RootReport?.StyleSheet[StyleName];
        internal XtraReport RootReport { get { XRControl c = this; while (c.Parent != null) c = c.Parent; return c as XtraReport; } }

        public DXFont Font { get => font ?? Style?.Font ?? Parent?.Font ?? DefaultFont; set => font = value; }
        internal static readonly DXFont DefaultFont = new DXFont("Arial", 9.75f);
        public Color BackColor { get => backColor ?? Style?.BackColor ?? (this is Band || Parent == null ? Color.Transparent : Parent.BackColor); set => backColor = value; }
        public Color ForeColor { get => foreColor ?? Style?.ForeColor ?? Parent?.ForeColor ?? Color.Black; set => foreColor = value; }
        public Color BorderColor { get => borderColor ?? Style?.BorderColor ?? Parent?.BorderColor ?? Color.Black; set => borderColor = value; }
        public BorderSide Borders { get => borders ?? Style?.Borders ?? Parent?.Borders ?? BorderSide.None; set => borders = value; }
        public float BorderWidth { get => borderWidth ?? Style?.BorderWidth ?? Parent?.BorderWidth ?? 1f; set => borderWidth = value; }
        public PaddingInfo Padding { get => padding ?? Style?.Padding ?? default(PaddingInfo); set => padding = value; }
        public TextAlignment TextAlignment { get => textAlignment ?? Style?.TextAlignment ?? Parent?.TextAlignment ?? TextAlignment.TopLeft; set => textAlignment = value; }

        /// <summary>Finds a control by name among all nested controls.</summary>
        public XRControl FindControl(string name, bool ignoreCase)
        {
            foreach (var c in Children)
            {
                if (string.Equals(c.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)) return c;
                var f = c.FindControl(name, ignoreCase);
                if (f != null) return f;
            }
            return null;
        }

        internal virtual IEnumerable<XRControl> Children => Controls;

        /// <summary>Raises BeforePrint; false when a handler cancels printing.</summary>
        internal bool RaiseBeforePrint()
        {
            var e = new CancelEventArgs();
            BeforePrint?.Invoke(this, e);
            return !e.Cancel;
        }

        internal bool RaisePrintOnPage(int pageIndex, int pageCount)
        {
            var e = new PrintOnPageEventArgs(pageIndex, pageCount);
            PrintOnPage?.Invoke(this, e);
            return !e.Cancel;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XRLabel : XRControl { }

    public class XRRichText : XRControl
    {
        /// <summary>HTML body shown by the control (simple inline tags).</summary>
        public string Html { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSource ImageSource { get => Image == null ? null : new ImageSource(Image, true); set => Image = value?.Image; }
        public ImageSizeMode Sizing { get; set; }
    }

    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }
        public DXDashStyle LineStyle { get; set; }
        public float LineWidth { get; set; } = 1f;
    }

    public class XRPageInfo : XRControl
    {
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        /// <summary>Older name of TextFormatString.</summary>
        public string Format { get => TextFormatString; set => TextFormatString = value; }
    }

    /// <summary>Starts a new page at its vertical position in the band.</summary>
    public class XRPageBreak : XRControl { }

    public class XRTable : XRControl
    {
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; }
        internal override IEnumerable<XRControl> Children => Rows;

        /// <summary>Set height, else the sum of the rows' heights.</summary>
        public override float HeightF { get => height ?? (Rows.Count == 0 ? 25f : Rows.Sum(r => r.HeightF)); set => height = value; }
    }

    public class XRTableRowCollection : XRCollection<XRTableRow>
    {
        internal XRTableRowCollection(XRControl owner) : base(owner) { }
    }

    public class XRTableCellCollection : XRCollection<XRTableCell>
    {
        internal XRTableCellCollection(XRControl owner) : base(owner) { }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public XRTableCellCollection Cells { get; }
        public double Weight { get; set; } = 1;
        internal override IEnumerable<XRControl> Children => Cells;
        public XRTable Table => Parent as XRTable;
        public int Index => Table?.Rows.IndexOf(this) ?? -1;

        /// <summary>Set height, else a share of the table's set height by weight, else 25.</summary>
        public override float HeightF
        {
            get
            {
                if (height.HasValue) return height.Value;
                var t = Table;
                if (t?.SetHeight != null && t.Rows.Count > 0)
                    return (float)(t.SetHeight.Value * Weight / t.Rows.Sum(r => r.Weight));
                return 25f;
            }
            set => height = value;
        }
        public override float WidthF { get => width ?? Table?.WidthF ?? 100f; set => width = value; }
    }

    public class XRTableCell : XRControl
    {
        public double Weight { get; set; } = 1;
        public XRTableRow Row => Parent as XRTableRow;
        internal bool HasWidth => width.HasValue;
    }
}
