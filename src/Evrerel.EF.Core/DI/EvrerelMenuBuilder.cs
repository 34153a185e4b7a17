/*
 * Carries the service collection on from an EvrerelCoreBuilder, so menu-store registrations such
 * as AddMenuEntityFrameworkStores can chain scoped entries onto it.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Evrerel.EF.Core
{
    public class EvrerelMenuBuilder
    {
        public EvrerelMenuBuilder(EvrerelCoreBuilder builder)
        {
            // Shares the core builder's collection, so registrations made here land in the same
            // container.
            Services = builder.Services;
        }

        public IServiceCollection Services { get; }

        public EvrerelMenuBuilder AddScoped(Type serviceType, Type concreteType)
        {
            Services.AddScoped(serviceType, concreteType);
            return this;
        }

        public EvrerelMenuBuilder AddScoped<TService, TConcrete>()
            where TService : class
            where TConcrete : class, TService
        {
            Services.AddScoped<TService, TConcrete>();
            return this;
        }
    }
}
