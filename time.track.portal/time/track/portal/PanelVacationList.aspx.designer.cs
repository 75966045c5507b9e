#pragma warning disable 1591

namespace time.track.portal {
    
    
    /// <summary>
    /// PanelVacationList
    /// </summary>
    public partial class PanelVacationList : BasePageExtended {
    }
}
#pragma warning restore 1591
