/*
 * A unit of measure: name, optional symbol, quantity name, conversion Formula, default flag and
 * unit type ID.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class UnitDbModel
{
    [Key]
    public int UnitId { get; set; }
    public string UnitName { get; set; }
    public string? UnitSymbol { get; set; }
    public string QuantityName { get; set; }
    public float Formula { get; set; }
    public bool IsDefault { get; set; }
    public int UnitTypeId { get; set; }
}
