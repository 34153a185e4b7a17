/*
 * A user's value for one system parameter, linked by SystemParameterId rather than by code, with
 * OrderNumber and who created and last changed it.
 */
namespace Evrerel;

/// <summary>
/// 使用者偏好设定
/// </summary>
public class UserHabit
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string UserId { get; set; } = "";
    public string SystemParameterId { get; set; } = "";
    public int OrderNumber { get; set; }
    public string Value { get; set; } = "";
    public string? CreateUser { get; set; }
    public DateTime CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}
