// Stand-in for Android's main (UI) thread: one thread runs queued work in order. It is MAUI's
// dispatcher for every element and the thread Essentials' MainThread reports and posts to; as the
// thread's SynchronizationContext it brings awaits in UI code back to it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace bravivan.stubs.Platform;

internal sealed class MainThreadDispatcher : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly BlockingCollection<Action> queue = new();
    private readonly Thread thread;

    public MainThreadDispatcher()
    {
        thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var work in queue.GetConsumingEnumerable())
            {
                work();
            }
        })
        { IsBackground = true, Name = "main" };
        thread.Start();
    }

    public bool IsMainThread => Thread.CurrentThread == thread;

    public bool IsDispatchRequired => !IsMainThread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException("The app uses no dispatcher timer.");

    /// <summary>The app has one UI thread; every thread is served by its dispatcher.</summary>
    public IDispatcher GetForCurrentThread() => this;

    public override void Post(SendOrPostCallback d, object? state) => Dispatch(() => d(state));

    public override SynchronizationContext CreateCopy() => this;
}
