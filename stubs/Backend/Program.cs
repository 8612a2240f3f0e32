// Stand-in of the app's backend: the REST endpoints that JsonClient, AuthenticationService, ProfileService,
// SessionUploadingManager and SessionStorageManager call (paths as in Constants/UriConstants), and the S3 object
// calls that AWSSDK.S3 makes with ServiceURL = this server and path-style addressing (PUT object, multipart
// upload initiate/part/complete/abort, GET and HEAD object). Bound to 127.0.0.1 only.
//
// Settings: command line `--Name=value` or environment variable TEAMREPORTER_BACKEND_<NAME> (command line wins):
//   Port        port on 127.0.0.1 (default: the port of the app's setting TEAMREPORTER_BACKEND_URL when set, else 5080,
//               the app's default)
//   DataFolder  accounts, sessions and uploaded objects are kept here (default backend-data beside the program)
//   SeedFile    accounts copied to <DataFolder>/accounts.json on the first start (default seed-accounts.json
//               beside the program)
//   Bucket      bucket handed out with upload credentials and served at /<Bucket>/<key> (default teamreporter-sessions)
//   Region      region handed out with upload credentials (default us-east-1)
// Start: dotnet run --project stubs/Backend -- --Port=5080 --DataFolder=/tmp/teamreporter-backend
//
// Sign-in checks the Basic Authorization header against the accounts and the organization named by the Referer
// header; it issues a token that every other /api call must carry in the `token` header (401 otherwise). Upload
// credentials are temporary keys checked on the S3 calls (access key and session token; signatures are not
// verified). Uploaded objects are served without a token at /media/<key> (the feed's video URLs).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;

// Runs a loopback ASP.NET Core minimal-API server whose state is split between memory and the data
// folder. Sign-in tokens and S3 upload credentials live only in dictionaries and are lost on
// restart, while accounts, sessions and uploaded objects are files. Sign-in fills the tokens
// dictionary that the /api group filter reads, and handlers then find their caller through Me. A
// session can be imported only once each file it names exists as an object under the caller's user
// id, written through the S3 routes with credentials from /files/credentials. The feed later
// serves those objects under /media.
var builder = WebApplication.CreateBuilder(args);
// The prefix is stripped, so TEAMREPORTER_BACKEND_PORT becomes Port. Command-line values are added
// after the environment, so they override it.
builder.Configuration.AddEnvironmentVariables("TEAMREPORTER_BACKEND_").AddCommandLine(args);
var config = builder.Configuration;
var port = config.GetValue<int?>("Port") ?? (Uri.TryCreate(config["URL"], UriKind.Absolute, out var appUrl) ? appUrl.Port : 5080);
builder.WebHost.ConfigureKestrel(o =>
{
    o.Listen(IPAddress.Loopback, port);
    // Null lifts Kestrel's default body limit of about 30 MB, so whole videos and large upload
    // parts are accepted.
    o.Limits.MaxRequestBodySize = null;
});
// Quiets framework logs, which leaves the one-line request log below as the main output.
builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
// Null keeps property names as written (Token, UserId, SessionId) instead of the web default
// camelCase.
builder.Services.Configure<JsonOptions>(o => o.SerializerOptions.PropertyNamingPolicy = null);

// A full path is needed because ObjectPath compares GetFullPath results against objectsRoot, which
// is built from this value.
var data = Path.GetFullPath(config["DataFolder"] ?? Path.Combine(AppContext.BaseDirectory, "backend-data"));
var bucket = config["Bucket"] ?? "teamreporter-sessions";
var region = config["Region"] ?? "us-east-1";
// Objects are stored as s3/<bucket>/<key>. Their ETags sit in a parallel s3etags tree, so a file
// and its ETag share the same relative key.
var objectsRoot = Path.Combine(data, "s3", bucket);
var etagsRoot = Path.Combine(data, "s3etags", bucket);
// Each multipart upload gets a folder named by its upload id, holding a "key" file and one file
// per part number.
var uploadsRoot = Path.Combine(data, "s3uploads");
// Each session gets sessions/<sessionId>/session.json, plus a files folder for the files posted
// after import.
var sessionsRoot = Path.Combine(data, "sessions");
foreach (var folder in new[] { objectsRoot, etagsRoot, uploadsRoot, sessionsRoot })
    Directory.CreateDirectory(folder);

