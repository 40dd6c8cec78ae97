// Stand-in for Sentry.Maui's UseSentry (the Sentry.Maui package is not served). It runs the app's
// options callback and starts the real Sentry SDK with those options, but there is no network here:
// each event that passes the app's filters (BeforeSend) is written to the console and sent nowhere.
using System.Text.Json.Nodes;
using Sentry;
using Sentry.Extensibility;
using Sentry.Maui;
using Sentry.Protocol.Envelopes;

namespace Microsoft.Maui.Hosting;

public static class SentryMauiAppBuilderExtensions
{
    public static MauiAppBuilder UseSentry(this MauiAppBuilder builder, Action<SentryMauiOptions> configureOptions)
    {
        var options = new SentryMauiOptions();
        configureOptions(options);
        options.Transport = new ConsoleTransport();
        SentrySdk.Init(options);
        return builder;
    }

    private sealed class ConsoleTransport : ITransport
    {
        public async Task SendEnvelopeAsync(Envelope envelope, CancellationToken cancellationToken = default)
        {
            foreach (var item in envelope.Items.Where(i => i.TryGetType() == "event"))
            {
                using var stream = new MemoryStream();
                await item.Payload.SerializeAsync(stream, null, cancellationToken);
                var sentryEvent = JsonNode.Parse(stream.ToArray());
                var exceptions = sentryEvent?["exception"]?["values"]?.AsArray().Select(e => $"{e?["type"]}: {e?["value"]}");
                Console.Error.WriteLine($"[Sentry, not sent] {(exceptions is null ? sentryEvent?["message"] : string.Join(" / ", exceptions))}");
            }
        }
    }
}
