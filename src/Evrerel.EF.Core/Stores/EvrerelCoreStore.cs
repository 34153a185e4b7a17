/*
 * Adapts any DbContext to IEvrerelCoreDbStore. It exposes the context's sets for the core entities
 * and passes Add and SaveChanges straight through, so the core services read and write through the
 * one injected context.
 */
using Microsoft.EntityFrameworkCore;

namespace Evrerel.EF.Core.Stores
{
    public class EvrerelCoreStore<TContext> : IEvrerelCoreDbStore
        where TContext : DbContext
    {
        /// <summary>
        /// Each property calls Context.Set on access, so the context's model must include the
        /// entity or queries on it fail.
        /// </summary>
        public DbSet<CacheVersion> CacheVersions => Context.Set<CacheVersion>();



        public DbSet<Company> Companies => Context.Set<Company>();

        public DbSet<MultiLanguage> MultiLanguages => Context.Set<MultiLanguage>();

        public DbSet<SystemCatalog> SystemCatalogs => Context.Set<SystemCatalog>();

        public DbSet<SystemParameter> SystemParameters => Context.Set<SystemParameter>();

        public DbSet<UserHabit> UserHabits => Context.Set<UserHabit>();

        public Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<TEntity> Add<TEntity>(TEntity entity) where TEntity : class
        {
            return Context.Add(entity);
        }
        private TContext Context { get; set; }

        public EvrerelCoreStore(TContext context)
        {
            Context = context;
        }


        /// <summary>
        /// Saves every pending change tracked by the wrapped context, not only those added through
        /// this store.
        /// </summary>
        public int SaveChanges()
        {
            return Context.SaveChanges();
        }
    }
}
