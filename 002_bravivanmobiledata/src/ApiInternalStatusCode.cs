/*
 * Four API failure kinds with explicit, fixed codes 1000 through 1003.
 */
namespace bravivan.mobile.data;

public enum ApiInternalStatusCode
{
    Unknown = 1000,
    Unauthenticated = 1001,
    DeadlineExceeded = 1002,
    NoInternet = 1003,
}
