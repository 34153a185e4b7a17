/*
 * Lists the licensed companies and language codes; either list may be null.
 */
namespace Evrerel.Models;

/// <summary>
/// 授权内容，"**" 表示全部
/// </summary>
public class License
{
    public IEnumerable<ICompanyEntity>? LicensedCompanies { get; set; }
    public string[]? LicensedLanguages { get; set; }
}
