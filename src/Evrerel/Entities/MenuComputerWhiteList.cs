/*
 * Names one computer allowed to open the left menu whose Id is LeftMenuId.
 */
namespace Evrerel;

/// <summary>
/// 功能表电脑白名单
/// </summary>
public class MenuComputerWhiteList
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string LeftMenuId { get; set; } = "";
    public string ComputerName { get; set; } = "";
}
