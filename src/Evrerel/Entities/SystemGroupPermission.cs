/*
 * Grants a group permission bits on one left menu, matched by the menu's Id, not its code.
 */
namespace Evrerel;

/// <summary>
/// 群组功能表权限
/// </summary>
public class SystemGroupPermission
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string SystemGroupId { get; set; } = "";
    public string LeftMenuId { get; set; } = "";
    public int Permission { get; set; }
}
