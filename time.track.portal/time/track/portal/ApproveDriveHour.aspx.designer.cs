#pragma warning disable 1591

namespace time.track.portal {
    
    
    /// <summary>
    /// ApproveDriveHour
    /// </summary>
    public partial class ApproveDriveHour : BasePageExtended {
        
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
        /// ASPxButtonConsult control.
        /// </summary>
        protected global::DevExpress.Web.ASPxButton ASPxButtonConsult;
        
        /// <summary>
        /// ASPxLabel3 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;
        
        /// <summary>
        /// SelectionTree control.
        /// </summary>
        protected SelectionTree SelectionTree;
        
        /// <summary>
        /// ASPxLabel000 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabel000;
        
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
        /// ASPxLabelFilter control.
        /// </summary>
        protected global::DevExpress.Web.ASPxLabel ASPxLabelFilter;
        
        /// <summary>
        /// ASPxRadioButtonList control.
        /// </summary>
        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList;
        
        /// <summary>
        /// ASPxGridView1 control.
        /// </summary>
        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;
        
        /// <summary>
        /// btnExport control.
        /// </summary>
        protected GenericExport btnExport;
    }
}
#pragma warning restore 1591
