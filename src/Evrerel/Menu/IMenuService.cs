/*
 * Lists the left menus a user may use in a catalog, and the top menus.
 */
namespace Evrerel.Menu;

/// <summary>
/// 功能表API
/// </summary>
public interface IMenuService
{
    IList<LeftMenu> GetLeftMenus(string systemCatalogId, string userId);
    IList<TopMenu> GetTopMenus();
}
