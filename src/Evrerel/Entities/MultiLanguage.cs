/*
 * One text: the Value shown for Code in Language, with who created it and when.
 */
namespace Evrerel;

/// <summary>
/// 系统语系资料
/// </summary>
public class MultiLanguage
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Language { get; set; } = "";
    public string Code { get; set; } = "";
    public string Value { get; set; } = "";
    public string? CreateUser { get; set; }
    public DateTime CreateTime { get; set; }
}
