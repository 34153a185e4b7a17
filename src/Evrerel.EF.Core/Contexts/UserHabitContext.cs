/*
 * Stores per-user preferences as JSON text, each keyed by user id and the id of a system parameter
 * of type Preference. Both methods first resolve that parameter id through IParameterContext and
 * throw when no such parameter exists, so a preference code must be registered as a parameter
 * before it can be read or saved.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Evrerel.EF.Core.Stores;

namespace Evrerel.EF.Core.Contexts;
public class UserHabitContext(IEvrerelCoreDbStore db, IParameterContext parameterService) : IUserHabitContext
{
    private readonly IEvrerelCoreDbStore _db = db;
    private readonly IParameterContext _parameter = parameterService;
    private const string HABIT_PARAMETER_TYPE = "Preference";

    public T? GetValue<T>(string systemCatalogId, string userId, string code) where T : class
    {
        var parameterId = _parameter.GetParameterId(systemCatalogId, HABIT_PARAMETER_TYPE, code) ?? throw new Exception("Parameter setting is not exist.");
        var entity = _db.UserHabits.FirstOrDefault(f => f.UserId == userId && f.SystemParameterId == parameterId);
        // A user with no saved row gets null; otherwise the stored JSON is deserialized into T.
        return entity == null ? default : JsonSerializer.Deserialize<T>(entity.Value);
    }

    public void SetValue<T>(string systemCatalogId, string userId, string code, T value)
    {
        // A null value is rejected before any lookup, so nothing is written.
        if (value == null) throw new Exception("Value is empty");

        var parameterId = _parameter.GetParameterId(systemCatalogId, HABIT_PARAMETER_TYPE, code) ?? throw new Exception("Parameter setting is not exist.");
        var parameterEntity = _db.SystemParameters.FirstOrDefault(f => f.Id == parameterId);

        var entity = _db.UserHabits.FirstOrDefault(f => f.UserId == userId && f.SystemParameterId == parameterId);
        if (entity != null)
        {
            entity.Value = JsonSerializer.Serialize(value);
            // The userId argument, not the signed-in user, is recorded as the updater.
            entity.UpdateUser = userId;
            entity.UpdateTime = DateTime.Now;
        }
        else
        {
            entity = new UserHabit
            {
                UserId = userId,
                SystemParameterId = parameterId,
                OrderNumber = parameterEntity!.OrderNumber,
                Value = JsonSerializer.Serialize(value),
                CreateUser = userId,
                CreateTime = DateTime.Now,
            };
            _db.Add(entity);
        }

        _db.SaveChanges();
    }
}
