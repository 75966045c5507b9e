/*
 * Creates or edits a warning (quick announcement) with a title, body, publish date, recipient
 * employees and attached documents. On the first request the page checks access and create/update
 * rights, starts empty session lists and, when the idWarning query value parses, loads the stored
 * warning, its recipients and its documents. Later postbacks and callbacks only rebind the
 * documents grid from the session list. Uploads, grid inserts and deletes change only that list,
 * through IsNew and IsDeleted flags. Nothing is written until the save handler stores the warning,
 * then runs SaveFiles and SaveEmployees, and for new warnings may email the recipients.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using time.track.logic;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

public partial class WarningDetails : BasePageExtended 
{
   #region Properties
    /// <summary>
    /// Documents shown in the grid, kept in session under a fixed key. Removing a document sets
    /// IsDeleted instead of dropping the entry, so SaveFiles can still see it and delete the stored
    /// row.
    /// </summary>
    public List<WarningDocumentDto> WarningDocumentDtoList
    {
        get { return GetSessionValue<List<WarningDocumentDto>>("WarningDocumentDtoList"); }
        set { SetSessionValue("WarningDocumentDtoList", value); }
    }

    /// <summary>
    /// Recipient rows as stored in the database, or empty for a new warning. SaveEmployees diffs
    /// the current selection against this list, so it must hold the stored state, not the tree's
    /// current state.
    /// </summary>
    public List<EmployeeWarningDto> EmployeeWarningDtoList
    {
        get { return GetSessionValue<List<EmployeeWarningDto>>("EmployeeWarningDtoList"); }
        set { SetSessionValue("EmployeeWarningDtoList", value); }
    }

    /// <summary>
    /// Full temp path of the file last uploaded through ASPxUploadDocument. RowValidating requires
    /// it, and RowInserting reads the file and clears it.
    /// </summary>
    public string WarningDocumentFileName
    {
        get { return GetSessionValue<string>("WarningDocumentFileName"); }
        set { SetSessionValue("WarningDocumentFileName", value); }
    }

   #endregion

   #region Events
    
    /// <summary>
    /// Labels are set on every request because their text comes from code. Everything else on the
    /// first request runs once. On later requests only the grid is rebound, so its data source is
    /// set again from the session list.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Check User Access
        if (!ValidateUserAccess()) return;
        loadLanguageResources();
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("QuickAnnouncements", string.Empty);
            InitData();
            // Only a missing idWarning means "new". A value that is present but not a GUID counts
            // as an edit and is rejected below.
            bool isNew = Request.QueryString["idWarning"] == null;
            // Check if the current user is allowed to operate on this page
            if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalWarningsCreate) & isNew) || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalWarningsUpdate) && !isNew))
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
                return;
            }
            UpdateTempPath();
            if (!isNew)
            {
                Guid idWarning;
                // A value such as "abc" fails TryParse and ends with an alert that returns to
                // WarningList.aspx.
                if (Guid.TryParse(Request.QueryString["idWarning"], out idWarning))
                {
                    WarningDto warningDto = TimeTrackLogic.Logic.Database.GetWarningDto(idWarning);
                    if (warningDto == null)
                    {
                        ShowAlertBox(time.track.resources.Resources.Localization.Resx.Buzzer + " " + time.track.resources.Resources.Localization.Resx.NotFoundF, "Warning", "WarningList.aspx");
                        return;
                    }
                    BindDetails(warningDto);   
                }
                else
                {
                    ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheIdIsNotValid, "Warning", "WarningList.aspx");
                    return;
                }
            }
        }
        else
        {
            BindGridView();
        }
    }

    /// <summary>
    /// Filtering out IsDeleted hides soft-deleted documents while keeping them in the session list
    /// for SaveFiles.
    /// </summary>
    private void BindGridView()
    {
        ASPxGridView1.DataSource = WarningDocumentDtoList.Where(x => !x.IsDeleted).ToList();
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// The title and publication date labels get a leading asterisk; the other labels get only a
    /// colon.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.Messages, time.track.resources.Resources.Localization.Resx.QuickAnnouncements);
        SetActiveMenuItems("ParentMessages", "QuickAnnouncements");
        PageHeaderLabel.Text = time.track.resources.Resources.Localization.Resx.QuickAnnouncements;
        ASPxLabel6.Text = time.track.resources.Resources.Localization.Resx.Department + ":";
        ASPxLabel1.Text = "*"+time.track.resources.Resources.Localization.Resx.Title + ":";
        ASPxLabel4.Text ="*" + time.track.resources.Resources.Localization.Resx.PublicationDate + ":";
        ASPxLabel2.Text = time.track.resources.Resources.Localization.Resx.MessageBody + ":";
        ButtonSave.Text = time.track.resources.Resources.Localization.Resx.Save;
        ButtonBack.Text = time.track.resources.Resources.Localization.Resx.Back;
        ASPxCheckBoxSendEmail.Text = time.track.resources.Resources.Localization.Resx.SendEmail;
        ConfigureGridResources(ASPxGridView1);
    }

   #endregion

   #region Methods

    /// <summary>
    /// Quotes are stripped here in the same way as on save. Recipient ids are turned into tree
    /// selections by looking up names in AuxiliarTables.Employees, and ids not found there are left
    /// out of the selection. The stored documents then replace the session list and are bound to
    /// the grid.
    /// </summary>
    private void BindDetails(WarningDto warningDto)
    {
        ASPxTextBoxTitle.Text = warningDto.Title.Replace("\"", "").Replace("'", "");
        ASPxMemo1.Text = warningDto.Description.Replace("\"", "").Replace("'", "");
        ASPxDateEditDatePublish.Date = warningDto.PublishDate;
        EmployeeWarningDtoList = Database.GetEmployeeWarningListDtoByWarning(warningDto.IdWarnings);
        List<TreeDto> customSelectionList = new List<TreeDto>();
        if (EmployeeWarningDtoList != null && EmployeeWarningDtoList.Count > 0)
        {
            // ToDictionary throws if two employee rows share an IdEmployees.
            var employeeDict = AuxiliarTables.Employees.ToDictionary(row => row.IdEmployees,row => row.Name);
            foreach (var employeeWarning in EmployeeWarningDtoList)
            {
                if (employeeDict.TryGetValue(employeeWarning.IdEmployees, out var employeeName))
                {
                    customSelectionList.Add(new TreeDto
                    {
                        Id = employeeWarning.IdEmployees,
                        Name = employeeName
                    });
                }
            }
        }

        SelectionTree.SetCustomSelection(customSelectionList);
        WarningDocumentDtoList = Database.GetWarningDocumentListDtoByWarning(warningDto.IdWarnings);
        BindGridView();
    }

    /// <summary>
    /// Today's date is the default publish date. The empty lists let a new warning save with no
    /// existing recipients or documents to diff against.
    /// </summary>
    private void InitData()
    {
        ASPxDateEditDatePublish.Date = DateTime.Now.Date;
        WarningDocumentDtoList = new List<WarningDocumentDto>();
        EmployeeWarningDtoList = new List<EmployeeWarningDto>();
    }

    /// <summary>
    /// Page_Load checks rights only on the first request, so the check is repeated here before any
    /// write. Validation runs in this order: title, body, then at least one selected employee.
    /// CompareTo(string.Empty) == 0 is true only for "", so whitespace-only text passes.
    /// </summary>
    protected void ButtonAddNewWarning_Click(object sender, EventArgs e)
    {
        bool newWarning = Request.QueryString["idWarning"] == null;
        if ((!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalWarningsCreate) && newWarning) || (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalWarningsUpdate) && !newWarning))
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouAreNotAllowedToAccessThisPage, "Warning", TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
            return;
        }
        if (ASPxTextBoxTitle.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleaseEnterATitleInTheNotice, "Info");
            return;
        }
        if (ASPxMemo1.Text.CompareTo(string.Empty) == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.PleasePutABodyInTheMessage, "Info");
            return;
        }

        List<Guid> employeesSelected = SelectionTree.GetSelectedEmployees();
        if (employeesSelected.Count == 0)
        {
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.YouMustSelectAnEmployee, "Warning");
            return;
        }
        
        // For a new warning the query value is null. The parsed id is not used in that case
        // because a fresh WarningDto is created.
        Guid idWarning = SharedUtils.GetGuid(Request.QueryString["idWarning"]);
        WarningDto warningDto = newWarning ? new WarningDto() : TimeTrackLogic.Logic.Database.GetWarningDto(idWarning);
        // Double and single quotes are removed from the title and body before storing, e.g. It's
        // "urgent" becomes Its urgent.
        warningDto.Title = ASPxTextBoxTitle.Text.Replace("\"", "").Replace("'", "");
        warningDto.Description = ASPxMemo1.Text.Replace("\"", "").Replace("'", "");
        warningDto.PublishDate = ASPxDateEditDatePublish.Date.Date;
        bool result;
        if (newWarning)
            result = TimeTrackLogic.Logic.Database.AddWarningDto(warningDto);
        else
            result = TimeTrackLogic.Logic.Database.UpdateWarningDto(warningDto);
        // Documents and recipients are written only after the warning itself is saved, using its
        // IdWarnings. Email goes out only for new warnings.
        if (result)
        {
            SaveFiles(employeesSelected, warningDto.IdWarnings);
            SaveEmployees(employeesSelected, warningDto.IdWarnings);
            if (newWarning)
            {
                SendEmail(employeesSelected, warningDto.Title, warningDto.Description);
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.NoticeWillComeIntoForceOnTheDay + " " + warningDto.PublishDate.Date.ToString("yyyy-MM-dd") + "!", "Success", "WarningList.aspx");
            }
            else
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.DataUpdatedSuccessfully, "Success", "WarningList.aspx");
            }
        }
        else
        {
            if (newWarning)
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.ErrorAddingWarning, "Error");
            else
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.Warning, "Error");
        }
    }

    /// <summary>
    /// Set difference in both directions. Example: stored {A, B} and selected {B, C} adds a row for
    /// C and deletes the row for A, while B is left as it is. Duplicates in the selection are added
    /// only once per matching check against the stored set.
    /// </summary>
    private void SaveEmployees(List<Guid> employeesSelected, Guid idWarnings)
    {
        var selectedIds = new HashSet<Guid>(employeesSelected);
        var existingIds = new HashSet<Guid>(EmployeeWarningDtoList.Select(x => x.IdEmployees));

        List<Guid> toAdd = employeesSelected.Where(x => !existingIds.Contains(x)).ToList();
        List<EmployeeWarningDto> toDelete = EmployeeWarningDtoList.Where(x => !selectedIds.Contains(x.IdEmployees)).ToList();

        foreach (Guid id in toAdd)
        {
            TimeTrackLogic.Logic.Database.AddEmployeeWarningDto(new EmployeeWarningDto()
            {
                IdWarnings = idWarnings,
                IdEmployees = id
            });
        }

        foreach (EmployeeWarningDto item in toDelete)
        {
            TimeTrackLogic.Logic.Database.DeleteEmployeeWarningDto(item.IdEmployeeWarnings);
        }
    }

    /// <summary>
    /// Each document takes one of four paths. A new, not-deleted document is inserted and linked to
    /// every selected employee. A deleted document has its row and its employee links deleted; an
    /// unsaved upload removed before saving also takes this path. An edited stored document is
    /// updated and its links are re-diffed against the selection. Any other stored document, links
    /// included, is left unchanged.
    /// </summary>
    private void SaveFiles(List<Guid> employeesSelected, Guid idWarnings)
    {
        foreach (var document in WarningDocumentDtoList)
        {
            if (document.IsNew && !document.IsDeleted)
            {
                document.IdWarnings = idWarnings;
                Database.AddWarningDocumentDto(document);
                foreach (Guid id in employeesSelected)
                {
                    // The link uses the document's IdWarningsDocuments as it stands after
                    // AddWarningDocumentDto.
                    Database.AddWarningDocumentEmployeeDto(new WarningDocumentEmployeeDto()
                    {
                        IdWarningsDocuments = document.IdWarningsDocuments,
                        IdEmployees = id,
                        
                    });
                }
            }
            else
            {
                if (document.IsDeleted)
                {
                    Database.DeleteWarningDocumentDto(document.IdWarningsDocuments);
                    // The document row is deleted first, then every employee link for it.
                    Database.DeleteWarningDocumentEmployeeDtoByWarningDocument(document.IdWarningsDocuments);
                }
                else if (document.IsEdited)
                {
                    Database.UpdateWarningDocumentDto(document);
                    // Same add/delete diff as SaveEmployees, applied to this document's links:
                    // employees newly selected gain a link, and unselected ones lose theirs.
                    List<WarningDocumentEmployeeDto> employeeWarningDocuments = Database.GetWarningDocumentEmployeeListDtoByWarningDocument(document.IdWarningsDocuments);
                    var selectedIds = new HashSet<Guid>(employeesSelected);
                    var existingIds = new HashSet<Guid>(employeeWarningDocuments.Select(x => x.IdEmployees));

                    List<Guid> toAdd = employeesSelected.Where(x => !existingIds.Contains(x)).ToList();
                    List<WarningDocumentEmployeeDto> toDelete = employeeWarningDocuments.Where(x => !selectedIds.Contains(x.IdEmployees)).ToList();

                    foreach (Guid id in toAdd)
                    {
                        TimeTrackLogic.Logic.Database.AddWarningDocumentEmployeeDto(new WarningDocumentEmployeeDto()
                        {
                            IdWarningsDocuments = document.IdWarningsDocuments,
                            IdEmployees = id
                        });
                    }

                    foreach (WarningDocumentEmployeeDto item in toDelete)
                    {
                        TimeTrackLogic.Logic.Database.DeleteWarningDocumentEmployeeDto(item.Id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only when the send-email box is checked. The company email is preferred, and the
    /// personal email is used when the company one is "". Employees missing from
    /// AuxiliarTables.Employees, or with both emails empty, are skipped.
    /// </summary>
    private void SendEmail(List<Guid> employeesSelected, string title, string description)
    {
        if (ASPxCheckBoxSendEmail.Checked)
        {
            foreach (Guid idEmployee in employeesSelected)
            {
                EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee!=null)
                {
                    string emailTo = employee.CompanyEmailDecrypt;
                    if (emailTo == "")
                        emailTo = employee.PersonalEmailDecrypt;
                    if (emailTo != "")
                        Core.AddAlertEmailToEmployee(Guid.Empty, emailTo, title, description, string.Empty,false,false,false);
                }
            }
        }
    }

    /// <summary>
    /// Depth-first recursion: the children of a row are the rows whose idFather equals that row's
    /// idDepartment. Each node shows the name, keeps the department id in Name, and starts
    /// expanded.
    /// </summary>
    public void PopulateTree(DataRow dr, TreeViewNode pNode, DataTable loggedEmployeeDepartments)
    {
        //Retrieve all children of the current node
        foreach (DataRow chldDr in loggedEmployeeDepartments.Select("idFather = '" + dr["idDepartment"] + "'"))
        {
            //Add the child node
            TreeViewNode chldNode = new TreeViewNode(chldDr["name"].ToString());
            chldNode.Name = chldDr["idDepartment"].ToString();
            chldNode.Expanded = true; // expand all nodes
            pNode.Nodes.Add(chldNode);
            //Recursive call to populate the children of the current node
            PopulateTree(chldDr, chldNode, loggedEmployeeDepartments);
        }
    }

    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Warnings/WarningList.aspx");
    }
    /// <summary>
    /// The client receives the saved file name, or an empty string when the upload was invalid.
    /// </summary>
    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    /// <summary>
    /// Path.GetFileName drops any client-side folders for the temp path, while DocumentName keeps
    /// FileName as sent. The temp file is overwritten if it exists. If the session list is null,
    /// the file is saved but not added to the grid.
    /// </summary>
    string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
            return string.Empty;

        string fileName = Path.GetFileName(uploadedFile.FileName);
        string tempFilePath = tempPath + "\\" + fileName;

        uploadedFile.SaveAs(tempFilePath, true);

        if (WarningDocumentDtoList != null)
        {
            WarningDocumentDtoList.Add(new WarningDocumentDto()
            {
                DocumentBytes = uploadedFile.FileBytes,
                DocumentName = uploadedFile.FileName,
                IsNew = true
            });
            BindGridView();
        }
        
        return fileName;
    }
    
    /// <summary>
    /// Looks up the document by the clicked row's key and writes its bytes to
    /// DownloadsPath/{id}/{name}. It then passes the matching URL to the client through the
    /// cpOpenWindowUrl JS property. A document with no bytes produces no URL.
    /// </summary>
    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        if(e.ButtonID == "processOnServerDownloadButton")
        {
            Guid idWarningsDocuments = SharedUtils.GetGuid(ASPxGridView1.GetRowValues(e.VisibleIndex, "IdWarningsDocuments"));
            var warningsDocument = WarningDocumentDtoList.FirstOrDefault(x => x.IdWarningsDocuments == idWarningsDocuments);
            if (warningsDocument != null && warningsDocument.DocumentBytes != null && warningsDocument.DocumentBytes.Length > 0)
            {
                // Save in downloads folder
                string path = Path.Combine(TimeTrackLogic.DownloadsPath, $"{idWarningsDocuments.ToString()}", Path.GetFileName(warningsDocument.DocumentName));
                Utils.EnsureDirectoryExists(path);
                FileStream fs = new FileStream(path, FileMode.Create);
                fs.Write(warningsDocument.DocumentBytes, 0, warningsDocument.DocumentBytes.Length);
                fs.Close();
                FileInfo fi = new FileInfo(path);
                if (fi.Exists)
                {
                    string url = $"{TimeTrackLogic.DownloadsUrl}{idWarningsDocuments}/{fi.Name}";
                    ASPxGridView1.JSProperties["cpOpenWindowUrl"] = url;
                }
            }
        }   
    }

    #region GridView
    /// <summary>
    /// The grid's own insert is always cancelled. The row is built from the file ASPxUploadDocument
    /// recorded, read fully into DocumentBytes. The recorded path is cleared only when the file
    /// exists, so the next insert needs a new upload. If the file is gone, nothing is added.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, DevExpress.Web.Data.ASPxDataInsertingEventArgs e)
    {
        var warningsDocument = new WarningDocumentDto()
        {
            IsNew = true
        };
        if (!string.IsNullOrEmpty(WarningDocumentFileName))
        {
            warningsDocument.DocumentBytes = new byte[0];
            if (File.Exists(WarningDocumentFileName))
            {
                warningsDocument.DocumentName = Path.GetFileName(WarningDocumentFileName);
                FileStream fs = new FileStream(WarningDocumentFileName, FileMode.Open);
                warningsDocument.DocumentBytes = new byte[fs.Length];
                fs.Read(warningsDocument.DocumentBytes, 0, (int)fs.Length);
                fs.Close();
                WarningDocumentFileName = string.Empty;
                WarningDocumentDtoList.Add(warningsDocument);
                BindGridView();
            }
        }
        
        // Cancelling stops the grid from inserting into its data source, and CancelEdit closes the
        // edit form.
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
    }
    /// <summary>
    /// Soft delete: the entry stays in the session list flagged IsDeleted. Cancelling keeps the
    /// grid from deleting from its data source. The cast throws if the key is not a Guid.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        Guid id = (Guid)e.Keys["IdWarningsDocuments"];
        WarningDocumentDto warningDocument = WarningDocumentDtoList.FirstOrDefault(x => x.IdWarningsDocuments == id);
        if (warningDocument!=null)
            warningDocument.IsDeleted = true;
        e.Cancel = true;
        BindGridView();
    }

    /// <summary>
    /// Rejects the new row when no document has been uploaded yet, so RowInserting is not reached
    /// without a recorded file path.
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, DevExpress.Web.Data.ASPxDataValidationEventArgs e)
    {
        if (string.IsNullOrEmpty(WarningDocumentFileName))
        {
            e.Errors[ASPxGridView1.Columns["DocumentName"]] = "Campo obrigatório";
            e.RowError += "O campo '" + ASPxGridView1.Columns["DocumentName"].Caption + "' é obrigatório. ";
        }
    }

    /// <summary>
    /// Records the saved temp path for RowValidating and RowInserting. The original file name is
    /// returned to the client as callback data.
    /// </summary>
    protected void ASPxUploadDocument_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        if (e.UploadedFile.IsValid)
        {
            string fileName = System.IO.Path.GetFileName(e.UploadedFile.FileName);
            string filePath = System.IO.Path.Combine(tempPath, fileName);
            e.UploadedFile.SaveAs(filePath);
            WarningDocumentFileName = filePath;
            e.CallbackData = e.UploadedFile.FileName;
        }
    }
    #endregion
   #endregion


}
