/*
 * A version counter per code; each new object gets a fresh Guid string as Id and Version 0.
 */
namespace Evrerel;

/// <summary>
/// 缓存版本
/// </summary>
public class CacheVersion
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Code { get; set; } = "";
    public int Version { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}