// These options are used for accounts.json and session.json: names match in any case, and comments
// in the seed file are skipped.
var fileOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, WriteIndented = true };
var accountsFile = Path.Combine(data, "accounts.json");
if (!File.Exists(accountsFile))
    File.Copy(config["SeedFile"] ?? Path.Combine(AppContext.BaseDirectory, "seed-accounts.json"), accountsFile);
// This single in-memory list is the source of truth; handlers change its Account objects, and
// SaveAccounts rewrites the whole file.
var accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile), fileOptions);

// Maps each token to the same Account object that is in accounts, so profile or password changes
// show at once to every token of that user. Entries are kept until logout or restart.
var tokens = new ConcurrentDictionary<string, Account>();
// Keyed by AccessKeyId; S3Caller rejects an entry once its Expires has passed.
var credentials = new ConcurrentDictionary<string, UploadCredential>();
// The ids are strings, and /notifications accepts only settings whose NoMd and NoTp are among
// these ids.
var notificationModes = new[] { new { Ref = "EMAIL", NotificationModeId = "1" }, new { Ref = "PUSH", NotificationModeId = "2" } };
var notificationTypes = new[] { new { Ref = "SESSION", NotificationTypeId = "1" }, new { Ref = "NEWS", NotificationTypeId = "2" } };
// ServeObject picks the response content type from the file extension; an unknown extension gives
// application/octet-stream.
var contentTypes = new FileExtensionContentTypeProvider();

var app = builder.Build();
app.Use(async (ctx, next) =>
{
    // The log line is written after the rest of the pipeline, so it shows the final status code.
    await next();
    Console.WriteLine($"{ctx.Request.Method} {ctx.Request.Path}{ctx.Request.QueryString} -> {ctx.Response.StatusCode}");
});

// ---- sign-in and password reset (no token yet) ----

app.MapGet("/api/authentication", (HttpRequest req) =>
{
    // "Basic " is 6 characters, so Substring(6) is the base64 part. Bad base64 leaves decoded
    // null, which gives a 401.
    var header = req.Headers.Authorization.ToString();
    string decoded = null;
    if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
    {
        try { decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())); }
        catch (FormatException) { }
    }

    var colon = decoded?.IndexOf(':') ?? -1;
    var account = colon < 0 ? null : accounts.FirstOrDefault(a => string.Equals(a.Email, decoded.Substring(0, colon), StringComparison.OrdinalIgnoreCase)
        && a.Password == decoded.Substring(colon + 1) && IsRefererOrganization(req, a));
    if (account == null)
        return Results.Text("Wrong organization, e-mail or password.", statusCode: 401);

    // 40 hex characters. Each sign-in adds a new token, and earlier tokens of the same account
    // stay valid.
    var token = NewSecret();
    tokens[token] = account;
    // ClientId carries the account's OrganizationId.
    return Results.Json(new { Token = token, account.UserId, ClientId = account.OrganizationId });
});

app.MapPost("/api/password/reset", (HttpRequest req, EmailRequest body) =>
{
    // The e-mail matches in any case, and the Referer must name the account's organization, as at
    // sign-in.
    var account = accounts.FirstOrDefault(a => string.Equals(a.Email, body?.Email, StringComparison.OrdinalIgnoreCase) && IsRefererOrganization(req, a));
    if (account == null)
        return Results.Text("No account with this e-mail in this organization.", statusCode: 404);

    // No mail server here: the reset mail is appended to <DataFolder>/mail.log.
    File.AppendAllText(Path.Combine(data, "mail.log"), $"{DateTime.UtcNow:O} To: {account.Email}: password reset requested for organization {account.OrganizationId}{Environment.NewLine}");
    return Results.Ok();
});

// ---- everything else needs the token issued at sign-in ----

var api = app.MapGroup("/api").AddEndpointFilter(async (ctx, next) =>
{
    // Runs before each endpoint mapped on api, but not before the two mapped on app above. It
    // stores the account in Items, where Me reads it.
    var token = ctx.HttpContext.Request.Headers["token"].ToString();
    if (string.IsNullOrEmpty(token) || !tokens.TryGetValue(token, out var account))
        return Results.Text("Missing or unknown token.", statusCode: 401);

    ctx.HttpContext.Items[nameof(Account)] = account;
    return await next(ctx);
});

// A token may read only its own user; the ids are compared exactly.
api.MapGet("/users/{userId}", (HttpContext ctx, string userId) =>
    Me(ctx).UserId == userId ? Results.Json(UserInfo(Me(ctx))) : Results.Text("Not your user.", statusCode: 403));

