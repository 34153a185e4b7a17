/*
 * Wraps the service collection once the core services are registered, so further scoped
 * registrations can be chained on it, as AddCoreEntityFrameworkStores and AddEvrerelMenuService
 * do.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Evrerel.EF.Core
{
    public class EvrerelCoreBuilder
    {
        public EvrerelCoreBuilder(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }

        /// <summary>
        /// Each AddScoped overload returns this same builder, so registrations can be chained.
        /// </summary>
        public EvrerelCoreBuilder AddScoped(Type serviceType, Type concreteType)
        {
            Services.AddScoped(serviceType, concreteType);
            return this;
        }

        public EvrerelCoreBuilder AddScoped<TService, TConcrete>()
            where TService : class
            where TConcrete : class, TService
        {
            Services.AddScoped<TService, TConcrete>();
            return this;
        }
    }
}
