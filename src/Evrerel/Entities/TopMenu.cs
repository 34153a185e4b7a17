/*
 * A top menu entry, listed only when IsDisplay is true.
 */
namespace Evrerel;

/// <summary>
/// 顶部功能表
/// </summary>
public class TopMenu
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public bool IsDisplay { get; set; }
}
