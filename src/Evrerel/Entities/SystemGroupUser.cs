/*
 * Puts one user in one group; a user may be in several.
 */
namespace Evrerel;

/// <summary>
/// 群组成员
/// </summary>
public class SystemGroupUser
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string SystemGroupId { get; set; } = "";
    public string UserId { get; set; } = "";
}
