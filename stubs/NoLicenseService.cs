// Stand-in for the maker's licensing service (ILicenseService), which is not part of this project and
// can't be had here: the app hands the real one in. It finds no licence, ever, so no company and no
// language is licensed through it and the library's licence checks stay in force.
using Evrerel.Models;

namespace Evrerel.Stubs;

public class NoLicenseService : ILicenseService
{
    public License? CurrentLicense => null;

    public void Load(string systemCatalogId)
    {
    }
}
