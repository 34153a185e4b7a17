/*
 * Runs the library once from the command line. It registers a SQLite context, a licence service
 * that never finds a licence, and the core and menu services for the given catalog. It then sets
 * up a signed-in request from the loopback address and works inside one scope. It prints the
 * catalog's name, the left menus the user may use with their permission bits, and the supported
 * languages.
 */
using System.Net;
using System.Security.Claims;
using Evrerel;
using Evrerel.Example;
using Evrerel.Menu;
using Evrerel.Permissions;
using Evrerel.Stubs;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

// Three positional arguments are needed; with fewer it prints usage and exits with 1.
if (args.Length < 3)
{
    Console.WriteLine("Usage: dotnet run --project examples/Evrerel.Example -- <database file> <catalog id> <user id>");
    return 1;
}
var (database, catalogId, userId) = (args[0], args[1], args[2]);

var services = new ServiceCollection();
services.AddHttpContextAccessor();
services.AddDbContext<ExampleDbContext>(o => o.UseSqlite($"Data Source={database}"));
services.AddScoped<ILicenseService, NoLicenseService>();
services.AddEvrerelCoreService(catalogId)
    .AddCoreEntityFrameworkStores<ExampleDbContext>()
    .AddEvrerelMenuService()
    .AddMenuEntityFrameworkStores<ExampleDbContext>();
using var provider = services.BuildServiceProvider();

// The request's user, calling from this machine.
var httpContext = new DefaultHttpContext
{
    User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, userId)], "Example"))
};
httpContext.Connection.RemoteIpAddress = IPAddress.Loopback;
provider.GetRequiredService<IHttpContextAccessor>().HttpContext = httpContext;

using var scope = provider.CreateScope();
var request = scope.ServiceProvider;
// Creates the file and its tables when they are missing; a database that already has tables is
// left as it is.
request.GetRequiredService<ExampleDbContext>().Database.EnsureCreated();

Console.WriteLine($"Catalog: {request.GetRequiredService<ISystemContext>().GetSystemName(catalogId)}");
var pagePermission = request.GetRequiredService<IPagePermission>();
foreach (var menu in request.GetRequiredService<IMenuService>().GetLeftMenus(catalogId, userId))
{
    Console.WriteLine($"Menu: {menu.Code} (permission {pagePermission.GetPermission(menu.Code)})");
}
var languages = request.GetRequiredService<IMultiLanguageContext>().GetSupportLanguages();
Console.WriteLine($"Languages: {string.Join(", ", languages.Select(l => $"{l.Key} {l.Value}"))}");
return 0;
