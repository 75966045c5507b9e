/*
 * Whether an employee has read and downloaded a warning document, with the time of each, which
 * stays null while the flag is false.
 */
using System;

namespace time.track.utils.ReportViewModel
{
    public class WarningDocumentEmployeeReportViewModel
    {
        public string Title { get; set; }
        public string DocumentName { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public bool Readed { get; set; }
        public DateTime? DateReaded { get; set; }
        public bool Download { get; set; }
        public DateTime? DateDownload { get; set; }
    }
}
