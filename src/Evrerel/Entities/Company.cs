/*
 * A company known by Code; each new one gets a fresh Guid Id.
 */
namespace Evrerel;

/// <summary>
/// 公司
/// </summary>
public class Company : ICompanyEntity
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Code { get; set; } = "";
}
