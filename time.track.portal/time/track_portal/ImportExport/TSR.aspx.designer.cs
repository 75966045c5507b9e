namespace time.track_portal.ImportExport {
    
    
    public partial class TSR {
        
        /// <summary>
        /// UpdatePanel1 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// PageHeaderImage control.
        /// </summary>
        protected global::DevExpress.Web.ASPxImage PageHeaderImage;
        
        /// <summary>
        /// PageHeaderLabel control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;
        
        /// <summary>
        /// ButtonImport control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton ButtonImport;
        
        /// <summary>
        /// ASPxLabel2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;
        
        /// <summary>
        /// SelectionTree control.
        /// </summary>
        protected global::SelectionTree SelectionTree;
        
        /// <summary>
        /// ASPxLabel5 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel5;
        
        /// <summary>
        /// ASPxDateEdit1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        
        /// <summary>
        /// ASPxLabel1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;
        
        /// <summary>
        /// ASPxDateEdit2 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        
        /// <summary>
        /// ASPxLabel3 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
        
        /// <summary>
        /// ASPxRadioButtonList1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList1;
        
        /// <summary>
        /// ASPxGridView1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        
        /// <summary>
        /// ButtonCreate control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton ButtonCreate;
    }
}
