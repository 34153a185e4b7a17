/*
 * Keeps a per-code version counter in the store. Reads return 0 for an unknown code, and
 * UpgradeCacheVersion creates the counter at 1 or increments it, stamping the user of the current
 * request.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace Evrerel.EF.Core.Services
{
    using Stores;
    using System.Linq;
    public class CacheVersionService : ICacheVersionService
    {
        private readonly IEvrerelCoreDbStore _db;

        /// <summary>
        /// The user of the current HTTP request, recorded as creator or updater of a version row.
        /// </summary>
        protected IPrincipal User => _context?.HttpContext.User;


        private readonly IHttpContextAccessor _context;
        public CacheVersionService(IEvrerelCoreDbStore db, IHttpContextAccessor context)
        {
            _db = db;
            _context = context;
        }

        public int GetCacheVersion(string code)
        {
            // A code with no row reports version 0, which the first upgrade turns into 1.
            return _db.CacheVersions.FirstOrDefault(f => f.Code == code)?.Version ?? 0;
        }

        public IEnumerable<CacheVersion> GetCacheVersions()
        {
            return _db.CacheVersions.AsEnumerable();
        }

        public void UpgradeCacheVersion(string code)
        {
            var version = _db.CacheVersions.FirstOrDefault(f => f.Code == code);

            if (version is null)
            {
                _db.Add(new CacheVersion
                {
                    Code = code,
                    Version = 1,
                    CreateUser = User.GetUserId()
                });
            }
            else
            {
                // Increments the tracked entity in memory; SaveChanges below writes the new number
                // together with an insert from the other branch.
                version.Version += 1;
                version.UpdateTime = DateTime.Now;
                version.UpdateUser = User.GetUserId();
            }

            _db.SaveChanges();
        }
    }
}
