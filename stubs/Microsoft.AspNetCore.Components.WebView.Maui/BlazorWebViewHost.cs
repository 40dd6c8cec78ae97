// Stand-in for the phone's screen under MAUI's BlazorWebView: browsers at the app's address show the
// app's Blazor UI, through the served WebView package's WebViewManager.
//
// The host (stubs/Host) calls, after StandInPlatform.Install() and creating the app:
//     await BlazorWebViewHost.RunAsync(mauiApp.Services, application, appUrl, cancellationToken);
//   services     MauiApp.Services, the app's own; each page load gets its own scope of them;
//   application  the app's IApplication (a Controls Application) resolved from those services; RunAsync
//                opens its window (IApplication.CreateWindow, as Android's activity does), so a page set
//                as MainPage is loaded (a camera page's CameraView raises CamerasLoaded then);
//   appUrl       the loopback address to serve, e.g. http://127.0.0.1:5000 (HttpListener);
// and it serves until cancellationToken is cancelled.
//
// The view shown is the BlazorWebView of the app's current MainPage: its HostPage, RootComponents and
// StartPath. A GET is answered through a WebViewManager of that view (TryGetResponseContent) from
// HostPage's folder, found beside the program or else, during development, in the app's project through
// the program's static web assets manifest (<program>.staticwebassets.runtime.json): the host project must
// use the Razor SDK so that its build writes that manifest. _framework/blazor.webview.js is the WebView
// package's, served from this assembly's resources. A path without extension gets the host
// page. Into each HTML page a script is put, before blazor.webview.js runs, that defines
// window.external.sendMessage/receiveMessage on a WebSocket to /_webview and, as MAUI does, starts Blazor
// once the page has loaded when the page's blazor.webview.js says autostart="false"; each such WebSocket
// is one page load and gets its own WebViewManager. NavigateTo(..., forceLoad: true) makes blazor.webview.js load that
// address: a new page load. When the app sets MainPage to a page with a BlazorWebView, open browsers load
// its StartPath, on that view. When MainPage has none (the camera pages), browsers keep the last view
// under a cover naming the page, with a button for each of the page's buttons: clicking one clicks it.
using System.Net;
using System.Net.WebSockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Channels;
using Microsoft.Extensions.FileProviders;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

public sealed class BlazorWebViewHost
{
    private const string BridgePath = "/_webview";
    private const string PageMessage = "__host:page:";
    private const string ClickMessage = "__host:click:";

    private const string BridgeScript = """
        <script>
        (() => {
            const socket = new WebSocket(location.origin.replace(/^http/, 'ws') + '/_webview');
            const pending = [], receivers = [];
            let cover;
            socket.onopen = () => pending.splice(0).forEach(m => socket.send(m));
            socket.onmessage = e => {
                const m = e.data;
                if (m.startsWith('__host:navigate:')) location.href = m.substring(16);
                else if (m.startsWith('__host:page:')) showPage(JSON.parse(m.substring(12)));
                else receivers.forEach(r => r(m));
            };
            window.external = {
                sendMessage: m => socket.readyState === WebSocket.OPEN ? socket.send(m) : pending.push(m),
                receiveMessage: r => receivers.push(r)
            };
            addEventListener('load', () => {
                if (document.querySelector('script[src*="blazor.webview.js"][autostart="false"]')) Blazor.start();
            });
            function showPage(page) {
                cover?.remove();
                cover = document.createElement('div');
                cover.id = 'native-page';
                cover.style.cssText = 'position:fixed;inset:0;z-index:2147483647;background:rgba(0,0,0,.6);display:flex;flex-direction:column;align-items:center;justify-content:center;gap:12px;color:#fff;font:16px sans-serif';
                cover.append(page.name);
                page.buttons.forEach((text, i) => {
                    const button = document.createElement('button');
                    button.textContent = text;
                    button.onclick = () => socket.send('__host:click:' + i);
                    cover.append(button);
                });
                document.documentElement.append(cover);
            }
        })();
        </script>
        """;

