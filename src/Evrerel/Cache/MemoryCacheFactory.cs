/*
 * Hands out one memory cache per name, made on first request and kept for the factory's life, so
 * equal names share entries.
 */
using System.Collections.Concurrent;
using Evrerel.Interfaces;

namespace Evrerel.Cache;

/// <summary>
/// 内存缓存工厂，每个名称一个独立分区
/// </summary>
public class MemoryCacheFactory : ICacheFactory
{
    private readonly ConcurrentDictionary<string, ICacheService> _caches = new();

    public ICacheService GetCache(string name) => _caches.GetOrAdd(name, _ => new MemoryCacheService());
}
