/*
 * Declares asynchronous operations to reset the database or recreate it.
 */
namespace bravivan.mobile.data;

public interface IResetDatabaseService
{
    Task ResetAsync();
    Task RecreateDatabaseAsync();
}
