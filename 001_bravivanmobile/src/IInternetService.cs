/*
 * Asynchronous contract reporting whether an internet connection is available.
 */
namespace bravivan.mobile
{
    public interface IInternetService
    {
        Task<bool> IsInternetConnected();
    }
}
