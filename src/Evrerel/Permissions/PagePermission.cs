/*
 * On each call, reads the current catalog and user from the preference service and asks the
 * permission service for that page's bits.
 */
namespace Evrerel.Permissions;

public class PagePermission(IUserPermissionService userPermissionService, IPreferenceService preferenceService) : IPagePermission
{
    public int GetPermission(string pageCode)
        => userPermissionService.GetPagePermission(preferenceService.SystemCatalogId, preferenceService.UserId, pageCode);
}
