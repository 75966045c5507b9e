/*
 * Fills the employee details page's visible text from localized resource strings, covering labels,
 * buttons, check boxes, radio-list items, tab captions, tooltips and a few string members of the
 * page. The single private method reads each string from Resources.Localization.Resx and assigns
 * it to a control of this partial page class, usually adding a colon to field captions. Radio-list
 * items and tab pages are matched by fixed Value or Name strings, so their translation depends on
 * those identifiers staying exactly as written in the markup. All steps run in one try block whose
 * catch only logs, so a failing step leaves every later control with the text it already had.
 */
using System;
using time.track.resources;
using Resources = time.track.resources.Resources;

public partial class EmployeeDetails : BasePageExtended {
    #region MétodosAuxiliares

    /// <summary>
    /// Load all language resources to current language
    /// </summary>
    private void loadLanguageResources() {
        // The whole body is one protected region. If any property read or assignment throws,
        // control goes straight to the catch at the end and every assignment after the failing one
        // is skipped. The exception is not rethrown, so the page keeps rendering with a mix of
        // translated and untranslated text.
        try {
            // The same Employees entry is passed as both arguments. How UpdateBreadcrumbText uses
            // each one is decided by that method, not here.
            this.UpdateBreadcrumbText(Resources.Localization.Resx.Employees, Resources.Localization.Resx.Employees);
            // Both arguments are literal identifiers rather than resource strings. They are the
            // same in every language and are not touched by the translation done in the rest of
            // this method.
            SetActiveMenuItems("ParentEmployees", "Employees");
            // The header reuses the Employees entry already given to the breadcrumb, so editing
            // that one resource entry changes all three texts together.
            this.PageHeaderLabel.Text = Resources.Localization.Resx.Employees;
            // The asterisk and the trailing colon are fixed characters placed around the
            // translated word, so translators supply only the word. A NumberEmployee value of
            // "Employee No", for example, gives the caption "*Employee No:".
            this.ASPxLabelNum.Text = "*" + Resources.Localization.Resx.NumberEmployee + ":";
            this.ASPxLabelName.Text = "*" + Resources.Localization.Resx.Name + ":";
            // Most captions below follow the same resource-plus-colon pattern. In C#,
            // concatenating a null string with ":" yields ":", so if a resource property returned
            // null the caption would show a bare colon instead of throwing.
            this.ASPxLabelGender.Text = Resources.Localization.Resx.Gender + ":";
            this.ASPxLabelDateBirth.Text = Resources.Localization.Resx.Birthdate + ":";
            this.ASPxLabelEntryDate.Text = Resources.Localization.Resx.EntryDate + ":";
            this.ASPxLabelExitDate.Text = Resources.Localization.Resx.ExitDate + ":";
            this.ASPxLabeAge.Text = Resources.Localization.Resx.Age + ":";
            // The age and service display labels get the Years unit alone, with no colon, unlike
            // the captions around them. This method sets only the unit word and no number.
            this.ASPxLabelAgeShow.Text = Resources.Localization.Resx.Years;
            this.ASPxLabelServiceShow.Text = Resources.Localization.Resx.Years;
            // Numbered controls such as ASPxLabel1 or ASPxLabel40 can be identified only by the
            // resource assigned to them here. This method is therefore the place to see which
            // caption each numbered control carries.
            this.ASPxLabel1.Text = Resources.Localization.Resx.Department + ":";
            this.ASPxLabel4.Text = Resources.Localization.Resx.WeeklyHours + ":";
            this.ASPxLabelDef.Text = Resources.Localization.Resx.Deficient + ":";
            this.ASPxLabel40.Text = Resources.Localization.Resx.ServiceYears + ":";
            this.ASPxLabelCountry.Text = Resources.Localization.Resx.Country + ":";
            // The passport country caption reuses the plain Country entry, so its text is
            // identical to ASPxLabelCountry and cannot be translated separately without adding a
            // new resource key.
            this.ASPxLabelPassportCountry.Text = Resources.Localization.Resx.Country + ":";
            this.ASPxLabelNationality.Text = Resources.Localization.Resx.Nationality + ":";
            this.ASPxLabelFiscalNumber.Text = Resources.Localization.Resx.FiscalNumber + ":";
            this.ASPxLabelSocialSecurity.Text = Resources.Localization.Resx.NoSocialSecurity + ":";
            this.ASPxLabelAcademicDegree.Text = Resources.Localization.Resx.Qualifications + ":";
            // The digits 1 and 2 are appended as literal text after the translated word, which
            // gives two captions that differ only by that digit. A value of "ID type" produces "ID
            // type 1:" and "ID type 2:".
            this.ASPxLabelIdentityTicketType1.Text = Resources.Localization.Resx.IdentificationsType + " 1:";
            this.ASPxLabelIdentityTicketType2.Text = Resources.Localization.Resx.IdentificationsType + " 2:";
            this.ASPxLabelIdentityTicket.Text = Resources.Localization.Resx.IdentificationNo + " 1:";
            this.ASPxLabelIdentityTicket2.Text = Resources.Localization.Resx.IdentificationNo + " 2:";
            this.ASPxLabelIdentityTicketDate.Text = Resources.Localization.Resx.ExpirationDate + ":";
            this.ASPxLabelIdentityTicketPlace.Text = Resources.Localization.Resx.PlaceOfEmission + ":";
            this.ASPxLabelPrimaveraCode.Text = Resources.Localization.Resx.ErpCode + ":";
            // Delete buttons across the page share the single Delete entry. Translating that entry
            // once renames every one of them, and they differ only in which control receives it.
            this.ASPxButtonDeleteVacationsResume.Text = Resources.Localization.Resx.Delete;
            this.ASPxLabelAddress.Text = Resources.Localization.Resx.Address + ":";
            this.ASPxLabelNotas.Text = Resources.Localization.Resx.Notes + ":";
            this.ASPxLabelCity.Text = Resources.Localization.Resx.Locality + ":";
            this.ASPxLabelActiveDir.Text = Resources.Localization.Resx.ActiveDir + ":";
            this.ASPxLabelPostalCode.Text = Resources.Localization.Resx.PostalCode + ":";
            this.ASPxLabelMobilePhone.Text = Resources.Localization.Resx.Mobile + ":";
            this.ASPxLabelHousePhone.Text = Resources.Localization.Resx.Phone + ":";
            this.ASPxLabelPersonalEmail.Text = Resources.Localization.Resx.Email + ":";
            // Here, as for most check boxes, the text is assigned with no colon. The caption sits
            // in the check box's own Text property rather than in a separate label.
            this.ASPxCheckBoxContacts.Text = Resources.Localization.Resx.Contacts;
            this.ASPxLabel13.Text = Resources.Localization.Resx.User + ":";
            // The literal " AD" suffix is not translated, so in every language this caption is the
            // translated User word followed by AD.
            this.ASPxLabel6.Text = Resources.Localization.Resx.User + " AD:";
            this.ASPxLabel8.Text = Resources.Localization.Resx.Password + ":";
            this.ASPxLabel10.Text = Resources.Localization.Resx.ConfirmationOfTheNewPassword + ":";
            this.ASPxLabel11.Text = Resources.Localization.Resx.Permissions + ":";
            this.ButtonAddNewSchedule.Text = Resources.Localization.Resx.AddSchedule;
            this.ButtonSave.Text = Resources.Localization.Resx.Save;
            this.ButtonBack.Text = Resources.Localization.Resx.Back;
            this.ASPxCheckBoxRemoveLunchHour.Text = Resources.Localization.Resx.AutomaticallyRemoveLunchtime;
            this.ASPxCheckBoxRemoveLunchHourWithoutMoviments.Text = Resources.Localization.Resx.RemoveBreakTimesIfThereAreNoMovements;
            this.ASPxCheckBoxExtraHoursIgnored.Text = Resources.Localization.Resx.IgnoreExtraHours;
            this.ASPxCheckBoxHolidaysIgnored.Text = Resources.Localization.Resx.TheHolidaysAreIgnored;
            this.LabelServices.Text = Resources.Localization.Resx.Services;
            this.ASPxLabelDependenceNumber.Text = Resources.Localization.Resx.DependenceNumber + ":";
            this.ASPxLabelChilds.Text = Resources.Localization.Resx.NumberOfChildren + ":";
            // Several numbered labels reuse entries already used above, such as Phone, Mobile and
            // Email, so the same word appears in more than one section of the form.
            this.ASPxLabel17.Text = Resources.Localization.Resx.Phone + ":";
            this.ASPxLabel31.Text = Resources.Localization.Resx.CityOfWork + ":";
            this.ASPxLabel18.Text = Resources.Localization.Resx.Mobile + ":";
            this.ASPxLabelInitials.Text = Resources.Localization.Resx.Initials + ":";
            this.ASPxLabel4.Text = Resources.Localization.Resx.WeeklyHours + ":";
            this.ASPxLabel19.Text = Resources.Localization.Resx.Email + ":";
            this.ASPxButtonDeleteCareer.Text = Resources.Localization.Resx.Delete;
            this.ASPxLabel12.Text = Resources.Localization.Resx.Pin + ":";
            this.ASPxLabel30.Text = Resources.Localization.Resx.NibMealCard + ":";
            this.ASPxLabel15.Text = Resources.Localization.Resx.NIB + ":";
            this.ASPxLabel28.Text = Resources.Localization.Resx.NibOfExpenses + ":";
            this.ASPxLabel29.Text = Resources.Localization.Resx.NibSupplementary + ":";
            this.ASPxLabel20.Text = Resources.Localization.Resx.BloodType + ":";
            // Name and Contact are each split into two captions with literal " 1:" and " 2:"
            // suffixes. For example, a Contact value of "Contact" gives "Contact 1:" and "Contact
            // 2:".
            this.ASPxLabel21.Text = Resources.Localization.Resx.Name + " 1:";
            this.ASPxLabel22.Text = Resources.Localization.Resx.Name + " 2:";
            this.ASPxLabel23.Text = Resources.Localization.Resx.Contact + " 1:";
            this.ASPxLabel24.Text = Resources.Localization.Resx.Contact + " 2:";
            this.ASPxLabel9.Text = Resources.Localization.Resx.Departments + ":";
            this.ASPxLabelMaritalStatus.Text = Resources.Localization.Resx.MaritalStatus + ":";
            this.ASPxLabelDeviceName.Text = Resources.Localization.Resx.NameTerminal + ":";
            this.ASPxLabelDeviceNumber.Text = Resources.Localization.Resx.DeviceNumber + ":";
            this.ASPxLabel33.Text = Resources.Localization.Resx.ProfessionalSituation + ":";
            this.ASPxLabel34.Text = Resources.Localization.Resx.NumberProfessionalSituation + ":";
            this.ASPxLabel32.Text = Resources.Localization.Resx.DatePublicServiceEntry + ":";
            this.ASPxLabelRegime.Text = Resources.Localization.Resx.Regime + ":";
            this.ASPxLabelPrice.Text = Resources.Localization.Resx.Price + ":";
            this.ASPxButtonDeleteProfile.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonServicesDelete.Text = Resources.Localization.Resx.Delete;
            this.ASPxLabel38.Text = Resources.Localization.Resx.ValuePackageHours + ":";
            this.ASPxCheckBoxDefaultHourPackage.Text = Resources.Localization.Resx.UsesPackageHours;
            this.ASPxButtonPackageHoursRemoveBalance.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonClearPackageHours.Text = Resources.Localization.Resx.ClearPackageHours;
            this.ASPxButton3.Text = Resources.Localization.Resx.Delete;
            // Recalculate is shared by ASPxButton5 and ASPxButton13, and ASPxButton32 below gets
            // Restart. This method sets only their captions, and nothing here ties a caption to an
            // action.
            this.ASPxButton5.Text = Resources.Localization.Resx.Recalculate;
            this.ASPxButton6.Text = Resources.Localization.Resx.Delete;
            this.ASPxButton9.Text = Resources.Localization.Resx.Delete;
            this.ASPxButton13.Text = Resources.Localization.Resx.Recalculate;
            this.ASPxButtonDeleteAptitudeExamEmployee.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteEmployeeOperationalSkill.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteEmployeeSkill.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteContracts.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteEmployeeWorkCity.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonSalaryDelete.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteTraining.Text = Resources.Localization.Resx.Delete;
            this.ASPxButton31.Text = Resources.Localization.Resx.Delete;
            this.ASPxButton32.Text = Resources.Localization.Resx.Restart;
            this.ASPxLabelNoExport.Text = Resources.Localization.Resx.NotExportExtraHours + ":";
            // The difParameters key begins with a lower-case letter, unlike most keys. C# member
            // names are case-sensitive, so it must be written exactly this way to compile.
            this.ASPxCheckBoxDifferParameters.Text = Resources.Localization.Resx.difParameters;
            this.ASPxLabelInitHourNoc.Text = Resources.Localization.Resx.StartNocHour + ":";
            this.ASPxLabelEndHourNoc.Text = Resources.Localization.Resx.EndNocHour + ":";
            // The four movement-permission check boxes take one complete resource entry each.
            // Their wording is changed only in the resources, and no punctuation is added here.
            this.ASPxCheckBoxAllowMobileMovement.Text = Resources.Localization.Resx.AllowMobileMovement;
            this.ASPxCheckBoxAllowPortalMovement.Text = Resources.Localization.Resx.AllowPortalMovement;
            this.ASPxCheckBoxAllowTeleworkMovement.Text = Resources.Localization.Resx.AllowTeleworkMovement;
            this.ASPxCheckBoxAllowDrag.Text = Resources.Localization.Resx.AllowDrag;
            this.ASPxLabel36.Text = Resources.Localization.Resx.Privilege + ":";
            this.ASPxButtonDeleteDocument.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDownloadDocument.Text = Resources.Localization.Resx.Download;

            // Items are translated by matching their values, not their positions, so reordering
            // items in the markup still gives each one the right word. Only items whose value text
            // is exactly "0" or "1" are changed, and any other item keeps its markup text.
            for (int i = 0; i < this.ASPxRadioButtonListGender.Items.Count; i++) {
                // Value.ToString() is called on every item's value. An item with a null value
                // would throw here, and the catch would then log it and skip every later
                // assignment, including the tab captions.
                if (this.ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("0")) {
                    this.ASPxRadioButtonListGender.Items[i].Text = Resources.Localization.Resx.Male;
                } else if (this.ASPxRadioButtonListGender.Items[i].Value.ToString().Equals("1")) {
                    this.ASPxRadioButtonListGender.Items[i].Text = Resources.Localization.Resx.Female;
                }
            }
            // The deficiency list uses "0" for No and "1" for Yes, the same value-to-text scheme
            // as the gender list above.
            for (int i = 0; i < this.ASPxRadioButtonListDeficient.Items.Count; i++) {
                if (this.ASPxRadioButtonListDeficient.Items[i].Value.ToString().Equals("0")) {
                    this.ASPxRadioButtonListDeficient.Items[i].Text = Resources.Localization.Resx.No;
                } else if (this.ASPxRadioButtonListDeficient.Items[i].Value.ToString().Equals("1")) {
                    this.ASPxRadioButtonListDeficient.Items[i].Text = Resources.Localization.Resx.Yes;
                }
            }
            // Values "0" to "5" are tested in one else-if chain, so each item is set at most once.
            // A value of "3", for example, fails the first three tests and gets the Widowed text,
            // and a value such as "6" matches nothing and keeps its markup text.
            for (int i = 0; i < this.ASPxRadioButtonListMaritalStatus.Items.Count; i++) {
                if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("0")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.Single;
                } else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("1")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.Married;
                } else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("2")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.Divorced;
                } else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("3")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.Widowed;
                } else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("4")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.UnmarriedPartners;
                } else if (this.ASPxRadioButtonListMaritalStatus.Items[i].Value.ToString().Equals("5")) {
                    this.ASPxRadioButtonListMaritalStatus.Items[i].Text = Resources.Localization.Resx.Separate;
                }
            }

            // Tab captions are assigned by each tab's Name, not its index, so tabs can be
            // reordered or added in the markup without breaking this mapping. A tab whose Name is
            // not listed keeps its markup caption.
            for (int i = 0; i < this.ASPxPageControl1.TabPages.Count; i++) {
                // These are separate if statements, not an else-if chain, so every tab is compared
                // against every name. Because the names are distinct, at most one test succeeds
                // per tab. string.Equals here is ordinal and case-sensitive, so "DadosFunc" would
                // not match "dadosfunc".
                if (this.ASPxPageControl1.TabPages[i].Name.Equals("DadosFunc")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.PersonalInformation;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Leader")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Leadership;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Ferias")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Vacations;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Horarios")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Schedules;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("AiSchedule")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.AutomaticScales;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("DadosUser")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.UserData;
                }

                // The literal "Contats" is compared exactly, so it must be identical to the Name
                // given to that tab page. The tab's caption comes from the Contacts entry.
                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Contats")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Contacts;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Company")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.CompanyData;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Career")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.ProfessionalCategory;
                }

                // "accessMethods" and, further down, "contingents" begin in lower case, unlike the
                // other names. With the case-sensitive comparison, the tab Names in the markup
                // must use the same casing.
                if (this.ASPxPageControl1.TabPages[i].Name.Equals("accessMethods")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.AccessMethods;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("PackageHours")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.PackageHours;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("PackageHoursConfigs")) {
                    // This caption is built from two entries joined by a literal " - ". With
                    // PackageHours = "Hour pool" and Settings = "Settings", for example, the tab
                    // reads "Hour pool - Settings".
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.PackageHours + " - " + Resources.Localization.Resx.Settings;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("contingents")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Contingents;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Documents")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Documents;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("AptitudeExams")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.AptitudeExams;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("OperationReq")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.OperationalSkills;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Skills")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Competencies;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Contract")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Contract;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Training")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Training;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("AutomaticInsOuts")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.AutomaticInsAndOuts;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Parameters")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Parameters;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Zones")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Zones;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Tasks")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Tasks;
                }

                if (this.ASPxPageControl1.TabPages[i].Name.Equals("Salary")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.Salary;
                }
                
                // This is a whole-string comparison, so a tab named "DocumentsType" does not
                // satisfy the "Documents" test above, and the two tabs get different captions.
                if (this.ASPxPageControl1.TabPages[i].Name.Equals("DocumentsType")) {
                    this.ASPxPageControl1.TabPages[i].Text = Resources.Localization.Resx.TypeOfDocuments;
                }
            }
            // After the loop, the remaining assignments do not depend on one another. Their order
            // matters only because a failure in one skips all of those below it.
            this.ASPxCheckBoxAutomaticApproval.Text = Resources.Localization.Resx.AutomaticApproval;
            this.ASPxCheckBoxChangePasswordNextLogin.Text = Resources.Localization.Resx.ChangePasswordForNextUse;
            this.ASPxCheckBoxAdminApproval.Text = Resources.Localization.Resx.AdminPermissionsForApproval;
            this.ASPxCheckBoxallSectorsAvailable.Text = Resources.Localization.Resx.AllSectorsAvailable;
            this.ASPxCheckBoxAllowCloseTasks.Text = Resources.Localization.Resx.AllowCompletingTasksMobileApplication;
            this.ASPxCheckBoxallScalesAvailable.Text = Resources.Localization.Resx.AllAvailableServiceSchedules;
            this.ASPxButtonDeletePersonalData.Text = Resources.Localization.Resx.DeleteEmployeeAndAllTheirData;

            // The Contacts entry is used in three places on this page: the check box, the
            // "Contats" tab and this heading. These section headings are set without a colon.
            this.LabelContact.Text = Resources.Localization.Resx.Contacts;
            this.LabelEmergencies.Text = Resources.Localization.Resx.Emergencies;
            this.LabelVacationsNotAllowed.Text = Resources.Localization.Resx.HolidaysPeriodNot;
            this.LabelContigent.Text = Resources.Localization.Resx.CalcContingents;
            this.LabelPackageHours.Text = Resources.Localization.Resx.ManualAdjustments;
            this.ASPxButtonDeleteVacationsNotAllowed.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDeleteFingerPrints.Text = Resources.Localization.Resx.DeleteFingerprints;
            this.ASPxButtonDeleteFaces.Text = Resources.Localization.Resx.DeleteFaces;
            // These four assignments target string members of the page rather than controls. They
            // hold translated confirmation texts for other page code to read, and anything that
            // reads them before this method runs sees their earlier values.
            this.deleteFingerPrint = Resources.Localization.Resx.SureDeleteAllFingerPrints;
            this.deleteFaces = Resources.Localization.Resx.SureDeleteAllFaces;
            // The members named yes and no receive the Confirm and Cancel entries, not the Yes and
            // No entries, which are used for the deficiency list above.
            this.yes = Resources.Localization.Resx.Confirm;
            this.no = Resources.Localization.Resx.Cancel;
            this.ASPxLabelHourPackageFirstToExtraHours.Text = Resources.Localization.Resx.HourPackageFirstToExtraHours + ":";
            // The spin editor gets only a ToolTip, taken from the matching Info entry. The label
            // above carries the short caption, and the longer explanation appears as the control's
            // hover text.
            this.ASPxSpinEditHourPackageFirstToExtraHours.ToolTip = Resources.Localization.Resx.HourPackageFirstToExtraHoursInfo;
            this.ASPxLabelHourPackageFirstToPackageHours.Text = Resources.Localization.Resx.HourPackageFirstToPackageHours + ":";
            this.ASPxSpinEditHourPackageFirstToPackageHours.ToolTip = Resources.Localization.Resx.HourPackageFirstToPackageHoursInfo;
            this.ASPxLabelHoursPackagePercent.Text = Resources.Localization.Resx.HoursPackagePercent + ":";
            this.ASPxSpinEditHoursPackagePercent.ToolTip = Resources.Localization.Resx.HoursPackagePercentInfo;
            // The negative-limit captions use their own Negative entries instead of reusing
            // MaximumTimeToCountPerDayMinutes and MaximumAmountPerMonthMinutes, which are set
            // further down. This lets each pair be worded independently.
            this.ASPxLabelHourPackageMaxDayMinutesNegative.Text = Resources.Localization.Resx.MaximumTimeToCountPerDayMinutesNegative + ":";
            this.ASPxLabelHourPackageMaxMonthMinutesNegative.Text = Resources.Localization.Resx.MaximumAmountPerMonthMinutesNegative + ":";
            this.ASPxCheckBoxAllZones.Text = Resources.Localization.Resx.AllowMovementsInAllZones;
            this.ASPxButtonZonesDelete.Text = Resources.Localization.Resx.Delete;
            this.ASPxButtonDocumentsTypeDelete.Text = Resources.Localization.Resx.Delete;
            this.ASPxCheckBoxAllowAllTasks.Text = Resources.Localization.Resx.AllowMovementsAllTasks;
            this.ASPxButtonTasksDelete.Text = Resources.Localization.Resx.Delete;
            this.ASPxCheckBoxNotAllowRemoveSendPosition.Text = Resources.Localization.Resx.NotAllowRemoveSendPosition;
            this.ASPxCheckBoxNeedToSendDetails.Text = Resources.Localization.Resx.RequiredSendDetailsMobile;
            this.ASPxCheckBoxAllowOfflineMovements.Text = Resources.Localization.Resx.AllowOfflineAppointmentsMobileApp;
            // The prefixes "E = " and "D = " are literal text and stay the same in every language,
            // while the explanation after them is translated. For example, the first legend
            // becomes "E = " followed by the AbsencesDueToVacationsOfYear text.
            this.LabelVacationsLegendE.Text = "E = " + Resources.Localization.Resx.AbsencesDueToVacationsOfYear;
            this.LabelVacationsLegendD.Text = "D = " + Resources.Localization.Resx.NumberOfDaysApproved;
            this.ASPxLabelCompanyNumber.Text = Resources.Localization.Resx.NEnterprise + ":";
            this.ASPxLabelCompanyName.Text = Resources.Localization.Resx.CompanyName + ":";
            this.ASPxLabelGmtTime.Text = Resources.Localization.Resx.TimeZone + ":";
            this.ASPxLabelReason.Text = Resources.Localization.Resx.ReasonsAbsences + ":";
            // Unlike most check boxes, these two captions have a colon appended here. The
            // punctuation is decided by each assignment, not by the resource text.
            this.ASPxCheckBoxAllReasonsAvailable.Text = Resources.Localization.Resx.AllReasonsAvailable + ":";
            this.ASPxCheckBoxNeed2FA.Text = Resources.Localization.Resx.NeedTwoFactorAuth + ":";
            this.ASPxCheckBoxPackageDiffer.Text = Resources.Localization.Resx.differentPackageHoursConfigurations;
            this.ASPxCheckBoxAutoApprove.Text = Resources.Localization.Resx.ApprovePackageHoursAutomatically;
            this.ASPxCheckBoxNegativeValues.Text = Resources.Localization.Resx.AllowNegativeTotalValues;
            this.ASPxLabelDaysPackagePos.Text = Resources.Localization.Resx.DaysUsingPackageHoursPositive + ":";
            this.ASPxLabelDaysPackageNeg.Text = Resources.Localization.Resx.DaysUsingPackageHoursNegative + ":";
            this.ASPxCheckBoxPermitDiscount.Text = Resources.Localization.Resx.DiscountPackageHoursIfEffectiveWorkLessExpected;
            this.ASPxCheckBoxAutoUsePackage.Text = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInFaults;
            this.ASPxCheckBoxPermitDiscountFullDay.Text = Resources.Localization.Resx.AllowDiscountIfTheEmployeeLacksAFullDay;
            this.ASPxCheckBoxAutoUsePackageDelays.Text = Resources.Localization.Resx.AutomaticallyDeductPackageHoursInDelays;
            this.ASPxCheckBoxHourPackageNotCount.Text = Resources.Localization.Resx.HourPackageNotCountNightWork;
            this.ASPxCheckBoxHolidayFullDay.Text = Resources.Localization.Resx.WorkOnHolidaysFullDayWorkAccountForPackageHours;
            this.ASPxLabelMinTime.Text = Resources.Localization.Resx.TimeMinToCountPerDayMinutes + ":";
            this.ASPxLabelMaxValue.Text = Resources.Localization.Resx.MaximumAmountPerMonthMinutes + ":";
            this.ASPxLabelHourPackageMaxQuarterPass.Text = Resources.Localization.Resx.HourPackageMaxQuarterPass + ":";
            this.ASPxLabelMaxTime.Text = Resources.Localization.Resx.MaximumTimeToCountPerDayMinutes + ":";
            this.ASPxLabelMinMonth.Text = Resources.Localization.Resx.MinutesThatGoToNextMonth + ":";
            this.ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Resources.Localization.Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
            this.ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
            // This check box, and the zone check box two lines below, get both a caption and a
            // ToolTip from a matching Info entry, so the short text and its explanation are
            // translated together.
            this.ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Resources.Localization.Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;
            this.ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAccepted;
            this.ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Resources.Localization.Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;
            // The pharmacy and insurance captions are each a single resource entry plus a colon.
            // Only their labels are set here, and nothing is loaded into the fields beside them.
            this.ASPxLabelPharmaceuticalAssociationRegistrationNumber.Text = Resources.Localization.Resx.RegistrationNumberInThePharmaceuticalOrder + ":";
            this.ASPxLabelPharmaceuticalAssociationProfessionalCard.Text = Resources.Localization.Resx.ProfessionalCardNumberInThePharmacistOrder + ":";
            this.ASPxLabelInsuranceType.Text = Resources.Localization.Resx.TypeOfInsurance + ":";
            this.ASPxLabelInsuranceCompany.Text = Resources.Localization.Resx.InsuranceCompany + ":";
            this.ASPxLabelInsurancePolicy.Text = Resources.Localization.Resx.PolicyNo + ":";
            this.ASPxLabelInsuranceStartDate.Text = Resources.Localization.Resx.InsuranceStartDate + ":";
            this.ASPxLabelInsuranceEndDate.Text = Resources.Localization.Resx.InsuranceEndDate + ":";
            // This label gets no colon, while the label two lines below, built from a related key,
            // does. Trailing punctuation is decided per assignment, so keep it consistent when
            // adding similar captions.
            this.ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours.Text = Resources.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertime;
            this.ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours.ToolTip = Resources.Localization.Resx.NumberOfMinutesToAccumulateForEachOvertimeInfo;
            this.ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = Resources.Localization.Resx.DaysWhereTheParameterNumberOfMinutesToAccumulateForEachOvertimeIsUsed + ":";
            this.ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.Text = Resources.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPool;
            this.ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts.ToolTip = Resources.Localization.Resx.OnlyTheUnroundedTimeOfOvertimeCountsForTheHourlyPoolInfo;
            // The percentage captions append the literal " (%):", so the percent sign is the same
            // in every language. A PercentageOfFirstHour value of "First hour" gives "First hour
            // (%):".
            this.ASPxLabelHourPackageFirstHourPercentage.Text = Resources.Localization.Resx.PercentageOfFirstHour + " (%):";
            this.ASPxLabelHourPackageSecondHourPercentage.Text = Resources.Localization.Resx.PercentageOfSecondHour + " (%):";
            this.ASPxLabelHourPackageThirdHourPercentage.Text = Resources.Localization.Resx.PercentageOfThirdHour + " (%):";
            this.ASPxLabelHourPackageSaturdayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnSaturdays + " (%):";
            this.ASPxLabelHourPackageSundayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnSundays + " (%):";
            this.ASPxLabelHourPackageHolidayPercentage.Text = Resources.Localization.Resx.PercentageOfHoursWorkedOnHolidays + " (%):";
            this.ASPxCheckBoxHourPackageNeedEmployeeJustification.Text = Resources.Localization.Resx.JustificationByTheEmployeeBeforeGoingToApproval;
            // The holiday fixed-value caption and its tooltip come from keys that begin with a
            // lower-case h. Like the related label above, the caption is assigned with no colon.
            this.ASPxLabelHourPackageHolidayFixedValue.Text = Resources.Localization.Resx.hourPackageHolidayFixedValue;
            this.ASPxSpinEditHourPackageHolidayFixedValue.ToolTip = Resources.Localization.Resx.hourPackageHolidayFixedValueInfo;
            this.ASPxLabelHourPackageHolidayMinTimeToUseFixedValue.Text = Resources.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValue;
            this.ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue.ToolTip = Resources.Localization.Resx.hourPackageHolidayMinTimeToUseFixedValueInfo;
            // The one, two and four moves-a-day check boxes each take a caption and a tooltip from
            // paired entries. This method only labels them, and their checked state is not touched
            // here.
            this.ASPxCheckBoxoneMoveADay.Text = Resources.Localization.Resx.OneMoveADay;
            this.ASPxCheckBoxoneMoveADay.ToolTip = Resources.Localization.Resx.OneMoveADayInfo;
            this.ASPxCheckBoxtwoMovesADay.Text = Resources.Localization.Resx.TwoMovesADay;
            this.ASPxCheckBoxtwoMovesADay.ToolTip = Resources.Localization.Resx.TwoMovesADayInfo;
            this.ASPxCheckBoxfourMovesADay.Text = Resources.Localization.Resx.FourMovesADay;
            this.ASPxCheckBoxfourMovesADay.ToolTip = Resources.Localization.Resx.FourMovesADayInfo;
        } catch (Exception e) {
            // The exception object is passed to the logger and then swallowed. Because nothing is
            // rethrown, page processing continues with whatever captions were assigned before the
            // failure.
            time.track.utils.Shared.Log.Error($"", e);
        }
    }

    #endregion MétodosAuxiliares
}
