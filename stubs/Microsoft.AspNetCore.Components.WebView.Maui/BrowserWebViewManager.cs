// Stand-in for the platform part of MAUI's BlazorWebView: the served WebView package's WebViewManager,
// driven by one browser page load (or, with no browser, only serving files). Messages for the page go
// into its outbox, which BlazorWebViewHost sends over the page's WebSocket.
using System.Threading.Channels;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.FileProviders;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

internal sealed class BrowserWebViewManager(IServiceProvider services, Dispatcher dispatcher, Uri appBaseUri, IFileProvider files, string hostPage, ChannelWriter<string>? outbox)
    : WebViewManager(services, dispatcher, appBaseUri, files, new JSComponentConfigurationStore(), hostPage)
{
    /// <summary>The bridge script loads this address in the browser.</summary>
    public const string NavigateMessage = "__host:navigate:";

    protected override void NavigateCore(Uri absoluteUri) => outbox?.TryWrite(NavigateMessage + absoluteUri.AbsoluteUri);

    protected override void SendMessage(string message) => outbox?.TryWrite(message);

    public void Receive(Uri page, string message) => MessageReceived(page, message);

    public bool TryGetFile(string uri, bool allowFallbackOnHostPage, out int statusCode, out Stream content, out IDictionary<string, string> headers)
    {
        return TryGetResponseContent(uri, allowFallbackOnHostPage, out statusCode, out _, out content, out headers);
    }
}

/// <summary>Blazor's dispatcher on the app's main thread (MAUI's dispatcher), as on the phone.</summary>
internal sealed class MauiComponentsDispatcher(Microsoft.Maui.Dispatching.IDispatcher mainThread) : Dispatcher
{
    public override bool CheckAccess() => !mainThread.IsDispatchRequired;

    public override Task InvokeAsync(Action workItem) => CheckAccess() ? Inline(() => { workItem(); return Task.CompletedTask; }) : mainThread.DispatchAsync(workItem);

    public override Task InvokeAsync(Func<Task> workItem) => CheckAccess() ? Inline(workItem) : mainThread.DispatchAsync(workItem);

    public override Task<TResult> InvokeAsync<TResult>(Func<TResult> workItem) => CheckAccess() ? Inline(() => Task.FromResult(workItem())) : mainThread.DispatchAsync(workItem);

    public override Task<TResult> InvokeAsync<TResult>(Func<Task<TResult>> workItem) => CheckAccess() ? Inline(workItem) : mainThread.DispatchAsync(workItem);

    private static Task<T> Inline<T>(Func<Task<T>> workItem)
    {
        try
        {
            return workItem();
        }
        catch (Exception ex)
        {
            return Task.FromException<T>(ex);
        }
    }

    private static Task Inline(Func<Task> workItem)
    {
        try
        {
            return workItem();
        }
        catch (Exception ex)
        {
            return Task.FromException(ex);
        }
    }
}
