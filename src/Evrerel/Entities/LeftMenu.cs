/*
 * A page in a catalog's left menu, found by Code; when LimitComputer is set, only listed computers
 * may open it.
 */
namespace Evrerel;

/// <summary>
/// 左侧功能表
/// </summary>
public class LeftMenu
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string SystemCatalogId { get; set; } = "";
    public string Code { get; set; } = "";
    public bool IsDisplay { get; set; }
    public bool LimitComputer { get; set; }
}
