/*
 * Lists the pictures of one telework movement, whose id comes from the idMovementTelework
 * query-string value on first load. RefreshData queries that movement with the radio index as
 * filter. It writes any picture not yet on disk as a JPEG under the pictures folder, with a client
 * subfolder in cloud mode. It then fills each row's url and portalURL columns and binds the grid.
 * Postbacks only rebind the held table, and row commands open a picture in a new tab.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using time.track.logic;
using time.track.resources;
using DevExpress.Web;
using System.Drawing;
using Resources = time.track.resources.Resources;

public partial class Telework_ListPicturesTelework : BasePageExtended
{
    protected string textMoviments = "Movimentos";

    protected void Page_Load(object sender, EventArgs e)
    {
        bool? teleworkAccessModule = TimeTrackLogic?.fLicence?.ModuleTelework;
        if (!ValidateUserAccess(module: teleworkAccessModule))
            return;

        loadLanguageResources();

        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("Telework", "");

            try
            {
                // A missing parameter leaves idMovementTelework as it was, and RefreshData then
                // returns without querying or binding.
                if (Request.QueryString["idMovementTelework"] != null)
                {
                    idMovementTelework = Request.QueryString["idMovementTelework"].ToString();
                }
            }
            catch (Exception ex)
            {
                time.track.utils.Shared.Log.Error("Error getting idEmployee to add data to form: ", ex);
            }

            RefreshData();

        }
        else
        {
            // Rebinds from the already-held table so the grid keeps its rows on postbacks and
            // callbacks without another query.
            gridList.DataSource = dtTeleworkPictures;
            gridList.DataBind();
        }
    }

    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resources.Localization.Resx.Telework, Resources.Localization.Resx.Telework);
        SetActiveMenuItems("ParentTelework", "Telework");
        ConfigureGridResources(gridList);

        PageHeaderLabel.Text = Resources.Localization.Resx.Telework;
        ASPxButtonConsult.Text = Resources.Localization.Resx.Consult;
        ASPxLabel1.Text = Resources.Localization.Resx.SearchFor + ":";

        textMoviments = Resources.Localization.Resx.Movements;
    }

    protected void ASPxRadioButtonList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        RefreshData();
    }

    protected void ButtonRefreshData_Click(object sender, EventArgs e)
    {
        // Builds the audit text in four languages from the ConsultContacts format, the Telework
        // title and the selected radio text, and records it before refreshing.
        string reportNamePT = string.Format(Shared.Rm_GetString("ConsultContacts", "PT"), Shared.Rm_GetString("Telework", "PT"), ASPxRadioButtonList1.SelectedItem.Text);
        string reportNameEN = string.Format(Shared.Rm_GetString("ConsultContacts", "EN"), Shared.Rm_GetString("Telework", "EN"), ASPxRadioButtonList1.SelectedItem.Text);
        string reportNameFR = string.Format(Shared.Rm_GetString("ConsultContacts", "FR"), Shared.Rm_GetString("Telework", "FR"), ASPxRadioButtonList1.SelectedItem.Text);
        string reportNameES = string.Format(Shared.Rm_GetString("ConsultContacts", "ES"), Shared.Rm_GetString("Telework", "ES"), ASPxRadioButtonList1.SelectedItem.Text);

        TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b859", reportNamePT, reportNameEN, reportNameFR, reportNameES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

        RefreshData();
    }

    private void RefreshData()
    {
        try
        {
            if (idMovementTelework == null || idMovementTelework == "")
            {
                return;
            }

            // The radio list's selected index, not its item value, is passed as the filter.
            dtTeleworkPictures =
            TimeTrackLogic.Logic.DbMethods.GetTeleworkPicturesByMovement(idMovementTelework, ASPxRadioButtonList1.SelectedIndex);

        // Creates the Telework folder, and in cloud mode a subfolder named by ClientId, before any
        // file is written; the URLs below repeat the same client segment.
        string folderDestinyPhoto = TimeTrackLogic.PicturesPath + "Telework\\";
        if (!Directory.Exists(folderDestinyPhoto))
        {
            Directory.CreateDirectory(folderDestinyPhoto);
        }

        if (TimeTrackLogic.IsCloud())
        {
            folderDestinyPhoto += TimeTrackLogic.Logic.ClientId + "\\";
            if (!Directory.Exists(folderDestinyPhoto))
            {
                Directory.CreateDirectory(folderDestinyPhoto);
            }
        }


        string pathFilePhoto = null;

        if (dtTeleworkPictures != null && dtTeleworkPictures.Rows.Count > 0)
        {
            foreach (DataRow dtRow in dtTeleworkPictures.Rows)
            {
                // Name is the row date as yyyyMMddHHmmss, the number and imageName joined by
                // underscores; a row at 09:05:30 with number 15 and imageName abc ends in
                // 090530_15_abc.jpg.
                string imageName = Convert.ToDateTime(dtRow["date"]).ToString("yyyyMMddHHmmss") + "_" + dtRow["number"].ToString() + "_" + dtRow["imageName"].ToString() + ".jpg";

                pathFilePhoto = folderDestinyPhoto + imageName;
                // An existing file is reused as is, so imageBytes is decoded and saved only the
                // first time a name appears.
                if (!File.Exists(pathFilePhoto))
                {
                    Bitmap fotoBmp = time.track.logic.Utils.Bytes2Bitmap((byte[])dtRow["imageBytes"]);

                    // Salva a foto na pasta destino
                    fotoBmp.Save(pathFilePhoto);
                }


                // A new GUID's 16 bytes encode to 24 Base64 characters ending in two '=' signs;
                // stripping '=' and '+' leaves at most 22 for the r query value, so each bind
                // yields distinct URLs.
                System.Guid newGuid = System.Guid.NewGuid();
                string base64string = System.Convert.ToBase64String(newGuid.ToByteArray());
                base64string = base64string.Replace("=", "");
                base64string = base64string.Replace("+", "");

                string imageURLPath = "../images/Telework/" + imageName + "?r=" + base64string;
                if (TimeTrackLogic.IsCloud())
                {
                    imageURLPath = "../images/Telework/" + TimeTrackLogic.Logic.ClientId + "/" + imageName + "?r=" + base64string;
                }
                dtRow["url"] = imageURLPath;
                // Drops the leading ../ and prefixes PortalUrl, so ../images/Telework/a.jpg?r=x
                // becomes PortalUrl followed by images/Telework/a.jpg?r=x.
                dtRow["portalURL"] = TimeTrackLogic.PortalUrl + imageURLPath.Replace("../", "");
            }
        }

            gridList.DataSource = dtTeleworkPictures;
            gridList.DataBind();
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("", ex);
        }
    }

    protected void ASPxCheckBox_AllEmployee_CheckedChanged(object sender, EventArgs e)
    {

    }

    protected void ASPxButtonBack_Click(object sender, EventArgs e)
    {
        try
        {
            // A movement id in the query string sends the user to the dashboard; otherwise they go
            // to the movements list.
            if (Request.QueryString["idMovementTelework"] != null)
            {
                Response.Redirect("~/Telework/DashTelework.aspx");
            }
            else
            {
                Response.Redirect("~/Telework/ListMovementsTelework.aspx");
            }
        }
        catch (Exception ex)
        {
            time.track.utils.Shared.Log.Error("Error getting idEmployee to add data to form: ", ex);
        }
    }

    protected void ImageButtonEdit_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        // Puts the command argument inside a window.open call that runs after the response; a null
        // argument yields an empty URL.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + e.CommandArgument?.ToString() + "','_blank');", true);
    }
}
