/*
 * Supplies the default catalog and tenant ids from bound SystemOption settings, and looks up a
 * catalog's name in the database, returning null when no catalog has that id.
 */
using Microsoft.Extensions.Options;
using Evrerel.EF.Core.Stores;

namespace Evrerel.EF.Core.Contexts;
public class SystemContext : ISystemContext
{
    private readonly SystemOption _options;
    private readonly IEvrerelCoreDbStore _db;

    public SystemContext(IOptions<SystemOption> options, IEvrerelCoreDbStore db)
    {
        _options = options.Value;
        _db = db;
    }

    public string GetDefaultSystemCatalogId()
    {
        return _options.SystemCatalogId;
    }

    public string GetDefaultTenantId()
    {
        return _options.TenantId;
    }

    public string? GetSystemName(string catalogId)
    {
        return _db.SystemCatalogs.FirstOrDefault(f => f.Id == catalogId)?.Name;
    }
}
