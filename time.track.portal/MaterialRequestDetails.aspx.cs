/*
 * Shows and edits one material request. On first load it reads the request id from the query
 * string and loads the request, its files and its messages into session-backed properties, then
 * fills the form; if there is no valid id it starts a new request instead. Added messages and
 * uploaded files are appended to the session lists with IsNew set, and the grids are rebound from
 * those lists on every postback or callback. Saving copies the form into the session request,
 * inserts or updates it, and then inserts only the entries flagged IsNew. A file is downloaded by
 * writing its bytes under the downloads folder and opening the matching URL in a new window.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;
using Shared = time.track.utils.Shared;

#endregion

/// <summary>
/// </summary>
public class MaterialRequestDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ButtonBack;
    protected ASPxButton ButtonSave;
    protected ASPxLabel ASPxLabelDep;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelSize;
    protected ASPxTextBox ASPxTextBoxSize;
    protected ASPxLabel ASPxLabelMaterialRequestOptions;
    protected ASPxComboBox ASPxComboBoxMaterialRequestOptions;
    protected ASPxLabel ASPxLabelQuantity;
    protected ASPxTextBox ASPxTextBoxQuantity;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxMemo ASPxMemoDescription;
    protected Label LabelMessages;
    protected ASPxLabel ASPxLabelMessage;
    protected ASPxTextBox ASPxTexTBoxMessage;
    protected ASPxButton ASPxButtonAddMessage;
    protected ASPxGridView ASPxGridViewMaterialRequestMessages;
    protected Label LabelFiles;
    protected ASPxGridView ASPxGridViewMaterialRequestFiles;
    protected ASPxUploadControl UploadControl;

    /// <summary>
    /// "-1" means no request id. Page_Load overwrites this on every request from the query string.
    /// </summary>
    private string idMaterialRequest = "-1";

    /// <summary>
    /// </summary>
    public MaterialRequestDto MaterialRequestDetailsDto
    {
        // Kept in session so the request being edited survives postbacks. Page_Load replaces it on
        // each first load, either with the database record or with a fresh instance flagged IsNew.
        get => GetSessionValue<MaterialRequestDto>("MaterialRequestDetailsDto");
        set => SetSessionValue("MaterialRequestDetailsDto", value);
    }

    /// <summary>
    /// </summary>
    public List<MaterialRequestFileDto> MaterialRequestFileListDto
    {
        // Holds both stored files and uploads flagged IsNew. The uploads reach the database only
        // when the request is saved.
        get => GetSessionValue<List<MaterialRequestFileDto>>("MaterialRequestFileListDto");
        set => SetSessionValue("MaterialRequestFileListDto", value);
    }

    /// <summary>
    /// </summary>
    public List<MaterialRequestMessageDto> MaterialRequestMessageListDto
    {
        get => GetSessionValue<List<MaterialRequestMessageDto>>("MaterialRequestMessageListDto");
        set => SetSessionValue("MaterialRequestMessageListDto", value);
    }

    /// <summary>
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess()) return;
        loadLanguageResources();

        // If the query value is missing, it falls back to "-1", which the first-load branch treats
        // as a new request.
        idMaterialRequest = Request.QueryString["idMaterialRequest"] != null
            ? Request.QueryString["idMaterialRequest"]
            : "-1";

        // Data is reloaded and session state reset only on the first GET. Postbacks and callbacks
        // only rebind the grids from session, so uploads and messages not yet saved are kept.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("MaterialRequest");
            // This must run before BindDetails. It resets the session lists and binds the option
            // combo items that BindDetails later selects by value.
            loadInitialData();

            // A value that is not a Guid, such as "abc", opens an empty new request instead of
            // raising an error.
            if (idMaterialRequest != "-1" && idMaterialRequest != null && Guid.TryParse(idMaterialRequest, out var id))
                BindDetails(id);
            else MaterialRequestDetailsDto = new MaterialRequestDto { IsNew = true };
        }
        else
        {
            BindGridView();
        }
    }

    private void loadLanguageResources()
    {
        // Update breadcrumb
        UpdateBreadcrumbText(Resx.Employees, Resx.MaterialRequest);
        SetActiveMenuItems("ParentEmployees", "MaterialRequest");
        ConfigureGridResources(ASPxGridViewMaterialRequestFiles);
        ConfigureGridResources(ASPxGridViewMaterialRequestMessages);

        PageHeaderLabel.Text = Resx.MaterialRequest;
        ASPxLabelDep.Text = "*" + Resx.Department + "/" + Resx.Employee + ":";
        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;

        LabelFiles.Text = Resx.File;
        LabelMessages.Text = Resx.Messages;
        ASPxLabelMessage.Text = Resx.Message + ":";
        ASPxLabelDescription.Text = Resx.Description + ":";
        ASPxButtonAddMessage.Text = Resx.Add;
    }


    private void BindGridView()
    {
        // The IdEmployees combo column gets the employee table as its data source before the grid
        // binds. If the grid has no such column, this step is skipped.
        var messageColumn =
            ASPxGridViewMaterialRequestMessages.Columns.OfType<GridViewDataComboBoxColumn>()
                .FirstOrDefault(c => c.FieldName == "IdEmployees");

        if (messageColumn != null)
            messageColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Employees;
        ASPxGridViewMaterialRequestFiles.DataSource = MaterialRequestFileListDto;
        ASPxGridViewMaterialRequestFiles.DataBind();
        
        ASPxGridViewMaterialRequestMessages.DataSource = MaterialRequestMessageListDto;
        ASPxGridViewMaterialRequestMessages.DataBind();
    }

    private void BindDetails(Guid id)
    {
        MaterialRequestDetailsDto = TimeTrackLogic.Logic.Database.GetMaterialRequestDto(id);

        // If no record comes back, the form stays empty and the file and message lists stay the
        // empty ones created by loadInitialData.
        if (MaterialRequestDetailsDto is null) return;

        ASPxMemoDescription.Text = MaterialRequestDetailsDto.Description;
        ASPxTextBoxSize.Text = MaterialRequestDetailsDto.Size;
        ASPxTextBoxQuantity.Text = MaterialRequestDetailsDto.Quantity;

        // The option combo is only set when the request has an option, so otherwise it stays
        // unselected.
        if (MaterialRequestDetailsDto.IdMaterialRequestOptions != null)
            ASPxComboBoxMaterialRequestOptions.Value = MaterialRequestDetailsDto.IdMaterialRequestOptions.Value;

        // These lists replace the empty ones from loadInitialData. Entries loaded here are not
        // flagged IsNew by this page, so saving does not insert them again.
        MaterialRequestFileListDto =
            TimeTrackLogic.Logic.Database.GetMaterialRequestFileListDtoByMaterialRequest(MaterialRequestDetailsDto
                .IdMaterialRequest);

        MaterialRequestMessageListDto =
            TimeTrackLogic.Logic.Database.GetMaterialRequestMessageListDtoByMaterialRequest(MaterialRequestDetailsDto
                .IdMaterialRequest);

        BindGridView();

        // The requesting employee is focused in the selection tree only when that employee is in
        // the current user's employee list.
        var employee = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x =>
            x.IdEmployees == MaterialRequestDetailsDto.IdEmployees);
        if (employee != null)
            SelectionTree.SetFocusedNode(employee.IdEmployees, employee.Name);
    }

    /// <summary>
    ///     load Initial Data-
    /// </summary>
    private void loadInitialData()
    {
        UpdateTempPath();
        MaterialRequestMessageListDto = new List<MaterialRequestMessageDto>();
        MaterialRequestFileListDto = new List<MaterialRequestFileDto>();

        // Users with the data-only role do not get the department/employee picker. On save,
        // ButtonNew_Click assigns the logged-in employee for them instead.
        if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
        {
            ASPxLabelDep.Visible = false;
            SelectionTree.DdNodes.Visible = false;
            SelectionTree.TreeDeps.Visible = false;
        }

        ASPxComboBoxMaterialRequestOptions.Items.Clear();
        // Only enabled options are offered in the combo.
        ASPxComboBoxMaterialRequestOptions.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MaterialRequestOptions
            .Where(x => x.Enable).ToList();
        ASPxComboBoxMaterialRequestOptions.DataBind();
    }

    /// <summary>
    ///     Save material request.
    /// </summary>
    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        try
        {
            // This matches the role split in loadInitialData: data-only users are always saved as
            // the logged-in employee, and other users must have a focused tree node.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                MaterialRequestDetailsDto.IdEmployees = TimeTrackLogic.LoggedIdEmployees;
            }
            else
            {
                var node = SelectionTree.GetFocusedNode();
                if (node == null)
                {
                    ShowAlertBox(Resx.YouMustSelectTheEmployeeYouWantToLook);
                    return;
                }

                MaterialRequestDetailsDto.IdEmployees = node.Id;
            }

            // Quantity and option are enforced only when this parameter is on. Otherwise both may
            // be left blank.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredMaterialRequestOptions)
            {
                if (string.IsNullOrEmpty(ASPxTextBoxQuantity.Text))
                {
                    ShowAlertBox(Resx.YouMustSelectQuantity);
                    return;
                }

                if (ASPxComboBoxMaterialRequestOptions.SelectedItem is null)
                {
                    ShowAlertBox(Resx.YouMustSelectMaterialRequestOption);
                    return;
                }
            }

            MaterialRequestDetailsDto.Description = ASPxMemoDescription.Text;
            MaterialRequestDetailsDto.Size = ASPxTextBoxSize.Text;
            MaterialRequestDetailsDto.Quantity = ASPxTextBoxQuantity.Text;
            // If no option is selected, or its value is not a Guid, the existing
            // IdMaterialRequestOptions is kept rather than cleared.
            if (Guid.TryParse(ASPxComboBoxMaterialRequestOptions.SelectedItem?.Value?.ToString(),
                    out var idMaterialRequestOptions))
                MaterialRequestDetailsDto.IdMaterialRequestOptions = idMaterialRequestOptions;

            // IsNew chooses insert or update. It is true for requests created in Page_Load; for
            // loaded records it is whatever the database DTO carries.
            if (MaterialRequestDetailsDto.IsNew)
            {
                if (!TimeTrackLogic.Logic.Database.AddMaterialRequestDto(MaterialRequestDetailsDto))
                {
                    ShowAlertBox(Resx.ErrorProcessingOrder);
                    return;
                }
            }
            else
            {
                if (!TimeTrackLogic.Logic.Database.UpdateMaterialRequestDto(MaterialRequestDetailsDto))
                {
                    ShowAlertBox(Resx.ErrorProcessingOrder);
                    return;
                }
            }


            // Only messages added during this session (IsNew) are inserted, so loaded messages are
            // not duplicated. These inserts run only after the request itself has saved
            // successfully.
            foreach (var materialMessage in from materialMessage in MaterialRequestMessageListDto
                     where materialMessage.IsNew
                     select materialMessage)
                TimeTrackLogic.Logic.Database.AddMaterialRequestMessageDto(materialMessage);


            // The same rule applies to files: only uploads flagged IsNew are inserted, each with
            // the bytes held in the session list.
            foreach (var materialRequestFile in from materialRequestFile in MaterialRequestFileListDto
                     where materialRequestFile.IsNew
                     select materialRequestFile)
                TimeTrackLogic.Logic.Database.AddMaterialRequestFileDto(materialRequestFile);

            // The success message differs for create and update, and both pass the list page as
            // the third argument.
            if (MaterialRequestDetailsDto.IsNew)
                ShowAlertBox(Resx.OrderCreatedSuccessfully, "Success", "MaterialRequestList.aspx");
            else ShowAlertBox(Resx.RequestUpdatedSuccessfully, "Success", "MaterialRequestList.aspx");
        }
        catch (Exception ex)
        {
            // Any exception from validation or the database calls is logged and shown to the user
            // as the generic processing error.
            Shared.Log.Error("Error add MaterialRequest", ex);

            ShowAlertBox(Resx.ErrorProcessingOrder);
        }
    }


    /// <summary>
    ///     Back to Lists.
    /// </summary>
    protected void ButtonCancel_Click(object sender, EventArgs e)
    {
        Page.Response.Redirect("MaterialRequestList.aspx");
    }

    /// <summary>
    /// </summary>
    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        try
        {
            // The command argument is the file's Guid as text. If it does not parse, Guid.Parse
            // throws inside the lookup, and the catch below logs it.
            var idMaterialRequestFiles = e.CommandArgument.ToString();

            var materialRequestFile =
                MaterialRequestFileListDto.FirstOrDefault(x =>
                    x.IdMaterialRequestFiles == Guid.Parse(idMaterialRequestFiles));

            if (materialRequestFile != null)
            {
                var byteArray = materialRequestFile.FileBytes;
                // The file is written to DownloadsPath\{file id}\{name}, so files with the same
                // name do not collide. Path.GetFileName strips any folders from the stored name.
                // For example, a file named "a.pdf" ends up at DownloadsUrl + id + "/a.pdf".
                var path = Path.Combine(TimeTrackLogic.DownloadsPath, idMaterialRequestFiles,
                    Path.GetFileName(materialRequestFile.FileName));

                Utils.EnsureDirectoryExists(path);
                // FileMode.Create overwrites an earlier copy of the same download.
                var stream = new FileStream(path, FileMode.Create);
                stream.Write(byteArray, 0, byteArray.Length);
                stream.Close();

                var file = new FileInfo(path);

                if (file.Exists)
                {
                    var url = TimeTrackLogic.DownloadsUrl + idMaterialRequestFiles + "/" + file.Name;

                    // The URL is encoded as a JavaScript string before it is embedded in the
                    // window.open call.
                    string script = @"window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank');";

                    ScriptManager.RegisterStartupScript(this, GetType(),
                        "OpenWindow", script, true);
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are only logged, and the user gets no message.
            Shared.Log.Error("Error download file from server: " + ex.Message, ex);
        }
    }

    /// <summary>
    ///     Upload File on Grid View
    /// </summary>
    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        // Invalid uploads are ignored without any feedback.
        if (e.IsValid)
        {
            var fileName = Path.GetFileName(e.UploadedFile.FileName);
            // A copy is saved under tempPath, which loadInitialData set up through UpdateTempPath,
            // and it overwrites a file with the same name. The bytes are also kept in the session
            // list for the later save.
            var fullPath = tempPath + "\\" + fileName;
            e.UploadedFile.SaveAs(fullPath, true);

            MaterialRequestFileListDto.Add(new MaterialRequestFileDto
            {
                FileName = fileName, FileBytes = e.UploadedFile.FileBytes,
                IdMaterialRequest = MaterialRequestDetailsDto.IdMaterialRequest, IsNew = true
            });

            // The grid is rebound so the callback shows the new file, and "Success" is returned to
            // the client as callback data.
            BindGridView();

            e.CallbackData = "Success";
        }
    }

    protected void ASPxButtonAddMessage_Click(object sender, EventArgs e)
    {
        // The message is tagged with the current employee and stays in session until the request
        // is saved.
        MaterialRequestMessageListDto.Add(new MaterialRequestMessageDto
        {
            IdMaterialRequest =
                MaterialRequestDetailsDto.IdMaterialRequest,
            IdEmployees = TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, Message = ASPxTexTBoxMessage.Text,
            IsNew = true
        });

        BindGridView();
    }
}
