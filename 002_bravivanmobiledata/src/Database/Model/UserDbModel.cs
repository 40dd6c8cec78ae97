/*
 * The locally stored user, keyed by a GUID with an optional cloud user ID. Email and password are
 * held as byte arrays, and the row also carries name, gender, birth date, physique fields, roles,
 * and optional photo and thumbnail bytes. It has sets of boolean Pending and Is*Downloaded flags.
 * Its PrimaryKey and MaxLength attributes come from the SQLite library, and MobileDbContext sets
 * the key itself with HasKey.
 */
using SQLite;
using System;

namespace bravivan.mobile.data.Database.Model;

public class UserDbModel
{
    [PrimaryKey]
    public Guid UserId { get; set; }
    public Guid? CloudUserId { get; set; }
    public byte[] Email { get; set; }
    public byte[] Password { get; set; }
    [MaxLength(100)]
    public string FirstName { get; set; }
    [MaxLength(100)]
    public string LastName { get; set; }
    public int Gender { get; set; }
    public DateTime DateOfBirth { get; set; }
    public DateTime CreatedDate { get; set; }
    public string? TimeZoneId { get; set; }
    public string? LocalizationCultureId { get; set; }
    public bool PendingUpdate { get; set; }
    public bool PendingPhysiqueDetailUpdate { get; set; }
    public bool PendingPasswordUpdate { get; set; }
    public bool PendingPhotoUpdate { get; set; }
    public bool IsScanDownloaded { get; set; }
    public bool IsGoalDownloaded { get; set; }
    public bool IsLocationDownloaded { get; set; }
    public bool IsContactDownloaded { get; set; }
    public bool IsUnitDownloaded { get; set; }
    public bool IsPhotoDownloaded { get; set; }
    public float? Height { get; set; }
    public bool? IsAthletic { get; set; }
    public float? ClothesWeight { get; set; }
    public string? Roles { get; set; }
    public byte[]? Photo { get; set; } // blob
    public byte[]? Thumbnail { get; set; } // blob
}
