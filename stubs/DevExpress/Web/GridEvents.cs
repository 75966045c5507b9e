// Stand-in for the DevExpress web controls: grid event arguments (DevExpress.Web and DevExpress.Web.Data).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using DevExpress.Web.Data;

namespace DevExpress.Web.Data
{
    public class ASPxDataInsertingEventArgs : CancelEventArgs
    {
        public ASPxDataInsertingEventArgs(OrderedDictionary newValues) { NewValues = newValues; }
        public OrderedDictionary NewValues { get; }
    }

    public class ASPxDataUpdatingEventArgs : CancelEventArgs
    {
        public ASPxDataUpdatingEventArgs(OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
        {
            Keys = keys; OldValues = oldValues; NewValues = newValues;
        }
        public OrderedDictionary Keys { get; }
        public OrderedDictionary OldValues { get; }
        public OrderedDictionary NewValues { get; }
    }

    public class ASPxDataDeletingEventArgs : CancelEventArgs
    {
        public ASPxDataDeletingEventArgs(OrderedDictionary keys, OrderedDictionary values) { Keys = keys; Values = values; }
        public OrderedDictionary Keys { get; }
        public OrderedDictionary Values { get; }
    }

    public class ASPxDataValidationEventArgs : EventArgs
    {
        public ASPxDataValidationEventArgs(bool isNewRow, OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
        {
            IsNewRow = isNewRow; Keys = keys; OldValues = oldValues; NewValues = newValues;
        }
        public bool IsNewRow { get; }
        public OrderedDictionary Keys { get; }
        public OrderedDictionary OldValues { get; }
        public OrderedDictionary NewValues { get; }
        public Dictionary<GridViewColumn, string> Errors { get; } = new Dictionary<GridViewColumn, string>();
        public string RowError { get; set; } = "";
        public bool HasErrors => Errors.Count > 0 || !string.IsNullOrEmpty(RowError);
    }

    public class ASPxDataInitNewRowEventArgs : EventArgs
    {
        public ASPxDataInitNewRowEventArgs(OrderedDictionary newValues) { NewValues = newValues; }
        public OrderedDictionary NewValues { get; }
    }

    public class ASPxStartRowEditingEventArgs : CancelEventArgs
    {
        public ASPxStartRowEditingEventArgs(object key) { EditingKeyValue = key; }
        public object EditingKeyValue { get; }
    }

    public delegate void ASPxDataInsertingEventHandler(object sender, ASPxDataInsertingEventArgs e);
    public delegate void ASPxDataUpdatingEventHandler(object sender, ASPxDataUpdatingEventArgs e);
    public delegate void ASPxDataDeletingEventHandler(object sender, ASPxDataDeletingEventArgs e);
    public delegate void ASPxDataValidationEventHandler(object sender, ASPxDataValidationEventArgs e);
    public delegate void ASPxDataInitNewRowEventHandler(object sender, ASPxDataInitNewRowEventArgs e);
    public delegate void ASPxStartRowEditingEventHandler(object sender, ASPxStartRowEditingEventArgs e);
}

namespace DevExpress.Web
{
    public class ASPxGridDataValidationEventArgs : ASPxDataValidationEventArgs
    {
        public ASPxGridDataValidationEventArgs(int visibleIndex, bool isNewRow, OrderedDictionary keys, OrderedDictionary oldValues, OrderedDictionary newValues)
            : base(isNewRow, keys, oldValues, newValues) { VisibleIndex = visibleIndex; }
        public int VisibleIndex { get; }
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        readonly ASPxGridView grid;
        internal ASPxGridViewTableRowEventArgs(ASPxGridView grid, TableRow row, GridViewRowType type, int visibleIndex)
        {
            this.grid = grid; Row = row; RowType = type; VisibleIndex = visibleIndex;
        }
        public TableRow Row { get; }
        public GridViewRowType RowType { get; }
        public int VisibleIndex { get; }
        public object KeyValue => VisibleIndex < 0 ? null : grid.GetRowKey(VisibleIndex);
        public object GetValue(string fieldName) => grid.GetRowValues(VisibleIndex, fieldName);
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        readonly ASPxGridView grid;
        internal ASPxGridViewTableDataCellEventArgs(ASPxGridView grid, TableCell cell, GridViewDataColumn column, int visibleIndex)
        {
            this.grid = grid; Cell = cell; DataColumn = column; VisibleIndex = visibleIndex;
        }
        public TableCell Cell { get; }
        public GridViewDataColumn DataColumn { get; }
        public int VisibleIndex { get; }
        public object KeyValue => grid.GetRowKey(VisibleIndex);
        public object CellValue => grid.GetRowValues(VisibleIndex, DataColumn.FieldName) ?? (grid.IsDataRow(VisibleIndex) ? DBNull.Value : null);
        public object GetValue(string fieldName) => grid.GetRowValues(VisibleIndex, fieldName);
    }

