// Stand-in for the lender's servers: start from the command line (--urls) or in-process from tests (LoanServer.Start).
namespace GarnoVel.LoanApi;

public static class LoanServer
{
    public static void Main(string[] args)
    {
        var i = Array.IndexOf(args, "--urls");
        var d = Array.IndexOf(args, "--data");
        using var server = Start(i >= 0 && i + 1 < args.Length ? args[i + 1] : "http://127.0.0.1:5080", d >= 0 && d + 1 < args.Length ? args[d + 1] : null);
        Console.WriteLine($"LoanApi listening on {server.Url} (main API {server.Url}/v4). Ctrl+C stops it.");
        server.App.WaitForShutdown();
    }

    /// <summary>Starts the server on url (port 0 picks a free port); data from dataFile or the shipped data.json.</summary>
    public static LoanServerHandle Start(string url, string dataFile = null)
    {
        string json;
        if (dataFile != null) json = File.ReadAllText(dataFile);
        else using (var r = new StreamReader(typeof(LoanServer).Assembly.GetManifestResourceStream("data.json"))) json = r.ReadToEnd();
        var store = Store.Load(json);
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(o => Store.ResponseOptions(o.SerializerOptions));
        var app = builder.Build();
        app.Use(async (c, next) =>
        {
            await store.Gate.WaitAsync();
            try { await next(c); } finally { store.Gate.Release(); }
        });
        Api.Map(app, store);
        Web.Map(app, store);
        app.StartAsync().GetAwaiter().GetResult();
        return new LoanServerHandle(app, store, app.Urls.First().TrimEnd('/'));
    }
}

/// <summary>A running server: Url is its address (e.g. http://127.0.0.1:5080), Store its data and what it received.</summary>
public sealed record LoanServerHandle(WebApplication App, Store Store, string Url) : IDisposable
{
    public void Dispose() { App.StopAsync().GetAwaiter().GetResult(); ((IDisposable)App).Dispose(); }
}
