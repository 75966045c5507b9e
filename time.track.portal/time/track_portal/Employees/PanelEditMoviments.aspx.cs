/*
 * Code-behind for a page that shows the clock movements of one employee for one day, in up to
 * twelve panels. Each panel lets the user change a movement's type, zone and three flags, or flag
 * the movement as ignored. Page_Load checks access and, on the first request only, binds the type
 * and zone lists in loadInitialData and then fills the panels in refreshData. refreshData stores
 * the fetched rows in dtMoviments, and ButtonSave_Click and deleteMoviment read that table back by
 * position, so panel N always stands for row N-1 of the last refresh. Both write paths refuse
 * locked days, write an audit entry, optionally recalculate the day and end by calling refreshData
 * again.
 */
#region

using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using time.track.logic;
using time.track.resources.Resources.Localization;

#endregion

namespace time.track_portal.Employees
{
    public partial class PanelEditMoviments : BasePageExtended
    {
        /// <summary>
        /// Caption for the movements section, protected so markup of a page derived from this class
        /// can read it. loadLanguageResources replaces this Portuguese default with Resx.Movements
        /// on every request that passes the access check, so the default only survives when
        /// Page_Load returns early.
        /// </summary>
        protected string textMoviments = "Movimentos";

        /// <summary>
        /// Runs on every request, and a failed access check ends the handler before anything is
        /// loaded. Labels are localized on each request, postbacks and callbacks included. List
        /// binding and the first fill of the panels happen only on the initial request. After that,
        /// the event handlers for Save, Consult, date change and Delete each end by calling
        /// refreshData themselves.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //Validate if user is logged
            if (!ValidateUserAccess()) return;

            //Load program data
            loadLanguageResources();
            //Initialize all dropdownlists and data

