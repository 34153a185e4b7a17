namespace Evrerel.Permissions;

/// <summary>
/// 当前使用者在当前系统目录的页面权限
/// </summary>
public interface IPagePermission
{
    /// <summary>
    /// 0 means no access; other values are ORed bits, for example 7.
    /// </summary>
    int GetPermission(string pageCode);
}
