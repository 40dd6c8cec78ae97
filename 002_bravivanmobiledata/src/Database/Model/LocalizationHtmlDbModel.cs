/*
 * HTML text stored per localization culture and resource key. The text and version are optional,
 * and each row has an update timestamp.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class LocalizationHtmlDbModel
{
    [Key]
    public int Id { get; set; }
    public string LocalizationCulture { get; set; }
    public string ResourceKey { get; set; }
    public string? HtmlText { get; set; }
    public string? Version { get; set; }
    public DateTime UpdatedDate { get; set; }
}
