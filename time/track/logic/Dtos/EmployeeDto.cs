/*
 * Maps the Employees table with the employee's core record. Several stored text columns hold
 * encrypted values, and each has a NotMapped companion ending in Decrypt that calls CryptorEngine
 * on every get and set. Callers can then read and write plain values while the mapped property
 * keeps what Encrypt returned. The date companions encrypt a fixed invariant text form of the date
 * and parse it back on reading. PhotoUrl and IdEmployee are in-memory members that the mapping
 * skips.
 */
using System;
using System.ComponentModel.DataAnnotations;
using time.track.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;

namespace time.track.logic.Dtos
{
    [TableName("Employees")]
    public partial class EmployeeDto
    {
        [Key]
        public Guid IdEmployees { get; set; }
        public DateTime? A1 { get; set; }
        public string ActiveDirName { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// Not a column. Each get decrypts the current Address, and each set replaces Address with
        /// the encrypted value. Assigning Address directly skips encryption, and AddressDecrypt
        /// then decrypts whatever was put there.
        /// </summary>
        [NotMapped]
        public string AddressDecrypt
        {
            get { return CryptorEngine.Decrypt(Address); }
            set { Address = CryptorEngine.Encrypt(value); }
        }
        public bool AllowAllDocumentsType { get; set; }
        public int AllowAllTasks { get; set; }
        public int AllowAllZones { get; set; }
        public Guid City { get; set; }
        public string CompanyEmail { get; set; }
        [NotMapped]
        public string CompanyEmailDecrypt
        {
            get { return CryptorEngine.Decrypt(CompanyEmail); }
            set { CompanyEmail = CryptorEngine.Encrypt(value); }
        }
        public string DeviceName { get; set; }
        public int DevicePrivilege { get; set; }
        public int DifferentPackageHoursConfigurations { get; set; }
        public int DifferentParameters { get; set; }
        public bool DifferentTypeExtraHours { get; set; }
        public bool Dislocated { get; set; }
        public bool Enable { get; set; }
        public int Gender { get; set; }
        public int HoursPackage { get; set; }
        public Guid? IdCostCenter { get; set; }
        public Guid IdDepartment { get; set; }
        public string IdentityTicketDate { get; set; }
        /// <summary>
        /// The getter decrypts IdentityTicketDate and parses it with the invariant culture. If that
        /// text does not parse, TryParse leaves date at its default, so the result is
        /// DateTime.MinValue rather than an exception. The setter writes the yyyy-MM-dd HH:mm:ss
        /// form before encrypting, which drops fractions of a second, so a round trip keeps whole
        /// seconds only.
        /// </summary>
        [NotMapped]
        public DateTime IdentityTicketDateDecrypt
        {
            get { DateTime.TryParse(CryptorEngine.Decrypt(IdentityTicketDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date); return date; }
            set { IdentityTicketDate = CryptorEngine.Encrypt(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        }
        public bool IgnoreExtraHours { get; set; }
        public bool IgnoreHolidays { get; set; }
        public string JoinDate { get; set; }
        /// <summary>
        /// Same encrypt-and-parse round trip as IdentityTicketDateDecrypt, over JoinDate. Decrypted
        /// text that does not parse reads back as DateTime.MinValue.
        /// </summary>
        [NotMapped]
        public DateTime JoinDateDecrypt
        {
            get { DateTime.TryParse(CryptorEngine.Decrypt(JoinDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date); return date; }
            set { JoinDate = CryptorEngine.Encrypt(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        }
        public int MaritalStatus { get; set; }
        public string Name { get; set; }
        public int Number { get; set; }
        public string PersonalEmail { get; set; }
        [NotMapped]
        public string PersonalEmailDecrypt
        {
            get { return CryptorEngine.Decrypt(PersonalEmail); }
            set { PersonalEmail = CryptorEngine.Encrypt(value); }
        }
        public string PersonalHousePhone { get; set; }
        [NotMapped]
        public string PersonalHousePhoneDecrypt
        {
            get { return CryptorEngine.Decrypt(PersonalHousePhone); }
            set { PersonalHousePhone = CryptorEngine.Encrypt(value); }
        }
        public string PersonalMobilePhone { get; set; }
        [NotMapped]
        public string PersonalMobilePhoneDecrypt
        {
            get { return CryptorEngine.Decrypt(PersonalMobilePhone); }
            set { PersonalMobilePhone = CryptorEngine.Encrypt(value); }
        }
        public string Photo { get; set; }
        /// <summary>
        /// Kept only in memory; nothing in this class derives it from Photo.
        /// </summary>
        [NotMapped]
        public string PhotoUrl { get; set; }
        public string PostalCode { get; set; }
        [NotMapped]
        public string PostalCodeDecrypt
        {
            get { return CryptorEngine.Decrypt(PostalCode); }
            set { PostalCode = CryptorEngine.Encrypt(value); }
        }
        public string Profession { get; set; }
        public string PublicFunctionJoinDate { get; set; }
        /// <summary>
        /// Same round trip over PublicFunctionJoinDate: whole seconds survive, and unparseable text
        /// yields DateTime.MinValue.
        /// </summary>
        [NotMapped]
        public DateTime PublicFunctionJoinDateDecrypt
        {
            get { DateTime.TryParse(CryptorEngine.Decrypt(PublicFunctionJoinDate), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date); return date; }
            set { PublicFunctionJoinDate = CryptorEngine.Encrypt(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        }
        public int RemoveLunchHour { get; set; }
        public int RemoveLunchHourWithoutMoviments { get; set; }
        public string RhEmployeeNumber { get; set; }
        public int TypeOfApproval { get; set; }
        public Guid? WorkCity { get; set; }
        public DateTime? DateBirth { get; set; }
        /// <summary>
        /// Read-only alias of IdEmployees, excluded from mapping so it needs no column of its own.
        /// It matches the IdEmployee name that types such as EmployeeProfileDto use.
        /// </summary>
        [NotMapped]
        public Guid IdEmployee => IdEmployees;
        /// <summary>
        /// Set from the local clock when the object is constructed, not when the row is written.
        /// Being nullable, it can be cleared to null.
        /// </summary>
        public DateTime? CreatedAt { get; set; } = DateTime.Now;
        public DateTime? UpdatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
