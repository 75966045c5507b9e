/*
 * Holds one people-count report row per device name, with one int field for each hour number 0 to
 * 23 and a Total; unlike ReportAccessDeviceHourDto it has no Date.
 */
namespace time.track.logic.Dtos
{
    public class ReportCountPeopleDto
    {
        public string DeviceName { get; set; }
        /// <summary>
        /// The hour fields are declared in string order (H0, H1, H10 to H19, H2, H20 to H23, H3 to
        /// H9), so code that lists the properties in declaration order gets that sequence rather
        /// than 0 to 23.
        /// </summary>
        public int H0 { get; set; }
        public int H1 { get; set; }
        public int H10 { get; set; }
        public int H11 { get; set; }
        public int H12 { get; set; }
        public int H13 { get; set; }
        public int H14 { get; set; }
        public int H15 { get; set; }
        public int H16 { get; set; }
        public int H17 { get; set; }
        public int H18 { get; set; }
        public int H19 { get; set; }
        public int H2 { get; set; }
        public int H20 { get; set; }
        public int H21 { get; set; }
        public int H22 { get; set; }
        public int H23 { get; set; }
        public int H3 { get; set; }
        public int H4 { get; set; }
        public int H5 { get; set; }
        public int H6 { get; set; }
        public int H7 { get; set; }
        public int H8 { get; set; }
        public int H9 { get; set; }
        public int Total { get; set; }
    }
}
