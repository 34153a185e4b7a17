/*
 * Checks the core contexts, each test on a fresh in-memory SQLite database. They cover catalog
 * defaults and names, parameter insert-then-update and conversion, per-user habits and the inputs
 * they refuse, and text lookup. They also check which languages count, and that with no licence
 * only Chinese texts get through, with no companies and no valid languages.
 */
namespace Evrerel.EF.Core.Tests;

public class ContextTests
{
    /// <summary>
    /// Rows default to catalog "main" and enabled; value and default stay null unless given.
    /// </summary>
    private static SystemParameter Parameter(string type, string code, string? value = null, string? defaultValue = null, string catalog = "main", bool enabled = true)
        => new() { SystemCatalogId = catalog, ParameterType = type, Code = code, Value = value, DefaultValue = defaultValue, Enabled = enabled };

    [Fact]
    public void SystemContext_GivesOptionsDefaultsAndCatalogName()
    {
        using var app = new TestApp();
        app.Seed(new SystemCatalog { Id = "main", Name = "Main system" });
        var system = app.Get<ISystemContext>();

        // Both ids come from the options TestApp sets; the name comes from the seeded row, and an
        // unknown catalog gives null.
        Assert.Equal("main", system.GetDefaultSystemCatalogId());
        Assert.Equal("tenant", system.GetDefaultTenantId());
        Assert.Equal("Main system", system.GetSystemName("main"));
        Assert.Null(system.GetSystemName("other"));
    }

    [Fact]
    public void ParameterContext_SetInsertsThenUpdatesAndConverts()
    {
        using var app = new TestApp();
        var parameters = app.Get<IParameterContext>();

        parameters.SetParameter("main", "Mail", "port", 25, 0);
        // The same catalog, type and code a second time updates the one row, as Assert.Single
        // shows: value 25 becomes 587 and default 0 becomes 25.
        parameters.SetParameter("main", "Mail", "port", 587, 25);

        Assert.Equal(587, parameters.GetParameterValue<int>("main", "Mail", "port"));
        Assert.Equal(25, parameters.GetParameterDefaultValue<int>("main", "Mail", "port"));
        Assert.Single(app.Get<TestDbContext>().SystemParameters);
        // A parameter that isn't there reads as default(T): 0 for int, null for string.
        Assert.Equal(0, parameters.GetParameterValue<int>("other", "Mail", "port"));
        Assert.Null(parameters.GetParameterDefaultValue<string>("main", "Mail", "host"));
    }

    [Fact]
    public void UserHabitContext_ValueRoundTripsPerUser()
    {
        using var app = new TestApp();
        // A habit is stored against an existing "Preference" parameter with the same code.
        app.Seed(Parameter("Preference", "columns"));
        var habits = app.Get<IUserHabitContext>();

        habits.SetValue("main", "alice", "columns", new List<string> { "name" });
        habits.SetValue("main", "alice", "columns", new List<string> { "name", "date" });
        habits.SetValue("main", "bob", "columns", new List<string> { "total" });

        // alice's second set replaced her first; bob's value stays apart, and carol, who set none,
        // gets null.
        Assert.Equal(["name", "date"], habits.GetValue<List<string>>("main", "alice", "columns"));
        Assert.Equal(["total"], habits.GetValue<List<string>>("main", "bob", "columns"));
        Assert.Null(habits.GetValue<List<string>>("main", "carol", "columns"));
    }

    [Fact]
    public void UserHabitContext_RejectsMissingParameterAndNullValue()
    {
        using var app = new TestApp();
        app.Seed(Parameter("Preference", "columns"), Parameter("Mail", "size"));
        var habits = app.Get<IUserHabitContext>();

        // size exists but under type "Mail", so reading or writing it as a habit throws, as does
        // storing a null value; Assert.Throws<Exception> passes only for exactly Exception, not a
        // subtype.
        Assert.Throws<Exception>(() => habits.GetValue<string>("main", "alice", "size"));
        Assert.Throws<Exception>(() => habits.SetValue("main", "alice", "size", "10"));
        Assert.Throws<Exception>(() => habits.SetValue<string?>("main", "alice", "columns", null));
    }

    [Fact]
    public void MultiLanguageContext_SetValueThenGetValue()
    {
        using var app = new TestApp();
        var texts = app.Get<IMultiLanguageContext>();

        texts.SetValue("en-US", "hello", "Hello");

        Assert.Equal("Hello", texts.GetValue("en-US", "hello"));
        // A text set in en-US doesn't answer for zh-CN.
        Assert.Null(texts.GetValue("zh-CN", "hello"));

        texts.SetValue("zh-CN", "hello", "你好");
        texts.SetValue("zh-CN", "hello", "您好");
        // Setting zh-CN twice leaves one entry holding the last value.
        Assert.Equal(new Dictionary<string, string> { ["hello"] = "您好" }, texts.GetMultiLanguages("zh-CN"));
    }

    [Fact]
    public void MultiLanguageContext_SupportsEnabledLanguagesOfCurrentCatalog()
    {
        using var app = new TestApp();
        // Only en-US counts for "main": fr-FR is disabled, de-DE belongs to "other" and the last
        // row isn't of type LanguageType.
        app.Seed(Parameter("LanguageType", "en-US", "English"), Parameter("LanguageType", "fr-FR", "Français", enabled: false),
            Parameter("LanguageType", "de-DE", "Deutsch", catalog: "other"), Parameter("Preference", "lang", "en-US"));
        var texts = app.Get<IMultiLanguageContext>();

        Assert.Equal(new Dictionary<string, string> { ["en-US"] = "English" }, texts.GetSupportLanguages());
        // The same context instance follows the catalog switched on the preference service, so the
        // catalog is read per call, not fixed at construction.
        app.Get<IPreferenceService>().SystemCatalogId = "other";
        Assert.Equal(["de-DE"], texts.GetSupportLanguages().Keys);
    }

    [Fact]
    public void MultiLanguageContext_BehindLicenceFallsBackToChinese()
    {
        using var app = new TestApp();
        app.Seed(Parameter("LanguageType", "en-US", "English"));
        var texts = app.Get<IMultiLanguageContext>();
        texts.SetValue("zh-CN", "hello", "你好");
        texts.SetValue("en-US", "hello", "Hello");

        // With no licence, en-US text isn't served: en-US and a null language both fall back to
        // the zh-CN value, and no language is valid.
        Assert.Equal("你好", texts.GetMultiLanguages("en-US")["hello"]);
        Assert.Equal("你好", texts.GetMultiLanguages(null!)["hello"]);
        Assert.Empty(texts.GetValidLanguages());
    }

    [Fact]
    public void CompanyContext_BehindLicenceListsNoCompany()
    {
        using var app = new TestApp();
        // Not even a company coded "**" is listed without a licence.
        app.Seed(new Company { Code = "C01" }, new Company { Code = "**" });

        Assert.Empty(app.Get<ICompanyContext>().GetValidCompanies());
    }
}
