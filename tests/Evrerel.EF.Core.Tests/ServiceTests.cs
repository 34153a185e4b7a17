/*
 * Checks preferences and cache versions. A preference takes its parameter's default until the user
 * stores one, and the current catalog is kept per user. A cached preference is re-read only after
 * its own key is cleared, and versions count up from 1.
 */
using Evrerel.Interfaces;
using Evrerel.Permissions;

namespace Evrerel.EF.Core.Tests;

public class ServiceTests
{
    /// <summary>
    /// Two Preference parameters in "main", with defaults only.
    /// </summary>
    private static TestApp AppWithPreferences()
    {
        var app = new TestApp();
        app.Seed(new SystemParameter { SystemCatalogId = "main", ParameterType = "Preference", Code = "lang", DefaultValue = "en-US" },
            new SystemParameter { SystemCatalogId = "main", ParameterType = "Preference", Code = "receive_email", DefaultValue = "false" });
        return app;
    }

    [Fact]
    public void PreferenceService_UsesDefaultUntilUserSetsOwn()
    {
        using var app = AppWithPreferences();
        var preference = app.Get<IPreferenceService>();
        // ReceiveEmail is the text default "false" read as a bool.
        Assert.Equal(("en-US", false), (preference.Language, preference.ReceiveEmail));

        preference.Language = "zh-CN";
        preference.ReceiveEmail = true;
        // The values set survive into alice's next request, while bob still gets the default.
        app.NextRequest();

        preference = app.Get<IPreferenceService>();
        Assert.Equal(("zh-CN", true), (preference.Language, preference.ReceiveEmail));
        app.NextRequest("bob");
        Assert.Equal("en-US", app.Get<IPreferenceService>().Language);
    }

    [Fact]
    public void PreferenceService_CatalogDefaultsToOptionsAndSwitchesPerUser()
    {
        using var app = new TestApp();
        Assert.Equal("main", app.Get<IPreferenceService>().SystemCatalogId);

        app.Get<IPreferenceService>().SystemCatalogId = "other";
        app.NextRequest();
        // The switch to "other" is kept for alice only; bob still gets "main".
        Assert.Equal("other", app.Get<IPreferenceService>().SystemCatalogId);
        app.NextRequest("bob");
        Assert.Equal("main", app.Get<IPreferenceService>().SystemCatalogId);
    }

    [Fact]
    public void PreferenceService_ClearCachesReadsTheDatabaseAgain()
    {
        using var app = AppWithPreferences();
        Assert.Equal("en-US", app.Get<IPreferenceService>().Language);
        // The default changes under the service; a new request still reads en-US, so the value is
        // cached beyond one request.
        app.Execute("UPDATE SystemParameters SET DefaultValue = 'fr-FR' WHERE Code = 'lang'");
        app.NextRequest();

        var preference = app.Get<IPreferenceService>();
        Assert.Equal("en-US", preference.Language);
        ((ICacheClearable)app.Get<IUserPermissionService>()).ResetCache();
        // Resetting the permission service's cache leaves preferences alone; only clearing
        // "alice.lang", user then code, shows fr-FR.
        Assert.Equal("en-US", preference.Language);
        ((ICacheClearable)preference).ClearCaches("alice.lang");
        Assert.Equal("fr-FR", preference.Language);
    }

    [Fact]
    public void CacheVersionService_UpgradesFromOne()
    {
        using var app = new TestApp();
        var versions = app.Get<ICacheVersionService>();

        // The first upgrade of a code gives 1; a code never upgraded reads 0 and isn't listed.
        versions.UpgradeCacheVersion("menu");
        Assert.Equal(1, versions.GetCacheVersion("menu"));
        versions.UpgradeCacheVersion("menu");
        versions.UpgradeCacheVersion("texts");

        Assert.Equal(2, versions.GetCacheVersion("menu"));
        Assert.Equal(0, versions.GetCacheVersion("unknown"));
        Assert.Equal(["menu", "texts"], versions.GetCacheVersions().Select(v => v.Code).Order());
    }
}
