using DataLayer;
using DevExpress.Web;
using time.track.utils.Enums;
using time.track.resources.Resources;
using DevExpress.XtraPrinting;
using time.track.logic;
using time.track.logic.Dtos;
using System.Web;
using System.Web.Services;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using log4net;
using Font = System.Drawing.Font;
using System.Text.Json;



public partial class EmployeeDetails : BasePageExtended
{
    
    
}
