/*
 * A catalog, known by Id, with the Name shown for it.
 */
namespace Evrerel;

/// <summary>
/// 系统目录
/// </summary>
public class SystemCatalog
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Name { get; set; } = "";
}
