/*
 * Builds, on page load, a comma-separated text of JSON objects describing up to 40 recent telework
 * movements. Rows come from GetTable, which picks a query by the current role. Each object carries
 * a shortened name, a localized movement label, a colour class, the date and hour, coordinates,
 * the employee photo and the latest telework capture. A missing capture is written to TeleworkPath
 * from database bytes. Errors are logged; the text is left empty if building fails.
 */
using DevExpress.Web;
using DevExpress.XtraPrinting;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using time.track.logic.Dtos;
using time.track.resources.Resources.Localization;
using time.track.utils;

namespace time.track_portal.Telework
{
    public class DashTeleworkSource : BasePageExtended
    {
        /// <summary>
        /// Protected fields are filled during load for use by the control's page code.
        /// </summary>
        protected string _result;
        protected string dataSourceMoviments;
        protected string classDivMovimentType;
        /// <summary>
        /// Failures in loading or building are logged rather than rethrown, so the page still
        /// renders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Localization
                loadLanguageResources();

                updateGraphs();
            }
            catch (Exception ex)
            {
                Shared.Log.Error("PageLoad error: " + ex.Message, ex);
            }
        }
        private void loadLanguageResources()
        {
        }       

        #region update

        #region Graphs

        public void updateGraphs()
        {

            //grafico ultimos movimentos
            try
            {
                buildDataSourceMoviments();
            }
            catch (Exception ex)
            {
                // Cleared on failure so a half-built list from the failing row is not emitted.
                dataSourceMoviments = "";
                Shared.Log.Error("buildDataSourceMoviments error: " + ex.Message, ex);            }
            Shared.Log.Debug("dataSourceMoviments: " + dataSourceMoviments);
        }

        /// <summary>
        /// Upper bound on the rows requested from the database for the list.
        /// </summary>
        private const int maxMovs = 40;
        public void buildDataSourceMoviments()
        {
            // The output has no enclosing brackets; objects are only joined by ", ", so consumers
            // must wrap it themselves.
            dataSourceMoviments = string.Empty;

            DataTable dt = GetTable(maxMovs);

            if (dt != null)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (j != 0)
                        dataSourceMoviments += ", ";
                    string ID = dt.Rows[j]["idMoviments"].ToString();
                    // remover formatação mantendo primeiro nome e último caso o nome tenha mais que 2 nomes
                    string Name = dt.Rows[j]["name"].ToString().Trim().Replace("\n", "").Replace("\t", "").Replace("\r", "").Replace("\r\n", "");
                    // Names with more than two parts keep only the first and last, for example
                    // "Ana Maria Sousa Lopes" becomes "Ana Lopes"; two-part names are unchanged.
                    string[] names = Name.Split(' ');
                    if (names.Length > 2)
                    {
                        Name = names[0] + " " + names[names.Length-1];
                    }

                    string TypeSchedule = dt.Rows[j]["profile"].ToString().Trim().Replace("\n", "").Replace("\t", "").Replace("\r", "").Replace("\r\n", "");
                    var movimentType = dt.Rows[j]["movimentType"].ToString();
                    var MovementType = dt.Rows[j]["mtName"].ToString();
                    // Known movement type ids are replaced by localized labels; any other id keeps
                    // the database name from mtName.
                    if (movimentType == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                    {
                        MovementType = Resx.EntryBreak;
                    }
                    else if (movimentType == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                    {
                        MovementType = Resx.EntryAfterWorkingAbroad;
                    }
                    else if (movimentType == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                    {
                        MovementType = Resx.ExitExteriorWork;
                    }
                    else if (movimentType == "efbee471-0088-4938-b963-2d3ef7b63a55")
                    {
                        MovementType = Resx.EntryExtraHours;
                    }
                    else if (movimentType == "537680e4-965b-4464-a75d-9571fca36bb5")
                    {
                        MovementType = Resx.OutExtraHours;
                    }
                    else if (movimentType == "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                    {
                        MovementType = Resx.AccessAllowed;
                    }
                    else if (movimentType == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                    {
                        MovementType = Resx.NotRated;
                    }
                    else if (movimentType == "15fdeb65-f005-4af2-bce3-b65007b2044a")
                    {
                        MovementType = Resx.ExitWork;
                    }
                    else if (movimentType == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                    {
                        MovementType = Resx.ExitToPause;
                    }
                    else if (movimentType == "1915450a-6903-4e24-9bfc-ef107adb1c11")
                    {
                        MovementType = Resx.AccessDenied;
                    }
                    else if (movimentType == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce")
                    {
                        MovementType = Resx.EntryWork;
                    }


                    DateTime d = Convert.ToDateTime(dt.Rows[j]["date"]);
                    string MovementDate = d.ToString("yyyy-MM-dd");
                    string MovementHour = d.ToString("HH:mm");
                    string Device = Resx.Telework;

                    // Decimal commas become dots so both values read as numbers, for example
                    // "38,7" and "-9,1" give "38.7, -9.1".
                    string Coordinates = dt.Rows[j]["latitude"].ToString().Replace(',', '.') + ", " + dt.Rows[j]["longitude"].ToString().Replace(',', '.');


                    string CoordsImg = "../images/telework.png";
                    var EmployeePhoto = "../Content/Images/svg/Imagem_default.svg";
                    var idEmployee = dt.Rows[j]["idEmployees"].ToString();
                    var totalImages = dt.Rows[j]["totalImages"].ToString();

                    string EmployeeClass, img;
                    // Three movement type ids get the green image and class; every other type,
                    // including unknown ones, is shown red.
                    if (movimentType == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                        || movimentType == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53"
                        || movimentType == "efbee471-0088-4938-b963-2d3ef7b63a55")
                    {
                        img = "../images/image_moviment_type_green_telework.png";
                        // classDivMovimentType is a field overwritten on each row, so after the
                        // loop it holds the last row's value.
                        classDivMovimentType = "divMovimentType";
                        EmployeeClass = "green";
                    }
                    else
                    {
                        img = "../images/image_moviment_type_red_telework.png";
                        classDivMovimentType = "divMovimentTypeRed";
                        EmployeeClass = "red";
                    }


                    // Guid.Parse throws on a malformed id, which aborts the whole list and is
                    // caught in updateGraphs.
                    var employee = this.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));
                    if (employee != null)
                    {
                        // PhotoUrl is only filled when LoadPhotosUrls ran; otherwise the
                        // employee's stored value is used.
                        EmployeePhoto = employee.PhotoUrl;
                    }
                    string LastPhoto = "";
                    string LastPhotoURL = "";
                    var rows = TimeTrackLogic.Logic.DbMethods.GetTeleworkPicturesByMovement(ID, 0);
                    if (rows != null && rows.Rows.Count > 0)
                    {
                        // Only the last returned picture row is shown as the latest capture.
                        var row = rows.Rows[rows.Rows.Count - 1];
                        // File name pattern is yyyyMMddHHmmss, number and image name joined by
                        // underscores, with a .jpg extension.
                        var fileName = Convert.ToDateTime(row["date"]).ToString("yyyyMMddHHmmss") + "_" + row["number"].ToString() + "_" + row["imageName"].ToString() + ".jpg";
                        var fullName = Path.Combine(TimeTrackLogic.TeleworkPath, fileName);
                        // The image is written from database bytes only when not already on disk,
                        // so repeat loads reuse the file.
                        if (!File.Exists(fullName))
                        {
                            var fileBytes = (byte[])row["imageBytes"];
                            var image = time.track.logic.Utils.Bytes2Bitmap(fileBytes);
                            image.Save(fullName);
                        }

                        // A random query value built from a new GUID forces the browser to fetch
                        // the image again instead of using a cached copy.
                        Guid guid = Guid.NewGuid();
                        string z = Convert.ToBase64String(guid.ToByteArray());
                        z = z.Replace("=", "");
                        z = z.Replace("+", "");

                        string photoUrl = TimeTrackLogic.TeleworkUrl + fileName;

                        photoUrl += "?r=" + z;

                        LastPhoto = photoUrl;
                        // Absolute form of the same URL: the "../" prefix is removed and PortalUrl
                        // is prepended.
                        LastPhotoURL = TimeTrackLogic.PortalUrl + photoUrl.Replace(@"../", "");
                    }

                    dataSourceMoviments = dataSourceMoviments +
                        "{\"ID\": \"" + JsText(ID) + "\",\"idEmployee\": \"" + JsText(idEmployee) + "\",\"divMovimentType\": \"" + JsText(classDivMovimentType) + "\",\"EmployeeClass\": \"" + JsText(EmployeeClass) + "\", \"Name\": \"" + JsText(Name) + "\", \"Schedule\": \"" + JsText(TypeSchedule) + "\", \"MovimentType\": \"" + JsText(MovementType) + "\", \"ImageMovimentType\": \"" + JsText(img) + "\", \"MovimentDate\": \"" + JsText(MovementDate) + "\", \"MovimentHour\": \"" + JsText(MovementHour) + "\", \"Device\": \"" + JsText(Device) + "\", \"Coordinates\": \"" + JsText(Coordinates) + "\", \"CoordinatesImg\": \"" + JsText(CoordsImg) + "\", \"EmployeePhoto\": \"" + JsText(EmployeePhoto) + "\", \"LastPhoto\": \"" + JsText(LastPhoto) + "\", \"LastPhotoURL\": \"" + JsText(LastPhotoURL) + "\", \"TotalImages\": \"" + JsText(totalImages) + "\", \"TitleTotalImages\": \"Capturas:\" }";
                }

            }
        }

        /// <summary>
        /// Escapes quotes, backslashes and control characters for a JavaScript string literal, and
        /// turns null into an empty string.
        /// </summary>
        private static string JsText(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value ?? string.Empty);
        }

        private System.Drawing.Bitmap Bytes2Bitmap(byte[] bytes)
        {
            return new System.Drawing.Bitmap(new System.IO.MemoryStream(bytes));
        }

        /// <summary>
        /// Users whose role has OnlyIsDataBool get only their own movements; others get movements
        /// visible to their user id over the last year up to now.
        /// </summary>
        private DataTable GetTable(int nrMovs)
        {
            if (TimeTrackLogic != null)
            {
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    return TimeTrackLogic.Logic.DbMethods.GetLastEmployeeMovimentsTelework(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), nrMovs);
                }
                else
                {
                    return TimeTrackLogic.Logic.DbMethods.GetLastMovimentsTelework(nrMovs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), DateTime.Now.AddYears(-1), DateTime.Now);
                }
            }
            // Without TimeTrackLogic no rows are read and the list stays empty.
            return null;
        }

        #endregion

        #endregion
    }
}
