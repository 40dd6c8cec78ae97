/*
 * Stores a token string with its expiry and a user-token flag.
 */
using System;
using SQLite;

namespace bravivan.mobile.data.Database.Model;

public class TokenDbModel
{
    [PrimaryKey]
    public string Token { get; set; }
    public DateTime ExpireDate { get; set; }
    public bool IsUserToken { get; set; }
}
