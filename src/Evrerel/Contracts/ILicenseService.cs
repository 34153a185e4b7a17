/*
 * Load takes a catalog id; CurrentLicense is null while no licence is held.
 */
using Evrerel.Models;

namespace Evrerel;

/// <summary>
/// 授权服务，由使用本库的应用提供
/// </summary>
public interface ILicenseService
{
    License? CurrentLicense { get; }
    void Load(string systemCatalogId);
}
