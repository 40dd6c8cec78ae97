/*
 * Stores raw image bytes under a GUID key with a creation time.
 */
using System.ComponentModel.DataAnnotations;

namespace bravivan.mobile.data.Database.Model;

public class ImageDbModel
{
    [Key]
    public Guid Id { get; set; }
    public byte[] Image { get; set; }
    public DateTime CreatedDate { get; set; }
}
