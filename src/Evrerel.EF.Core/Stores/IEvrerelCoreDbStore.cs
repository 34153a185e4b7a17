/*
 * Exposes the core tables as DbSets along with Add and SaveChanges. The parameter, system and
 * preference contexts query and write through these members, and their update branches rely on
 * SaveChanges persisting changes made to entities they loaded.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Evrerel.EF.Core.Stores;
public interface IEvrerelCoreDbStore
{
    #region 缓存
    public DbSet<CacheVersion> CacheVersions { get; }
    #endregion
    #region 公司
    public DbSet<Company> Companies { get; }
    #endregion
    #region 系统语系资料
    public DbSet<MultiLanguage> MultiLanguages { get; }
    #endregion
    #region 系统目录
    public DbSet<SystemCatalog> SystemCatalogs { get; }
    #endregion
    #region 系统参数
    public DbSet<SystemParameter> SystemParameters { get; }
    #endregion
    #region 使用者偏好设定
    public DbSet<UserHabit> UserHabits { get; }
    #endregion
    public int SaveChanges();
    EntityEntry<TEntity> Add<TEntity>(TEntity entity) where TEntity : class;
}
