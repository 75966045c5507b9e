/*
 * Code-behind for a configuration page built from tabs, colour pickers and three grids. Each
 * request first checks the user's access. It then registers a client script, loads localized text,
 * and on the first plain request also records a view audit, builds the lists, loads data and hides
 * tabs by brand. On every request that passes the access check, each colour combo box is tinted
 * with its own selected colour and all three grids are rebound. The grids read lists kept in
 * session, so postbacks and callbacks rebind them without reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using time.track.framework;
using time.track.logic.Dtos;
using time.track.resources;

using time.track.resources.Resources.Localization;


using DevExpress.Web;
using time.track.utils;



using System.Drawing;
using DevExpress.XtraReports.UI;

using static time.track.utils.Shared;


public partial class Configuration : BasePageExtended {

    #region session
    /// <summary>
    /// Session-backed list stored under a fixed key, so it lives across postbacks and callbacks of
    /// this session; BindGridView reads it on every request.
    /// </summary>
    public System.Collections.Generic.List<time.track.logic.Dtos.VacationConfigurationDto> VacationConfigurationList {
        get { return this.GetSessionValue<System.Collections.Generic.List<time.track.logic.Dtos.VacationConfigurationDto>>("VacationConfigurationList"); }
        set { this.SetSessionValue("VacationConfigurationList", value); }
    }
    public System.Collections.Generic.List<time.track.logic.Dtos.VacationEnhancementRuleDto> VacationEnhancementRuleList {
        get { return this.GetSessionValue<System.Collections.Generic.List<time.track.logic.Dtos.VacationEnhancementRuleDto>>("VacationEnhancementRuleList"); }
        set { this.SetSessionValue("VacationEnhancementRuleList", value); }
    }

    public System.Collections.Generic.List<time.track.logic.Dtos.HourPackageReasonConfigurationDto> HourPackageReasonConfigurationList {
        get { return this.GetSessionValue<System.Collections.Generic.List<time.track.logic.Dtos.HourPackageReasonConfigurationDto>>("HourPackageReasonConfigurationList"); }
        set { this.SetSessionValue("HourPackageReasonConfigurationList", value); }
    }
    #endregion session

    protected void Page_Load(object sender, EventArgs e) {

        // Any exception is logged with its message and swallowed, so the page still renders with
        // whatever was set before the failure.
        try {
            // When access is refused, the method returns before any script, text or grid binding
            // happens.
            if (!ValidateUserAccess(time.track.logic.Oids.idFunctionstimetrackPortalConfigurationsParameters))
                return;
            ScriptManager.RegisterStartupScript(this, this.GetType(), "showPanelInfo", "showPanelInfo();", true);

            loadLanguageResources();

            // Audit, list building and data loading happen only on the first request, not on
            // postbacks or callbacks.
            if (!this.IsCallback && !this.IsPostBack) {
                AddViewPageAudit("Parameters", "");

                buildListBox();
                loadData();
                // With the brand flag set, nine tabs are hidden; otherwise only the Access tab is
                // hidden.
                if (TimeTrackLogic.AccessBrand) {
                    HideTabsForAccess();
                } else {
                    var tab = ASPxPageControl1.TabPages.FindByName("Access");
                    if (tab != null) tab.ClientVisible = false;
                }

            }
            // Repeated on every request so each combo's background follows its current selection
            // after a postback, for example a selected item "Red" gives a red box.
            ASPxComboBoxColor.BackColor = GetColorFromComboBox(ASPxComboBoxColor);
            ASPxComboBoxTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxTextColor);
            ASPxComboBoxCorFeriados.BackColor = GetColorFromComboBox(ASPxComboBoxCorFeriados);
            ASPxComboBoxTextoFeriados.BackColor = GetColorFromComboBox(ASPxComboBoxTextoFeriados);
            ASPxComboBoxExceptionsBackColor.BackColor = GetColorFromComboBox(ASPxComboBoxExceptionsBackColor);
            ASPxComboBoxExceptionsTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxExceptionsTextColor);
            ASPxComboBoxApprovalsBackColor.BackColor = GetColorFromComboBox(ASPxComboBoxApprovalsBackColor);
            ASPxComboBoxApprovalsTextColor.BackColor = GetColorFromComboBox(ASPxComboBoxApprovalsTextColor);
            ASPxComboBoxColorVacations.BackColor = GetColorFromComboBox(ASPxComboBoxColorVacations);
            ASPxComboBoxTextColorVacations.BackColor = GetColorFromComboBox(ASPxComboBoxTextColorVacations);
            ASPxComboBoxColorVacationsWhenMovements.BackColor = GetColorFromComboBox(ASPxComboBoxColorVacationsWhenMovements);
            ASPxComboBoxTextColorVacationsWhenMovements.BackColor = GetColorFromComboBox(ASPxComboBoxTextColorVacationsWhenMovements);
            BindGridView();
        } catch (Exception ex) { Shared.Log.Error("Page Load configuration: " + ex.Message, ex); }
    }



    /// <summary>
    /// Tabs stay in the page but are hidden on the client; a name with no matching tab is skipped.
    /// </summary>
    void HideTabsForAccess() {
        // Lista de pestañas a ocultar
        string[] tabNames = { "DataAnalysis", "ExtraHours", "PackageHours", "AbsencesDelays", "Vacations", "Mobile", "Approvals", "Parameters", "Portal" };

        // Recorremos cada nombre y aplicamos el cambio
        foreach (var name in tabNames) {
            var tab = ASPxPageControl1.TabPages.FindByName(name);
            if (tab != null)
                tab.ClientVisible = false;
        }
    }


    private void BindGridView() {
        ASPxGridView1.DataSource = VacationConfigurationList;
        ASPxGridView1.DataBind();

        ASPxGridViewVacationsnhancementRule.DataSource = VacationEnhancementRuleList;
        ASPxGridViewVacationsnhancementRule.DataBind();

        // Only a combo column bound to IdReasons gets the reason list; if none exists the grid
        // binds without it.
        var reasonsColumn = ASPxGridViewReasons.Columns.OfType<GridViewDataComboBoxColumn>().FirstOrDefault(c => c.FieldName == "IdReasons");


        if (reasonsColumn != null) {
            // ToList gives a separate list, so the inserted entry is not added to the shared
            // ReasonList.
            var reasonList = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.ToList();
            // First entry uses Guid.Empty, so rows whose IdReasons is empty show the system
            // vacations label.
            reasonList.Insert(0, new ReasonDto {
                IdReasons = Guid.Empty,
                Name = $"({Resx.System}) - {Resx.Vacations}"
            });

            reasonsColumn.PropertiesComboBox.DataSource = reasonList;
        }

        ASPxGridViewReasons.DataSource = HourPackageReasonConfigurationList;
        ASPxGridViewReasons.DataBind();
    }

    /// <summary>
    /// Uses the selected item's text as a colour name; no selection or empty text falls back to
    /// defaultColor, "White" unless given.
    /// </summary>
    private System.Drawing.Color GetColorFromComboBox(ASPxComboBox comboBox, string defaultColor = "White") {
        var colorName = comboBox.SelectedItem?.Text;
        return string.IsNullOrEmpty(colorName) ? System.Drawing.Color.FromName(defaultColor) : System.Drawing.Color.FromName(colorName);
    }
}
