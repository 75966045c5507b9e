using DevExpress.Web;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.utils;
using Shared = time.track.utils.Shared;

public partial class ScheduleList : BasePageExtended
{
    private void Page_Load(object sender, EventArgs e)
    {
        //Validar Acesso
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalSchedulesRead))
            return;

        loadLanguageResources();

        // The New button check runs only on the first full load, since Visible is kept across
        // postbacks.
        if (!IsCallback)
        {
            if (!IsPostBack)
            {
                AddViewPageAudit("ConsultPlanDaily");

                //Verificar as permissões para botão novo
                if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalSchedulesCreate))
                    ButtonNew.Visible = false;
            }
        }

        // Binding happens on every request, callbacks included, because the grid keeps no data of
        // its own.
        BindGridView();

        //Adicionar a lógica de redirecionamento diretamente no GridView
        ASPxGridView1.JSProperties["cpEditRedirectUrl"] = "ScheduleDetails.aspx?idSchedule=";
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Schedules, time.track.resources.Resources.Localization.Resx.DailyPlans);
        SetActiveMenuItems("ParentSchedules", "DailyPlans");


        //Permissões dos botões editar e eliminar
        ConfigureGridResources(ASPxGridView1, Oids.idFunctionstimetrackPortalSchedulesUpdate, Oids.idFunctionstimetrackPortalSchedulesDelete);

        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.DailyPlans;
        ButtonNew.Text = time.track.resources.Resources.Localization.Resx.New;
    }

    private void BindGridView()
    {
        // The default schedule is hidden from the list so that it can be neither edited nor
        // deleted here.
        ASPxGridView1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.Where(x => x.IdSchedules != Oids.idSchedules).ToList();
        ASPxGridView1.DataBind();
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is always cancelled; rows are removed by hand below and the grid
        // is rebound from the cached list.
        e.Cancel = true;
        var idSchedules = Guid.Parse(e.Keys["IdSchedules"].ToString());

        try
        {
            // Breaks are deleted only after the schedule, so a schedule that stays keeps them; a
            // false result from either call is shown as the schedule being in use.
            if (TimeTrackLogic.Logic.Database.DeleteScheduleDto(idSchedules) && TimeTrackLogic.Logic.Database.DeleteScheduleBreakDtoBySchedule(idSchedules))
            {
                // Both cached lists are pruned only after the database delete succeeds, so the
                // grid and other pages stop offering the removed plan.
                TimeTrackLogic.Logic.AuxiliarTables.Schedules.RemoveAll(x => x.IdSchedules == idSchedules);
                TimeTrackLogic.Logic.EmployeeDetails.ScheduleList.RemoveAll(x => x.IdSchedules == idSchedules);
                BindGridView();
            }
            else
            {
                ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
                ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.TheDailyPlanThatYouWantedToDeleteIsBeingUseAndThereforeCantBeDeleted;
            }
        }
        catch (Exception ex)
        {
            Shared.Log.Error("Error delete schedule: " + idSchedules, ex);
            ASPxGridView1.JSProperties["cpAlertIcon"] = "e";
            ASPxGridView1.JSProperties["cpAlertMessage"] = time.track.resources.Resources.Localization.Resx.ErrorDeleting;
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Schedules/ScheduleDetails.aspx");
    }

    protected void ASPxGridView1_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {
        // Verificar se é a coluna que queremos estilizar (uso do name em vez do FieldName)
        if (e.VisibleIndex >= 0 && e.DataColumn.Name == "colorPreview")
        {
            try
            {
                // Obter a referência do GridView corretamente
                ASPxGridView grid = sender as ASPxGridView;
                if (grid == null) return;

                // Obter a linha de forma segura
                var row = grid.GetRow(e.VisibleIndex) as ScheduleDto;
                if (row == null) return;

                // Aplicar as cores e texto apenas se tivermos valores válidos
                if (row != null)
                {
                    e.Cell.BackColor = row.BackColorAsColor;
                    e.Cell.ForeColor = row.TextColorAsColor;

                    // Construir o texto com verificação de nulo
                    string displayText = "";
                    // The text is "Abbr - Name" when both are present, otherwise whichever one
                    // exists, and empty when neither is.
                    if (!string.IsNullOrEmpty(row.Abbreviation) && !string.IsNullOrEmpty(row.Name))
                        displayText = $"{row.Abbreviation} - {row.Name}";
                    else if (!string.IsNullOrEmpty(row.Abbreviation))
                        displayText = $"{row.Abbreviation} ";
                    else if (!string.IsNullOrEmpty(row.Name))
                        displayText = row.Name ?? "";

                    e.Cell.Text = displayText;
                }
            }
            catch (Exception ex)
            {
                Shared.Log.Error("Error in ASPxGridViewRules_HtmlDataCellPrepared: " + ex.Message, ex);

                // Em caso de erro, definir uma aparência padrão para não quebrar a exibição
                e.Cell.BackColor = System.Drawing.Color.White;
                e.Cell.ForeColor = System.Drawing.Color.Black;
                e.Cell.Text = "Erro ao carregar preview";
            }
        }
    }

}
