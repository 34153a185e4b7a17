/*
 * Serves localized text from the store by language and code, limited to the languages the current
 * license allows, where "**" means all. GetMultiLanguages falls back to "zh-CN" for a null or
 * unlicensed language. GetValidLanguages intersects the enabled language parameters of the current
 * system catalog with the license. SetValue updates an existing row or inserts a new one stamped
 * with the current user, and saves at once.
 */
using System.Collections.Generic;
using System.Linq;
using Evrerel;
using Evrerel.Interfaces;
using Evrerel.Models;
using Evrerel.EF.Core.Stores;

namespace Evrerel.EF.Core.Contexts
{
    /// <summary>
    /// 多语言API
    /// </summary>
    public class MultiLanguageContext : IMultiLanguageContext
    {
        private readonly IEvrerelCoreDbStore _db;
        private readonly IPreferenceService _preference;
        private readonly ILicenseService _licenseService;
        public MultiLanguageContext(IEvrerelCoreDbStore db, IPreferenceService preferenceService
            , ILicenseService licenseService)
        {
            _preference = preferenceService;
            _db = db;
            _licenseService = licenseService;
        }

        /// <summary>
        /// With no license service, license or language list this is an empty array, so
        /// LicensedAllLanguage is false, GetMultiLanguages always uses "zh-CN" and
        /// GetValidLanguages yields nothing.
        /// </summary>
        protected string[] LicensedLanguages => _licenseService?.CurrentLicense?.LicensedLanguages??new string[0];
        protected bool LicensedAllLanguage => LicensedLanguages.Contains("**");
        /// <summary>
        /// 获取多语言列表
        /// </summary>
        /// <param name="lang">语言类型</param>
        public IDictionary<string, string> GetMultiLanguages(string lang)
        {
            if(lang==null)
            {
                lang = "zh-CN";
            }
            // Example: with licensed languages ["en-US"], a request for "fr-FR" is served as
            // "zh-CN". The fallback itself is not checked against the license.
            if(!LicensedAllLanguage&&!LicensedLanguages.Contains(lang))
            {
                lang = "zh-CN";
            }
            // ToDictionary throws if two rows of the chosen language share a code.
            return _db.MultiLanguages.Where(f => f.Language == lang).ToDictionary(k => k.Code, v => v.Value);
        }

        /// <summary>
        /// 获取系统支持的语言
        /// </summary>
        public IDictionary<string, string> GetSupportLanguages()
        {
            // Reads enabled parameters of type "LanguageType" for the system catalog the
            // preference service currently holds. Their codes become the keys that
            // GetValidLanguages matches against the licensed languages.
            return _db.SystemParameters.Where(f => f.SystemCatalogId == _preference.SystemCatalogId &&
            f.ParameterType == "LanguageType" && f.Enabled).ToDictionary(k => k.Code, v => v.Value);
        }
        /// <summary>
        /// 获取系统有效的语言种类
        /// </summary>
        public IEnumerable<string> GetValidLanguages()
        {
            if(LicensedAllLanguage)
            {
                return GetSupportLanguages().Select(f => f.Key);
            }
            return GetSupportLanguages().Where(f => LicensedLanguages.Contains(f.Key)).Select(f => f.Key);
        }
        /// <summary>
        /// 获取一种语言下的指定的文字
        /// </summary>
        /// <param name="lang">语言种类</param>
        /// <param name="code">文字代码</param>
        public string GetValue(string lang, string code) => _db.MultiLanguages.FirstOrDefault(f => f.Language == lang && f.Code == code)?.Value;
        /// <summary>
        /// 设置一种语言的文字
        /// </summary>
        /// <param name="lang">语言种类</param>
        /// <param name="code">文字代码</param>
        /// <param name="value">文字内容</param>
        public void SetValue(string lang, string code, string value)
        {
            // Looks up by language and code; the first match is updated, otherwise a new row is
            // inserted below.
            var entity = _db.MultiLanguages.FirstOrDefault(f => f.Language == lang && f.Code == code);
            if (entity != null)
            {
                entity.Value = value;
                _db.SaveChanges();
                return;
            }
            // New rows record the creating user from the preference service and the local time.
            // The update branch above sets only the value.
            _db.Add(new MultiLanguage
            {
                Language = lang,
                Code = code,
                Value = value,
                CreateUser = _preference.UserId,
                CreateTime=System.DateTime.Now
            });
            _db.SaveChanges();
        }
    }
}
