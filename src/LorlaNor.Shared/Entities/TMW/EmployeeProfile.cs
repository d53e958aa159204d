/*
 * Maps one row of the EMPLOYEEPROFILE table to an object of personal, address and employment
 * values, with no behaviour of its own. Each property names its column through [Column], so the
 * readable C# names are decoupled from the ee_ column names. Those column names mix upper and
 * lower case and must be copied exactly. Only Id and IsActive are non-nullable; every other
 * property reads back null when no value is stored.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorlaNor.Shared.Entities.TMW
{
    [Table("EMPLOYEEPROFILE")]
    public class EmployeeProfile
    {
        [Column("ee_ID")]
        public string Id { get; set; }

        [Column("ee_firstname")]
        public string? FirstName { get; set; }

        [Column("ee_middleinit")]
        public string? MiddleInit { get; set; }

        [Column("ee_lastname")]
        public string? LastName { get; set; }

        [Column("ee_ssn")]
        public string? Ssn { get; set; }

        [Column("ee_address1")]
        public string? Address1 { get; set; }

        [Column("ee_address2")]
        public string? Address2 { get; set; }

        /// <summary>
        /// City is an integer, while CityName, mapped from ee_Ctynmstct, is a string. They are
        /// separate columns, and neither is derived from the other here.
        /// </summary>
        [Column("ee_city")]
        public int? City { get; set; }

        [Column("ee_Ctynmstct")]
        public string? CityName { get; set; }

        [Column("ee_state")]
        public string? State { get; set; }

        [Column("ee_zip")]
        public string? Zip { get; set; }

        [Column("ee_Country")]
        public string? Country { get; set; }

        [Column("ee_Terminal")]
        public string? Terminal { get; set; }

        [Column("ee_supervisorID")]
        public string? SupervisorId { get; set; }

        [Column("ee_hiredate")]
        public DateTime? HireDate { get; set; }

        [Column("ee_terminationdt")]
        public DateTime? TerminationDate { get; set; }

        /// <summary>
        /// A non-nullable char, so a newly constructed profile holds '\0' here, not any letter,
        /// until it is set.
        /// </summary>
        [Column("ee_active")]
        public char IsActive { get; set; }

        [Column("ee_dateofbirth")]
        public DateTime? DateOfBirth { get; set; }

        [Column("ee_workphone")]
        public string? WorkPhone { get; set; }

        [Column("ee_homephone")]
        public string? HomePhone { get; set; }

        [Column("ee_title")]
        public string? Title { get; set; }

        /// <summary>
        /// byte? limits the dependent count to 0 through 255.
        /// </summary>
        [Column("ee_nbrdependents")]
        public byte? NumberDependents { get; set; }

        [Column("ee_worklocation")]
        public string? WorkLocation { get; set; }

        [Column("ee_managementlevel")]
        public string? ManagementLevel { get; set; }

        [Column("ee_emername")]
        public string? EmerName { get; set; }

        [Column("ee_emerphone")]
        public string? EmerPhone { get; set; }

        [Column("ee_licensenumber")]
        public string? LicenseNumber { get; set; }

        [Column("ee_Licensestate")]
        public string? LicenseState { get; set; }

        /// <summary>
        /// Gender and MaritalStatus each hold a single character as char?, and are null when
        /// nothing is stored.
        /// </summary>
        [Column("ee_gender")]
        public char? Gender { get; set; }

        [Column("ee_maritalstatus")]
        public char? MaritalStatus { get; set; }

        [Column("ee_occupation")]
        public string? Occupation { get; set; }

        [Column("ee_workstate")]
        public string? WorkState { get; set; }
    }
}
