using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

/// <summary>
/// Provides methods for managing tokens in the database, including creating, retrieving, and deleting tokens.
/// </summary>
public class TokenDatabaseService : ITokenDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public TokenDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Asynchronously retrieves a token from the database based on whether it is a user token or an application token.
    /// </summary>
    /// <param name="isUserToken">A boolean indicating whether to retrieve a user token (true) or an application token (false).</param>
    /// <returns>A task that represents the asynchronous operation, containing the token if found; otherwise, null.</returns>
    public async Task<string?> GetAsync(bool isUserToken)
    {
        // One token per kind is looked up: the user token or the application token, chosen by
        // isUserToken.
        TokenDbModel? item = await _dbcontext.Token.FirstOrDefaultAsync(m => m.IsUserToken == isUserToken);
        if (item != null)
        {
            // A token within one minute of expiry counts as expired, so a request made with it
            // does not lapse on the way. Example: at 12:00:00 UTC a token expiring at 12:00:45 is
            // dropped, and one expiring at 12:01:30 is returned. ExpireDate is compared with UTC
            // time and must be stored in UTC.
            if (item.ExpireDate > DateTime.UtcNow.AddMinutes(1))
            {
                return item.Token;
            }
            // An expired token is deleted as soon as it is read, so this getter can write to the
            // database and the next call finds no row.
            _dbcontext.Token.Remove(item);
            await _dbcontext.SaveChangesAsync();
        }
        return null;
    }

    /// <summary>
    /// Creates a new token and stores it in the database.
    /// </summary>
    /// <param name="token">The token value to store.</param>
    /// <param name="expireDate">The expiration date of the token.</param>
    /// <param name="isUserToken">Indicates whether the token is a user token or an application token.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task CreateAsync(string token, DateTime expireDate, bool isUserToken)
    {
        // Replaces any token of the same kind rather than adding to it, keeping one row per kind;
        // the removal and insert are committed by the single save below.
        TokenDbModel? item = await _dbcontext.Token.FirstOrDefaultAsync(m => m.IsUserToken == isUserToken);
        if (item != null)
        {
            _dbcontext.Token.Remove(item);
        }
        await _dbcontext.Token.AddAsync(new()
        {
            ExpireDate  = expireDate,
            Token       = token,
            IsUserToken = isUserToken
        });
        await _dbcontext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes all tokens from the database.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task DeleteAllAsync()
    {
        List<TokenDbModel> items = await _dbcontext.Token.ToListAsync();
        _dbcontext.Token.RemoveRange(items);
        await _dbcontext.SaveChangesAsync();
    }
}
