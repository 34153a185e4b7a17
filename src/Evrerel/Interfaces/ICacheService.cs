/*
 * GetOrCreate runs the factory only on a miss; Set overwrites, Remove drops one key and Reset
 * empties the partition.
 */
namespace Evrerel.Interfaces;

/// <summary>
/// 一个缓存分区；sliding 为 true 时滑动过期，否则绝对过期
/// </summary>
public interface ICacheService
{
    T GetOrCreate<T>(string key, Func<T> factory);
    T GetOrCreate<T>(string key, TimeSpan expiration, Func<T> factory, bool sliding);
    void Set<T>(string key, T value, TimeSpan expiration, bool sliding);
    void Remove(string key);
    void Reset();
}
