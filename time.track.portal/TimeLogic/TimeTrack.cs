/*
 * Sets up the per-client portal context. The constructor builds folders and matching URLs for
 * pictures, downloads, Excel, temp, telework and icon content. It also picks branding text and
 * store links from marker files, then creates Logic from an encoded connection file. Callers then
 * run LoadParameters to fill Logic with parameters and employee details before using
 * LoggedIdEmployees or photo URLs. GetEmployeePhotoUrl uses the shared PicturesPath and
 * PicturesUrl, pulling a missing picture from the database and saving it to disk.
 */
using ExcelDataReader.Exceptions;
using System;
using System.Data;
using System.Linq;
using System.Web;
using time.track.logic;
using time.track.logic.Dtos;

namespace TimeLogic
{
    public class TimeTrack
    {
        /// <summary>
        /// Created by the constructor only when a connection file is found and decoded without
        /// error; otherwise it stays null and the members that go through it cannot be used.
        /// </summary>
        public time.track.logic.Logic Logic { get; set; }
        /// <summary>
        /// The constructor sets NexusBrand and SeltelinBrand from marker files; AccessBrand and
        /// CasuloBrand stay false unless a caller sets them.
        /// </summary>
        public bool AccessBrand { get; set; } = false;
        public bool NexusBrand { get; set; } = false;
        public bool SeltelinBrand { get; set; } = false;
        public bool CasuloBrand { get; set; } = false;

        // content access path's and uris
        public string PortalUrl { get; set; }
        public string PicturesPath { get; set; }
        public string PicturesUrl { get; set; }
        public string ExcelPath { get; set; }
        public string ExcelUrl { get; set; }
        public string DownloadsPath { get; set; }
        public string DownloadsUrl { get; set; }
        public string TeleworkPath { get; set; }
        public string TeleworkUrl { get; set; }
        public string TempPath { get; set; }
        public string TempUrl { get; set; }
        public string IconsPath { get; set; }
        public string IconsUrl { get; set; }
        public string TitleApplication { get; set; }
        public string FooterApplication { get; set; }
        /// <summary>
        /// True when one of the branding marker files matched in the constructor, false for the
        /// default branding.
        /// </summary>
        public bool BrandConfig { get; set; }

        /// <summary>
        /// Parsed from the third pipe-separated field of the decoded connection text; stays false
        /// when no connection file was read.
        /// </summary>
        public bool UseCloud { get; set; }

        public string CompanySite { get; set; }
        public string SolutionSite { get; set; }
        public string SolutionSiteAccess { get; set; }
        public string HelpdeskSite { get; set; }

        /// <summary>
        /// Initial store links, kept whenever the matched branding branch does not overwrite them.
        /// </summary>
        public string AppStoreUrl { get; set; } = "https://apps.apple.com/us/app/APP_STORE_APP_ID";
        public string GooglePlayUrl { get; set; } = "https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID";

        public string AppStoreAccessUrl { get; set; } = "https://apps.apple.com/us/app/APP_STORE_APP_ID";
        public string GooglePlayAccesssUrl { get; set; } = "https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID";


        // license control
        public time.track.framework.Licence fLicence { get; } = new time.track.framework.Licence();

        public string ClientId { get; set; }

        public DataTable GridDataTable { get; set; }
        /// <summary>
        /// Reads through Logic.EmployeeDetails, so Logic must exist and LoadParameters must have
        /// loaded the details first.
        /// </summary>
        public Guid LoggedIdEmployees { get { return Logic.EmployeeDetails.Employee.IdEmployees; } }


