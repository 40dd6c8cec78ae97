// Stand-in for MAUI's MessagingCenter, which is internal in Microsoft.Maui.Controls 10: a small message
// bus with the three calls the app makes. A subscription lives until it is removed or its subscriber is
// gone: the bus holds subscribers weakly and each callback only while its subscriber is alive.
using System.Runtime.CompilerServices;

namespace Microsoft.Maui.Controls;

public static class MessagingCenter
{
    private static readonly ConditionalWeakTable<object, List<(string Message, Type SenderType, Delegate Callback)>> subscriptions = new();

    public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
    {
        lock (subscriptions)
        {
            subscriptions.GetOrCreateValue(subscriber).Add((message, typeof(TSender), callback));
        }
    }

    public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
    {
        lock (subscriptions)
        {
            if (subscriptions.TryGetValue(subscriber, out var list))
                list.RemoveAll(s => s.Message == message && s.SenderType == typeof(TSender));
        }
    }

    public static void Send<TSender>(TSender sender, string message) where TSender : class
    {
        List<Action<TSender>> callbacks;
        lock (subscriptions)
        {
            callbacks = subscriptions.SelectMany(s => s.Value)
                .Where(s => s.Message == message && s.SenderType == typeof(TSender))
                .Select(s => (Action<TSender>)s.Callback)
                .ToList();
        }
        foreach (var callback in callbacks)
        {
            callback(sender);
        }
    }
}
