/*
 * A language row tied to a country and a localization culture ID. Its integer key is generated by
 * the database on insert.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace bravivan.mobile.data.Database.Model;

public class LanguageDbModel
{
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int LanguageId { get; set; }
    public string LocalizationCultureId { get; set; }
    public string Name { get; set; }
    public int CountryId { get; set; }
}
