/*
 * Lists medical service kinds, with Display names giving readable labels, so FirstAid reads as
 * First Aid.
 */
using System.ComponentModel.DataAnnotations;

namespace LorlaNor.Shared.Entities;

public enum MedicalProvidedService
{
    [Display(Name = "Emergency")]
    Emergency,
    [Display(Name = "Doctor")]
    Doctor,
    [Display(Name = "First Aid")]
    FirstAid,
}
