/*
 * Holds locally stored licence and branding settings: a licence ID with an optional start and end,
 * home and facility page app strings, background and text hex colour codes, a facility name, and
 * created and updated timestamps.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class ConfigDbModel
{
    [Key]
    public Guid Id { get; set; }
    public DateTime? LicenceStartDate { get; set; }
    public DateTime? LicenceEndDate { get; set; }
    public string HomePageApps { get; set; }
    public string FacilityPageApps { get; set; }
    public string BackgroundHexCode { get; set; }
    public string TextHexCode { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime? UpdatedDate { get; set; }
    public string FacilityName { get; set; }
    public Guid LicenceId { get; set; }
}
