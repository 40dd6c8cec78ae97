/*
 * A country row: an integer key and a name.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class CountryDbModel
{
    [Key]
    public int Id { get; set; }
    public string Name { get; set; }
}
