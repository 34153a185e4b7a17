/*
 * Reads and stores texts by language and code, and lists the supported languages with their names
 * as well as the licensed ones.
 */
namespace Evrerel;

/// <summary>
/// 多语言API
/// </summary>
public interface IMultiLanguageContext
{
    IDictionary<string, string> GetMultiLanguages(string lang);
    IDictionary<string, string> GetSupportLanguages();
    IEnumerable<string> GetValidLanguages();
    string GetValue(string lang, string code);
    void SetValue(string lang, string code, string value);
}
