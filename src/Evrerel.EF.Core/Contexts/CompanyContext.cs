/*
 * Returns the companies the current license covers. It reads the licensed company codes from the
 * license service and filters the store's company set to those codes. A licensed code of "**"
 * lifts the filter so every company is returned.
 */
using Evrerel;
using System.Linq;
using Evrerel.EF.Core.Stores;
using System.Collections.Generic;
using System;

namespace Evrerel.EF.Core.Contexts
{
    /// <summary>
    /// 公司编码API
    /// </summary>
    public class CompanyContext : ICompanyContext
    {
        private readonly ILicenseService _licenseService;

        private readonly IEvrerelCoreDbStore _db;
        public CompanyContext(ILicenseService licenseService
            ,IEvrerelCoreDbStore db)
        {
            _licenseService = licenseService;
            _db = db;
        }
        /// <summary>
        /// 获取有效公司编码列表
        /// </summary>
        public IEnumerable<ICompanyEntity> GetValidCompanies()
        {
            // A missing license or company list falls back to a one-item list that does not
            // contain "**", so the filter below still applies instead of returning every company.
            var licenseCompany = _licenseService.CurrentLicense?.LicensedCompanies?.Select(s => s.Code) ?? new[] { "" };
            var query= _db.Companies.AsQueryable();
            if (!licenseCompany.Any(f => f == "**"))
                query = query.Where(f => licenseCompany.Contains(f.Code));

            // The query is returned unexecuted, so it runs against the store each time the caller
            // enumerates it.
            return query;
        }
    }
}
