namespace Evrerel;

/// <summary>
/// 公司编码
/// </summary>
public interface ICompanyEntity
{
    /// <summary>
    /// Licences list these codes; "**" there means every company.
    /// </summary>
    string Code { get; }
}
