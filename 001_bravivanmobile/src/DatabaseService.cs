/*
 * Both operations set the login state to false first and only then hand off to the reset service,
 * so login is dropped before local data changes.
 */
using bravivan.mobile.data;

namespace bravivan.mobile
{
    public class DatabaseService : IDatabaseService
    {
        readonly IResetDatabaseService _resetDatabaseService;

        readonly LoginState _loginState;

        public DatabaseService(IResetDatabaseService resetDatabaseService, LoginState loginState)
        {
            _resetDatabaseService = resetDatabaseService;
            _loginState = loginState;
        }

        public async Task ResetAsync()
        {
            // A null login state is skipped rather than throwing.
            _loginState?.SetLogin(false, null);

            await _resetDatabaseService.ResetAsync();
        }

        public async Task RecreateDatabaseAsync()
        {
            _loginState?.SetLogin(false, null);

            await _resetDatabaseService.RecreateDatabaseAsync();
        }
    }
}
