// Stand-in for the web portal (not available here): a small replacement of the portal the game reads (tools, events, logos).
using System.Globalization;
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;

public class PortalServer : IDisposable
{
    record Entry(string title, string link, string logo, string category, string description, string type, double? lat, double? lon);

    static readonly JsonSerializerOptions Options = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly HttpListener _listener = new();
    readonly List<Entry> _entries;
    readonly string _dir = AppContext.BaseDirectory;

    /// <summary>The prefix served, with a trailing slash.</summary>
    public string Prefix { get; }

    /// <summary>Loads portal.json beside the assembly and starts serving at once.</summary>
    public PortalServer(string prefix = "http://127.0.0.1:8080/")
    {
        Prefix = prefix.EndsWith('/') ? prefix : prefix + "/";
        _entries = JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(Path.Combine(_dir, "portal.json")), Options);
        _listener.Prefixes.Add(Prefix);
        _listener.Start();
        Task.Run(Loop);
    }

    async Task Loop()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = await _listener.GetContextAsync(); }
            catch (Exception) { return; } // stopped
            _ = Task.Run(() => Handle(ctx));
        }
    }

    void Handle(HttpListenerContext ctx)
    {
        var req = ctx.Request; var res = ctx.Response;
        string path = Uri.UnescapeDataString(req.Url.AbsolutePath), info = "";
        byte[] body = null; string type = "text/plain";
        int status = req.HttpMethod == "GET" ? 404 : 405;
        string[] s = path.Trim('/').Split('/');
        if (status == 404 && s[0] == "json" && (s.Length == 3 || s.Length == 4))
        {
            var items = Query(s[1], s[2], s.Length == 4 ? s[3] : "");
            if (items == null) status = 400;
            else
            {
                status = 200; type = "application/json; charset=utf-8"; info = $" ({items.Count} entries)";
                body = JsonSerializer.SerializeToUtf8Bytes(items.Select(e => new { title = e.title ?? "", link = e.link ?? "",
                    logo = e.logo ?? "", category = e.category ?? "", description = e.description ?? "" }), Options);
            }
        }
        else if (status == 404 && s.Length == 2 && s[0] == "logos" && s[1].EndsWith(".png") && !s[1].StartsWith('.'))
        {
            string file = Path.Combine(_dir, "logos", s[1]);
            if (File.Exists(file)) { status = 200; type = "image/png"; body = File.ReadAllBytes(file); }
        }
        body ??= System.Text.Encoding.UTF8.GetBytes(((HttpStatusCode)status).ToString());
        Console.WriteLine($"[Portal] {req.HttpMethod} {req.Url.PathAndQuery} -> {status}{info}");
        try
        {
            res.StatusCode = status; res.ContentType = type; res.ContentLength64 = body.Length;
            res.OutputStream.Write(body); res.Close();
        }
        catch (Exception) { } // client gone or server stopped
    }

    /// <summary>Entries of a type and categories (comma list, empty: all) at place "all" or "lat_lon_km"; null when place is malformed.</summary>
    List<Entry> Query(string place, string type, string categories)
    {
        var cats = categories.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var found = _entries.Where(e => e.type == type && (cats.Length == 0 || cats.Contains(e.category)));
        if (place == "all") return found.ToList();
        var p = place.Split('_');
        var n = new double[3];
        for (int i = 0; i < 3; i++)
            if (p.Length != 3 || !double.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) return null;
        return found.Where(e => e.lat.HasValue && e.lon.HasValue && Km(n[0], n[1], e.lat.Value, e.lon.Value) <= n[2]).ToList();
    }

    static double Km(double lat1, double lon1, double lat2, double lon2)
    {
        double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
        double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLon / 2), 2);
        return 2 * 6371 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
    }

    public void Dispose() { if (_listener.IsListening) _listener.Stop(); _listener.Close(); }
}