        /// <summary>
        /// Derives all content paths and URLs for clientId, applies branding, then builds Logic;
        /// checkDatabase is passed on to the Logic constructor.
        /// </summary>
        public TimeTrack(string serverPath, string appVersion, string clientId, bool checkDatabase = true)
        {
            // Any exception in the steps below is logged and swallowed, so a partly built instance
            // is returned and every property after the failing step keeps its default.
            try
            {
                {
                    ClientId = clientId;

                    // A trailing backslash is required because marker and connection file names
                    // are appended directly, and the parent lookup below strips exactly one
                    // character.
                    if (!serverPath.EndsWith(@"\")) serverPath += @"\";
                    // Relative file paths used later resolve against the application's base
                    // directory rather than the process start directory.
                    System.Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                    fLicence = new time.track.framework.Licence();
                    // Each content folder is the server content path plus the client id, created
                    // if absent so later file saves have a target.
                    PicturesPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Images", "Pictures", ClientId);
                    time.track.logic.Utils.EnsureDirectoryExists(PicturesPath);

                    ExcelPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Downloads", "Excel", ClientId);
                    time.track.logic.Utils.EnsureDirectoryExists(ExcelPath);

                    // Unlike the other folders, DownloadsPath ends with a directory separator, so
                    // file names can be appended to it directly.
                    DownloadsPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Downloads", ClientId) + System.IO.Path.DirectorySeparatorChar;
                    time.track.logic.Utils.EnsureDirectoryExists(DownloadsPath);

                    TempPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Temp", ClientId);
                    time.track.logic.Utils.EnsureDirectoryExists(TempPath);

                    TeleworkPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Images", "Telework", ClientId);
                    time.track.logic.Utils.EnsureDirectoryExists(TeleworkPath);

                    IconsPath = System.IO.Path.Combine(serverPath, "Content", "Public", "Images", "Icons", ClientId);
                    time.track.logic.Utils.EnsureDirectoryExists(IconsPath);

                    // portal url
                    if (System.Configuration.ConfigurationManager.AppSettings["PortalURL"] != null && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["PortalURL"]))
                    {
                        // A non-empty PortalURL setting wins over anything derived from the
                        // request.
                        PortalUrl = System.Configuration.ConfigurationManager.AppSettings["PortalURL"].ToString();
                    }
                    else
                    {
                        // Without the setting, the constructor must run inside an HTTP request,
                        // because it reads HttpContext.Current.
                        HttpRequest request = HttpContext.Current.Request;
                        String applicationpath = HttpRuntime.AppDomainAppVirtualPath;
                        String power_authority = request.Url.Authority;
                        String scheme = request.Url.Scheme;

                        // Cloud
                        if (power_authority.Contains("test.cloud.hours.example"))
                        {
                            scheme = "https";
                            power_authority = "test.cloud.hours.example";
                        }
                        else if (power_authority.Contains("cloud.hours.example"))
                        {
                            scheme = "https";
                            power_authority = "cloud.hours.example";
                        }
                        else if (power_authority.Contains("app.hours.example"))
                        {
                            scheme = "https";
                            power_authority = "app.hours.example";
                        }
                        else if (power_authority.Contains("app.doors.example"))
                        {
                            scheme = "https";
                            power_authority = "app.doors.example";
                        }

                        PortalUrl = String.Format("{0}://{1}{2}", scheme, power_authority, applicationpath);
                    }

                    // we need None case sensitive urls, so we cannot use server.path method
                    if (!PortalUrl.EndsWith("/")) PortalUrl += "/";
                    // Download, Excel and temp URLs are absolute, while the picture, icon and
                    // telework URLs are relative ("../"). With ClientId "c1", DownloadsUrl ends in
                    // "Content/Public/Downloads/c1/"; an empty ClientId leaves the client segment
                    // out.
                    DownloadsUrl = PortalUrl + "Content/Public/Downloads/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                    ExcelUrl = PortalUrl + "Content/Public/Downloads/Excel/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                    TempUrl = PortalUrl + "Content/Public/Temp/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");

                    PicturesUrl = "../Content/Public/Images/Pictures/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                    IconsUrl = "../Content/Public/Images/Icons/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");
                    TeleworkUrl = "../Content/Public/Images/Telework/" + (String.IsNullOrEmpty(ClientId) ? string.Empty : ClientId + "/");

                    // Parent folder of serverPath, used as a second place to look for the
                    // connection file; for example, "C:\sites\portal\" becomes "C:\sites\portal",
                    // whose parent gives "C:\sites\".
                    var installationLocation = System.IO.Directory.GetParent(serverPath.Substring(0, serverPath.Length - 1)).FullName + @"\";

                    // Marker files in serverPath are tested in order and the first one found
                    // decides the branding; only some branches replace the store links or set a
                    // brand flag.
                    if (System.IO.File.Exists(serverPath + @"DordeBex.txt"))
                    {
                        BrandConfig = true;

                        NexusBrand = true;

                        TitleApplication = "Corvane Group";
                        FooterApplication = "DordeBex Time";

                        CompanySite = "https://www.corvane.example";
                        SolutionSite = "https://orbis.example";
                        HelpdeskSite = "https://helpdesk.orbis.example";

                        //DordeBex
                        AppStoreUrl = "https://apps.apple.com/us/app/BRAND_APP_STORE_APP_ID";
                        GooglePlayUrl = " https://play.google.com/store/apps/details?id=BRAND_GOOGLE_PLAY_APP_ID&hl=pt_PT&pli=1";

                    }
                    else if (System.IO.File.Exists(serverPath + @"Obvatec.txt"))
                    {
                        BrandConfig = true;

                        TitleApplication = "Obvatec";
                        FooterApplication = "Time.cub";

                        CompanySite = "http://www.quadrant.example/";
                        SolutionSite = "";
                        HelpdeskSite = "";
                    }
                    else if (System.IO.File.Exists(serverPath + @"lormelin.txt"))
                    {
                        BrandConfig = true;

                        TitleApplication = "Dordenia";
                        FooterApplication = "lormelin";

                        CompanySite = "http://www.velmora.example/";
                        SolutionSite = "";
                        HelpdeskSite = "";
                    }
                    else if (System.IO.File.Exists(serverPath + @"dalreto.txt"))
                    {
                        BrandConfig = true;

                        TitleApplication = "Halden Security";
                        FooterApplication = "DalreTo";

                        CompanySite = "";
                        SolutionSite = "";
                        HelpdeskSite = "";
                    }
                    else if (System.IO.File.Exists(serverPath + @"seltelin.txt"))
                    {
                        BrandConfig = true;
                        SeltelinBrand = true;

                        TitleApplication = "Seltelin Software";
                        FooterApplication = "ObmeDor";

                        CompanySite = "https://www.brightnest.example";
                        SolutionSite = "https://hr.brightnest.example";
                        HelpdeskSite = "https://www.brightnest.example";
                        AppStoreUrl = "https://apps.apple.com/us/app/APP_STORE_APP_ID";
                        GooglePlayUrl = "https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID";
                    }
                    else
                    {
                        // No marker file: default branding, and the only branch that sets the
                        // access-related store links and SolutionSiteAccess.
                        BrandConfig = false;
                        TitleApplication = "Dalbevia Technologies";
                        FooterApplication = AccessBrand ? "access.track":"time.track";

                        CompanySite = "https://www.vendor.example";
                        SolutionSite = "https://hours.example";                      
                        HelpdeskSite = "https://helpdesk.vendor.example";
                        AppStoreUrl = "https://apps.apple.com/us/app/APP_STORE_APP_ID";
                        GooglePlayUrl = "https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID";

                        AppStoreAccessUrl = "https://apps.apple.com/us/app/ACCESS_APP_STORE_APP_ID";
                        GooglePlayAccesssUrl = "https://play.google.com/store/apps/details?id=ACCESS_GOOGLE_PLAY_APP_ID";

                        SolutionSiteAccess = "https://doors.example";

                    }

                    // The connection file is read from serverPath first, then from the
                    // installation parent; if neither exists the string stays empty and Logic is
                    // not created.
                    var connectionString = "";
                    var filePath = serverPath + @"AppDatabase.txt";
                    if (System.IO.File.Exists(filePath))
                    {
                        connectionString = System.IO.File.ReadAllText(filePath);
                    }
                    else
                    {
                        filePath = installationLocation + @"AppDatabase.txt";
                        if (System.IO.File.Exists(filePath))
                        {
                            connectionString = System.IO.File.ReadAllText(filePath);
                        }
                    }
                    // parse if database exists

                    if (connectionString != "")
                    {
                        // The decoded text is pipe-separated: field 1 is used as the server, field
                        // 2 as the cloud flag and field 4 as credentials; fewer than five fields
                        // makes the indexing throw into the catch below.
                        var list = time.track.logic.Globals.Decode(connectionString, serverPath).Split('|');

                        var server = list[1];
                        UseCloud = Convert.ToBoolean(list[2]);
                        var userPass = list[4];

                        Logic = new time.track.logic.Logic(clientId, PicturesPath, server, UseCloud, serverPath, userPass, appVersion, checkDatabase);
                    }
                }
            }
            catch (Exception ex)
            {
                // Construction failures only reach the log; callers see the result through null
                // properties such as Logic.
                time.track.utils.Shared.Log.Fatal("Error create TimeTrack logic instance!!!!", ex);
            }
        }