api.MapGet("/lookupmaps", () => Results.Json(new { NotificationMode = notificationModes, NotificationType = notificationTypes }));

api.MapPost("/notifications", (HttpContext ctx, List<NotificationSetting> body) =>
{
    // A null body gives 400. Each entry needs a known mode id and a known type id:
    // {NoMd:"2",NoTp:"1"} passes, and NoMd "3" gives 400. An empty list passes and clears the
    // settings.
    if (body == null || body.Any(s => notificationModes.All(m => m.NotificationModeId != s.NoMd) || notificationTypes.All(t => t.NotificationTypeId != s.NoTp)))
        return Results.Text("Unknown notification mode or type.", statusCode: 400);

    // Replaces the whole list rather than merging into it.
    Me(ctx).Notifications = body;
    SaveAccounts();
    return Results.Ok();
});

api.MapPost("/logout", (HttpContext ctx, LogoutRequest body) =>
{
    // UserLogin names the token to end. It must be a live token of the same account as the header
    // token, which may be a different token of that account.
    if (body?.UserLogin == null || !tokens.TryGetValue(body.UserLogin, out var account) || account != Me(ctx))
        return Results.Text("Unknown session.", statusCode: 400);

    tokens.TryRemove(body.UserLogin, out _);
    return Results.Ok();
});

api.MapPut("/users/profile", (HttpContext ctx, ProfileRequest body) =>
{
    // Both names are trimmed before they are stored, and whitespace alone counts as empty.
    if (string.IsNullOrWhiteSpace(body?.FirstName) || string.IsNullOrWhiteSpace(body.LastName))
        return Results.Text("First and last name are required.", statusCode: 400);

    var me = Me(ctx);
    me.FirstName = body.FirstName.Trim();
    me.LastName = body.LastName.Trim();
    SaveAccounts();
    return Results.Json(UserInfo(me));
});

api.MapPut("/users/password", (HttpContext ctx, PasswordRequest body) =>
{
    var me = Me(ctx);
    // The old password must match exactly; a missing body gives 400 unless the stored password is
    // null.
    if (body?.OldPassword != me.Password)
        return Results.Text("The current password is wrong.", statusCode: 400);
    if (string.IsNullOrEmpty(body.NewPassword))
        return Results.Text("The new password is empty.", statusCode: 400);

    me.Password = body.NewPassword;
    SaveAccounts();
    return Results.Json(UserInfo(me));
});

api.MapPost("/files/credentials", (HttpContext ctx, CredentialsRequest body) =>
{
    // Each path is checked for content, but only its extension is used.
    if (body?.FilePaths == null || body.FilePaths.Count == 0 || body.FilePaths.Any(string.IsNullOrWhiteSpace))
        return Results.Text("FilePaths are required.", statusCode: 400);

    var me = Me(ctx);
    // Each key is <UserId>/<32 hex chars><extension>, so "clips/run.mp4" becomes "<UserId>/<32
    // hex>.mp4". Import later looks objects up as <UserId>/<Name>, which matches this Key when
    // Name is the UniqueName.
    var files = body.FilePaths.Select(p => Guid.NewGuid().ToString("N") + Path.GetExtension(p)).Select(n => new UploadFile { Key = $"{me.UserId}/{n}", UniqueName = n }).ToList();
    var credential = new UploadCredential
    {
        AccessKeyId = "STAND" + NewSecret().Substring(0, 15).ToUpperInvariant(),
        SecretAccessKey = NewSecret(),
        SessionToken = NewSecret(),
        UserId = me.UserId,
        Keys = files.Select(f => f.Key).ToList(),
        Expires = DateTime.UtcNow.AddHours(1)
    };
    // Writes to the S3 routes are then allowed only for the Keys listed here, for one hour.
    credentials[credential.AccessKeyId] = credential;
    return Results.Json(new { Region = region, credential.AccessKeyId, credential.SecretAccessKey, credential.SessionToken, Bucket = bucket, Files = files });
});

