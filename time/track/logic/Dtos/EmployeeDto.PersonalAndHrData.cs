/*
 * Declares plain auto-properties of EmployeeDto. Unlike the Address, e-mail, phone and date
 * properties declared with the table attribute, none of these go through CryptorEngine, so each
 * reads back exactly what was set. Both partial declarations compile into one type, so the
 * Employees TableName attribute and the IdEmployees key cover these members too. None of them
 * carries NotMapped.
 */
using System;

namespace time.track.logic.Dtos
{
    /// <summary>
    /// The employee's identity, fiscal, bank, contact, emergency, insurance, HR (SAP) and exit data that the employee
    /// imports and exports read and write (IntegrationExcel, IntegrationTOConlineImport, AddOrUpdateEmployee).
    /// A date not given is the one the exports read as none: insurance 2000-01-01, exit 2100-12-31.
    /// </summary>
    public partial class EmployeeDto
    {
        public string IdentityTicket { get; set; }
        public string FiscalNumber { get; set; }
        public string SocialSecurity { get; set; }
        public string PassportNumber { get; set; }
        public string Nib { get; set; }
        public string Nib2 { get; set; }
        public string Nib3 { get; set; }
        public string Nib4 { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyMobilePhone { get; set; }
        public string ProfessionalSituation { get; set; }
        public string Password { get; set; }
        public string EmergencyName1 { get; set; }
        public string EmergencyPhone1 { get; set; }
        public string EmergencyName2 { get; set; }
        public string EmergencyPhone2 { get; set; }
        public string BloodType { get; set; }
        public string Notes { get; set; }
        public string WorkType { get; set; }
        /// <summary>
        /// MinWeekHours is a string, so nothing here checks that it holds a number; parsing is left
        /// to whoever reads it.
        /// </summary>
        public string MinWeekHours { get; set; }
        public string VigilantNumber { get; set; }
        public string Initials { get; set; }
        /// <summary>
        /// Price is also text with no format enforced by this class.
        /// </summary>
        public string Price { get; set; }
        public string CompanyNumber { get; set; }
        public string CompanyName { get; set; }
        public string PharmaceuticalAssociationRegistrationNumber { get; set; }
        public string PharmaceuticalAssociationProfessionalCard { get; set; }
        public string InsuranceType { get; set; }
        public string InsuranceCompany { get; set; }
        public string InsurancePolicy { get; set; }
        public string Measure { get; set; }
        public string MeasureDescription { get; set; }
        public string HumanResourcesArea { get; set; }
        public string HumanResourcesAreaDescription { get; set; }
        public string HumanResourcesSubarea { get; set; }
        public string HumanResourcesSubareaDescription { get; set; }
        public string EmployeeGroup { get; set; }
        public string EmployeeGroupDescription { get; set; }
        public string EmployeeSubgroup { get; set; }
        public string EmployeeSubgroupDescription { get; set; }
        public string ProcessingArea { get; set; }
        public string ProcessingAreaDescription { get; set; }
        public string Position { get; set; }
        public string PositionDescription { get; set; }
        public string ProfessionDescription { get; set; }
        /// <summary>
        /// A null here and in the other Guid? ids below means no value was given, as opposed to
        /// Guid.Empty.
        /// </summary>
        public Guid? Nationality { get; set; }
        public Guid? IdentityTicketCity { get; set; }
        public Guid? PassportCountry { get; set; }
        public Guid? Country { get; set; }
        public Guid? IdAcademicDegree { get; set; }
        public Guid? IdProfile { get; set; }
        /// <summary>
        /// These ints start at 0 on a new object, so an unset deficiency, dependant count or type
        /// id cannot be told apart from a real 0.
        /// </summary>
        public int Deficiency { get; set; }
        public int DependenceNumber { get; set; }
        public int TypeID1 { get; set; }
        public int TypeID2 { get; set; }
        /// <summary>
        /// Both flags start false.
        /// </summary>
        public bool IsPensioner { get; set; }
        public bool IsDeceased { get; set; }
        public DateTime InsuranceStartDate { get; set; } = new DateTime(2000, 1, 1);
        /// <summary>
        /// The end date defaults to the same value as the start date, so an untouched insurance
        /// period has zero length.
        /// </summary>
        public DateTime InsuranceEndDate { get; set; } = new DateTime(2000, 1, 1);
        public DateTime ExitDate { get; set; } = new DateTime(2100, 12, 31);
    }
}
