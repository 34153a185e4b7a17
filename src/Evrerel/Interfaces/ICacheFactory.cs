namespace Evrerel.Interfaces;

/// <summary>
/// 按名称取得缓存分区
/// </summary>
public interface ICacheFactory
{
    /// <summary>
    /// Services that ask for the same name share one partition and can clear it.
    /// </summary>
    ICacheService GetCache(string name);
}
