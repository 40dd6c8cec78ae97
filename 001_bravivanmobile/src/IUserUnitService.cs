/*
 * Asynchronous contract that fetches a user's mass unit by user id.
 */
namespace bravivan.mobile
{
    public interface IUserUnitService
    {
        Task<model.UserUnit> GetMassUnitAsync(Guid userId);
    }
}
