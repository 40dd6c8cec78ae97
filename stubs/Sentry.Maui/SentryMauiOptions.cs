// Stand-in for Sentry.Maui's SentryMauiOptions (the Sentry.Maui package is not served): the options
// UseSentry hands to the app's callback, which are the real Sentry package's SentryOptions.
namespace Sentry.Maui;

public class SentryMauiOptions : SentryOptions
{
}
