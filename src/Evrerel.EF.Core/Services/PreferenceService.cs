/*
 * Resolves per-user preferences such as language, theme and notification flags. A user's stored
 * habit value wins, otherwise the default of the "Preference" parameter for the current system
 * catalog is used, and the result is cached under "Preference.{userId}.{code}". The system catalog
 * is cached per user for a day, seeded from the system context, and setting it reloads the
 * license. Writes go to the habit store first and then overwrite the cache entry.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Security.Principal;
using Evrerel.EF.Core.Stores;
using Evrerel.Interfaces;

namespace Evrerel.EF.Core.Services
{
    public class PreferenceService : IPreferenceService, ICacheClearable
    {
        private readonly IHttpContextAccessor _httpContext;
        private readonly IParameterContext _parameter;
        private readonly ISystemContext _system;
        private readonly ICacheService _cache;
        private readonly IUserHabitContext _userHabit;
        private readonly ILicenseService _licenseService;

        const string LANGUAGE_KEY = "lang";
        const string THEME_KEY = "theme";
        const string RECEIVE_EMAIL_KEY = "receive_email";
        const string RECEIVE_WECHAT_KEY = "receive_wechat";
        const string PARAMETER_TYPE = "Preference";

        public PreferenceService(IHttpContextAccessor context, IParameterContext parameterService
            , ISystemContext systemService, IUserHabitContext userHabitService, ILicenseService licenseService
            , ICacheFactory cacheFactory)
        {
            _httpContext = context;
            _parameter = parameterService;
            // The cache obtained for "Preference" holds both preference values and each user's
            // catalog id.
            _cache = cacheFactory.GetCache(PARAMETER_TYPE);
            _system = systemService;
            _userHabit = userHabitService;
            _licenseService = licenseService;
            // Loads the license for the user's catalog during construction. Reading
            // SystemCatalogId here needs the HTTP context's user, so construction depends on a
            // current request.
            _licenseService.Load(SystemCatalogId);
        }
        protected IPrincipal User => _httpContext.HttpContext.User;
        public string UserId => User.GetUserId();
        public string GetPreferenceValue(string code, string userId)
        {
            // Example: code "lang" for user "u1" gives the key "Preference.u1.lang".
            string cacheKey = $"{PARAMETER_TYPE}.{userId}.{code}";
            return _cache.GetOrCreate(cacheKey, () =>
            {
                var defaultValue = _parameter.GetParameterDefaultValue<string>(SystemCatalogId, PARAMETER_TYPE, code);
                var value = _userHabit.GetValue<string>(SystemCatalogId, userId, code);
                // A null habit value falls back to the parameter default; when both are null, the
                // Language and Theme getters substitute "en".
                return value ?? defaultValue;
            });


        }
        public string GetPreferenceValue(string code) => GetPreferenceValue(code, UserId);

        public void SetPreferenceValue(string code, string value, string userId)
        {
            _userHabit.SetValue(SystemCatalogId, userId, code, value);
            string cacheKey = $"{PARAMETER_TYPE}.{userId}.{code}";
            // Overwrites the cached entry for an hour, so the next read sees the new value without
            // going back to the store.
            _cache.Set(cacheKey, value, TimeSpan.FromHours(1), true);
        }

        public void SetPreferenceValue(string code, string value)
            =>SetPreferenceValue(code, value, UserId);



        public void ResetCache() => _cache.Reset();
        public void ClearCaches(params string[] keys)
        {
            // Each key is prefixed with "Preference.", so a caller passes "{userId}.{code}" to
            // drop one preference. Catalog-id entries use another key form and are not removed
            // here.
            if (keys.Length != 0)
                foreach (var key in keys)
                    _cache.Remove($"{PARAMETER_TYPE}.{key}");
        }

        public string Language { get => GetPreferenceValue(LANGUAGE_KEY)??"en"; set => SetPreferenceValue(LANGUAGE_KEY, value); }

        public string Theme { get => GetPreferenceValue(THEME_KEY)??"en";set => SetPreferenceValue(THEME_KEY, value); }

        /// <summary>
        /// bool.Parse throws if the resolved value is null or not "True"/"False"
        /// (case-insensitive). The setter stores value.ToString(), which Parse reads back.
        /// </summary>
        public bool ReceiveEmail { get => bool.Parse(GetPreferenceValue(RECEIVE_EMAIL_KEY)); set => SetPreferenceValue(RECEIVE_EMAIL_KEY, value.ToString()); }

        public bool ReceiveWeChat { get => bool.Parse(GetPreferenceValue(RECEIVE_WECHAT_KEY)); set => SetPreferenceValue(RECEIVE_WECHAT_KEY, value.ToString()); }
        public string SystemCatalogId
        {
            get
            {
                // Keyed per user, so each user can hold a different current catalog; every
                // preference lookup reads its catalog through here.
                var key = "System.CatalogId_" + UserId;
                return _cache.GetOrCreate(key, TimeSpan.FromDays(1), () =>
                {
                    return _system.GetDefaultSystemCatalogId();
                }, true);
            }
            set
            {
                var key = "System.CatalogId_" + UserId;
                // A non-null catalog reloads the license before being cached for a day. Null drops
                // the cached choice, so the next read falls back to the system default.
                if (value != null)
                {
                    _licenseService.Load(value);
                    _cache.Set(key,value,TimeSpan.FromDays(1), true);
                }
                else
                {
                    _cache.Remove(key);
                }
            }
        }
    }
}
