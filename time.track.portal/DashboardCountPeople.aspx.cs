using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.framework;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources;
using static time.track.utils.Shared;
using Resources = time.track.resources.Resources;

/// <summary>
/// Occupancy dashboard for the selected access zones, built from today's per-device entry and exit
/// counters.
/// </summary>
public class DashboardCountPeople : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonImport;
    protected ASPxLabel ASPxLabelAccessZones;
    protected ASPxDropDownEdit ASPxDropDownEdit1;
    protected HtmlGenericControl div_count_people;
    protected ASPxLabel ASPxLabelLotation;
    protected ASPxLabel ASPxLabelLotationValue;
    protected ASPxImage ASPxImageEntries;
    protected ASPxLabel ASPxLabelEntries;
    protected ASPxLabel ASPxLabelEntriesValue;
    protected ASPxImage ASPxImageExits;
    protected ASPxLabel ASPxLabelExits;
    protected ASPxLabel ASPxLabelExitsValue;
    protected ASPxLabel ASPxLabelTotal;
    protected ASPxImage ASPxImageGreen;
    protected ASPxImage ASPxImageRed;
    protected ASPxGridView ASPxGridView1;
    protected ASPxLabel ASPxLabelDevice;
    protected ASPxComboBox ASPxComboBoxDevice;
    protected ASPxLabel ASPxLabelnumberEntries;
    protected ASPxSpinEdit ASPxSpinEditnumberEntries;
    protected ASPxLabel ASPxLabelnumberExits;
    protected ASPxSpinEdit ASPxSpinEditnumberExits;
    protected ASPxButton ASPxButtonManualValues;
    protected GenericExport btnExport;

    //lista to guardar a informação da dashboard
    public List<DashboardCountPeopleDto> DashboardCountPeopleList
    {
        get { return GetSessionValue<List<DashboardCountPeopleDto>>("DashboardCountPeopleList"); }
        set { SetSessionValue("DashboardCountPeopleList", value); }
    }

    public List<AccessZoneDto> AccessZoneList
    {
        get { return GetSessionValue<List<AccessZoneDto>>("AccessZoneList"); }
        set { SetSessionValue("AccessZoneList", value); }
    }



    /// <summary>
    /// As in StatisticsList, only the first GET loads data. Postbacks rebind the grid from the
    /// session list.
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionsPortalAccessCountPeopleDashboard))
            return;

        LoadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("EmployeesList");
            LoadInitialData();
            return;
        }

        //bind gridView toda a vez o mantenham se dados
        BindGridView();
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = DashboardCountPeopleList;
        ASPxGridView1.DataBind();
    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.PeopleCounting, Resources.Localization.Resx.Dashboard);
        SetActiveMenuItems("ParentCountPeople", "CountPeopleDashboard");

        ConfigureGridResources(ASPxGridView1);
        ButtonImport.Text = Resources.Localization.Resx.Consult;
    }

    //Obter todas as zonas e devices
    private void LoadInitialData()
    {
        // Zones are kept in session so RefreshData can add up capacities without another query.
        AccessZoneList = TimeTrackLogic.Logic.Database.GetAllAccessZoneDto(true);

        //preenche o multiselect das zonas todas e marca as todas
        ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
        listBox.Items.Clear();
        listBox.DataSource = AccessZoneList;
        listBox.DataBind();
        // Every zone starts selected, so the first RefreshData never hits the "must choose a zone"
        // warning.
        listBox.SelectAll();
        ASPxDropDownEdit1.Text = string.Join(",", AccessZoneList.Select(x => x.Name).ToList());

        ASPxComboBoxDevice.Items.Clear();
        ASPxComboBoxDevice.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
        ASPxComboBoxDevice.ValueField = "idDevices";
        ASPxComboBoxDevice.TextField = "name";
        ASPxComboBoxDevice.DataBind();

        //Atualiza os dados na dashboard (valores de lotação, entradas, saídas e posto)
        RefreshData();
    }

    //butao que atualiza os dados
    protected void ButtonImport_Click(object sender, EventArgs e)
    {
        RefreshData();
    }

    //Atualiza a lista e todos os dados da dashboard (quantidade de entradas, de saidas, etc)
    public void RefreshData()
    {
        try
        {
            ASPxListBox listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // With no zone selected, the previous figures and grid stay as they were.
            if (listBox.SelectedItems.Count == 0)
            {
                ShowAlertBox("Tem de escolher uma zona", "Warning");
                return;
            }
            //Obtém todas as zonas selecionadas
            List<Guid> zoneSelected = listBox.SelectedItems.Cast<DevExpress.Web.ListEditItem>().Select(x => Guid.Parse(x.Value.ToString())).ToList();
            
            //Obtém toda a lista de entradas e saídas (com quantidade) do dia por devices
            DashboardCountPeopleList = TimeTrackLogic.Logic.Database.GetDashboardCountPeopleListDto(DateTime.Now.Date, DateTime.Now, null, zoneSelected);

            //Lotação atualizada
            int fullSeatingCalculated = 0;
            // Capacity is the sum of MaxCapacity over the selected zones. Zones missing from the
            // cached list add 0.
            foreach (Guid idAccessZones in zoneSelected)
            {
                AccessZoneDto accessZone = AccessZoneList.Find(x => x.IdAccessZones == idAccessZones);
                if (accessZone != null)
                {
                    fullSeatingCalculated += accessZone.MaxCapacity;
                }
            }
            //Atualiza a lotação na dashboard
            ASPxLabelLotationValue.Text = fullSeatingCalculated.ToString();

            //variável para verificar se um device já fio percorrido para não guardar varias vezes o valor
            List<Guid> verifyIfDeviceAlreadyHasValue = new List<Guid>();
            // Per device, only the first row met in the list is added to the totals. The counters
            // are cumulative, so the first row is taken to hold that device's running total for
            // the day.
            int numberEntriesTotal = 0;
            int numberExitsTotal = 0;

            //Preencher a lista com a informação se é uma entrada ou uma saída, para a lista do gridView
            if (DashboardCountPeopleList != null && DashboardCountPeopleList.Count > 0)
            {
                for (int i = 0; i < DashboardCountPeopleList.Count; i++)
                {
                    // Each row's own movement is its counter minus that of the next row in the
                    // list for the same device. For example, entries 30 then 22 give 8. The last
                    // row of a device subtracts 0.
                    DashboardCountPeopleDto eachStatus = DashboardCountPeopleList[i];

                    //caso ainda não tenha guardado o valor aumenta a quantidade de entradas ou saidas
                    if (!verifyIfDeviceAlreadyHasValue.Contains(eachStatus.IdDevices))
                    {
                        verifyIfDeviceAlreadyHasValue.Add(eachStatus.IdDevices);
                        numberEntriesTotal += eachStatus.EntryValue;
                        numberExitsTotal += eachStatus.ExitValue;
                    }

                    //value to keep number of entry and exits of the next status if is from the same device
                    int numberEntryNextStatus = 0;
                    int numberExitNextStatus = 0;

                    //vai buscar ao proximo status para verificar se é o mesmo dispositivo
                    for (int j = i + 1; j < DashboardCountPeopleList.Count; j++)
                    {
                        DashboardCountPeopleDto nextStatus = DashboardCountPeopleList[j];
                        //se for o mesmo dispositivo vai buscar o numero de entradas e saídas do próximo status
                        if (nextStatus.IdDevices == eachStatus.IdDevices)
                        {
                            numberEntryNextStatus = nextStatus.EntryValue;
                            numberExitNextStatus = nextStatus.ExitValue;
                            // Only the nearest later row of the same device is used.
                            break;
                        }
                    }

                    //Value does keep increasing (each reset by device starts with zero) so we need to subtract to capture the real entries value
                    int totalEntries = eachStatus.EntryValue - numberEntryNextStatus;
                    // When entries equal exits, MovimentTypeImg and NumberEntryExit keep whatever
                    // values the DTO already had.
                    int totalExists = eachStatus.ExitValue - numberExitNextStatus;

                    //quando tem mais entradas aindica com a 0 a seta de baixo
                    if (totalEntries > totalExists)
                    {
                        //value to know if arrow its entry or exit
                        eachStatus.MovimentTypeImg = 0;

                        //number entry / exit
                        eachStatus.NumberEntryExit = totalEntries;
                    }
                    //quando tem mais saidas aindica com a 1 a seta de cima
                    else if (totalEntries < totalExists)
                    {
                        //value to know if arrow its entry or exit
                        eachStatus.MovimentTypeImg = 1;
                        eachStatus.NumberEntryExit = totalExists;
                    }
                }
            }

            BindGridView();

            //nas entradas desconta-se as saidas ex :(20 - 5 = 15)
            int total = numberEntriesTotal - numberExitsTotal;
            //o valor mínimo que pode ter é zero
            if (total < 0)
            {
                // The displayed total is clamped at 0. The colour check below uses the unclamped
                // difference.
                total = 0;
            }

            //coloca os valores das definições e a imagem verde 
            ASPxLabelEntriesValue.Text = numberEntriesTotal.ToString();
            ASPxLabelExitsValue.Text = numberExitsTotal.ToString();

            //caso esteja dentro da lotação fica verde caso esteja ultrapassada fica vermelho
            if (numberEntriesTotal - numberExitsTotal >= fullSeatingCalculated)
            {
                // Red when occupancy reaches or passes capacity. With no capacity configured (0),
                // red shows as soon as the difference is 0 or more.
                ASPxImageGreen.Visible = false;
                ASPxImageRed.Visible = true;
            }
            else
            {
                ASPxImageGreen.Visible = true;
                ASPxImageRed.Visible = false;
            }

            //Adiciona 0 a esquerda para ficar sempre a aparecer 6 caracteres
            ASPxLabelTotal.Text = total.ToString();
            // Pads to at least six digits, so 42 shows as "000042". Longer numbers are left as
            // they are.
            while (ASPxLabelTotal.Text.Length < 6)
            {
                ASPxLabelTotal.Text = "0" + ASPxLabelTotal.Text;
            }

            //torna visivel no page load, para quando colocar a informação já não aparecer default
            div_count_people.Visible = true;
        }
        catch (Exception ex)
        {
            Log.Error("", ex);
        }
    }

    /// <summary>
    /// Shows one of two template images per data row, chosen from MovimentTypeImg. Errors are only
    /// logged at debug level.
    /// </summary>
    protected void ASPxGridView1_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        try
        {
            if (e.RowType != DevExpress.Web.GridViewRowType.Data)
                return;

            ASPxGridView thisGridView = sender as ASPxGridView;
            //imagem do butao de entrada verde / azul
            Image imageHasDone = (Image)thisGridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageHasDone");
            //imagem do butao de saida verde / azul
            Image imageNotHasDone = (Image)thisGridView.FindRowCellTemplateControl(e.VisibleIndex, null, "ImageNotHasDone");

            //a imagem do verde aparece mas fica invisivel caso não seja ctivado
            imageHasDone.Visible = false;
            imageNotHasDone.Visible = false;


            //caso seja uma seta para cima faz visivel a imagem verde (entrada ativa)
            if (Convert.ToInt32(thisGridView.GetRowValues(e.VisibleIndex, "MovimentTypeImg")) == 0)
            {
                // Only 0 shows the entry image. Any other value, 1 included, shows the exit image.
                imageHasDone.Visible = true;
            }
            //caso seja uma seta para baixo faz visivel a imagem azul (saida ativa)
            else
            {
                imageNotHasDone.Visible = true;
            }
        }
        catch (Exception ex)
        {
            Log.Debug("error in ASPxGridView1_HtmlRowCreated:  " + ex.Message, ex);
        }
    }



    //Vai buscar os valores dos textboxes e chama a função para adicionar os novos dados a tabela .
    protected void ASPxButtonManualValues_Click(object sender, EventArgs e)
    {
        //testa se está selecionado algum dispositivo
        if (ASPxComboBoxDevice.Value == null)
        {
            // A device must be chosen. The spin edits are not checked, and Convert.ToInt32 turns a
            // null value into 0.
            ShowAlertBox(Resources.Localization.Resx.MustChooseDevice, "Error");
            return;
        }

        //faz a adição
        TimeTrackLogic.Logic.Database.AddCountPeopleManualValueDto(new CountPeopleManualValueDto
        {
            IdDevices = Guid.Parse(ASPxComboBoxDevice.Value.ToString()),
            Date = DateTime.Now,
            NumberEntries = Convert.ToInt32(ASPxSpinEditnumberEntries.Value),
            NumberExits = Convert.ToInt32(ASPxSpinEditnumberExits.Value)
        });

        //remove o dispositivo da combo
        ASPxComboBoxDevice.Value = null;

        // After adding a value the combo is cleared, then the dashboard is recomputed, so the
        // manual entry counts as soon as the query returns it.
        ShowAlertBox(Resources.Localization.Resx.SuccessfullyAdded, "Success");

        //atualiza a dashboard com os novos valores
        RefreshData();
    }
}