    private readonly IServiceProvider services;
    private readonly Application application;
    private readonly Uri appBaseUri;
    private readonly Dispatcher dispatcher;
    private readonly List<(BrowserWebViewManager Manager, ChannelWriter<string> Outbox)> browsers = [];
    private BlazorWebView view = null!;
    private IFileProvider viewFiles = null!;
    private string viewHostPage = null!;
    private BrowserWebViewManager files = null!;
    private Page? nativePage;
    private List<Button> nativeButtons = [];

    private BlazorWebViewHost(IServiceProvider services, Application application, string appUrl)
    {
        this.services = services;
        this.application = application;
        appBaseUri = new Uri(appUrl.TrimEnd('/') + "/");
        dispatcher = new MauiComponentsDispatcher(application.Dispatcher);
    }

    public static async Task RunAsync(IServiceProvider services, IApplication application, string appUrl, CancellationToken cancellationToken)
    {
        var app = (Application)application;
        var host = new BlazorWebViewHost(services, app, appUrl);
        await app.Dispatcher.DispatchAsync(() =>
        {
            if (app.Windows.Count == 0)
            {
                application.CreateWindow(null);
            }
            var window = app.Windows[0];
            window.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(Window.Page))
                {
                    host.Show(window.Page);
                }
            };
            host.Show(window.Page);
        });

        using var listener = new HttpListener();
        listener.Prefixes.Add(host.appBaseUri.AbsoluteUri);
        listener.Start();
        using var stop = cancellationToken.Register(listener.Stop);
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception) when (cancellationToken.IsCancellationRequested)
            {
                return;
            }
            _ = Task.Run(() => host.ServeAsync(context, cancellationToken));
        }
    }

    /// <summary>Runs on the main thread whenever the app's MainPage changes.</summary>
    private void Show(Page? page)
    {
        var webView = page?.GetVisualTreeDescendants().OfType<BlazorWebView>().FirstOrDefault();
        lock (browsers)
        {
            if (webView is null)
            {
                nativePage = page;
                nativeButtons = page?.GetVisualTreeDescendants().OfType<Button>().ToList() ?? [];
                browsers.ForEach(b => b.Outbox.TryWrite(NativePageMessage()));
                return;
            }
            nativePage = null;
            nativeButtons = [];
            view = webView;
            (viewFiles, viewHostPage) = FindFiles(webView);
            files = new BrowserWebViewManager(services, dispatcher, appBaseUri, viewFiles, viewHostPage, null);
            browsers.ForEach(b => b.Manager.Navigate(webView.StartPath));
        }
    }

    private string NativePageMessage()
    {
        return PageMessage + JsonSerializer.Serialize(new { name = nativePage?.GetType().Name, buttons = nativeButtons.Select(b => b.Text) });
    }

    private async Task ServeAsync(HttpListenerContext context, CancellationToken cancellationToken)
    {
        try
        {
            if (context.Request.IsWebSocketRequest && context.Request.Url!.AbsolutePath == BridgePath)
            {
                await ServeBrowserAsync(context, cancellationToken);
            }
            else
            {
                await ServeFileAsync(context);
            }
        }
        catch (Exception ex) when (ex is WebSocketException or HttpListenerException or OperationCanceledException)
        {
            // The browser went away, or the host stops.
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[BlazorWebView] {context.Request.Url}: {ex}");
        }
    }

    private async Task ServeFileAsync(HttpListenerContext context)
    {
        BrowserWebViewManager manager;
        lock (browsers)
        {
            manager = files;
        }
        var path = context.Request.Url!.AbsolutePath;
        manager.TryGetFile(new Uri(appBaseUri, path.TrimStart('/')).AbsoluteUri, Path.GetExtension(path) == "", out var statusCode, out var content, out var headers);
        using var response = context.Response;
        response.StatusCode = statusCode;
        foreach (var (name, value) in headers)
        {
            response.Headers[name] = value;
        }
        await using (content)
        {
            if (!headers["Content-Type"].StartsWith("text/html"))
            {
                await content.CopyToAsync(response.OutputStream);
                return;
            }
            var html = await new StreamReader(content).ReadToEndAsync();
            var head = html.IndexOf("</head>", StringComparison.OrdinalIgnoreCase);
            await response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(head < 0 ? BridgeScript + html : html.Insert(head, BridgeScript)));
        }
    }

    /// <summary>One page load: a WebViewManager for the view shown, fed by the page's WebSocket.</summary>
    private async Task ServeBrowserAsync(HttpListenerContext context, CancellationToken cancellationToken)
    {
        var socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
        var outbox = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = true });
        BrowserWebViewManager manager;
        BlazorWebView shown;
        lock (browsers)
        {
            shown = view;
            manager = new BrowserWebViewManager(services, dispatcher, appBaseUri, viewFiles, viewHostPage, outbox.Writer);
            browsers.Add((manager, outbox.Writer));
            if (nativePage is not null)
            {
                outbox.Writer.TryWrite(NativePageMessage());
            }
        }
        foreach (var component in shown.RootComponents)
        {
            await manager.AddRootComponentAsync(component.ComponentType!, component.Selector!, ParameterView.Empty);
        }
        var sending = SendAsync(socket, outbox.Reader);
        try
        {
            await ReceiveAsync(socket, manager, cancellationToken);
        }
        finally
        {
            lock (browsers)
            {
                browsers.Remove((manager, outbox.Writer));
            }
            outbox.Writer.TryComplete();
            await sending;
            await dispatcher.InvokeAsync(() => manager.DisposeAsync().AsTask());
        }
    }

    private async Task ReceiveAsync(WebSocket socket, BrowserWebViewManager manager, CancellationToken cancellationToken)
    {
        var buffer = new byte[16 * 1024];
        using var message = new MemoryStream();
        while (true)
        {
            var received = await socket.ReceiveAsync(buffer, cancellationToken);
            if (received.MessageType == WebSocketMessageType.Close)
            {
                await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, cancellationToken);
                return;
            }
            message.Write(buffer, 0, received.Count);
            if (!received.EndOfMessage)
            {
                continue;
            }
            var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
            message.SetLength(0);
            if (text.StartsWith(ClickMessage))
            {
                var index = int.Parse(text[ClickMessage.Length..]);
                application.Dispatcher.Dispatch(() => nativeButtons.ElementAtOrDefault(index)?.SendClicked());
            }
            else
            {
                manager.Receive(appBaseUri, text);
            }
        }
    }

    private static async Task SendAsync(WebSocket socket, ChannelReader<string> outbox)
    {
        try
        {
            await foreach (var message in outbox.ReadAllAsync())
            {
                await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
            }
        }
        catch (Exception ex) when (ex is WebSocketException or ObjectDisposedException)
        {
            // The browser went away; what was left for it is dropped.
        }
    }

    /// <summary>
    /// The view's files: its HostPage's folder (e.g. wwwroot of wwwroot/index.html) beside the program, or
    /// else the app's own, which the program's static web assets manifest (written by the Razor SDK) maps
    /// under _content/{app assembly}/; and _framework/blazor.webview.js from this assembly's resources.
    /// </summary>
    private static (IFileProvider Files, string HostPage) FindFiles(BlazorWebView webView)
    {
        var folder = Path.GetDirectoryName(webView.HostPage) ?? "";
        var hostPage = Path.GetFileName(webView.HostPage)!;
        var contentRoot = Path.Combine(AppContext.BaseDirectory, folder);
        if (!File.Exists(Path.Combine(contentRoot, hostPage)))
        {
            var program = Assembly.GetEntryAssembly()!;
            var manifest = JsonNode.Parse(File.ReadAllText(Path.ChangeExtension(program.Location, ".staticwebassets.runtime.json")))!;
            var app = webView.RootComponents[0].ComponentType!.Assembly.GetName().Name!;
            var asset = manifest["Root"]!["Children"]!["_content"]!["Children"]![app]!["Children"]![hostPage]!["Asset"]!;
            contentRoot = (string)manifest["ContentRoots"]![(int)asset["ContentRootIndex"]!]!;
        }
        var framework = new EmbeddedFileProvider(typeof(BlazorWebViewHost).Assembly, "webview");
        return (new CompositeFileProvider(new PhysicalFileProvider(contentRoot), framework), hostPage);
    }
}
