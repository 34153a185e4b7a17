/*
 * Registers MemoryCacheFactory as the one ICacheFactory for the app, so every service asking for a
 * named partition shares its entries across scopes.
 */
using Evrerel.Cache;
using Evrerel.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Evrerel.Extension;

public static class CacheServiceCollectionExtensions
{
    /// <summary>
    /// 注册内存缓存工厂（单例，缓存跨请求保留）
    /// </summary>
    public static IServiceCollection AddEvrerelMemoeryCacheService(this IServiceCollection services)
        => services.AddSingleton<ICacheFactory, MemoryCacheFactory>();
}