        /// <summary>
        /// Must follow a successful constructor, since every step goes through Logic.
        /// </summary>
        public void LoadParameters(bool loadUrls = false)
        {

            if (Logic.EmployeeDetails != null)
            {
                Logic.EmployeeDetails.User.IdUsers.ToString();
            }

            // don't believe that these parameters changed frequently so don't load for all webpages
            // work only one instance per page and you must have parameters saved in session!
            Logic.LoadParameters(PicturesPath);
            // Loads employee details, including EmployeeList, using the licence module dictionary;
            // LoadPhotosUrls depends on this having run first.
            Logic.LoadDetails(true, fLicence.GetModuleDictionary());
            Logic.Parameters.LoadAuxiliarParameters();
            // Photo URLs are optional because resolving them may hit the disk and the database for
            // each employee.
            if (loadUrls) LoadPhotosUrls();
        }

        /// <summary>
        /// Stores the result of GetEmployeePhotoUrl on each employee in the loaded list, so pages
        /// can read PhotoUrl without resolving it again.
        /// </summary>
        public void LoadPhotosUrls()
        {
            foreach (var e in Logic.EmployeeDetails.EmployeeList)
            {
                e.Employee.PhotoUrl = GetEmployeePhotoUrl(e.Employee);
            }
        }

        public bool IsCloud()
        {
            return UseCloud;
        }

