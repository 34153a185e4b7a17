namespace Evrerel;

/// <summary>
/// 公司编码API
/// </summary>
public interface ICompanyContext
{
    /// <summary>
    /// With no licence, no company comes back, not even one coded "**".
    /// </summary>
    IEnumerable<ICompanyEntity> GetValidCompanies();
}
