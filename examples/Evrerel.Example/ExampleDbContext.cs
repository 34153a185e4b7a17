/*
 * The app's EF Core context: it implements both store interfaces over one database, and since EF
 * Core names each table after its property by default, LeftMenu rows live in a table named Menus.
 */
using Evrerel.EF.Core.Stores;
using Microsoft.EntityFrameworkCore;

namespace Evrerel.Example;

/// <summary>
/// The app's own database: a DbSet for each entity of the library.
/// </summary>
public class ExampleDbContext(DbContextOptions<ExampleDbContext> options) : DbContext(options), IEvrerelCoreDbStore, IMenuDbStore
{
    /// <summary>
    /// Each property calls Set&lt;T&gt;() on every access, so it returns the context's one set for
    /// that type rather than a stored field.
    /// </summary>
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
