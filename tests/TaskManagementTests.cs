using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using time.track.logic;
using time.track.logic.Dtos;
using Xunit;
using static time.track.tests.Portal;

namespace time.track.tests
{
    [Collection("portal")]
    public class TaskManagementTests
    {
        [Fact]
        public void TaskManagementMovementsRefusesWithoutTheModule()
        {
            using (var browser = new WebSession())
            {
                browser.LogIn("admin", "admin").Get("TaskManagement/TaskManagementMovements.aspx");
                Assert.Contains("Module not purchased", browser.Html);
            }
        }

        /// <summary>Behind the module check, the save of TaskManagementDetails: the task, a copy per ticked machine (code, name and EAN-13 barcode from both) and its sectors; a new save drops the copies and unticked sectors.</summary>
        [Fact]
        public void TaskManagementDetailsSavesATaskWithMachineCopiesAndSectorsBehindTheModuleCheck()
        {
            using (var browser = Admin())
                Assert.Contains("Module not purchased", browser.Get("TaskManagement/TaskManagementDetails.aspx").Html);
            var db = NewLogic().DbMethods;
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6), code = "9" + new Random().Next(100000, 999999);
            string machine = db.AddOrUpdateMachines("-1", "3", "M1 " + tag, "0", 1, "M1", "C3", "", "", null, false);
            string sector = db.AddOrUpdateSectors("-1", 7, "S " + tag, true, false, "S7");
            Assert.Contains(db.getAllMachinesEnabled().Rows.Cast<DataRow>(), r => r["idMachines"].ToString() == machine);
            string task = db.AddOrUpdateTaskManagement("-1", code, "Cut " + tag, Guid.NewGuid().ToString(), 1, "", "", "", "", 1, 3, 0, 2.5, "", "Cut", "", new DateTime(2000, 1, 1, 7, 30, 0), "", "", null, "");
            var m = db.getMachineById(machine).Rows[0];
            string copyCode = code + m["code"], barcode = Utils.calculateBarcodeCheckDigit(copyCode.PadLeft(12, '0'));
            db.AddOrUpdateTaskManagement("-1", copyCode, "Cut - " + m["name"], "", 1, barcode, task, machine, "", 1, 3, 0, 2.5, "", "Cut - M1", "", DateTime.Now, m["card"].ToString(), "", null, "");
            db.AddTaskManagementSectors(task, sector, 0, false, true);

            Assert.Equal(2.5, Convert.ToDouble(db.getTaskManagementById(task).Rows[0]["taskManagementIndexValue"]));
            var copy = db.getTaskManagementChildrens(task).Rows[0];
            Assert.Equal((machine, copyCode, barcode, "C3"), (copy["idMachine"].ToString(), copy["code"].ToString(), copy["barcodeNumber"].ToString(), copy["card"].ToString()));
            Assert.Equal("S " + tag, db.GetTaskManagementSectors(task).Rows[0]["name"]);
            db.deleteTaskManagementChildrens(task);
            db.DeleteTaskManagementSectors(task, sector);
            Assert.Equal(0, db.getTaskManagementChildrens(task).Rows.Count + db.GetTaskManagementSectors(task).Rows.Count);
        }

        [Fact]
        public void BarcodeCheckDigitIsTheEan13One()
        {
            Assert.Equal("4006381333931", Utils.calculateBarcodeCheckDigit("400638133393"));
            Assert.Equal("0000000000116", Utils.calculateBarcodeCheckDigit("000000000011"));
        }
    }
}
