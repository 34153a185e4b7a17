/*
 * Options set through AddEvrerelCoreService; the catalog-id overload fills SystemCatalogId.
 */
namespace Evrerel.EF.Core
{
    public class SystemOption
    {
        public string SystemCatalogId { get; set; }
        public string TenantId { get; set; }
    }
}