api.MapPost("/sessions/import", (HttpContext ctx, SessionRecord body) =>
{
    var me = Me(ctx);
    if (body?.FileNames == null || body.FileNames.Count == 0)
        return Results.Text("FileNames are required.", statusCode: 400);
    // Each listed name must already exist as an object at <UserId>/<Name>; the first missing one
    // is named in the 400.
    var missing = body.FileNames.FirstOrDefault(f => !Uploaded(me.UserId, f.Name));
    if (missing != null)
        return Results.Text($"File {missing.Name} was not uploaded.", statusCode: 400);

    // The server sets the id, owner and date itself, overwriting any values the client sent.
    body.SessionId = Guid.NewGuid().ToString("N");
    body.UserId = me.UserId;
    body.Date = DateTime.UtcNow;
    // Creates the folder that /sessions/{id}/files/{name} writes into.
    Directory.CreateDirectory(Path.Combine(sessionsRoot, body.SessionId, "files"));
    File.WriteAllText(Path.Combine(sessionsRoot, body.SessionId, "session.json"), JsonSerializer.Serialize(body, fileOptions));
    return Results.Json(new { body.SessionId });
});

api.MapPost("/sessions/{sessionId}/files/{fileName}", async (HttpContext ctx, string sessionId, string fileName) =>
{
    // LoadSession keeps only the last path segment of sessionId, and the session must belong to
    // the caller.
    if (LoadSession(sessionId) is not SessionRecord session || session.UserId != Me(ctx).UserId)
        return Results.Text("Unknown session.", statusCode: 404);
    // Only a bare name that does not start with a dot is accepted, so the write stays inside the
    // session's files folder.
    if (string.IsNullOrWhiteSpace(fileName) || Path.GetFileName(fileName) != fileName || fileName.StartsWith('.'))
        return Results.Text("Bad file name.", statusCode: 400);

    // File.Create replaces a file of the same name. A file named "sessionData" is what FeedItem
    // reads for scores and state.
    using (var file = File.Create(Path.Combine(sessionsRoot, sessionId, "files", fileName)))
        await ctx.Request.Body.CopyToAsync(file);
    return Results.Ok();
});

api.MapGet("/sessions", (HttpContext ctx, int? skip, int? take) =>
{
    var me = Me(ctx);
    // Folders without a readable session.json load as null and are dropped by s?.UserId. Sessions
    // come newest first. skip defaults to 0, take to 5, and negatives become 0: skip=5&take=5
    // gives the 6th to 10th newest.
    var sessions = Directory.EnumerateDirectories(sessionsRoot).Select(d => LoadSession(Path.GetFileName(d)))
        .Where(s => s?.UserId == me.UserId).OrderByDescending(s => s.Date)
        .Skip(Math.Max(skip ?? 0, 0)).Take(Math.Max(take ?? 5, 0));
    return Results.Json(sessions.Select(s => FeedItem(s, ctx.Request)).ToList());
});

api.MapDelete("/sessions/{sessionId}", (HttpContext ctx, string sessionId) =>
{
    if (LoadSession(sessionId) is not SessionRecord session || session.UserId != Me(ctx).UserId)
        return Results.Text("Unknown session.", statusCode: 404);

    // Removes each listed file's object and ETag; a key whose path falls outside objectsRoot gives
    // null and is skipped.
    foreach (var key in session.FileNames.Select(f => $"{session.UserId}/{f.Name}"))
    {
        if (ObjectPath(key) is string path)
        {
            File.Delete(path);
            File.Delete(Path.Combine(etagsRoot, key));
        }
    }
    // Recursive, so files posted after import go with session.json.
    Directory.Delete(Path.Combine(sessionsRoot, sessionId), true);
    return Results.Ok();
});

// ---- the uploaded videos, as the feed's URLs point at them ----

app.MapGet("/media/{**key}", (string key) =>
    ObjectPath(key) is string path && File.Exists(path) ? ServeObject(path, key) : Results.NotFound());

// ---- S3 object calls, path-style: /<bucket>/<key> ----