            if (!IsCallback && !IsPostBack)
            {
                // Without the change-parameters function the user still sees each panel's flags
                // but cannot toggle the time, access or ignore-break boxes. The type and zone
                // combos stay enabled. This runs only on the initial request, before refreshData
                // fills the boxes.
                if(!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateEditMovimentChangeParameters))
                {
                    // Panel 1's three flag boxes. Each following group of three does the same for
                    // panels 2 to 12, thirty-six boxes in all.
                    ASPxCheckBoxIsTimeMoviment1.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment1.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime1.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment2.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment2.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime2.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment3.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment3.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime3.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment4.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment4.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime4.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment5.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment5.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime5.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment6.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment6.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime6.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment7.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment7.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime7.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment8.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment8.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime8.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment9.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment9.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime9.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment10.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment10.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime10.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment11.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment11.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime11.Enabled = false;

                    ASPxCheckBoxIsTimeMoviment12.Enabled = false;
                    ASPxCheckBoxIsAccessMoviment12.Enabled = false;
                    ASPxCheckBoxIgnoreToBreakTime12.Enabled = false;
                }
                // loadInitialData must run before refreshData. It binds the type combos, and
                // refreshData then picks a type by SelectedIndex, which only points at a list
                // entry once the combo has items.
                loadInitialData();
                refreshData();
            }
        }

        /// <summary>
        /// Reloads the edited day. It hides all twelve panels, works out the time window of the
        /// day, fetches the movements in that window into dtMoviments and shows one panel per row,
        /// up to twelve. ButtonSave_Click and deleteMoviment index dtMoviments by the same
        /// positions, so calling this after every change keeps panels and table in step.
        /// </summary>
        private void refreshData()
        {
            // Hide every panel first so a day with fewer rows than the previous one does not leave
            // stale panels visible. For example, going from 5 rows to 3 leaves panels 4 and 5
            // hidden, because the loop below only turns on panels 1 to 3.
            divMov1.Visible = false;
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;
            // Fallback window used when neither a work resume row nor a schedule is found: from
            // the date's midnight to whatever SharedUtils.GetEndDay returns for it.
            DateTime startOfDay = dateEmployeeEdit.Date, endOfDay = SharedUtils.GetEndDay(startOfDay);
            // The work resume is requested for the whole calendar day, from midnight to one second
            // before the next midnight (00:00:00 to 23:59:59). Its first row, when present,
            // supplies the start and end used to fetch movements.
            var dtWorkResume = TimeTrackLogic.Logic.DbMethods.GetWorkResume(dateEmployeeEdit.Date, dateEmployeeEdit.Date.AddDays(1).AddSeconds(-1), idEmployeeEdit);
            if (dtWorkResume != null && dtWorkResume.Rows.Count > 0)
            {
                // Only row 0 is read, and any further rows are ignored. The window comes from
                // these stored columns as they are, so it need not match the calendar day.
                startOfDay = Convert.ToDateTime(dtWorkResume.Rows[0]["startOfDay"]);
                endOfDay = Convert.ToDateTime(dtWorkResume.Rows[0]["endOfDay"]);
            }
            else
            {
                // With no work resume row, the employee's schedule for the date supplies the
                // window. A null schedule keeps the fallback values set above.
                var verifySchedule = Core.GetScheduleFromDate(idEmployeeEdit, dateEmployeeEdit);
                if (verifySchedule != null)
                {
                    startOfDay = verifySchedule.StartOfDay;
                    endOfDay = verifySchedule.EndOfDay;
                }
            }

            // Task mode loads movements that carry a work code; otherwise movements without one
            // are loaded. Only the second query takes the access-movements checkbox, which
            // loadInitialData hides in task mode.
            if (EditTask)
                dtMoviments = TimeTrackLogic.Logic.DbMethods.GetAllEmployeeMovimentsWorkCodeFrominterval(idEmployeeEdit, startOfDay, endOfDay);
            else
                dtMoviments = TimeTrackLogic.Logic.DbMethods.GetAllEmployeeMovimentsWithoutWorkCodeFrominterval(idEmployeeEdit, startOfDay, endOfDay,ASPxCheckBoxAccessMovements.Checked);

            // One pass per fetched row, but only indexes 0 to 11 have a case. A 13th row and any
            // later ones stay in dtMoviments without a panel. ButtonSave_Click skips them too,
            // because their type stays at the -1 sentinel there.
            for (var i = 0; i < dtMoviments.Rows.Count; i++)
            {
                // Each case fills panel i+1 from row i with identical steps. A change to one case
                // has to be repeated in all twelve, and the matching branches of ButtonSave_Click
                // and the Delete handlers use the same numbering.
                switch (i)
                {
                    //First moviment
                    case 0:
                        // Panel 1 shows row 0. Time and justification are displayed but disabled,
                        // and ButtonSave_Click never reads them back, so the movement time and
                        // justification are not editable on this page.
                        divMov1.Visible = true;
                        ASPxTimeEdit1.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification1.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit1.Enabled = false;
                        ASPxTextBoxJustification1.Enabled = false;

                        // Two type ids are kept out of the mapping. For them, and for any id not
                        // tested below, the combo keeps the index it already had: 0 after
                        // loadInitialData, or whatever an earlier refresh left. ButtonSave_Click
                        // then writes no new type for such a row, because isMappedMovimentType
                        // rejects its stored type.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Maps the stored type to a combo position that follows the row order
                            // built in loadInitialData. In normal mode, 0 to 3 are the entries
                            // listed for EntryWork, ExitToPause, EntryBreak and ExitWork; in task
                            // mode, 0 and 1 are TaskStart and EndTask. For example, a row whose
                            // type is the id listed for EntryBreak gets index 2. Each extra id on
                            // a branch selects the same position as the listed id it is grouped
                            // with.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType1.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType1.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType1.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType1.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType1.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType1.SelectedIndex = 1;
                        }

                        // The four flags come straight from the row, so each column must hold a
                        // value Convert.ToBoolean accepts. ButtonSave_Click writes back only the
                        // last three; the manually-classified box is display only.
                        ASPxCheckBoxManualyClassified1.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment1.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment1.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime1.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // An empty or null idZones column clears the zone selection instead of
                        // trying to select an empty value. ButtonSave_Click turns a null zone back
                        // into an empty string.
                        ASPxComboBoxZones1.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //Second moviment
                    case 1:
                        // Panel 2 shows row 1, with the same display, type mapping and flag
                        // loading as panel 1.
                        divMov2.Visible = true;
                        ASPxTimeEdit2.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification2.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit2.Enabled = false;
                        ASPxTextBoxJustification2.Enabled = false;

                        // The same two ids bypass the mapping here, leaving ASPxComboBoxType2 at
                        // its current index.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same id-to-position table as panel 1, applied to ASPxComboBoxType2.
                            // In task mode only positions 0 and 1 exist in the combo.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType2.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType2.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType2.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType2.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType2.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType2.SelectedIndex = 1;
                        }

                        // Flags for row 1; ButtonSave_Click case 1 reads the time, access and
                        // ignore-break boxes back.
                        ASPxCheckBoxManualyClassified2.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment2.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment2.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime2.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Zone for row 1, cleared when the column is empty.
                        ASPxComboBoxZones2.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //3º Moviment
                    case 2:
                        // Panel 3 shows row 2; only visible when the query returned at least three
                        // rows.
                        divMov3.Visible = true;
                        ASPxTimeEdit3.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification3.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit3.Enabled = false;
                        ASPxTextBoxJustification3.Enabled = false;

                        // Rows with one of the two skipped types keep ASPxComboBoxType3 as it was.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Third copy of the id-to-position branches; it must stay in step with
                            // panel 1's copy and with loadInitialData's row order.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType3.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType3.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType3.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType3.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType3.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType3.SelectedIndex = 1;
                        }

                        // Row 2's flags; ButtonSave_Click case 2 pairs with these same boxes.
                        ASPxCheckBoxManualyClassified3.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment3.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment3.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime3.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 2's zone, or no selection for an empty column.
                        ASPxComboBoxZones3.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //4º Moviment
                    case 3:
                        // Panel 4 shows row 3.
                        divMov4.Visible = true;
                        ASPxTimeEdit4.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification4.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit4.Enabled = false;
                        ASPxTextBoxJustification4.Enabled = false;

                        // Skipped types leave ASPxComboBoxType4 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Position 3 only exists in normal mode, where the fourth type row is
                            // the one listed for ExitWork.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType4.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType4.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType4.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType4.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType4.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType4.SelectedIndex = 1;
                        }

                        // Row 3's flags, read back by ButtonSave_Click case 3.
                        ASPxCheckBoxManualyClassified4.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment4.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment4.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime4.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 3's zone.
                        ASPxComboBoxZones4.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //5º Moviment
                    case 4:
                        // Panel 5 shows row 4.
                        divMov5.Visible = true;
                        ASPxTimeEdit5.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification5.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit5.Enabled = false;
                        ASPxTextBoxJustification5.Enabled = false;

                        // Skipped types leave ASPxComboBoxType5 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType5.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType5.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType5.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType5.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType5.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType5.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType5.SelectedIndex = 1;
                        }

                        // Row 4's flags, read back by ButtonSave_Click case 4.
                        ASPxCheckBoxManualyClassified5.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment5.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment5.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime5.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 4's zone.
                        ASPxComboBoxZones5.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //6º Moviment
                    case 5:
                        // Panel 6 shows row 5.
                        divMov6.Visible = true;
                        ASPxTimeEdit6.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification6.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit6.Enabled = false;
                        ASPxTextBoxJustification6.Enabled = false;

                        // Skipped types leave ASPxComboBoxType6 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType6.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType6.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType6.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType6.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType6.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType6.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType6.SelectedIndex = 1;
                        }

                        // Row 5's flags, read back by ButtonSave_Click case 5.
                        ASPxCheckBoxManualyClassified6.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment6.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment6.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime6.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 5's zone.
                        ASPxComboBoxZones6.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //7º Moviment
                    case 6:
                        // Panel 7 shows row 6.
                        divMov7.Visible = true;
                        ASPxTimeEdit7.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification7.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit7.Enabled = false;
                        ASPxTextBoxJustification7.Enabled = false;

                        // Skipped types leave ASPxComboBoxType7 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType7.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                 || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType7.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType7.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType7.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType7.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType7.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType7.SelectedIndex = 1;
                        }

                        // Row 6's flags, read back by ButtonSave_Click case 6.
                        ASPxCheckBoxManualyClassified7.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment7.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment7.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime7.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 6's zone.
                        ASPxComboBoxZones7.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //8º Moviment
                    case 7:
                        // Panel 8 shows row 7.
                        divMov8.Visible = true;
                        ASPxTimeEdit8.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification8.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit8.Enabled = false;
                        ASPxTextBoxJustification8.Enabled = false;

                        // Skipped types leave ASPxComboBoxType8 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType8.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType8.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType8.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType8.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType8.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType8.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType8.SelectedIndex = 1;
                        }

                        // Row 7's flags, read back by ButtonSave_Click case 7.
                        ASPxCheckBoxManualyClassified8.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment8.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment8.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime8.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 7's zone.
                        ASPxComboBoxZones8.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //9º Moviment
                    case 8:
                        // Panel 9 shows row 8.
                        divMov9.Visible = true;
                        ASPxTimeEdit9.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification9.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit9.Enabled = false;
                        ASPxTextBoxJustification9.Enabled = false;

                        // Skipped types leave ASPxComboBoxType9 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType9.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType9.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType9.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType9.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType9.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType9.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType9.SelectedIndex = 1;
                        }

                        // Row 8's flags, read back by ButtonSave_Click case 8.
                        ASPxCheckBoxManualyClassified9.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment9.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment9.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime9.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 8's zone.
                        ASPxComboBoxZones9.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //10º Moviment
                    case 9:
                        // Panel 10 shows row 9.
                        divMov10.Visible = true;
                        ASPxTimeEdit10.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification10.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit10.Enabled = false;
                        ASPxTextBoxJustification10.Enabled = false;

                        // Skipped types leave ASPxComboBoxType10 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType10.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType10.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType10.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType10.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType10.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType10.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType10.SelectedIndex = 1;
                        }

                        // Row 9's flags, read back by ButtonSave_Click case 9.
                        ASPxCheckBoxManualyClassified10.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment10.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment10.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime10.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 9's zone.
                        ASPxComboBoxZones10.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //11º Moviment
                    case 10:
                        // Panel 11 shows row 10.
                        divMov11.Visible = true;
                        ASPxTimeEdit11.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification11.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit11.Enabled = false;
                        ASPxTextBoxJustification11.Enabled = false;

                        // Skipped types leave ASPxComboBoxType11 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType11.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType11.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType11.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType11.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType11.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType11.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType11.SelectedIndex = 1;
                        }

                        // Row 10's flags, read back by ButtonSave_Click case 10.
                        ASPxCheckBoxManualyClassified11.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment11.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment11.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime11.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 10's zone.
                        ASPxComboBoxZones11.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;

                    //12º Moviment
                    case 11:
                        // Panel 12 is the last slot and shows row 11. No later row gets a panel,
                        // so the loop's remaining passes do nothing.
                        divMov12.Visible = true;
                        ASPxTimeEdit12.DateTime = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                        ASPxTextBoxJustification12.Text = dtMoviments.Rows[i]["justification"].ToString();
                        ASPxTimeEdit12.Enabled = false;
                        ASPxTextBoxJustification12.Enabled = false;

                        // Skipped types leave ASPxComboBoxType12 unchanged.
                        if (dtMoviments.Rows[i]["movimentType"].ToString() != "1915450a-6903-4e24-9bfc-ef107adb1c11"
                            && dtMoviments.Rows[i]["movimentType"].ToString() != "36fed3ea-aede-4fa4-b826-b2e647d372b4")
                        {
                            // Same branches, writing to ASPxComboBoxType12.
                            if (dtMoviments.Rows[i]["movimentType"].ToString() == "efbee471-0088-4938-b963-2d3ef7b63a55"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "47dbbf47-5a16-4c7b-85eb-f85f88e83cce"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "5ff956ea-5919-43d4-98b9-b3d27ff32067")
                                ASPxComboBoxType12.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "15fdeb65-f005-4af2-bce3-b65007b2044a"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "537680e4-965b-4464-a75d-9571fca36bb5")
                                ASPxComboBoxType12.SelectedIndex = 3;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "e1129b5a-e175-4e50-8a4c-01a4f89d5a53")
                                ASPxComboBoxType12.SelectedIndex = 2;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "0570cc01-35b1-4060-a64b-dc047fcb5276")
                                ASPxComboBoxType12.SelectedIndex = 1;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "84d060d0-e5a8-45f9-b867-5f3553d9418c"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "9143b070-d77b-4109-9998-0f3fa0d3e3f6")
                                ASPxComboBoxType12.SelectedIndex = 0;

                            else if (dtMoviments.Rows[i]["movimentType"].ToString() == "414bd01e-d4f4-4873-a2f2-30b748b36440"
                                || dtMoviments.Rows[i]["movimentType"].ToString() == "85c61383-cda8-4aed-a743-0a4c2c2eb03b")
                                ASPxComboBoxType12.SelectedIndex = 1;
                        }

                        // Row 11's flags, read back by ButtonSave_Click case 11.
                        ASPxCheckBoxManualyClassified12.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["manualyClassified"]);
                        ASPxCheckBoxIsTimeMoviment12.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isTimeMoviment"]);
                        ASPxCheckBoxIsAccessMoviment12.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["isAccessMoviment"]);
                        ASPxCheckBoxIgnoreToBreakTime12.Checked = Convert.ToBoolean(dtMoviments.Rows[i]["ignoreToBreakTime"]);
                        // Row 11's zone.
                        ASPxComboBoxZones12.Value = string.IsNullOrEmpty(dtMoviments.Rows[i]["idZones"].ToString()) ? null : dtMoviments.Rows[i]["idZones"].ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the lists the panels' combos choose from and resets the header. Each of the
        /// twelve type combos gets a copy of one type table, and one zone table is bound to all
        /// twelve zone combos. All panels are hidden, and the employee's name, number and the date
        /// are shown. Runs only on the first request, and refreshData depends on the type combos
        /// being bound before it sets SelectedIndex.
        /// </summary>
        private void loadInitialData()
        {
            // Two string columns: the id used as each item's value and the localized name that is
            // shown. The order in which rows are added defines the positions refreshData selects.
            var dtTypes = new DataTable();
            dtTypes.Columns.Add("idMovimentsType");
            dtTypes.Columns.Add("name");
            // Task mode offers just two types, so in that mode the only positions in the combos
            // are 0 and 1.
            if (EditTask)
            {
                dtTypes.Rows.Add("84d060d0-e5a8-45f9-b867-5f3553d9418c", Resx.TaskStart);
                dtTypes.Rows.Add("414bd01e-d4f4-4873-a2f2-30b748b36440", Resx.EndTask);
                // The access checkbox only feeds the non-task query in refreshData, so it is
                // hidden when that query is not used.
                ASPxCheckBoxAccessMovements.Visible = false;
            } else
            {
                // This row order gives positions 0 to 3, which the branches in refreshData rely
                // on. Inserting or reordering rows here shifts what each SelectedIndex there
                // selects.
                dtTypes.Rows.Add("47dbbf47-5a16-4c7b-85eb-f85f88e83cce", Resx.EntryWork);
                dtTypes.Rows.Add("0570cc01-35b1-4060-a64b-dc047fcb5276", Resx.ExitToPause);
                dtTypes.Rows.Add("e1129b5a-e175-4e50-8a4c-01a4f89d5a53", Resx.EntryBreak);
                dtTypes.Rows.Add("15fdeb65-f005-4af2-bce3-b65007b2044a", Resx.ExitWork);
            }

            // TextField and ValueField name the two columns above. ButtonSave_Click reads the
            // selected item's Value as the new type id.
            ASPxComboBoxType1.TextField = "name";
            ASPxComboBoxType1.ValueField = "idMovimentsType";
            // Each combo is given its own copy of the table rather than the same DataTable
            // instance.
            ASPxComboBoxType1.DataSource = dtTypes.Copy();
            ASPxComboBoxType1.DataBind();
            // Default selection is the first type. refreshData overrides it only for rows whose
            // stored type it maps.
            ASPxComboBoxType1.SelectedIndex = 0;

            ASPxComboBoxType2.TextField = "name";
            ASPxComboBoxType2.ValueField = "idMovimentsType";
            ASPxComboBoxType2.DataSource = dtTypes.Copy();
            ASPxComboBoxType2.DataBind();
            ASPxComboBoxType2.SelectedIndex = 0;

            ASPxComboBoxType3.TextField = "name";
            ASPxComboBoxType3.ValueField = "idMovimentsType";
            ASPxComboBoxType3.DataSource = dtTypes.Copy();
            ASPxComboBoxType3.DataBind();
            ASPxComboBoxType3.SelectedIndex = 0;

            ASPxComboBoxType4.TextField = "name";
            ASPxComboBoxType4.ValueField = "idMovimentsType";
            ASPxComboBoxType4.DataSource = dtTypes.Copy();
            ASPxComboBoxType4.DataBind();
            ASPxComboBoxType4.SelectedIndex = 0;

            ASPxComboBoxType5.TextField = "name";
            ASPxComboBoxType5.ValueField = "idMovimentsType";
            ASPxComboBoxType5.DataSource = dtTypes.Copy();
            ASPxComboBoxType5.DataBind();
            ASPxComboBoxType5.SelectedIndex = 0;

            ASPxComboBoxType6.TextField = "name";
            ASPxComboBoxType6.ValueField = "idMovimentsType";
            ASPxComboBoxType6.DataSource = dtTypes.Copy();
            ASPxComboBoxType6.DataBind();
            ASPxComboBoxType6.SelectedIndex = 0;

            ASPxComboBoxType7.TextField = "name";
            ASPxComboBoxType7.ValueField = "idMovimentsType";
            ASPxComboBoxType7.DataSource = dtTypes.Copy();
            ASPxComboBoxType7.DataBind();
            ASPxComboBoxType7.SelectedIndex = 0;

            ASPxComboBoxType8.TextField = "name";
            ASPxComboBoxType8.ValueField = "idMovimentsType";
            ASPxComboBoxType8.DataSource = dtTypes.Copy();
            ASPxComboBoxType8.DataBind();
            ASPxComboBoxType8.SelectedIndex = 0;

            ASPxComboBoxType9.TextField = "name";
            ASPxComboBoxType9.ValueField = "idMovimentsType";
            ASPxComboBoxType9.DataSource = dtTypes.Copy();
            ASPxComboBoxType9.DataBind();
            ASPxComboBoxType9.SelectedIndex = 0;

            ASPxComboBoxType10.TextField = "name";
            ASPxComboBoxType10.ValueField = "idMovimentsType";
            ASPxComboBoxType10.DataSource = dtTypes.Copy();
            ASPxComboBoxType10.DataBind();
            ASPxComboBoxType10.SelectedIndex = 0;

            ASPxComboBoxType11.TextField = "name";
            ASPxComboBoxType11.ValueField = "idMovimentsType";
            ASPxComboBoxType11.DataSource = dtTypes.Copy();
            ASPxComboBoxType11.DataBind();
            ASPxComboBoxType11.SelectedIndex = 0;

            ASPxComboBoxType12.TextField = "name";
            ASPxComboBoxType12.ValueField = "idMovimentsType";
            ASPxComboBoxType12.DataSource = dtTypes.Copy();
            ASPxComboBoxType12.DataBind();
            ASPxComboBoxType12.SelectedIndex = 0;

            // Zones are fetched once, and this one table is bound to all twelve zone combos.
            var dtAllZones = TimeTrackLogic.Logic.DbMethods.GetZones("", true);

            // Existing items are cleared before binding, so the combo ends up holding only the
            // fetched zones.
            ASPxComboBoxZones1.Items.Clear();
            ASPxComboBoxZones1.DataSource = dtAllZones;
            ASPxComboBoxZones1.ValueField = "idZones";
            ASPxComboBoxZones1.TextField = "name";
            ASPxComboBoxZones1.DataBind();

            ASPxComboBoxZones2.Items.Clear();
            ASPxComboBoxZones2.DataSource = dtAllZones;
            ASPxComboBoxZones2.ValueField = "idZones";
            ASPxComboBoxZones2.TextField = "name";
            ASPxComboBoxZones2.DataBind();

            ASPxComboBoxZones3.Items.Clear();
            ASPxComboBoxZones3.DataSource = dtAllZones;
            ASPxComboBoxZones3.ValueField = "idZones";
            ASPxComboBoxZones3.TextField = "name";
            ASPxComboBoxZones3.DataBind();

            ASPxComboBoxZones4.Items.Clear();
            ASPxComboBoxZones4.DataSource = dtAllZones;
            ASPxComboBoxZones4.ValueField = "idZones";
            ASPxComboBoxZones4.TextField = "name";
            ASPxComboBoxZones4.DataBind();

            ASPxComboBoxZones5.Items.Clear();
            ASPxComboBoxZones5.DataSource = dtAllZones;
            ASPxComboBoxZones5.ValueField = "idZones";
            ASPxComboBoxZones5.TextField = "name";
            ASPxComboBoxZones5.DataBind();

            ASPxComboBoxZones6.Items.Clear();
            ASPxComboBoxZones6.DataSource = dtAllZones;
            ASPxComboBoxZones6.ValueField = "idZones";
            ASPxComboBoxZones6.TextField = "name";
            ASPxComboBoxZones6.DataBind();

            ASPxComboBoxZones7.Items.Clear();
            ASPxComboBoxZones7.DataSource = dtAllZones;
            ASPxComboBoxZones7.ValueField = "idZones";
            ASPxComboBoxZones7.TextField = "name";
            ASPxComboBoxZones7.DataBind();

            ASPxComboBoxZones8.Items.Clear();
            ASPxComboBoxZones8.DataSource = dtAllZones;
            ASPxComboBoxZones8.ValueField = "idZones";
            ASPxComboBoxZones8.TextField = "name";
            ASPxComboBoxZones8.DataBind();

            ASPxComboBoxZones9.Items.Clear();
            ASPxComboBoxZones9.DataSource = dtAllZones;
            ASPxComboBoxZones9.ValueField = "idZones";
            ASPxComboBoxZones9.TextField = "name";
            ASPxComboBoxZones9.DataBind();

            ASPxComboBoxZones10.Items.Clear();
            ASPxComboBoxZones10.DataSource = dtAllZones;
            ASPxComboBoxZones10.ValueField = "idZones";
            ASPxComboBoxZones10.TextField = "name";
            ASPxComboBoxZones10.DataBind();

            ASPxComboBoxZones11.Items.Clear();
            ASPxComboBoxZones11.DataSource = dtAllZones;
            ASPxComboBoxZones11.ValueField = "idZones";
            ASPxComboBoxZones11.TextField = "name";
            ASPxComboBoxZones11.DataBind();

            ASPxComboBoxZones12.Items.Clear();
            ASPxComboBoxZones12.DataSource = dtAllZones;
            ASPxComboBoxZones12.ValueField = "idZones";
            ASPxComboBoxZones12.TextField = "name";
            ASPxComboBoxZones12.DataBind();

            // Panels start hidden; refreshData reveals one per fetched row.
            divMov1.Visible = false;
            divMov2.Visible = false;
            divMov3.Visible = false;
            divMov4.Visible = false;
            divMov5.Visible = false;
            divMov6.Visible = false;
            divMov7.Visible = false;
            divMov8.Visible = false;
            divMov9.Visible = false;
            divMov10.Visible = false;
            divMov11.Visible = false;
            divMov12.Visible = false;

            // Guid.Parse throws if idEmployeeEdit is not a GUID string. When no employee in
            // AuxiliarTables matches, the name and number labels are left as they were.
            var rowEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployeeEdit));
            if (rowEmployee != null)
            {
                ASPxLabelName.Text = rowEmployee.Name;
                ASPxLabelNumber.Text = rowEmployee.Number.ToString();
            }

            // The date picker starts on the edited day. Changing it fires
            // ASPxDateEdit_DateChanged, which moves dateEmployeeEdit and reloads.
            ASPxDateEdit.Date = dateEmployeeEdit;
        }

        /// <summary>
        /// Sets every caption from Resx for the current culture and hides the twelve Delete buttons
        /// when the user lacks the delete function. Runs on every request that passes the access
        /// check, including postbacks and callbacks.
        /// </summary>
        private void loadLanguageResources()
        {
            // Overwrites the field's default caption with the localized one.
            textMoviments = Resx.Movements;
            ASPxLabelNumberText.Text = Resx.Number + ":";
            ASPxLabelNameText.Text = Resx.Name + ":";
            ASPxLabelDateText.Text = Resx.Date + ":";

            // Panel 1 captions, with a colon appended to each label. Panels 2 to 12 repeat the
            // same four assignments on their own controls.
            ASPxLabelType1.Text = Resx.Type + ":";
            ASPxLabelTime1.Text = Resx.Hour + ":";
            ASPxLabelJustification1.Text = Resx.Justification + ":";
            ASPxButtonDelete1.Text = Resx.Delete;

            ASPxLabelType2.Text = Resx.Type + ":";
            ASPxLabelTime2.Text = Resx.Hour + ":";
            ASPxLabelJustification2.Text = Resx.Justification + ":";
            ASPxButtonDelete2.Text = Resx.Delete;

            ASPxLabelType3.Text = Resx.Type + ":";
            ASPxLabelTime3.Text = Resx.Hour + ":";
            ASPxLabelJustification3.Text = Resx.Justification + ":";
            ASPxButtonDelete3.Text = Resx.Delete;

            ASPxLabelType4.Text = Resx.Type + ":";
            ASPxLabelTime4.Text = Resx.Hour + ":";
            ASPxLabelJustification4.Text = Resx.Justification + ":";
            ASPxButtonDelete4.Text = Resx.Delete;

            ASPxLabelType5.Text = Resx.Type + ":";
            ASPxLabelTime5.Text = Resx.Hour + ":";
            ASPxLabelJustification5.Text = Resx.Justification + ":";
            ASPxButtonDelete5.Text = Resx.Delete;

            ASPxLabelType6.Text = Resx.Type + ":";
            ASPxLabelTime6.Text = Resx.Hour + ":";
            ASPxLabelJustification6.Text = Resx.Justification + ":";
            ASPxButtonDelete6.Text = Resx.Delete;

            ASPxLabelType7.Text = Resx.Type + ":";
            ASPxLabelTime7.Text = Resx.Hour + ":";
            ASPxLabelJustification7.Text = Resx.Justification + ":";
            ASPxButtonDelete7.Text = Resx.Delete;

            ASPxLabelType8.Text = Resx.Type + ":";
            ASPxLabelTime8.Text = Resx.Hour + ":";
            ASPxLabelJustification8.Text = Resx.Justification + ":";
            ASPxButtonDelete8.Text = Resx.Delete;

            ASPxLabelType9.Text = Resx.Type + ":";
            ASPxLabelTime9.Text = Resx.Hour + ":";
            ASPxLabelJustification9.Text = Resx.Justification + ":";
            ASPxButtonDelete9.Text = Resx.Delete;

            ASPxLabelType10.Text = Resx.Type + ":";
            ASPxLabelTime10.Text = Resx.Hour + ":";
            ASPxLabelJustification10.Text = Resx.Justification + ":";
            ASPxButtonDelete10.Text = Resx.Delete;

            ASPxLabelType11.Text = Resx.Type + ":";
            ASPxLabelTime11.Text = Resx.Hour + ":";
            ASPxLabelJustification11.Text = Resx.Justification + ":";
            ASPxButtonDelete11.Text = Resx.Delete;

            ASPxLabelType12.Text = Resx.Type + ":";
            ASPxLabelTime12.Text = Resx.Hour + ":";
            ASPxLabelJustification12.Text = Resx.Justification + ":";
            ASPxButtonDelete12.Text = Resx.Delete;


            // Toolbar buttons: New opens the client-side panel, Consult reloads, and Save writes
            // the panels back.
            ASPxButtonNew.Text = Resx.New;
            ASPxButtonConsult.Text = Resx.Consult;
            ButtonSave.Text = Resx.Save;

            // Hiding the buttons is only the visible side of this permission. deleteMoviment
            // checks the same function again before doing anything.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment))
            {
                ASPxButtonDelete1.Visible = false;
                ASPxButtonDelete2.Visible = false;
                ASPxButtonDelete3.Visible = false;
                ASPxButtonDelete4.Visible = false;
                ASPxButtonDelete5.Visible = false;
                ASPxButtonDelete6.Visible = false;
                ASPxButtonDelete7.Visible = false;
                ASPxButtonDelete8.Visible = false;
                ASPxButtonDelete9.Visible = false;
                ASPxButtonDelete10.Visible = false;
                ASPxButtonDelete11.Visible = false;
                ASPxButtonDelete12.Visible = false;
            }
        }

        /// <summary>
        /// Returns true when the stored type is one of the eleven ids that refreshData maps to a
        /// combo position. The two ids refreshData skips are not in this list, and neither is any
        /// unknown id. ButtonSave_Click uses the result to decide whether a changed combo value may
        /// be written as a new type.
        /// </summary>
        private static bool isMappedMovimentType(string movimentType)
        {
            // Array Contains uses default string equality, which is ordinal and case-sensitive, so
            // an id stored in a different letter case would return false.
            return new[]
            {
                "efbee471-0088-4938-b963-2d3ef7b63a55", "47dbbf47-5a16-4c7b-85eb-f85f88e83cce", "5ff956ea-5919-43d4-98b9-b3d27ff32067",
                "15fdeb65-f005-4af2-bce3-b65007b2044a", "537680e4-965b-4464-a75d-9571fca36bb5", "e1129b5a-e175-4e50-8a4c-01a4f89d5a53",
                "0570cc01-35b1-4060-a64b-dc047fcb5276", "84d060d0-e5a8-45f9-b867-5f3553d9418c", "9143b070-d77b-4109-9998-0f3fa0d3e3f6",
                "414bd01e-d4f4-4873-a2f2-30b748b36440", "85c61383-cda8-4aed-a743-0a4c2c2eb03b"
            }.Contains(movimentType);
        }

        /// <summary>
        /// Writes the visible panels back to their movements. A locked day stops the whole save.
        /// Otherwise, for each row with a panel it writes an audit entry and then either a new type
        /// with flags and zone, or only the flags and zone. Afterwards it marks a pending exception
        /// as treated, reports success, optionally recalculates the day and reloads the panels.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The day is blocked when it is locked for the employee. When the edited employee is
            // the logged-in one, a day locked to employees is blocked too. A user editing another
            // employee's day only hits the first check. In either blocked case nothing is written.
            if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployeeEdit), dateEmployeeEdit) ||
                    (idEmployeeEdit == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()
                    && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployeeEdit), dateEmployeeEdit)))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            // Walks dtMoviments by position, so row i pairs with panel i+1 as filled by the last
            // refreshData call. This relies on dtMoviments still holding the rows the panels were
            // filled from.
            for (var i = 0; i < dtMoviments.Rows.Count; i++)
            {
                // -1 is the sentinel for a row with no panel. Rows from index 12 on keep it and
                // are skipped below. The other defaults are always overwritten in the cases.
                var idMovimentType = "-1";
                var idZones = "";
                // Row id and timestamp come from the stored table, not from the disabled time
                // editor, so a save never moves a movement in time.
                var idMoviments = dtMoviments.Rows[i]["idMoviments"].ToString();
                var momDate = Convert.ToDateTime(dtMoviments.Rows[i]["date"]);
                var isTimeMoviment = true;
                var isAccessMoviment = false;
                var ignoreToBreakTime = false;
                // Each case reads one panel's type combo, its three flag boxes and its zone combo.
                // The zone becomes an empty string when nothing is selected.
                switch (i)
                {
                    //1º Moviment
                    case 0:
                        // Value is the idMovimentsType of the selected entry, through the
                        // ValueField set in loadInitialData. It needs a selection, which the
                        // default index 0 provides.
                        idMovimentType = ASPxComboBoxType1.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment1.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment1.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime1.Checked;
                        idZones = ASPxComboBoxZones1.Value != null ? ASPxComboBoxZones1.Value.ToString() : "";
                        break;
                    //2º Moviment
                    case 1:
                        // Panel 2 pairs with row 1.
                        idMovimentType = ASPxComboBoxType2.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment2.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment2.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime2.Checked;
                        idZones = ASPxComboBoxZones2.Value != null ? ASPxComboBoxZones2.Value.ToString() : "";
                        break;
                    //3º Moviment
                    case 2:
                        // Panel 3 pairs with row 2.
                        idMovimentType = ASPxComboBoxType3.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment3.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment3.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime3.Checked;
                        idZones = ASPxComboBoxZones3.Value != null ? ASPxComboBoxZones3.Value.ToString() : "";
                        break;
                    //4º Moviment
                    case 3:
                        // Panel 4 pairs with row 3.
                        idMovimentType = ASPxComboBoxType4.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment4.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment4.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime4.Checked;
                        idZones = ASPxComboBoxZones4.Value != null ? ASPxComboBoxZones4.Value.ToString() : "";
                        break;
                    //5º Moviment
                    case 4:
                        // Panel 5 pairs with row 4.
                        idMovimentType = ASPxComboBoxType5.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment5.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment5.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime5.Checked;
                        idZones = ASPxComboBoxZones5.Value != null ? ASPxComboBoxZones5.Value.ToString() : "";
                        break;
                    //6º Moviment
                    case 5:
                        // Panel 6 pairs with row 5.
                        idMovimentType = ASPxComboBoxType6.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment6.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment6.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime6.Checked;
                        idZones = ASPxComboBoxZones6.Value != null ? ASPxComboBoxZones6.Value.ToString() : "";
                        break;
                    //7º Moviment
                    case 6:
                        // Panel 7 pairs with row 6.
                        idMovimentType = ASPxComboBoxType7.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment7.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment7.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime7.Checked;
                        idZones = ASPxComboBoxZones7.Value != null ? ASPxComboBoxZones7.Value.ToString() : "";
                        break;
                    //8º Moviment
                    case 7:
                        // Panel 8 pairs with row 7.
                        idMovimentType = ASPxComboBoxType8.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment8.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment8.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime8.Checked;
                        idZones = ASPxComboBoxZones8.Value != null ? ASPxComboBoxZones8.Value.ToString() : "";
                        break;
                    //9º Moviment
                    case 8:
                        // Panel 9 pairs with row 8.
                        idMovimentType = ASPxComboBoxType9.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment9.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment9.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime9.Checked;
                        idZones = ASPxComboBoxZones9.Value != null ? ASPxComboBoxZones9.Value.ToString() : "";
                        break;
                    //10º Moviment
                    case 9:
                        // Panel 10 pairs with row 9.
                        idMovimentType = ASPxComboBoxType10.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment10.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment10.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime10.Checked;
                        idZones = ASPxComboBoxZones10.Value != null ? ASPxComboBoxZones10.Value.ToString() : "";
                        break;
                    //11º Moviment
                    case 10:
                        // Panel 11 pairs with row 10.
                        idMovimentType = ASPxComboBoxType11.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment11.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment11.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime11.Checked;
                        idZones = ASPxComboBoxZones11.Value != null ? ASPxComboBoxZones11.Value.ToString() : "";
                        break;
                    //12º Moviment
                    case 11:
                        // Panel 12 pairs with row 11; index 11 is the last one that gets values,
                        // so every later row keeps the -1 sentinel.
                        idMovimentType = ASPxComboBoxType12.Value.ToString();
                        isTimeMoviment = ASPxCheckBoxIsTimeMoviment12.Checked;
                        isAccessMoviment = ASPxCheckBoxIsAccessMoviment12.Checked;
                        ignoreToBreakTime = ASPxCheckBoxIgnoreToBreakTime12.Checked;
                        idZones = ASPxComboBoxZones12.Value != null ? ASPxComboBoxZones12.Value.ToString() : "";
                        break;
                }

                // Every row with a panel is audited and updated, whether or not the user changed
                // anything on it. Saving a day with 4 movements, for example, writes 4 audit
                // entries and 4 updates.
                if (idMovimentType != "-1")
                {
                    //Add audit for Update Moviment
                    var logPT = string.Format(Shared.Rm_GetString("MovementForEmployee0WithDate1", "PT"), dtMoviments.Rows[i]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The audit text is formatted once per language from the same resource key,
                    // with the row's name column and the timestamp in yyyy-MM-dd HH:mm:ss form.
                    var logEN = string.Format(Shared.Rm_GetString("MovementForEmployee0WithDate1", "EN"), dtMoviments.Rows[i]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    var logFR = string.Format(Shared.Rm_GetString("MovementForEmployee0WithDate1", "FR"), dtMoviments.Rows[i]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    var logEs = string.Format(Shared.Rm_GetString("MovementForEmployee0WithDate1", "ES"), dtMoviments.Rows[i]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The audit is written before the update call, and it records the logged-in
                    // user's id with the literal source Portal.
                    TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b857", logPT, logEN, logFR, logEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    // A new type is written only when the combo differs from the stored type and
                    // the stored type is one refreshData can show. Otherwise the combo is ignored,
                    // and only the flags and zone are written. A row with one of the two skipped
                    // ids, for example, keeps its type even if its combo shows some other entry.
                    if (idMovimentType != dtMoviments.Rows[i]["movimentType"].ToString()
                        && isMappedMovimentType(dtMoviments.Rows[i]["movimentType"].ToString()))
                        TimeTrackLogic.Logic.DbMethods.updateMovimentType(idMoviments, idMovimentType, isTimeMoviment, isAccessMoviment, ignoreToBreakTime, idZones);
                    else
                        TimeTrackLogic.Logic.DbMethods.updateTimeAccessMoviment(idMoviments, isTimeMoviment, isAccessMoviment, ignoreToBreakTime, idZones);
                }

            }

            // A pending exception id, when set, is marked treated and then cleared, so a second
            // save on this page does not mark it again.
            if (idExceptionTrated != null)
            {
                TimeTrackLogic.Logic.DbMethods.setExceptionTrated(idExceptionTrated, true);
                idExceptionTrated = null;
            }

            // Success is reported even when no row was written, for instance on a day with no
            // movements.
            ShowAlertBox(Resx.MovesSavedSuccessfully, "Success");
            // Recalculation runs only when the automatic-recalculation parameter is on, and covers
            // just the edited day, with dateEmployeeEdit as both start and end.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                TimeTrackLogic.Logic.Core.RecalcData(null, idEmployeeEdit, dateEmployeeEdit, dateEmployeeEdit, true);

            // Reload so the panels and dtMoviments reflect what was just written.
            refreshData();
        }

        /// <summary>
        /// Moves the edited day to the picked date and reloads. From then on, Save and Delete
        /// positions refer to the new day's rows.
        /// </summary>
        protected void ASPxDateEdit_DateChanged(object sender, EventArgs e)
        {
            dateEmployeeEdit = ASPxDateEdit.Date;
            refreshData();
        }

        /// <summary>
        /// Clears idMovimentsEdit and has the browser run showPanelNew() once the response loads.
        /// Registering under the key showPanelNew means a second registration with that key in the
        /// same response is ignored.
        /// </summary>
        protected void ASPxButtonNew_Click(object sender, EventArgs e)
        {
            idMovimentsEdit = "";
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanelNew", "showPanelNew();", true);
        }

        /// <summary>
        /// Reloads the panels for the current day, which also picks up the current state of the
        /// access-movements checkbox.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            refreshData();
        }

        /// <summary>
        /// Each Delete button passes its panel's zero-based row index, from button 1 for row 0 to
        /// button 12 for row 11. A hidden panel is not rendered, so a button can only be clicked
        /// while dtMoviments has its row.
        /// </summary>
        protected void ASPxButtonDelete1_Click(object sender, EventArgs e)
        {
            deleteMoviment(0);
        }

        /// <summary>
        /// Button 2 targets row 1.
        /// </summary>
        protected void ASPxButtonDelete2_Click(object sender, EventArgs e)
        {
            deleteMoviment(1);
        }

        /// <summary>
        /// Button 3 targets row 2.
        /// </summary>
        protected void ASPxButtonDelete3_Click(object sender, EventArgs e)
        {
            deleteMoviment(2);
        }

        /// <summary>
        /// Button 4 targets row 3.
        /// </summary>
        protected void ASPxButtonDelete4_Click(object sender, EventArgs e)
        {
            deleteMoviment(3);
        }

        /// <summary>
        /// Button 5 targets row 4.
        /// </summary>
        protected void ASPxButtonDelete5_Click(object sender, EventArgs e)
        {
            deleteMoviment(4);
        }

        /// <summary>
        /// Button 6 targets row 5.
        /// </summary>
        protected void ASPxButtonDelete6_Click(object sender, EventArgs e)
        {
            deleteMoviment(5);
        }

        /// <summary>
        /// Button 7 targets row 6.
        /// </summary>
        protected void ASPxButtonDelete7_Click(object sender, EventArgs e)
        {
            deleteMoviment(6);
        }

        /// <summary>
        /// Button 8 targets row 7.
        /// </summary>
        protected void ASPxButtonDelete8_Click(object sender, EventArgs e)
        {
            deleteMoviment(7);
        }

        /// <summary>
        /// Button 9 targets row 8.
        /// </summary>
        protected void ASPxButtonDelete9_Click(object sender, EventArgs e)
        {
            deleteMoviment(8);
        }

        /// <summary>
        /// Button 10 targets row 9.
        /// </summary>
        protected void ASPxButtonDelete10_Click(object sender, EventArgs e)
        {
            deleteMoviment(9);
        }

        /// <summary>
        /// Button 11 targets row 10.
        /// </summary>
        protected void ASPxButtonDelete11_Click(object sender, EventArgs e)
        {
            deleteMoviment(10);
        }

        /// <summary>
        /// Button 12 targets row 11, the last row that has a panel.
        /// </summary>
        protected void ASPxButtonDelete12_Click(object sender, EventArgs e)
        {
            deleteMoviment(11);
        }

        /// <summary>
        /// Flags one movement as ignored after the same permission and lock checks used elsewhere.
        /// It then audits the change, updates related tracking requests, optionally recalculates
        /// the day and reloads. movimentPos must be a valid row of dtMoviments; the Delete buttons
        /// only pass 0 to 11.
        /// </summary>
        private void deleteMoviment(int movimentPos)
        {
            // Checked again here, not just by hiding the buttons in loadLanguageResources. A
            // delete postback without the function returns silently, with no message.
            if (!TimeTrackLogic.Logic.FunctionExists(Oids.idFunctionstimetrackPortalMovimentsUpdateDeleteMoviment))
                return;

            // Employee and date come from the row itself rather than from idEmployeeEdit and
            // dateEmployeeEdit. The lock check therefore looks at the day the movement falls on,
            // which can differ from the edited day if the fetched window extended past it.
            var idMoviments = dtMoviments.Rows[movimentPos]["idMoviments"].ToString();
            var idEmployees = dtMoviments.Rows[movimentPos]["idEmployees"].ToString();
            var momDate = Convert.ToDateTime(dtMoviments.Rows[movimentPos]["date"]);
            // Same lock rule as ButtonSave_Click: locked for the employee, or locked to employees
            // when the row belongs to the logged-in employee.
            if (Database.CheckIfDayIsLocked(Guid.Parse(idEmployees), momDate) ||
                    (idEmployees == TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString()
                    && Database.CheckIfDayIsLockedToEmployees(Guid.Parse(idEmployees), momDate)))
            {
                ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                return;
            }

            //Add audit for Delete Moviment
            var logPT = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "PT"), dtMoviments.Rows[movimentPos]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
            // The audit texts use the deleted-move resource key in the four languages, formatted
            // as in ButtonSave_Click.
            var logEN = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "EN"), dtMoviments.Rows[movimentPos]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
            var logFR = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "FR"), dtMoviments.Rows[movimentPos]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
            var logEs = string.Format(Shared.Rm_GetString("DeletedMoveForEmployee0WithDate1", "ES"), dtMoviments.Rows[movimentPos]["name"].ToString(), momDate.ToString("yyyy-MM-dd HH:mm:ss"));
            // This audit id differs from the one used for updates in ButtonSave_Click. After this
            // entry, the movement is flagged ignored through setMovimentIgnored.
            // CheckTrackingRequests then updates the justification requests tied to that movement
            // id, passing the edited employee and the logged-in employee.
            TimeTrackLogic.Logic.Core.addSystemAudit("4a6e396f-1d89-4f5d-b315-097aa408b858", logPT, logEN, logFR, logEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            //Mark Moviment as ignored
            TimeTrackLogic.Logic.DbMethods.setMovimentIgnored(idMoviments, true);

            //Update Time tracking justifications requests
            TimeTrackLogic.Logic.Core.CheckTrackingRequests(idMoviments, "moviments", idEmployeeEdit, false, true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());

            // Success is shown before the optional recalculation. Like the save path, the
            // recalculation covers dateEmployeeEdit alone, even when the movement's own date
            // differs.
            ShowAlertBox(Resx.MovesDeletedSuccessfully, "Success");
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
            {
                TimeTrackLogic.Logic.Core.RecalcData(null, idEmployeeEdit, dateEmployeeEdit, dateEmployeeEdit, true);
            }
            // Reloading rebuilds dtMoviments from the database, so the positions used by the next
            // Delete or Save refer to the new table, not the one before this delete.
            refreshData();
        }
    }
}
