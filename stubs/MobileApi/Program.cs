// Stand-in for the backend Mobile API and the identity hub: starts the server and runs until stopped.
var app = await MobileApi.MobileApiServer.StartAsync(args);
await app.WaitForShutdownAsync();