app.MapMethods($"/{bucket}/{{**key}}", new[] { "GET", "HEAD", "PUT", "POST", "DELETE" }, async (HttpContext ctx, string key) =>
{
    // S3Caller resolves the credential from the SigV4 Authorization header; a missing, unknown or
    // expired one gives 403.
    var req = ctx.Request;
    var caller = S3Caller(req);
    if (caller == null)
        return S3Error(403, "InvalidAccessKeyId", "Unknown or expired access key or session token.");
    // The key must sit under the caller's own user folder and resolve inside objectsRoot. GET and
    // HEAD then need nothing more, while writes are also checked against the issued keys below.
    if (string.IsNullOrEmpty(key) || !key.StartsWith(caller.UserId + "/", StringComparison.Ordinal) || ObjectPath(key) is not string path)
        return S3Error(403, "AccessDenied", "Access denied.");

    var uploadId = req.Query["uploadId"].ToString();
    // GetFileName keeps only the last segment of uploadId, so the folder stays under uploadsRoot.
    var uploadFolder = uploadId.Length == 0 ? null : Path.Combine(uploadsRoot, Path.GetFileName(uploadId));
    // Any call that carries an uploadId must name an upload started for this same key.
    if (uploadFolder != null && (!File.Exists(Path.Combine(uploadFolder, "key")) || File.ReadAllText(Path.Combine(uploadFolder, "key")) != key))
        return S3Error(404, "NoSuchUpload", "The upload does not exist.");

    if (req.Method == "GET" || req.Method == "HEAD")
        return File.Exists(path) ? ServeObject(path, key) : S3Error(404, "NoSuchKey", "The key does not exist.");

    // Aborts a multipart upload by deleting its parts. A DELETE without an uploadId falls through
    // to the 501 at the end.
    if (req.Method == "DELETE" && uploadFolder != null)
    {
        Directory.Delete(uploadFolder, true);
        return Results.NoContent();
    }

    // Writes need a key that was issued with these credentials, not just any key in the user's
    // folder.
    if (!caller.Keys.Contains(key))
        return S3Error(403, "AccessDenied", "These credentials were not issued for this key.");

    // Initiate: POST ?uploads. The new upload id is 40 hex characters, and its folder records the
    // key for the checks above.
    if (req.Method == "POST" && req.Query.ContainsKey("uploads"))
    {
        var id = NewSecret();
        Directory.CreateDirectory(Path.Combine(uploadsRoot, id));
        File.WriteAllText(Path.Combine(uploadsRoot, id, "key"), key);
        return S3Xml("InitiateMultipartUploadResult", ("Bucket", bucket), ("Key", key), ("UploadId", id));
    }

    if (req.Method == "PUT")
    {
        // The body is decoded from aws-chunked and checked against the SHA-256, length and MD5
        // headers before anything is written.
        var (body, error) = await ReadS3Body(req);
        if (error != null)
            return error;

        // A lower-case hex MD5 of the decoded body, which is how S3 forms a single-part ETag.
        var etag = Convert.ToHexStringLower(MD5.HashData(body));
        if (uploadFolder != null)
        {
            // With an uploadId this is an upload part; numbers run from 1 to 10000. Sending the
            // same number again overwrites that part.
            if (!int.TryParse(req.Query["partNumber"], out var part) || part < 1 || part > 10000)
                return S3Error(400, "InvalidArgument", "Bad partNumber.");
            File.WriteAllBytes(Path.Combine(uploadFolder, part.ToString(CultureInfo.InvariantCulture)), body);
        }
        else
        {
            // Without an uploadId the body becomes the whole object, and its ETag is stored beside
            // it.
            WriteObject(key, path, etag, file => file.Write(body));
        }

        // Returned quoted; it is the value a complete-upload list may quote back for the part.
        ctx.Response.Headers.ETag = $"\"{etag}\"";
        return Results.Ok();
    }

    // Complete: POST with an uploadId and the XML list of parts.
    if (req.Method == "POST" && uploadFolder != null)
    {
        var (body, error) = await ReadS3Body(req);
        if (error != null)
            return error;

        List<(string File, string ETag)> parts;
        try
        {
            // Takes each element named Part at any depth, ignoring namespaces. A missing
            // PartNumber (First throws) or a non-integer one gives MalformedXML. Parsing and
            // reprinting the number maps "007" to the part file "7". ETag is optional and its
            // quotes are stripped.
            parts = XDocument.Parse(Encoding.UTF8.GetString(body)).Descendants().Where(e => e.Name.LocalName == "Part")
                .Select(p => (File: Path.Combine(uploadFolder, int.Parse(p.Elements().First(e => e.Name.LocalName == "PartNumber").Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)),
                    ETag: p.Elements().FirstOrDefault(e => e.Name.LocalName == "ETag")?.Value.Trim('"')))
                .ToList();
        }
        catch (Exception e) when (e is System.Xml.XmlException || e is FormatException || e is InvalidOperationException)
        {
            return S3Error(400, "MalformedXML", "The multipart list is not valid XML.");
        }

        // One binary MD5 per listed part, or null where that part file does not exist.
        var md5s = parts.Select(p => File.Exists(p.File) ? MD5.HashData(File.ReadAllBytes(p.File)) : null).ToList();
        // Rejects an empty list, a listed part that was never uploaded, or a quoted ETag that
        // differs from the stored part's MD5.
        if (parts.Count == 0 || md5s.Where((m, i) => m == null || (parts[i].ETag != null && Convert.ToHexStringLower(m) != parts[i].ETag)).Any())
            return S3Error(400, "InvalidPart", "A listed part was not uploaded or its ETag differs.");

        // As S3 does: the MD5 of the parts' binary MD5s joined in list order, then "-" and the
        // part count. Three parts give "<32 hex>-3".
        var etag = $"{Convert.ToHexStringLower(MD5.HashData(md5s.SelectMany(m => m).ToArray()))}-{parts.Count}";
        // Parts are joined in the order the list gives, not sorted by number.
        WriteObject(key, path, etag, file =>
        {
            foreach (var part in parts)
            {
                using var partStream = File.OpenRead(part.File);
                partStream.CopyTo(file);
            }
        });
        // Removes the whole upload folder, including any uploaded parts the list left out.
        Directory.Delete(uploadFolder, true);
        return S3Xml("CompleteMultipartUploadResult", ("Location", $"{req.Scheme}://{req.Host}/{bucket}/{key}"), ("Bucket", bucket), ("Key", key), ("ETag", $"\"{etag}\""));
    }

    return S3Error(501, "NotImplemented", "This call is not served by the stand-in.");
});

