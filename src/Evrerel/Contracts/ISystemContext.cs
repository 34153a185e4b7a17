/*
 * Gives the default catalog and tenant ids, and a catalog's name or null.
 */
namespace Evrerel;

/// <summary>
/// 系统目录API
/// </summary>
public interface ISystemContext
{
    string GetDefaultSystemCatalogId();
    string GetDefaultTenantId();
    string? GetSystemName(string catalogId);
}
