/*
 * Back-end of a page that fetches employee records from an external web API and writes them into
 * the local employee data. The button labelled Consult (ButtonImport) logs in, opens a company
 * session with the login cookies, then downloads the employee list into the shared _finalresult23
 * table and shows it in the grid. The button labelled Import (ButtonCreate) then walks that table,
 * updating employees it can match by number and exact name and creating the rest. The two steps
 * share only _finalresult23, so Consult must run first.
 */
using System;
using System.Data;
using System.Net;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Collections;
using DevExpress.Web;
using time.track.logic.Dtos;
using time.track.framework;
using System.Web.UI;
using time.track.logic;
using static time.track.utils.Shared;
using System.Web.UI.WebControls;

namespace time.track_portal.ImportExport
{
    public partial class EticadataApiImportEmployees : BasePageExtended
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {

            // On cloud installs access is granted outright; otherwise the licence's
            // ModuleExportation flag decides, and a missing licence counts as false. The page
            // stops loading when validation fails.
            if (!ValidateUserAccess(null, (bool?)(!(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)))
            {
                return;
            }
            //Get Resource Language
            loadLanguageResources();


            //First time page loaded!
            if (IsCallback == false && IsPostBack == false)
            {
                // On the first request the grid's table is only created empty; nothing is fetched
                // until Consult is pressed.
                LoadInitialData();
            }
            else
            {

                // On postbacks and callbacks the grid is bound to the current table again, so it
                // keeps its data source between requests.
                if (_finalresult23 != null)
                {

                    ASPxGridView1.DataSource = _finalresult23;
                    ASPxGridView1.DataBind();

                }
            }


        }

        private void loadLanguageResources()
        {

            // Captions are swapped in meaning: ButtonImport shows "Consult" and only fetches,
            // while ButtonCreate shows "Import" and writes to the database.
            UpdateBreadcrumbText(time.track.resources.Resources.Localization.Resx.ImportExport,
                 $"Eticadata API - {time.track.resources.Resources.Localization.Resx.Employees}");
            SetActiveMenuItems($"ParentImportExport", $"EticadataApiImportEmployees");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = $"Eticadata API - {time.track.resources.Resources.Localization.Resx.Employees}";
            ButtonImport.Text = time.track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = time.track.resources.Resources.Localization.Resx.Import;

        }
        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // Replaces any previous table, so every Consult starts from zero rows. The nine
            // columns must stay in the same order as the object array added per employee in
            // ButtonImport_Click.
            _finalresult23 = new DataTable();
            _finalresult23.Columns.Add("number", typeof(int));
            _finalresult23.Columns.Add("name", typeof(string));
            _finalresult23.Columns.Add("address", typeof(string));
            _finalresult23.Columns.Add("postalCode", typeof(string));
            _finalresult23.Columns.Add("city", typeof(string));
            _finalresult23.Columns.Add("phone", typeof(string));
            _finalresult23.Columns.Add("cellphone", typeof(string));
            _finalresult23.Columns.Add("email", typeof(string));
            _finalresult23.Columns.Add("enable", typeof(bool));
        }
        protected void ButtonImport_Click(object sender, System.EventArgs e)
        {
            try
            {
                BuildFinalTable();
                // Redirects are not followed, so the login response itself, with its cookies, is
                // what Execute returns.
                var TokenClient = new RestClient(new RestClientOptions(ASPxTextBoxURLLogin.Text) { FollowRedirects = false });

                var request = new RestRequest { Method = RestSharp.Method.Post };
                request.AddHeader("content-type", "application/json; charset=UTF-8");
                request.AddJsonBody(new
                {
                    strUser = ASPxTextBoxLogin.Text,
                    strPass = ASPxTextBoxPassword.Text,
                    strIdioma = "pt-pt",
                    strServidor = ASPxTextBoxServer.Text,
                    strSistema = ASPxTextBoxSystem.Text

                });


                var responsein = TokenClient.Execute(request);
                // A body that is not JSON makes Parse throw, which sends the whole fetch to the
                // catch block below.
                dynamic obj = JObject.Parse(responsein.Content);
                // The session cookies from the login response are what authorise the next two
                // calls.
                List<Cookie> cookies = responsein.Cookies.Cast<Cookie>().ToList();

                //Open  First column Company 

                TokenClient = new RestClient(new RestClientOptions(ASPxTextBoxURLOpen.Text) { FollowRedirects = false });

                request = new RestRequest { Method = RestSharp.Method.Post };
                request.AddHeader("content-type", "application/json; charset=UTF-8");

                foreach (var cookie in cookies)
                {
                    // Each cookie is re-sent with path "/" and its original domain, whatever path
                    // the server gave it.
                    request.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);
                }
                // Company and exercise values in this body are fixed strings, not read from the
                // form.
                request.AddJsonBody(new
                {
                    bitEmpresa = "true",
                    bitReadOnly = "false",
                    strMoeda = "EURO",
                    strExercicio = "EX 2021",
                    intEmpresa = "1"
                });

                var openResponse = TokenClient.Execute(request);

                obj = JObject.Parse(openResponse.Content);

                TokenClient = new RestClient(ASPxTextBoxURLEmployees.Text);
                request = new RestRequest { Method = RestSharp.Method.Get };
                request.AddHeader("content-type", "application/json; charset=UTF-8");

                foreach (var cookie in cookies)
                {
                    request.AddCookie(cookie.Name, cookie.Value, "/", cookie.Domain);
                }

                var responsein2 = TokenClient.Execute(request);
                // Each list item comes back as a JSON object and is turned into text and parsed
                // again below. A body of "null" leaves the list null, and Count then throws into
                // the catch.
                var listCamps = JsonConvert.DeserializeObject<List<object>>(responsein2.Content);

                for (int t = 0; t < listCamps.Count; t++)
                {
                    obj = JObject.Parse(listCamps[t].ToString());
                    // The "enable" column is filled with the remote inactive flag, not an enabled
                    // flag; ButtonCreate_Click inverts it when saving.
                    bool inative = Convert.ToBoolean(obj.bitInativo);
                    // Values are added in column order: number, name, address, postalCode, city,
                    // phone, cellphone, email, enable.
                    _finalresult23.Rows.Add(new object[] { Convert.ToInt32(obj.intCodigo), (string)obj.strNome, (string)obj.strMorada1, (string)obj.strCodPostal, (string)obj.strCidade, (string)obj.strTelefone, (string)obj.strTelemovel, (string)obj.strEmail, inative });

                }

                ASPxGridView1.DataSource = _finalresult23;
                ASPxGridView1.DataBind();

            }
            catch (Exception error)
            {
                // Any failure in the three calls or in parsing ends here. The table was already
                // reset at the start, so a later Import finds no rows and stops at its empty-table
                // check.
                Log.Error("", error);
                ShowAlertBox("Não foi possível obter um token válido!", "Error", "");
            }
        }

        protected void ButtonCreate_Click(object sender, System.EventArgs e)
        {
            // Guards against Import being pressed before a successful Consult.
            if (_finalresult23.Rows.Count == 0)
            {
                ShowAlertBox(time.track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            int number = 0;
            // Maps each existing HR employee number, as text, to its idEmployees; with duplicate
            // numbers the first row read wins.
            Hashtable ht = new Hashtable();

            // Loads the existing employees for the current user's id, used only to know which HR
            // numbers already exist.
            var dtEmployees = TimeTrackLogic.Logic.DbMethods.getAllEmployeesDetails(TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), true);

            if (dtEmployees != null && dtEmployees.Rows.Count > 0)
            {
                for (int j = 0; j < dtEmployees.Rows.Count; j++)
                {
                    string idEmployee = dtEmployees.Rows[j]["idEmployees"].ToString();
                    string rhEmployeeNumber = dtEmployees.Rows[j]["rhEmployeeNumber"].ToString();
                    if (!ht.Contains(rhEmployeeNumber))
                    {
                        ht.Add(rhEmployeeNumber, idEmployee);
                    }
                }
            }

            //fazer ciclo para inserir tabela toda
            result = _finalresult23;
            // Each fetched row either updates a matched employee or creates a new one; a failing
            // row does not stop the loop.
            for (int i = 0; i < result.Rows.Count; i++)
            {
                string idEmployee = "0";
                int RhEmployeeNumber = Convert.ToInt32(result.Rows[i]["number"]);
                string _RhEmployeeNumber = RhEmployeeNumber.ToString();
                string Name = result.Rows[i]["name"].ToString();
                string Address = result.Rows[i]["address"].ToString();
                string PostalCode = result.Rows[i]["postalCode"].ToString();
                // Fallback city id, kept when no city with the fetched name is found; with several
                // matches the first row is used.
                string idCity = "34e64f4f-07a3-4723-a660-27a1eef32f0d";
                DataTable dtcity = TimeTrackLogic.Logic.DbMethods.getCitiesByName(result.Rows[i]["city"].ToString());
                if (dtcity != null && dtcity.Rows.Count > 0)
                {
                    idCity = dtcity.Rows[0]["idCity"].ToString();
                }
                string PhoneContact = result.Rows[i]["phone"].ToString();
                string MobilePhoneContact = result.Rows[i]["cellphone"].ToString();
                string EmailContact = result.Rows[i]["email"].ToString();
                // Turns the stored inactive flag back into an enabled flag: inactive true gives
                // Enable false.
                bool Enable = !Convert.ToBoolean(result.Rows[i]["enable"]);

                string DeviceName;
                // DeviceName keeps only the first and last words, e.g. "Ana Maria Silva" gives
                // "Ana Silva", while a one-word name is used whole.
                string[] nameWords = Name.Split(' ');
                if (nameWords.Length > 1)
                {
                    DeviceName = nameWords[0] + " " + nameWords[nameWords.Length - 1];
                }
                else
                {
                    DeviceName = Name;
                }

                // A known number alone is not enough: an employee is reused only if one with that
                // number also has exactly the same name. Number 15 stored as "Ana Silva" but
                // fetched as "Ana M. Silva" leaves idEmployee "0", so a new employee is created.
                if (ht.ContainsKey(_RhEmployeeNumber))
                {
                    var dtEmpl = TimeTrackLogic.Logic.DbMethods.GetEmployeeFromNumber(RhEmployeeNumber, false, true);
                    if (dtEmpl != null && dtEmpl.Rows.Count > 0)
                    {
                        for (int jj = 0; jj < dtEmpl.Rows.Count; jj++)
                        {
                            if (dtEmpl.Rows[jj]["name"].ToString() == Name)
                            {
                                idEmployee = dtEmpl.Rows[jj]["idEmployees"].ToString();
                                break;
                            }
                        }
                    }

                }

                if (idEmployee != "0")
                {
                    // The employee is looked up in the cached AuxiliarTables list; if it is not
                    // there, the row is skipped without an update or a count.
                    var dto = AuxiliarTables.Employees?.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                    if (dto != null)
                    {
                        try
                        {
                            dto.Number = RhEmployeeNumber;
                            dto.Name = Name;
                            dto.AddressDecrypt = Address;
                            dto.PostalCodeDecrypt = PostalCode;
                            dto.City = SharedUtils.GetGuid(idCity, Oids.idCity);
                            dto.PersonalHousePhoneDecrypt = PhoneContact;
                            dto.PersonalMobilePhoneDecrypt = MobilePhoneContact;
                            dto.PersonalEmailDecrypt = EmailContact;
                            dto.Enable = Enable;
                            dto.DeviceName = DeviceName;
                            dto.RhEmployeeNumber = _RhEmployeeNumber;
                            // Only a successful update is counted; an exception is logged and the
                            // loop moves on to the next row.
                            if (Database.UpdateEmployeeDto(dto))
                            {
                                number++;
                            }
                        }
                        catch (Exception exc)
                        {
                            Log.Error("Eticadata Employees, import button click ", exc);
                        }
                    }

                }
                else
                {
                    // New employees get the fetched contact data, city, Enable, DeviceName and HR
                    // number, plus many fixed defaults; idEmployee is "0" here.
                    var id = TimeTrackLogic.Logic.DbMethods.AddOrUpdateEmployee(RhEmployeeNumber, Name, 0, 0, new DateTime(2000, 1, 1), "623e6c22-5f51-469d-851e-818b95d5bf33", "", "", DateTime.Now,
                       "34e64f4f-07a3-4723-a660-27a1eef32f0d", "0", "45eebe60-f844-40e1-92d5-c1cc1527b450", DateTime.Now, "56a231af-85fe-4511-aca6-8a823a0ee22a", Address, PostalCode, string.Empty, idCity,
                       "45eebe60-f844-40e1-92d5-c1cc1527b450", PhoneContact, MobilePhoneContact, EmailContact, string.Empty, string.Empty, "0",
                       "Imagem_default.svg", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, Enable, string.Empty, idEmployee, true, "88ef540a-3a00-4187-9cd8-89bd5877e692", "",
                       "b556dbb3-1c92-41e6-a8b6-3b2ae5a4bc5c", "Full-Time", DeviceName, 1, string.Empty, _RhEmployeeNumber, string.Empty,
                       Convert.ToInt32(TimeTrackLogic.Logic.Parameters.ParametersDto.UseHourPackage), 0, "0", "", 0, 4, 0, string.Empty, 0, "1", 0, "", "", "", "34e64f4f-07a3-4723-a660-27a1eef32f0d",
                       TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreHolidays, new DateTime(1900, 1, 1), "", "", TimeTrackLogic.Logic.Parameters.ParametersDto.IgnoreExtraHours,
                       false, 0, 0, 0, false, false, "", true, true, "", "623e6c22-5f51-469d-851e-818b95d5bf32", "", "", "", "", "", new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), new DateTime(2100, 12, 31), new DateTime(2100, 12, 31), false, false,
                       "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", false, false, true, "", true, true, "");
                    // "-1" is treated as the failure result, and such rows get no vacation record.
                    if (id != "-1")
                    {
                        var dtV = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(id, DateTime.Now.Year);
                        // A vacation summary for the current year is built only when none exists
                        // yet. Its allowance is then overwritten with the global VacationsDays
                        // parameter, while used, older, code and notes are kept as calculated.
                        if (dtV == null || dtV.Rows.Count == 0)
                        {
                            TimeTrackLogic.Logic.Core.CalcVacationsResume(id, DateTime.Now.Year);
                            dtV = TimeTrackLogic.Logic.DbMethods.GetEmployeeYearVacationsResume(id, DateTime.Now.Year);
                            if (dtV != null && dtV.Rows.Count > 0)
                            {
                                TimeTrackLogic.Logic.DbMethods.UpdateVacationsResume(dtV.Rows[0]["idVacationsResume"].ToString(), id, DateTime.Now.Year, TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsDays, Convert.ToDouble(dtV.Rows[0]["used"]), Convert.ToDouble(dtV.Rows[0]["older"]), dtV.Rows[0]["code"].ToString(), dtV.Rows[0]["notes"].ToString());
                            }
                        }
                        number++;
                    }
                }
            }

            // Called once after all rows are written. The success alert follows even when some
            // rows failed, since row failures are only logged or skipped.
            RefreshEmployeesDepartmentsData(true);
            ShowAlertBox(time.track.resources.Resources.Localization.Resx.ProcessImportCompleted, "Success");
        }
    }
}
