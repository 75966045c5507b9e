#pragma warning disable 1591

namespace time.track.portal {
    
    
    /// <summary>
    /// ApproveEmployees
    /// </summary>
    public partial class ApproveEmployees : BasePageExtended {
        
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
