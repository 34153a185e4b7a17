/*
 * A setting for one catalog keyed by ParameterType and Code, with value and default held as text
 * and converted when read; rows with Enabled false are skipped when languages are listed.
 */
namespace Evrerel;

/// <summary>
/// 系统参数
/// </summary>
public class SystemParameter
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string SystemCatalogId { get; set; } = "";
    public string ParameterType { get; set; } = "";
    public string Code { get; set; } = "";
    public string? Value { get; set; }
    public string? DefaultValue { get; set; }
    public int OrderNumber { get; set; }
    public bool Enabled { get; set; }
    public string? CreateUser { get; set; }
    public DateTime CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}
