/*
 * One cache partition over its own MemoryCache; expiration and the sliding flag become entry
 * options only when an entry is made or set.
 */
using Evrerel.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace Evrerel.Cache;

/// <summary>
/// 基于 Microsoft.Extensions.Caching.Memory 的缓存分区
/// </summary>
public class MemoryCacheService : ICacheService
{
    private readonly MemoryCache _cache = new(new MemoryCacheOptions());

    /// <summary>
    /// Entries made by this overload get no expiration and stay until they are removed or reset.
    /// </summary>
    public T GetOrCreate<T>(string key, Func<T> factory) => _cache.GetOrCreate(key, _ => factory())!;

    public T GetOrCreate<T>(string key, TimeSpan expiration, Func<T> factory, bool sliding)
        => _cache.GetOrCreate(key, entry =>
        {
            entry.SetOptions(Options(expiration, sliding));
            return factory();
        })!;

    public void Set<T>(string key, T value, TimeSpan expiration, bool sliding) => _cache.Set(key, value, Options(expiration, sliding));

    public void Remove(string key) => _cache.Remove(key);

    public void Reset() => _cache.Clear();

    /// <summary>
    /// For example, 10 minutes sliding lapses after 10 minutes without a read, while 10 minutes
    /// absolute lapses 10 minutes after the write.
    /// </summary>
    private static MemoryCacheEntryOptions Options(TimeSpan expiration, bool sliding) => sliding
        ? new MemoryCacheEntryOptions { SlidingExpiration = expiration }
        : new MemoryCacheEntryOptions { AbsoluteExpirationRelativeToNow = expiration };
}
