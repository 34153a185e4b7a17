/*
 * Gives a user's permission bits for a page code in a catalog; 0 means none.
 */
namespace Evrerel.Permissions;

/// <summary>
/// 使用者页面权限API
/// </summary>
public interface IUserPermissionService
{
    int GetPagePermission(string systemCatalogId, string userId, string pageCode);
}
