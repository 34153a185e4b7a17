/*
 * Grants one user permission bits on one left menu by its Id, ORed with the bits the user's groups
 * grant.
 */
namespace Evrerel;

/// <summary>
/// 使用者功能表权限
/// </summary>
public class UserOpPermission
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string UserId { get; set; } = "";
    public string LeftMenuId { get; set; } = "";
    public int Permission { get; set; }
}
