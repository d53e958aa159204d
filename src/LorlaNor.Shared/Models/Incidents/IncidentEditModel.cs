using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Models.Incidents;

public class IncidentEditModel
{
	public string Id { get; set; }
	public string TruckNumber { get; set; }
	public string TrailerNumber { get; set; }
	/// <summary>
	/// The Display name is the one validation messages show instead of the property name.
	/// </summary>
	[Required, Display(Name = "Name")] public string DriverName { get; set; }
	public DateTime? DriverDateOfBirth { get; set; }
	public int? YearsOfService { get; set; }
	/// <summary>
	/// Nullable so a new form starts blank. [Required] then rejects a date left empty, which a
	/// non-nullable DateTime would not, since it always holds a value.
	/// </summary>
	[Required, Display(Name = "Date of Occurrence")] public DateTime? IncidentDate { get; set; }
	[Required, Display(Name = "Date Reported to Supervisor")] public DateTime? SupervisorReportedDate { get; set; }
	public string LocationOfIncident { get; set; }
	public string PartOfBodyInjured { get; set; }
	public string TypeOfInjury { get; set; }
	public bool MedicalAttentionRequired { get; set; }
	public string MedicalProvidedServiceValue { get; set; }
	public bool WorkCeased { get; set; }
	public DateTime? WorkCeasedDate { get; set; }
	public string DescriptionOfIncident { get; set; }
	public bool EstablishedProcedure { get; set; }
	public bool EstablishedProcedureFollowed { get; set; }
	public string EstablishedProcedureFollowedDescription { get; set; }
	public bool AppropriateEquipmentProvided { get; set; }
	public bool AppropriateEquipmentUsedCorrectly { get; set; }
	public string ActionThatCouldHavePreventedThisOccurrence { get; set; }
	public bool TrainingProvidedForTask { get; set; }
	public bool IncidentHappenedBefore { get; set; }
	public string IncidentHappenedBeforeDescription { get; set; }
	public string EmployeeSignature { get; set; }
	/// <summary>
	/// Starts as an empty list so a new incident can add photos at once.
	/// </summary>
	public List<IncidentPhotoEditModel> IncidentPhotos { get; set; } = new();
}
