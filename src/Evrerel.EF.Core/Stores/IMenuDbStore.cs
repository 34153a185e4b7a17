/*
 * Exposes the menu, top-menu, computer white-list, group, group-member, group-permission and
 * user-operation permission tables as DbSets, with Add to track new entities and SaveChanges to
 * write pending changes in one call.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Evrerel.EF.Core.Stores;
public interface IMenuDbStore
{
    #region 功能表
    public DbSet<LeftMenu> Menus { get; }
    public DbSet<TopMenu> TopMenus { get; }
    public DbSet<MenuComputerWhiteList> MenuComputerWhiteList { get; }
    #endregion
    #region 群组权限
    public DbSet<SystemGroup> SystemGroups { get; }
    public DbSet<SystemGroupUser> SystemGroupUsers { get; }
    public DbSet<SystemGroupPermission> SystemGroupPermissions { get; }
    public DbSet<UserOpPermission> UserOpPermissions { get; }

    #endregion
    public int SaveChanges();
    EntityEntry<TEntity> Add<TEntity>(TEntity entity) where TEntity : class;
}
