/*
 * Reads and writes system parameters keyed by catalog, parameter type and code, converting the
 * stored value and default to T; SetParameter adds the row or updates it.
 */
namespace Evrerel;

/// <summary>
/// 系统参数API
/// </summary>
public interface IParameterContext
{
    T GetParameterDefaultValue<T>(string systemCatalogId, string parameterType, string parameterCode);
    string? GetParameterId(string systemCatalogId, string parameterType, string parameterCode);
    T GetParameterValue<T>(string systemCatalogId, string parameterType, string parameterCode);
    void SetParameter<T>(string systemCatalogId, string parameterType, string code, T value, T defaultValue, int order = 0);
}
