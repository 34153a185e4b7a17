/*
 * Preferences of the current user, or of a given user id, read and written by code; the typed
 * properties cover catalog, language, theme and the two receive flags.
 */
namespace Evrerel;

/// <summary>
/// 当前使用者的偏好设定
/// </summary>
public interface IPreferenceService
{
    string UserId { get; }
    string SystemCatalogId { get; set; }
    string GetPreferenceValue(string code, string userId);
    string GetPreferenceValue(string code);
    void SetPreferenceValue(string code, string value, string userId);
    void SetPreferenceValue(string code, string value);
    string Language { get; set; }
    string Theme { get; set; }
    bool ReceiveEmail { get; set; }
    bool ReceiveWeChat { get; set; }
}