    public class ASPxGridViewColumnDisplayTextEventArgs : EventArgs
    {
        readonly ASPxGridView grid;
        internal ASPxGridViewColumnDisplayTextEventArgs(ASPxGridView grid, GridViewDataColumn column, int visibleIndex, object value, string text)
        {
            this.grid = grid; Column = column; VisibleIndex = visibleIndex; Value = value; DisplayText = text;
        }
        public GridViewDataColumn Column { get; }
        public int VisibleIndex { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public object GetFieldValue(string fieldName) => grid.GetRowValues(VisibleIndex, fieldName);
    }

    public class ASPxGridViewCustomButtonCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomButtonCallbackEventArgs(string buttonID, int visibleIndex) { ButtonID = buttonID; VisibleIndex = visibleIndex; }
        public string ButtonID { get; }
        public int VisibleIndex { get; }
    }

    public class ASPxGridViewCustomButtonEventArgs : EventArgs
    {
        internal ASPxGridViewCustomButtonEventArgs(GridViewCommandColumnCustomButton button, int visibleIndex, GridViewCommandColumn column)
        {
            ButtonID = button.ID; VisibleIndex = visibleIndex; Column = column; Text = button.Text;
        }
        public string ButtonID { get; }
        public int VisibleIndex { get; }
        public GridViewCommandColumn Column { get; }
        public DefaultBoolean Visible { get; set; } = DefaultBoolean.Default;
        public bool Enabled { get; set; } = true;
        public string Text { get; set; }
    }

    public class ASPxGridViewCustomCallbackEventArgs : EventArgs
    {
        public ASPxGridViewCustomCallbackEventArgs(string parameters) { Parameters = parameters; }
        public string Parameters { get; }
    }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        internal ASPxGridViewEditorEventArgs(GridViewDataColumn column, int visibleIndex, ASPxEditBase editor, object keyValue, object value)
        {
            Column = column; VisibleIndex = visibleIndex; Editor = editor; KeyValue = keyValue; Value = value;
        }
        public GridViewDataColumn Column { get; }
        public int VisibleIndex { get; }
        public ASPxEditBase Editor { get; }
        public object KeyValue { get; }
        public object Value { get; }
    }

    /// <summary>
    /// DevExpress's own BrickStyle lives in DevExpress.XtraPrinting and also carries borders,
    /// padding and text alignment. This one keeps only the back color, fore color and font, which
    /// are the only parts the exporter here reads, so any other brick setting a RenderBrick handler
    /// expects has no counterpart.
    /// </summary>
    public class BrickStyle
    {
        public Color BackColor { get; set; } = Color.White;
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; }
    }

    public class ASPxGridViewExportRenderingEventArgs : EventArgs
    {
        internal ASPxGridViewExportRenderingEventArgs(ASPxGridView grid, GridViewDataColumn column, GridViewRowType type, int visibleIndex, object value, string text)
        {
            Grid = grid; Column = column; RowType = type; VisibleIndex = visibleIndex; Value = value; Text = text;
        }
        internal ASPxGridView Grid { get; }
        public GridViewDataColumn Column { get; }
        public GridViewRowType RowType { get; }
        public int VisibleIndex { get; }
        public object Value { get; }
        public string Text { get; set; }
        public BrickStyle BrickStyle { get; } = new BrickStyle();
        public object GetValue(string fieldName) => Grid.GetRowValues(VisibleIndex, fieldName);
    }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);
    public delegate void ASPxGridViewTableDataCellEventHandler(object sender, ASPxGridViewTableDataCellEventArgs e);
    public delegate void ASPxGridViewColumnDisplayTextEventHandler(object sender, ASPxGridViewColumnDisplayTextEventArgs e);
    public delegate void ASPxGridViewCustomButtonCallbackEventHandler(object sender, ASPxGridViewCustomButtonCallbackEventArgs e);
    public delegate void ASPxGridViewCustomButtonEventHandler(object sender, ASPxGridViewCustomButtonEventArgs e);
    public delegate void ASPxGridViewCustomCallbackEventHandler(object sender, ASPxGridViewCustomCallbackEventArgs e);
    public delegate void ASPxGridViewEditorEventHandler(object sender, ASPxGridViewEditorEventArgs e);
    public delegate void ASPxGridViewExportRenderingEventHandler(object sender, ASPxGridViewExportRenderingEventArgs e);
}
