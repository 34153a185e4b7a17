/*
 * Registers the framework's services in two stages. AddEvrerelCoreService adds the memory cache
 * and the scoped core contexts and returns an EvrerelCoreBuilder, on which
 * AddCoreEntityFrameworkStores binds IEvrerelCoreDbStore to EvrerelCoreStore over the
 * application's DbContext. AddEvrerelMenuService then adds the permission and menu services and
 * returns an EvrerelMenuBuilder, whose AddMenuEntityFrameworkStores binds IMenuDbStore the same
 * way. The services need these stores, so the matching store call must be made before they are
 * resolved.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using Evrerel;
using Evrerel.Cache;
using Evrerel.Extension;
using Microsoft.EntityFrameworkCore;
using Evrerel.EF.Core;
using Microsoft.Extensions.Options;
using Evrerel.EF.Core.Services;
using Evrerel.EF.Core.Stores;
using Evrerel.EF.Core.Contexts;
using Evrerel.Permissions;
using Evrerel.Menu;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class EvrerelBaseBuilderExtensions
    {
        public static EvrerelCoreBuilder AddEvrerelCoreService(this IServiceCollection services)
        {
            services.AddEvrerelMemoeryCacheService();
            // Every registration here is scoped, so the services resolved in one scope share the
            // same store instances.
            services.AddScoped<ISystemContext, SystemContext>();
            services.AddScoped<ICacheVersionService, CacheVersionService>();
            services.AddScoped<ICompanyContext, Evrerel.EF.Core.Contexts.CompanyContext>();
            services.AddScoped<IParameterContext, Evrerel.EF.Core.Contexts.ParameterContext>();
            services.AddScoped<IUserHabitContext, Evrerel.EF.Core.Contexts.UserHabitContext>();
            services.AddScoped<IPreferenceService, PreferenceService>();
            services.AddScoped<IMultiLanguageContext, MultiLanguageContext>();
            return new EvrerelCoreBuilder(services);
        }
        public static EvrerelCoreBuilder AddEvrerelCoreService(this IServiceCollection services, Action<SystemOption> configureOption)
        {
            // Registers the option configuration and then the core services. Both the delegate
            // overload and the catalog-id overload end in the parameterless method.
            services.Configure(configureOption);
            return services.AddEvrerelCoreService();
        }

        public static EvrerelCoreBuilder AddEvrerelCoreService(this IServiceCollection services, string defaultSystemCatalogId)
            => services.AddEvrerelCoreService(o=>o.SystemCatalogId=defaultSystemCatalogId);
        public static EvrerelCoreBuilder AddCoreEntityFrameworkStores<TContext>(this EvrerelCoreBuilder builder)
            where TContext : DbContext, IEvrerelCoreDbStore
        {
            // Builds EvrerelCoreStore<TContext> at runtime with MakeGenericType. TContext must
            // itself be registered, because the store takes it in its constructor.
            return builder.AddScoped(typeof(IEvrerelCoreDbStore), typeof(EvrerelCoreStore<>).MakeGenericType(typeof(TContext)));
        }
        public static EvrerelMenuBuilder AddEvrerelMenuService(this EvrerelCoreBuilder builder)
        {
            builder.AddScoped<IUserPermissionService, UserPermissionService>();
            builder.AddScoped<IPagePermission, PagePermission>();
            builder.AddScoped<IMenuService, MenuService>();
            return new EvrerelMenuBuilder(builder);
        }
        public static EvrerelMenuBuilder AddMenuEntityFrameworkStores<TContext>(this EvrerelMenuBuilder builder)
            where TContext : DbContext, IMenuDbStore
        {
            return builder.AddScoped(typeof(IMenuDbStore), typeof(MenuStore<>).MakeGenericType(typeof(TContext)));
        }
    }
}
