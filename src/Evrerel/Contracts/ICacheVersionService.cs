/*
 * Reads, lists and raises one version number per code, kept as CacheVersion rows.
 */
namespace Evrerel;

/// <summary>
/// 缓存版本API
/// </summary>
public interface ICacheVersionService
{
    int GetCacheVersion(string code);
    IEnumerable<CacheVersion> GetCacheVersions();
    void UpgradeCacheVersion(string code);
}
