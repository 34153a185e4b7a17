/*
 * Builds the library's services the way an app would, over one in-memory SQLite connection held
 * open for the TestApp's life, and signs in alice from the loopback address. Get resolves from the
 * current request scope, and NextRequest swaps that scope, as another user when one is given. Seed
 * and Execute write through short scopes of their own. Dispose releases the scope, then the
 * provider, then the connection.
 */
using System.Net;
using System.Security.Claims;
using Evrerel.EF.Core.Stores;
using Evrerel.Stubs;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Evrerel.EF.Core.Tests;

/// <summary>
/// The library joined as an app joins it, on an in-memory SQLite database, with a request from this machine.
/// </summary>
public sealed class TestApp : IDisposable
{
    /// <summary>
    /// An in-memory SQLite database lives only while a connection to it is open, so this one
    /// connection is opened once and shared by every context.
    /// </summary>
    private readonly SqliteConnection _connection = new("Data Source=:memory:");
    private readonly ServiceProvider _provider;
    /// <summary>
    /// The current request's scope, replaced by NextRequest.
    /// </summary>
    private IServiceScope _request;

    public TestApp()
    {
        _connection.Open();
        var services = new ServiceCollection();
        services.AddHttpContextAccessor();
        // Passing the open connection rather than a connection string keeps every context on the
        // same database.
        services.AddDbContext<TestDbContext>(o => o.UseSqlite(_connection));
        services.AddScoped<ILicenseService, NoLicenseService>();
        services.AddEvrerelCoreService(o => { o.SystemCatalogId = "main"; o.TenantId = "tenant"; })
            .AddCoreEntityFrameworkStores<TestDbContext>()
            .AddEvrerelMenuService()
            .AddMenuEntityFrameworkStores<TestDbContext>();
        _provider = services.BuildServiceProvider();
        // Signing in before the first scope makes the first request alice's.
        SignIn("alice");
        _request = _provider.CreateScope();
        // The schema is created once, through the first request's context.
        Get<TestDbContext>().Database.EnsureCreated();
    }

    public T Get<T>() where T : notnull => _request.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Ends this request; the next <see cref="Get{T}"/> serves a new one, as <paramref name="userId"/> when given.
    /// </summary>
    public void NextRequest(string? userId = null)
    {
        // Without a user id, the next request keeps the signed-in user.
        if (userId != null)
        {
            SignIn(userId);
        }
        // Disposing the scope drops its scoped services and context, so the next Get builds fresh
        // ones that re-read anything held only per request.
        _request.Dispose();
        _request = _provider.CreateScope();
    }

    /// <summary>
    /// Writes rows through a scope of its own, as another process would.
    /// </summary>
    public void Seed(params object[] rows)
    {
        // Rows go through a separate scope and context, so the current request's context holds no
        // tracked copies of them.
        using var scope = _provider.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<TestDbContext>();
        db.AddRange(rows);
        db.SaveChanges();
    }

    public void Execute(string sql)
    {
        using var scope = _provider.CreateScope();
        // Raw SQL bypasses the change tracker, which lets tests change values in place without
        // loading entities.
        scope.ServiceProvider.GetRequiredService<TestDbContext>().Database.ExecuteSqlRaw(sql);
    }

    private void SignIn(string userId)
    {
        var context = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, userId)], "Test"))
        };
        context.Connection.RemoteIpAddress = IPAddress.Loopback;
        // AddHttpContextAccessor registers one accessor for the provider, so this context becomes
        // the current one for requests that follow.
        _provider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
    }

    public void Dispose()
    {
        // The scope is released before the provider that made it; the connection goes last, and
        // the in-memory database goes with it.
        _request.Dispose();
        _provider.Dispose();
        _connection.Dispose();
    }
}

/// <summary>
/// Holds the same sets as the example's context; because of the property name Menus, the SQL in the
/// tests targets the Menus table for LeftMenu rows.
/// </summary>
public class TestDbContext(DbContextOptions<TestDbContext> options) : DbContext(options), IEvrerelCoreDbStore, IMenuDbStore
{
    public DbSet<CacheVersion> CacheVersions => Set<CacheVersion>();
    public DbSet<Company> Companies => Set<Company>();
    public DbSet<MultiLanguage> MultiLanguages => Set<MultiLanguage>();
    public DbSet<SystemCatalog> SystemCatalogs => Set<SystemCatalog>();
    public DbSet<SystemParameter> SystemParameters => Set<SystemParameter>();
    public DbSet<UserHabit> UserHabits => Set<UserHabit>();
    public DbSet<LeftMenu> Menus => Set<LeftMenu>();
    public DbSet<TopMenu> TopMenus => Set<TopMenu>();
    public DbSet<MenuComputerWhiteList> MenuComputerWhiteList => Set<MenuComputerWhiteList>();
    public DbSet<SystemGroup> SystemGroups => Set<SystemGroup>();
    public DbSet<SystemGroupUser> SystemGroupUsers => Set<SystemGroupUser>();
    public DbSet<SystemGroupPermission> SystemGroupPermissions => Set<SystemGroupPermission>();
    public DbSet<UserOpPermission> UserOpPermissions => Set<UserOpPermission>();
}
