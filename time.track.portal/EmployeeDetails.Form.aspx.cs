/*
 * Loads one employee into the form and saves it back. Page_Load checks read access and sets texts
 * on every request. On the first load it binds the departments and fills the editors from the
 * stored record. Save validates the form, then copies the editors onto NewEmployee or the stored
 * record and adds or updates it.
 */
using System;
using time.track.logic;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;

/// <summary>
/// The employee form: opens the employee of ?idEmployee= (a new one without it) and saves its personal data.
/// The number and the name are required; a new employee is refused once the licence's users limit is reached.
/// </summary>
public partial class EmployeeDetails
{
    // The fingerprint and face deletion prompt and its buttons, set by loadLanguageResources.
    protected string deleteFingerPrint, deleteFaces, yes, no;

    /// <summary>
    /// Null when idEmployee is absent or not a Guid: ?idEmployee=12 gives null.
    /// </summary>
    Guid? IdEmployee => Guid.TryParse(Request.QueryString["idEmployee"], out Guid id) ? id : (Guid?)null;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(Oids.idFunctionstimetrackPortalEmployeesRead))
            return;
        // Placed before the postback check, so the texts are set on postbacks too.
        loadLanguageResources();
        if (IsPostBack)
            return;
        ASPxComboBoxDepartment.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DepartmentList;
        ASPxComboBoxDepartment.DataBind();
        // Without idEmployee the form stays empty for a new employee.
        if (Request.QueryString["idEmployee"] == null)
            return;
        // An idEmployee that is present but not a Guid skips the lookup and is reported as not
        // found.
        var employee = IdEmployee.HasValue ? Database.GetEmployeeDto(IdEmployee.Value) : null;
        if (employee == null)
        {
            ShowAlertBox(Resx.Employee + " " + Resx.NotFoundM, "Warning", "EmployeeList.aspx");
            return;
        }
        ASPxTextBoxNumber.Value = employee.Number;
        ASPxTextBoxName.Text = employee.Name;
        ASPxComboBoxDepartment.Value = employee.IdDepartment;
        ASPxRadioButtonListGender.Value = employee.Gender;
        ASPxRadioButtonListMaritalStatus.Value = employee.MaritalStatus;
        ASPxDateEditBirth.Value = employee.DateBirth;
        // An empty stored join date leaves the entry editor blank instead of being decrypted.
        if (!string.IsNullOrEmpty(employee.JoinDate))
            ASPxDateEditEntry.Date = employee.JoinDateDecrypt;
        ASPxTextBoxPrimaveraCode.Text = employee.RhEmployeeNumber;
        ASPxTextBoxAddress.Text = employee.AddressDecrypt;
        ASPxTextBoxPostalCode.Text = employee.PostalCodeDecrypt;
        ASPxTextBoxMobilePhone.Text = employee.PersonalMobilePhoneDecrypt;
        ASPxTextBoxPersonalEmail.Text = employee.PersonalEmailDecrypt;
        ASPxCheckBoxExtraHoursIgnored.Checked = employee.IgnoreExtraHours;
        ASPxCheckBoxHolidaysIgnored.Checked = employee.IgnoreHolidays;
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {
        // The checks run in order (number, name, licence), so one click shows at most one warning.
        if (ASPxTextBoxNumber.Value == null)
        {
            ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.NumberEmployee), "Warning");
            return;
        }
        if (string.IsNullOrWhiteSpace(ASPxTextBoxName.Text))
        {
            ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.Name), "Warning");
            return;
        }
        bool isNew = Request.QueryString["idEmployee"] == null;
        // The limit applies only to new employees. With UsersLimit 50 and 50 employees counted,
        // adding is refused, while editing any of the 50 still saves.
        if (isNew && TimeTrackLogic.Logic.DbMethods.getEmployeesCount() >= fLicence.UsersLimit)
        {
            ShowAlertBox(Resx.ThisLicenseHasReachedTheLimitOfAllowedEmployeesCanNotAddMore, "Warning");
            return;
        }
        var employee = isNew ? NewEmployee() : Database.GetEmployeeDto(IdEmployee ?? Guid.Empty);
        if (employee == null)
        {
            ShowAlertBox(Resx.Employee + " " + Resx.NotFoundM, "Warning", "EmployeeList.aspx");
            return;
        }
        employee.Number = Convert.ToInt32(ASPxTextBoxNumber.Value);
        employee.Name = ASPxTextBoxName.Text.Trim();
        // A department combo without a Guid value keeps the record's department, which for a new
        // employee is NewEmployee's default.
        employee.IdDepartment = ASPxComboBoxDepartment.Value is Guid idDepartment ? idDepartment : employee.IdDepartment;
        // Gender and marital status fall back to the record's current values when the radio lists
        // hold nothing convertible.
        employee.Gender = SharedUtils.GetInt(ASPxRadioButtonListGender.Value, employee.Gender);
        employee.MaritalStatus = SharedUtils.GetInt(ASPxRadioButtonListMaritalStatus.Value, employee.MaritalStatus);
        // Unlike the entry date, a blank birth editor sets the birth date to null.
        employee.DateBirth = ASPxDateEditBirth.Value as DateTime?;
        // A blank entry editor leaves the stored join date unchanged.
        if (ASPxDateEditEntry.Value != null)
            employee.JoinDateDecrypt = ASPxDateEditEntry.Date;
        employee.RhEmployeeNumber = ASPxTextBoxPrimaveraCode.Text;
        employee.AddressDecrypt = ASPxTextBoxAddress.Text;
        employee.PostalCodeDecrypt = ASPxTextBoxPostalCode.Text;
        employee.PersonalMobilePhoneDecrypt = ASPxTextBoxMobilePhone.Text;
        employee.PersonalEmailDecrypt = ASPxTextBoxPersonalEmail.Text;
        employee.IgnoreExtraHours = ASPxCheckBoxExtraHoursIgnored.Checked;
        employee.IgnoreHolidays = ASPxCheckBoxHolidaysIgnored.Checked;

        // On failure the alert names no page to go to, so the entered values stay on the form.
        if (!(isNew ? Database.AddEmployeeDto(employee) : Database.UpdateEmployeeDto(employee)))
        {
            ShowAlertBox(Resx.ErrorSavingToDatabase, "Error");
            return;
        }
        // Runs only after a successful save, before the success alert that names
        // EmployeeList.aspx.
        RefreshEmployeesDepartmentsData();
        ShowAlertBox(Resx.DataSavedSuccessfully, "Success", "EmployeeList.aspx");
    }

    /// <summary>A new employee as Save starts it: enabled, in the default department, with the identity ticket and public-service entry dates and the A1 the imports' add paths give.</summary>
    public static EmployeeDto NewEmployee() => new EmployeeDto
    {
        IdEmployees = Guid.NewGuid(), Enable = true, IdDepartment = Oids.idDepartment,
        IdentityTicketDateDecrypt = DateTime.Now, PublicFunctionJoinDateDecrypt = DateTime.Now, A1 = new DateTime(2100, 12, 31)
    };

    /// <summary>
    /// Leaves without saving, so unsaved edits are dropped.
    /// </summary>
    protected void ButtonBack_Click(object sender, EventArgs e) => Response.Redirect("EmployeeList.aspx");
}
