/*
 * Adapts any DbContext to IMenuDbStore. It exposes the sets for menus, groups, group members,
 * permissions and the computer white list, and passes Add and SaveChanges straight through.
 * UserPermissionService and MenuService read these sets.
 */
using Microsoft.EntityFrameworkCore;

namespace Evrerel.EF.Core.Stores
{
    public class MenuStore<TContext> : IMenuDbStore
        where TContext : DbContext
    {
        /// <summary>
        /// The injected context; every set below is fetched from it on each access.
        /// </summary>
        private TContext Context { get; set; }
        public MenuStore(TContext context)
        {
            Context = context;
        }
        public DbSet<Evrerel.LeftMenu> Menus => Context.Set<Evrerel.LeftMenu>();
        public DbSet<Evrerel.TopMenu> TopMenus => Context.Set<Evrerel.TopMenu>();
        /// <summary>
        /// The white list that UserPermissionService matches by computer name and page id.
        /// </summary>
        public DbSet<Evrerel.MenuComputerWhiteList> MenuComputerWhiteList => Context.Set<Evrerel.MenuComputerWhiteList>();
        public DbSet<Evrerel.SystemGroup> SystemGroups => Context.Set<Evrerel.SystemGroup>();
        public DbSet<Evrerel.SystemGroupUser> SystemGroupUsers => Context.Set<Evrerel.SystemGroupUser>();
        public DbSet<Evrerel.SystemGroupPermission> SystemGroupPermissions => Context.Set<Evrerel.SystemGroupPermission>();
        public DbSet<Evrerel.UserOpPermission> UserOpPermissions => Context.Set<Evrerel.UserOpPermission>();



        public Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<TEntity> Add<TEntity>(TEntity entity) where TEntity : class
        {
            return Context.Add(entity);
        }

        /// <summary>
        /// When this store and EvrerelCoreStore wrap the same context instance, this call also
        /// saves changes made through the other store.
        /// </summary>
        public int SaveChanges()
        {
            return  Context.SaveChanges();
        }
    }
}