        // should be in Logic (complexity issues with DB, files path and LogicDto)
        public string GetEmployeePhotoUrl(EmployeeDto employee)
        {
            // Absolute default image URL, returned unless a real picture file exists or can be
            // rebuilt.
            var photoUrl = PortalUrl + @"Content/Images/svg/Imagem_default.svg";

            // Null employees, empty photo names and the built-in default image names keep the
            // default URL without any disk or database access.
            if (employee != null && !String.IsNullOrEmpty(employee.Photo) && employee.Photo != "defaultWomen.gif" && employee.Photo != "defaultMen.gif" && employee.Photo != "Imagem_default.svg")
                try
                {
                    var photoPath = System.IO.Path.Combine(PicturesPath, employee.Photo);
                    if (System.IO.File.Exists(photoPath))
                    {
                        // The found file is served through the relative PicturesUrl, not the
                        // absolute PortalUrl used for the default.
                        photoUrl = PicturesUrl + employee.Photo;
                    }
                    else
                    {
                        // When the file is missing, the stored image bytes are turned into a
                        // bitmap and saved under the same name, so later calls find it on disk.
                        var pictureDto = Logic.Database.GetEmployeePictureDtoByEmployee(employee.IdEmployees);
                        if (pictureDto?.ImageBytes != null && pictureDto.ImageBytes.Length > 0)
                        {
                            using (var bitmap = time.track.logic.Utils.Bytes2Bitmap(pictureDto.ImageBytes))
                            {
                                if (bitmap != null)
                                {
                                    bitmap.Save(photoPath);
                                    photoUrl = PicturesUrl + employee.Photo;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any disk or database error is logged and the default image URL is returned.
                    time.track.utils.Shared.Log.Error("Error creating pictures directory or save file!", ex);
                }

            return photoUrl;
        }
    }

}
