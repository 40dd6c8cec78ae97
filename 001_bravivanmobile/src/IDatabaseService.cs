/*
 * Asynchronous contract with two operations: reset the database, or recreate it.
 */
namespace bravivan.mobile
{
    public interface IDatabaseService
    {
        Task ResetAsync();
        Task RecreateDatabaseAsync();  
    }
  
}