// Blocks until shutdown. The functions and classes after it still belong to the top-level program,
// and the handlers above call them.
app.Run();

// ---- helpers ----

Account Me(HttpContext ctx) => (Account)ctx.Items[nameof(Account)];

// The user shape returned by the user endpoints; it never includes the password, and it lists one
// organization.
object UserInfo(Account a) => new { a.UserName, a.FirstName, a.LastName, a.Email, Organizations = new[] { new { a.OrganizationId } } };

void SaveAccounts()
{
    // The lock keeps two handlers from writing accountsFile at the same time; each write
    // serializes the whole list.
    lock (accounts)
        File.WriteAllText(accountsFile, JsonSerializer.Serialize(accounts, fileOptions));
}

// The app sends Referer = "<host>/<organization id>".
bool IsRefererOrganization(HttpRequest req, Account account)
{
    var referer = req.Headers.Referer.ToString().TrimEnd('/');
    return string.Equals(Uri.UnescapeDataString(referer.Substring(referer.LastIndexOf('/') + 1)), account.OrganizationId, StringComparison.OrdinalIgnoreCase);
}

// 20 bytes from the cryptographic random generator, as 40 lower-case hex characters.
string NewSecret() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(20));

bool Uploaded(string userId, string name) => ObjectPath($"{userId}/{name}") is string path && File.Exists(path);

string ObjectPath(string key)
{
    // GetFullPath resolves "..", so "u1/../../x" lands outside and gives null. The separator in
    // the test means the root itself also gives null, which covers a null or empty key.
    var full = Path.GetFullPath(Path.Combine(objectsRoot, key ?? string.Empty));
    return full.StartsWith(objectsRoot + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? full : null;
}

void WriteObject(string key, string path, string etag, Action<FileStream> write)
{
    // The ETag file mirrors the object's relative key under etagsRoot.
    var etagPath = Path.Combine(etagsRoot, key);
    Directory.CreateDirectory(Path.GetDirectoryName(path));
    Directory.CreateDirectory(Path.GetDirectoryName(etagPath));
    using (var file = File.Create(path))
        write(file);
    // Written only after the object stream has been filled and closed.
    File.WriteAllText(etagPath, etag);
}

IResult ServeObject(string path, string key)
{
    var etagPath = Path.Combine(etagsRoot, key);
    // Without a stored ETag, the MD5 of the file is computed on each request.
    var etag = File.Exists(etagPath) ? File.ReadAllText(etagPath) : Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path)));
    // Range processing lets clients fetch byte ranges of the file, and the ETag and last-write
    // time support conditional requests.
    return Results.File(path, contentTypes.TryGetContentType(path, out var type) ? type : "application/octet-stream",
        lastModified: File.GetLastWriteTimeUtc(path), entityTag: new EntityTagHeaderValue($"\"{etag}\""), enableRangeProcessing: true);
}

