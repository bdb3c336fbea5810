// Replacement for the app's REST server (not the real one): the app's endpoints over in-memory data loaded from a seed file.
using System.Globalization;
using Microsoft.Extensions.FileProviders;
using Velnefen.Shared;

namespace Velnefen.Server
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        // Builds the server without running it; args may hold --urls and --seed FILE (uploads go to an "uploads" folder beside the seed).
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var data = ServerData.Load(builder.Configuration["seed"] ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(data);

            var app = builder.Build();
            Directory.CreateDirectory(data.UploadsFolder);
            app.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(data.UploadsFolder),
                RequestPath = "/uploads",
                ServeUnknownFileTypes = true
            });

            app.MapGet("/api/users", (string username = null, string password = null) =>
                data.Login(username, password) is { } user ? Results.Ok(user) : Results.NotFound());
            app.MapPost("/api/users/register", (RegisterUserDto dto) => Results.StatusCode(data.Register(dto)));
            app.MapGet("/api/groups", () => data.Seed.Groups);
            app.MapGet("/api/users/{username}/editprofile", (string username) =>
                data.GetProfile(username) is { } profile ? Results.Ok(profile) : Results.NotFound());
            app.MapPut("/api/users/updateprofile", (UserProfileEditDto dto) => Results.StatusCode(data.UpdateProfile(dto)));

            app.MapGet("/api/{kind}", (string kind, string username = null, string modifiedfrom = null) =>
            {
                if (data.Items(kind) == null)
                    return Results.NotFound();
                // A '+' of an offset arrives as a space, since the app does not escape the query.
                if (!DateTime.TryParse(modifiedfrom?.Replace(' ', '+'), CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var from))
                    return Results.BadRequest();
                return Results.Ok(data.Changes(kind, username, from));
            });
            app.MapPost("/api/{kind}/{id:int}/viewed", (string kind, int id) => Results.StatusCode(data.View(kind, id)));
            app.MapPost("/api/events/{username}/join/{id:int}", (string username, int id) => Results.StatusCode(data.Join(username, id, true)));
            app.MapPost("/api/events/{username}/leave/{id:int}", (string username, int id) => Results.StatusCode(data.Join(username, id, false)));

            app.MapGet("/api/polls/{id:int}/{username}/isuservoted", (int id, string username) =>
                data.IsVoted(id, username) is bool voted ? Results.Ok(voted) : Results.NotFound());
            app.MapPost("/api/polls/vote", (PollVoteDto dto) => Results.StatusCode(data.Vote(dto)));
            app.MapGet("/api/polls/{id:int}/details", (int id) =>
                data.Details(id) is { } details ? Results.Ok(details) : Results.NotFound());

            app.MapPost("/api/upload", async (HttpRequest request) =>
            {
                var file = request.HasFormContentType ? (await request.ReadFormAsync()).Files["file"] : null;
                if (file == null)
                    return Results.BadRequest();
                var name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
                using (var stream = File.Create(Path.Combine(data.UploadsFolder, name)))
                    await file.CopyToAsync(stream);
                return Results.Ok(new[] { new FileInfoDto { FileName = name } });
            });

            return app;
        }
    }
}
