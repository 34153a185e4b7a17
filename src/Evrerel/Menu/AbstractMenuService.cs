/*
 * Subclasses load all left menus of a catalog and all top menus; the results go into the shared
 * "Menu" partition with no expiry, with left menus stored under one key per catalog. Each
 * GetLeftMenus call then filters the cached list afresh by the user's page permission, so one
 * cached list serves all users.
 */
using Evrerel.Interfaces;
using Evrerel.Permissions;

namespace Evrerel.Menu;

/// <summary>
/// 功能表服务基类，功能表保存在 "Menu" 缓存中
/// </summary>
public abstract class AbstractMenuService(IUserPermissionService userPermissionService, ICacheFactory cacheFactory) : IMenuService
{
    private readonly ICacheService _cache = cacheFactory.GetCache("Menu");

    protected abstract IList<LeftMenu> GetAllLeftMenus(string systemCatalogId);

    protected abstract IList<TopMenu> GetAllTopMenus();

    /// <summary>
    /// 获取使用者有权限的左侧功能表
    /// </summary>
    public IList<LeftMenu> GetLeftMenus(string systemCatalogId, string userId)
        => _cache.GetOrCreate($"LeftMenus.{systemCatalogId}", () => GetAllLeftMenus(systemCatalogId))
            .Where(f => userPermissionService.GetPagePermission(systemCatalogId, userId, f.Code) > 0).ToList();

    /// <summary>
    /// 获取顶部功能表
    /// </summary>
    public IList<TopMenu> GetTopMenus() => _cache.GetOrCreate("TopMenus", GetAllTopMenus);
}
