/*
 * Computes a user's permission bits for a page in a system catalog as the bitwise OR of bits
 * granted through the user's groups and bits granted to the user directly. Both sources load per
 * catalog and user as page-code dictionaries, cached for 30 minutes under "GP." and "UP." keys. A
 * page flagged to limit computers is first checked by resolving the caller's IP address to a host
 * name and looking it up in that page's white list; failing this check yields 0.
 */
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Evrerel.Interfaces;
using Evrerel.Models;
using Evrerel.EF.Core.Stores;
using Evrerel.Permissions;

namespace Evrerel.EF.Core.Services
{
    public class UserPermissionService : IUserPermissionService, ICacheClearable
    {
        private readonly IMenuDbStore _db;
        private readonly IHttpContextAccessor _context;
        private readonly ICacheService _cache;

        public UserPermissionService(IMenuDbStore db, IHttpContextAccessor httpContext, ICacheFactory cacheFactory)
        {
            _db = db;
            _context = httpContext;
            _cache = cacheFactory.GetCache("Menu");

        }

        /// <summary>
        /// 获取页面菜单权限
        /// </summary>
        public int GetPagePermission(string systemCatalogId, string userId, string pageCode)
        {
            // The computer check runs first, so a blocked page never loads either permission
            // dictionary.
            if (ValidComputer(systemCatalogId, pageCode))
            {
                // Example: group bits 0b0101 and user bits 0b0010 give 0b0111; a page found in
                // neither source gives 0.
                return GetGroupPermission(systemCatalogId, userId, pageCode) | GetUserPermission(systemCatalogId, userId, pageCode);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取工作组权限菜单权限字典
        /// </summary>
        private Dictionary<string, int> GetGroupPermissions(string systemCatalogId, string userId)
        {

            // The "GP.{catalog}.{user}" form matches the "GP." prefix that ClearCaches adds.
            string key = $"GP.{systemCatalogId}.{userId}";
            return _cache.GetOrCreate(key, System.TimeSpan.FromMinutes(30), () =>
            {
                // Joins menus to group permissions, keeps the catalog, joins to group members and
                // keeps the user, then groups by page code in memory. When several groups grant
                // the same page, their bits are OR-ed together. Aggregate needs no seed because
                // every group has at least one row.
                return _db.Menus.Join(_db.SystemGroupPermissions, l => l.Id, t => t.LeftMenuId, (l, t) => new { l.SystemCatalogId, l.Code, t.SystemGroupId, t.Permission })
                .Where(f => f.SystemCatalogId == systemCatalogId)
                .Join(_db.SystemGroupUsers, l => l.SystemGroupId, r => r.SystemGroupId, (l, r) => new { l.Code, l.Permission, r.UserId })
                .Where(f => f.UserId == userId)
                .Select(s => new { s.Code, s.Permission })
                .AsEnumerable()
                .GroupBy(s => s.Code)
                .Select(s =>
                    new { Code = s.Key, Permission = s.Select(v => v.Permission).Aggregate((permission, nextPermission) => permission | nextPermission) })
                .ToDictionary(k => k.Code, v => v.Permission);
            },false);
        }

        /// <summary>
        /// 获取用户权限菜单权限字典
        /// </summary>
        private Dictionary<string, int> GetUserPermissions(string systemCatalogId, string userId)
        {

            var key = $"UP.{systemCatalogId}.{userId}";

            return _cache.GetOrCreate(key, System.TimeSpan.FromMinutes(30), () =>
            {
                // Direct grants for the catalog and user are read the same way, and several rows
                // for one page are OR-ed into one value.
                return _db.Menus.Join(_db.UserOpPermissions, l => l.Id, t => t.LeftMenuId, (l, t) => new { l.SystemCatalogId, l.Code, t.UserId, t.Permission })
                .Where(f => f.SystemCatalogId == systemCatalogId && f.UserId == userId)
                .Select(s => new { s.Code, s.Permission })
                .AsEnumerable()
                .GroupBy(s => s.Code)
                .Select(s =>
                     new { Code = s.Key, Permission = s.Select(v => v.Permission).Aggregate((permission, nextPermission) => permission | nextPermission) })
                .ToDictionary(k => k.Code, v => v.Permission);
            },false);
        }


        private int GetGroupPermission(string systemCatalogId, string userId, string pageCode)
        {
            var permissions = GetGroupPermissions(systemCatalogId, userId);
            // A page code missing from the dictionary contributes no bits from this source.
            return permissions.TryGetValue(pageCode, out var permission) ? permission : 0;
        }
        private int GetUserPermission(string systemCatalogId, string userId, string pageCode)
        {
            Dictionary<string, int> permissions = GetUserPermissions(systemCatalogId, userId);
            return permissions.TryGetValue(pageCode, out var permission) ? permission : 0;
        }



        /// <summary>
        /// 验证客户端是否有权限
        /// </summary>
        private bool ValidComputer(string systemCatalogId, string pageCode)
        {
            var page = _db.Menus.FirstOrDefault(f => f.SystemCatalogId == systemCatalogId && f.Code == pageCode);
            // A page that is not found, or whose LimitComputer is false or null, passes without
            // any check.
            if (page?.LimitComputer != true)
            {
                return true;
            }
            // Any failure here, such as no remote address, a parse error or a failed DNS lookup,
            // denies the page.
            try
            {
                string ipAddress = _context.HttpContext.Connection.RemoteIpAddress.ToString();
                string computerName = DetermineCompName(ipAddress);
                // Allows the page only if the resolved host name is white-listed for this page's
                // id.
                return _db.MenuComputerWhiteList.Any(f => f.ComputerName == computerName && f.LeftMenuId== page.Id);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// IP转化为HostName
        /// </summary>
        public static string DetermineCompName(string IP)
        {
            // Performs a reverse DNS lookup. IPAddress.Parse throws on malformed text and
            // Dns.GetHostEntry throws when resolution fails.
            IPAddress myIP = IPAddress.Parse(IP);
            IPHostEntry hostEntry = Dns.GetHostEntry(myIP);
            return hostEntry.HostName;
        }

        public void ResetCache() => _cache.Reset();
        /// <summary>
        /// Each key gets both prefixes, so passing "{catalog}.{user}" drops that user's group and
        /// direct permissions together.
        /// </summary>
        public void ClearCaches(params string[] keys)
        {
            if (keys.Length != 0)
                foreach (var key in keys)
                {
                    _cache.Remove($"UP.{key}");
                    _cache.Remove($"GP.{key}");
                }
        }
    }
}