UploadCredential S3Caller(HttpRequest req)
{
    var auth = req.Headers.Authorization.ToString();
    // A SigV4 header reads "... Credential=<key id>/<date>/<region>/s3/aws4_request, ...", and the
    // key id is the text before the first slash.
    var start = auth.IndexOf("Credential=", StringComparison.Ordinal);
    if (start < 0)
        return null;

    var id = auth.Substring(start + "Credential=".Length).Split('/')[0];
    // The x-amz-security-token header must equal the issued session token, and the credential must
    // not have expired.
    return credentials.TryGetValue(id, out var c) && c.SessionToken == req.Headers["x-amz-security-token"].ToString() && c.Expires > DateTime.UtcNow ? c : null;
}

// Reads a PUT/POST body; the SDK sends streaming uploads as aws-chunked ("<hex size>[;ext]\r\n<bytes>\r\n ... 0\r\n<trailers>").
async Task<(byte[] Body, IResult Error)> ReadS3Body(HttpRequest req)
{
    var buffer = new MemoryStream();
    // The whole body is buffered in memory before any check.
    await req.Body.CopyToAsync(buffer);
    var body = buffer.ToArray();
    var payloadHash = req.Headers["x-amz-content-sha256"].ToString();

    // Signed streaming uploads declare a STREAMING- payload hash, and others may declare
    // aws-chunked as content encoding.
    if (payloadHash.StartsWith("STREAMING-", StringComparison.Ordinal) || req.Headers.ContentEncoding.ToString().Contains("aws-chunked"))
    {
        try
        {
            var decoded = new MemoryStream();
            for (var i = 0; ;)
            {
                var lineEnd = Array.IndexOf(body, (byte)'\n', i);
                // Each chunk line is "<hex size>[;ext]". For
                // "5;chunk-signature=ab\r\nhello\r\n0\r\n\r\n", size 5 writes "hello", and the +2
                // skips the CRLF after the data. The next size, 0, ends the loop, and any trailers
                // are ignored.
                var size = Convert.ToInt32(Encoding.ASCII.GetString(body, i, lineEnd - i).Trim().Split(';')[0], 16);
                i = lineEnd + 1;
                if (size == 0)
                    break;
                decoded.Write(body, i, size);
                i += size + 2;
            }
            // A line with no newline makes the length negative and GetString throw, and a size
            // past the end makes Write throw. Both are argument errors, so they give
            // IncompleteBody, as non-hex sizes do through FormatException.
            body = decoded.ToArray();
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException)
        {
            return (null, S3Error(400, "IncompleteBody", "The aws-chunked body is malformed."));
        }
    }
    else if (payloadHash.Length == 64 && !string.Equals(Convert.ToHexString(SHA256.HashData(body)), payloadHash, StringComparison.OrdinalIgnoreCase))
    {
        return (null, S3Error(400, "XAmzContentSHA256Mismatch", "The body does not match x-amz-content-sha256."));
    }

    // The decoded length is checked only when the header is present and numeric.
    if (long.TryParse(req.Headers["x-amz-decoded-content-length"], out var length) && length != body.Length)
        return (null, S3Error(400, "IncompleteBody", "The body is shorter or longer than x-amz-decoded-content-length."));
    var contentMd5 = req.Headers["Content-MD5"].ToString();
    // Content-MD5 is the base64 of the binary MD5, compared exactly.
    if (contentMd5.Length > 0 && contentMd5 != Convert.ToBase64String(MD5.HashData(body)))
        return (null, S3Error(400, "BadDigest", "The body does not match Content-MD5."));

    return (body, null);
}

IResult S3Xml(string root, params (string Name, string Value)[] fields)
{
    XNamespace ns = "http://s3.amazonaws.com/doc/2006-03-01/";
    var doc = new XDocument(new XDeclaration("1.0", "UTF-8", null), new XElement(ns + root, fields.Select(f => new XElement(ns + f.Name, f.Value))));
    // XDocument.ToString leaves out the declaration, so it is prepended by hand.
    return Results.Content(doc.Declaration + doc.ToString(SaveOptions.DisableFormatting), "application/xml");
}

