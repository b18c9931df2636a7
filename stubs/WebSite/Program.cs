// Stand-in for the crawled websites (www.allocine.fr, rss.allocine.fr, ...): serves hand-written pages from sites/<host>/<path>.
// Also answers proxy-form requests ("GET http://host/path HTTP/1.1"), so HttpClient/XmlReader can reach it via http_proxy.
using System.Text;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://127.0.0.1:8080");
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

// sites/** is copied next to the built dll, so this works for `dotnet run` and for `dotnet WebSite.dll`.
var sitesRoot = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "sites")) + Path.DirectorySeparatorChar;
const string NotFoundPage = "<html><body><div class=\"xXx\">not found</div></body></html>";

app.Run(async ctx =>
{
    var req = ctx.Request;
    var file = Resolve(req.Host.Host.ToLowerInvariant(), req.Path.Value ?? "/", req.QueryString.Value ?? "");
    if (file is null)
    {
        ctx.Response.StatusCode = 404;
        ctx.Response.ContentType = "text/html; charset=utf-8";
        await ctx.Response.WriteAsync(NotFoundPage);
    }
    else
    {
        ctx.Response.ContentType = ContentType(file);
        await ctx.Response.SendFileAsync(file);
    }
    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {req.Method} {req.Host.Host} {req.Path}{req.QueryString} -> {ctx.Response.StatusCode}"
        + (file is null ? "" : $" ({Path.GetRelativePath(sitesRoot, file)})"));
});

app.Run();

// Returns the file for host + path + query, or null. With a query, only its variant ("<name>_<query>.<ext>") is served,
// so a crawl that pages past the last page written gets a 404.
string? Resolve(string host, string path, string query)
{
    if (host.Length == 0 || host.Contains("..") || host.IndexOfAny(['/', '\\']) >= 0) return null;
    // Today's showtimes ("/date-2026-12-14") are written once, under "/date-today".
    path = path.Replace($"/date-{DateTime.Now:yyyy-MM-dd}", "/date-today");
    var full = Path.GetFullPath(Path.Combine(sitesRoot, host, path.TrimStart('/')));
    if (!full.StartsWith(sitesRoot, StringComparison.Ordinal)) return null;

    var q = Sanitise(query.TrimStart('?'));
    var candidates = new List<string>();
    if (path.EndsWith('/') || Directory.Exists(full))
    {
        string[] names = ["index.html", "index.xml"];
        if (q.Length > 0) candidates.AddRange(names.Select(n => Path.Combine(full, $"{Path.GetFileNameWithoutExtension(n)}_{q}{Path.GetExtension(n)}")));
        else candidates.AddRange(names.Select(n => Path.Combine(full, n)));
    }
    else
    {
        var dir = Path.GetDirectoryName(full)!;
        var (stem, ext) = (Path.GetFileNameWithoutExtension(full), Path.GetExtension(full));
        if (q.Length > 0)
        {
            candidates.Add(Path.Combine(dir, $"{stem}_{q}{ext}"));
            if (ext.Length == 0) candidates.AddRange([Path.Combine(dir, $"{stem}_{q}.html"), Path.Combine(dir, $"{stem}_{q}.xml")]);
        }
        else candidates.Add(full);
    }
    return candidates.FirstOrDefault(File.Exists);
}

// "page=2&sort=date" -> "page=2_sort=date": keeps letters, digits, '=', '-', '.', '_'; anything else becomes '_'.
static string Sanitise(string query)
{
    var sb = new StringBuilder(query.Length);
    foreach (var c in query)
        sb.Append(char.IsAsciiLetterOrDigit(c) || c is '=' or '-' or '.' or '_' ? c : '_');
    return sb.ToString().Replace("..", "__");
}

static string ContentType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
{
    ".html" or ".htm" => "text/html; charset=utf-8",
    ".xml" or ".rss" => "application/rss+xml; charset=utf-8",
    ".jpg" or ".jpeg" => "image/jpeg",
    ".png" => "image/png",
    ".gif" => "image/gif",
    _ => "application/octet-stream",
};
