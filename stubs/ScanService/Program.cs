// Stand-in for the web service that DalviTec logs in to and saves templates with. It serves on
// 127.0.0.1 (the port from the setting Urls in appsettings.json, or --urls), takes its users and
// their roles from users.json beside it, and keeps saved frames and template images under
// DataPath (beside it unless --DataPath names another folder).
using System.Collections.Concurrent;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
var app = builder.Build();

var users = JsonSerializer.Deserialize<List<User>>(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, "users.json")))!;
var tokens = new ConcurrentDictionary<string, User>();
var dataPath = Path.GetFullPath(app.Configuration["DataPath"] ?? "data", app.Environment.ContentRootPath);
Directory.CreateDirectory(Path.Combine(dataPath, "frames"));
Directory.CreateDirectory(Path.Combine(dataPath, "images"));

// A template is stored under its exam course and page; the name keeps no path characters.
string Key(string examCourseId, string pageNo) =>
    string.Concat((examCourseId + "_" + pageNo).Split(Path.GetInvalidFileNameChars().Append('.').ToArray()));

app.MapPost("/token", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    if (form["grant_type"] != "password")
    {
        return Results.BadRequest(new { error = "unsupported_grant_type", error_description = "The grant type is not supported." });
    }
    var user = users.FirstOrDefault(u => u.UserName == form["UserName"] && u.Password == form["Password"]);
    if (user == null)
    {
        return Results.BadRequest(new { error = "invalid_grant", error_description = "The user name or password is incorrect." });
    }
    var token = Guid.NewGuid().ToString("N");
    tokens[token] = user;
    var issued = DateTime.UtcNow;
    return Results.Json(new
    {
        access_token = token,
        token_type = "bearer",
        expires_in = 86400,
        refresh_token = Guid.NewGuid().ToString("N"),
        user_id = user.UserId,
        user_name = user.UserName,
        issued = issued.ToString("R"),
        expires = issued.AddDays(1).ToString("R")
    });
});

// Every api/ call needs a bearer token that /token issued.
app.Use(async (context, next) =>
{
    if (context.Request.Path.StartsWithSegments("/api"))
    {
        var header = context.Request.Headers.Authorization.ToString();
        if (!header.StartsWith("Bearer ") || !tokens.TryGetValue(header.Substring(7).Trim(), out var user))
        {
            context.Response.StatusCode = 401;
            await context.Response.WriteAsJsonAsync(new { Message = "Authorization has been denied for this request." });
            return;
        }
        context.Items["user"] = user;
    }
    await next();
});

app.MapPost("/api/Act/GetUserOwnedRoles", (HttpContext context) => Results.Json(((User)context.Items["user"]!).Roles));

// Frames are kept per exam course and page, as the client sent them.
app.MapPost("/api/Tmpl/SaveFrames", async (HttpRequest request) =>
{
    var frames = await JsonSerializer.DeserializeAsync<List<JsonElement>>(request.Body) ?? new List<JsonElement>();
    foreach (var page in frames.GroupBy(f => Key(f.GetProperty("ExamCourseId").ToString(), f.GetProperty("PageNo").ToString())))
    {
        await File.WriteAllTextAsync(Path.Combine(dataPath, "frames", page.Key + ".json"), JsonSerializer.Serialize(page.ToList()));
    }
    return Results.Json(new { RetCode = 0, Msg = "保存 " + frames.Count + " 个框" });
});

app.MapPost("/api/Tmpl/GetFrames", (string examCourseId, string pageNo) =>
{
    var file = Path.Combine(dataPath, "frames", Key(examCourseId, pageNo) + ".json");
    return Results.Content(File.Exists(file) ? File.ReadAllText(file) : "[]", "application/json");
});

// The i-th file goes with the i-th ExamCourseId and PageNo fields.
app.MapPost("/api/Tmpl/UpLoadTmplImg", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var names = new List<string>();
    for (int i = 0; i < form.Files.Count; i++)
    {
        var name = Key(form["ExamCourseId"].ElementAtOrDefault(i) ?? "", form["PageNo"].ElementAtOrDefault(i) ?? "");
        foreach (var old in Directory.GetFiles(Path.Combine(dataPath, "images"), name + ".*"))
        {
            File.Delete(old);
        }
        name += Path.GetExtension(form.Files[i].FileName);
        using (var stream = File.Create(Path.Combine(dataPath, "images", name)))
        {
            await form.Files[i].CopyToAsync(stream);
        }
        names.Add(name);
    }
    return Results.Json(new { RetCode = 0, Msg = string.Join(",", names) });
});

app.MapGet("/api/Tmpl/GetTmplImg", (string examCourseId, string pageNo) =>
{
    var file = Directory.GetFiles(Path.Combine(dataPath, "images"), Key(examCourseId, pageNo) + ".*").FirstOrDefault();
    return file == null ? Results.NotFound() : Results.File(File.OpenRead(file), "application/octet-stream");
});

app.Run();

record User(string UserId, string UserName, string Password, List<string> Roles);