// The message is XML-escaped; each code passed in is a fixed identifier.
IResult S3Error(int status, string code, string message) =>
    Results.Content($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><Error><Code>{code}</Code><Message>{SecurityElement.Escape(message)}</Message></Error>", "application/xml", statusCode: status);

SessionRecord LoadSession(string sessionId)
{
    // GetFileName strips any path from the id, so only folders directly under sessionsRoot are
    // read.
    var file = Path.Combine(sessionsRoot, Path.GetFileName(sessionId ?? string.Empty), "session.json");
    return File.Exists(file) ? JsonSerializer.Deserialize<SessionRecord>(File.ReadAllText(file), fileOptions) : null;
}

// One feed card (LoadedSessionModel): file Index 0 is the session video, 1 the highlights; the scores, duration
// and type come from the "sessionData" file the app posts after the import (until then the session is processing).
object FeedItem(SessionRecord s, HttpRequest req)
{
    // Builds a /media URL for the file with that Index, escaping the name, or gives null when no
    // file has it. The HTTP and HLS fields point at the same file.
    string Url(int index) => s.FileNames.FirstOrDefault(f => f.Index == index) is FileEntry f ? $"{req.Scheme}://{req.Host}/media/{s.UserId}/{Uri.EscapeDataString(f.Name)}" : null;

    var dataFile = Path.Combine(sessionsRoot, s.SessionId, "files", "sessionData");
    var sessionData = File.Exists(dataFile) ? File.ReadAllText(dataFile) : null;
    JsonNode root = null;
    // Invalid JSON leaves root null, yet SessionDataJson still carries the raw text and the
    // session no longer counts as processing.
    try { root = sessionData == null ? null : JsonNode.Parse(sessionData); }
    catch (JsonException) { }
    var statistic = root?["CurrentSessionStatistic"];

    return new
    {
        s.SessionId,
        VideoHttpUrl = Url(0),
        HighlightsVideoHttpUrl = Url(1),
        VideoHlsUrl = Url(0),
        HighlightsVideoHlsUrl = Url(1),
        SessionDataJson = sessionData,
        s.Notes,
        Duration = statistic?["SummaryStatisticSessionScore"]?["SessionTime"] is JsonValue time && time.TryGetValue(out string duration) ? duration : null,
        DateString = s.Date.ToLocalTime().ToString("MMMM dd, yyyy - hh\\:mm tt", CultureInfo.InvariantCulture),
        s.Date,
        CprScore = Number(statistic?["SummaryStatisticTotalScore"]?["CprScore"]),
        FlowFraction = Number(statistic?["SummaryStatisticTotalScore"]?["FlowFraction"]),
        SessionType = Number(root?["SessionType"]),
        Failed = s.FileNames.Any(f => !Uploaded(s.UserId, f.Name)),
        IsProccessing = sessionData == null
    };
}

static int Number(JsonNode node) => node is JsonValue value && value.TryGetValue(out int number) ? number : 0;

/// <summary>
/// Stored in accounts.json; the password is kept as given and compared exactly.
/// </summary>
class Account
{
    public string UserId { get; set; }
    public string OrganizationId { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string UserName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    /// <summary>
    /// Replaced as a whole by /notifications.
    /// </summary>
    public List<NotificationSetting> Notifications { get; set; }
}

/// <summary>
/// NoMd holds a NotificationModeId and NoTp a NotificationTypeId from the lookup lists.
/// </summary>
class NotificationSetting
{
    public string NoMd { get; set; }
    public string NoTp { get; set; }
}

class EmailRequest { public string Email { get; set; } }

class LogoutRequest { public string UserLogin { get; set; } }

class ProfileRequest
{
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
}

class PasswordRequest
{
    public string OldPassword { get; set; }
    public string NewPassword { get; set; }
}

class CredentialsRequest { public List<string> FilePaths { get; set; } }

/// <summary>
/// Sent back from /files/credentials: the S3 key to PUT to, and its last segment.
/// </summary>
class UploadFile
{
    public string Key { get; set; }
    public string UniqueName { get; set; }
}

/// <summary>
/// Kept only in memory. Keys limits which objects these credentials may write.
/// </summary>
class UploadCredential
{
    public string AccessKeyId { get; set; }
    public string SecretAccessKey { get; set; }
    public string SessionToken { get; set; }
    public string UserId { get; set; }
    public List<string> Keys { get; set; }
    public DateTime Expires { get; set; }
}

class FileEntry
{
    public string Name { get; set; }
    public int Index { get; set; }
}

// An imported session as the app posts it (Type, Notes, OrganizationId, FileNames) plus what the import adds.
class SessionRecord
{
    public string SessionId { get; set; }
    public string UserId { get; set; }
    public DateTime Date { get; set; }
    public string Type { get; set; }
    public string Notes { get; set; }
    public string OrganizationId { get; set; }
    public List<FileEntry> FileNames { get; set; }
}
