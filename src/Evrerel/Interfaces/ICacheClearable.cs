/*
 * ResetCache empties a service's cache; ClearCaches drops only the given keys.
 */
namespace Evrerel.Interfaces;

/// <summary>
/// 可清除缓存的服务
/// </summary>
public interface ICacheClearable
{
    void ResetCache();
    void ClearCaches(params string[] keys);
}
