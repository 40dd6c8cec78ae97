/*
 * Stores a token with its expiry date, with a flag separating user tokens from others.
 */
namespace bravivan.mobile.data;

public interface ITokenDatabaseService
{
    Task CreateAsync(string token, DateTime expireDate, bool isUserToken);

    Task<string> GetAsync(bool isUserToken);

    Task DeleteAllAsync();
}
