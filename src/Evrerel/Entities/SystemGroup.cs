namespace Evrerel;

/// <summary>
/// 群组
/// </summary>
public class SystemGroup
{
    /// <summary>
    /// Only the Id is kept; members and grants refer to it.
    /// </summary>
    public string Id { get; set; } = Guid.NewGuid().ToString();
}
