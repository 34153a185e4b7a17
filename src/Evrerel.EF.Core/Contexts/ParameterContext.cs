/*
 * Reads and writes system parameter rows, each identified by catalog id, parameter type and code,
 * and converts their stored string values to the requested type. Each read runs its own
 * FirstOrDefault over SystemParameters. SetParameter inserts a new row or edits the tracked one,
 * then saves at once, stamping the current HTTP user as creator or updater.
 */
using Microsoft.AspNetCore.Http;
using Evrerel.EF.Core.Stores;

namespace Evrerel.EF.Core.Contexts;
public class ParameterContext(IEvrerelCoreDbStore db, IHttpContextAccessor httpContext) : IParameterContext
{
    private readonly IEvrerelCoreDbStore _db = db;
    private readonly IHttpContextAccessor _context = httpContext;

    /// <summary>
    /// Falls back to an empty string when GetUserId yields null.
    /// </summary>
    protected string UserId => _context.HttpContext!.User.GetUserId() ?? "";

    public T GetParameterDefaultValue<T>(string systemCatalogId, string parameterType, string parameterCode)
    {
        var entity = _db.SystemParameters.FirstOrDefault(f => f.SystemCatalogId == systemCatalogId
        && f.ParameterType == parameterType && f.Code == parameterCode);

        // Returns default(T) when no row matches or DefaultValue is null, so for int a missing row
        // reads as 0. Stored text that Convert.ChangeType cannot turn into T throws.
        return entity == null || entity.DefaultValue == null ? default : (T)Convert.ChangeType(entity.DefaultValue, typeof(T));

    }

    public string? GetParameterId(string systemCatalogId, string parameterType, string parameterCode)
    {
        return _db.SystemParameters.FirstOrDefault(f => f.SystemCatalogId == systemCatalogId
        && f.ParameterType == parameterType && f.Code == parameterCode)?.Id;
    }

    public T GetParameterValue<T>(string systemCatalogId, string parameterType, string parameterCode)
    {
        var entity = _db.SystemParameters.FirstOrDefault(f => f.SystemCatalogId == systemCatalogId
        && f.ParameterType == parameterType && f.Code == parameterCode);

        return entity == null || entity.Value == null ? default : (T)Convert.ChangeType(entity.Value, typeof(T));
    }

    public void SetParameter<T>(string systemCatalogId, string parameterType, string code, T value, T defaultValue, int order = 0)
    {
        var entity = _db.SystemParameters.FirstOrDefault(f => f.SystemCatalogId == systemCatalogId
        && f.ParameterType == parameterType && f.Code == code);
        if (entity == null)
        {
            _db.Add(new SystemParameter
            {
                SystemCatalogId = systemCatalogId,
                ParameterType = parameterType,
                Code = code,
                Value = value!.ToString(),
                DefaultValue = defaultValue?.ToString(),
                OrderNumber = order,

                CreateTime = DateTime.Now,
                CreateUser = UserId,
            });
        }
        else
        {
            entity.Value = value!.ToString();
            entity.DefaultValue = defaultValue?.ToString();
            // An order of 0 keeps the existing OrderNumber, so an update can never reset it to 0;
            // on insert, 0 is stored as given.
            if (order != 0)
            {
                entity.OrderNumber = order;
            }
            entity.UpdateTime = DateTime.Now;
            entity.UpdateUser = UserId;
        }
        // Commits either the new row or the edits made to the loaded entity.
        _db.SaveChanges();
    }
}
