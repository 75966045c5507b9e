using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraReports.UI;
using time.track.logic;

namespace time.track
{
    /// <summary>Effective work with its resume: the days of each employee as EmplEfectiveWorkXtraReport, then the employee's totals of the period.</summary>
    public class XtraReportEfectiveWorkWithResume : EmplEfectiveWorkXtraReport
    {
        protected GroupFooterBand GroupFooter1;
        protected XRTable xrTableResume;
        protected XRTableRow xrTableRowResumeHeads, xrTableRowResume;
        private DataTable _resume;

        public XtraReportEfectiveWorkWithResume(Logic logic) : base(logic)
        {
            XRTableCell[] heads = ResumeHeads().Select(head => new XRTableCell { Text = head }).ToArray();
            XRTableCell[] values = ResumeFields.Select(field => new XRTableCell { Name = field }).ToArray();
            GroupFooter1.Controls.Add(ReportDesign.Table(xrTableResume, 5F, 8F, ReportDesign.Row(xrTableRowResumeHeads, heads), ReportDesign.Row(xrTableRowResume, values)));
            GroupFooter1.HeightF = 60F;
            GroupFooter1.BeforePrint += GroupFooter1_BeforePrint;
            Bands.Add(GroupFooter1);
        }

        /// <summary>Fills the footer with the totals of the employee whose days it closes.</summary>
        private void GroupFooter1_BeforePrint(object sender, CancelEventArgs e)
        {
            string idEmployee = Convert.ToString(((DataRowView)GetCurrentRow())["idEmployee"]);
            DataRow totals = _resume.Rows.Cast<DataRow>().First(row => Convert.ToString(row["idEmployee"]) == idEmployee);
            foreach (XRTableCell cell in xrTableRowResume.Cells)
                cell.Text = Convert.ToString(totals[cell.Name]);
        }

        /// <summary>Lays out the days and keeps the totals (a row an employee) for the footers.</summary>
        public void addData(DataTable employees, DataTable data, DataTable resume, DateTime start, DateTime stop, string title, bool brandConfig)
        {
            _resume = resume;
            addData(employees, data, start, stop, title, brandConfig);
        }
    }
}
