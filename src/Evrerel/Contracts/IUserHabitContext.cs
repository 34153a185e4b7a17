/*
 * Stores and reads one typed value per catalog, user and habit code.
 */
namespace Evrerel;

/// <summary>
/// 使用者偏好设定API
/// </summary>
public interface IUserHabitContext
{
    T? GetValue<T>(string systemCatalogId, string userId, string code) where T : class;
    void SetValue<T>(string systemCatalogId, string userId, string code, T value);
}
