/*
 * Supplies menu data from the menu store to AbstractMenuService: the left menus of one system
 * catalog and all top menus, each limited to displayed entries. The permission service and cache
 * factory are handed to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Evrerel.Models;
using Evrerel.Interfaces;
using Evrerel.Permissions;
using Evrerel.EF.Core.Stores;
using Evrerel.Menu;

namespace Evrerel.EF.Core.Services
{
    public class MenuService : AbstractMenuService
    {
        private readonly IMenuDbStore _db;
        public MenuService(IUserPermissionService userPermissionService, IMenuDbStore dbContext, ICacheFactory cacheFactory)
            : base(userPermissionService,cacheFactory)
        {
            _db = dbContext;
        }

        /// <summary>
        /// ToList runs the query immediately, so the caller gets a materialized list.
        /// </summary>
        protected override IList<LeftMenu> GetAllLeftMenus(string systemCatalogId) =>
            _db.Menus.Where(f => f.SystemCatalogId == systemCatalogId
            && f.IsDisplay==true).ToList();

        protected override IList<TopMenu> GetAllTopMenus() =>
           _db.TopMenus.Where(f => f.IsDisplay == true).ToList();
    }
}
