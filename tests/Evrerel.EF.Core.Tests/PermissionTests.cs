/*
 * Checks page permissions and menus over one fixed set of grants. Group and direct user bits are
 * ORed within a catalog, and a computer-limited page needs this machine on its white list. Cached
 * bits change only after ClearCaches, and menus list displayed pages with non-zero bits for the
 * current or given user.
 */
using System.Net;
using Evrerel.Interfaces;
using Evrerel.Menu;
using Evrerel.Permissions;

namespace Evrerel.EF.Core.Tests;

public class PermissionTests
{
    /// <summary>
    /// Two catalogs share the code Orders under different Ids; alice is in sales and audit, bob in
    /// sales only, Reports has no grants and Hidden isn't displayed.
    /// </summary>
    private static TestApp AppWithMenus()
    {
        var app = new TestApp();
        app.Seed(new LeftMenu { Id = "orders", SystemCatalogId = "main", Code = "Orders", IsDisplay = true },
            new LeftMenu { Id = "reports", SystemCatalogId = "main", Code = "Reports", IsDisplay = true },
            new LeftMenu { Id = "hidden", SystemCatalogId = "main", Code = "Hidden" },
            new LeftMenu { Id = "other-orders", SystemCatalogId = "other", Code = "Orders", IsDisplay = true },
            new SystemGroupUser { SystemGroupId = "sales", UserId = "alice" },
            new SystemGroupUser { SystemGroupId = "audit", UserId = "alice" },
            new SystemGroupUser { SystemGroupId = "sales", UserId = "bob" },
            new SystemGroupPermission { SystemGroupId = "sales", LeftMenuId = "orders", Permission = 1 },
            new SystemGroupPermission { SystemGroupId = "audit", LeftMenuId = "orders", Permission = 2 },
            new SystemGroupPermission { SystemGroupId = "sales", LeftMenuId = "hidden", Permission = 1 },
            new UserOpPermission { UserId = "alice", LeftMenuId = "orders", Permission = 4 },
            new UserOpPermission { UserId = "alice", LeftMenuId = "other-orders", Permission = 8 });
        return app;
    }

    [Fact]
    public void UserPermissionService_OrsGroupAndUserBits()
    {
        using var app = AppWithMenus();
        var permissions = app.Get<IUserPermissionService>();

        // alice on Orders in main: sales 1 | audit 2 | her own 4 = 7; bob has only sales 1; in
        // other, only her 8 on other-orders applies.
        Assert.Equal(7, permissions.GetPagePermission("main", "alice", "Orders"));
        Assert.Equal(1, permissions.GetPagePermission("main", "bob", "Orders"));
        Assert.Equal(8, permissions.GetPagePermission("other", "alice", "Orders"));
        Assert.Equal(0, permissions.GetPagePermission("main", "alice", "Reports"));
    }

    [Fact]
    public void UserPermissionService_LimitedPageNeedsThisComputerOnWhiteList()
    {
        using var app = AppWithMenus();
        // LimitComputer is switched on by SQL; with only "elsewhere" listed, Orders gives 0 though
        // alice holds 7.
        app.Execute("UPDATE Menus SET LimitComputer = 1 WHERE Id = 'orders'");
        app.Seed(new MenuComputerWhiteList { LeftMenuId = "orders", ComputerName = "elsewhere" });
        Assert.Equal(0, app.Get<IUserPermissionService>().GetPagePermission("main", "alice", "Orders"));

        // The list now holds the host name that the loopback address resolves to, which is the
        // address TestApp gives every request; in a new request the bits are 7 again.
        app.Seed(new MenuComputerWhiteList { LeftMenuId = "orders", ComputerName = Dns.GetHostEntry(IPAddress.Loopback).HostName });
        app.NextRequest();
        Assert.Equal(7, app.Get<IUserPermissionService>().GetPagePermission("main", "alice", "Orders"));
    }

    [Fact]
    public void UserPermissionService_ClearCachesShowsNewGrant()
    {
        using var app = AppWithMenus();
        var permissions = app.Get<IUserPermissionService>();
        Assert.Equal(0, permissions.GetPagePermission("main", "alice", "Reports"));

        app.Seed(new UserOpPermission { UserId = "alice", LeftMenuId = "reports", Permission = 2 },
            new SystemGroupPermission { SystemGroupId = "sales", LeftMenuId = "reports", Permission = 1 });
        // The grants are stored, but the earlier 0 is still served from cache.
        Assert.Equal(0, permissions.GetPagePermission("main", "alice", "Reports"));
        ((ICacheClearable)permissions).ClearCaches("main.alice");
        // After clearing the key "main.alice", catalog then user, the new grants count: 2 | 1 = 3.
        Assert.Equal(3, permissions.GetPagePermission("main", "alice", "Reports"));
    }

    [Fact]
    public void MenuService_GivesDisplayedMenusTheUserMayUse()
    {
        using var app = AppWithMenus();
        // Of the two top menus only home is displayed, so only home is listed.
        app.Seed(new TopMenu { Id = "home", IsDisplay = true }, new TopMenu { Id = "admin" });
        var menus = app.Get<IMenuService>();

        // Hidden is left out though sales grants it, and Reports is left out for holding no bits;
        // in catalog other, alice's menu is other-orders.
        Assert.Equal(["orders"], menus.GetLeftMenus("main", "alice").Select(m => m.Id));
        Assert.Equal(["orders"], menus.GetLeftMenus("main", "bob").Select(m => m.Id));
        Assert.Equal(["other-orders"], menus.GetLeftMenus("other", "alice").Select(m => m.Id));
        Assert.Equal(["home"], menus.GetTopMenus().Select(m => m.Id));
    }

    [Fact]
    public void PagePermission_GivesCurrentUsersBits()
    {
        using var app = AppWithMenus();
        // TestApp signs in alice, so Orders gives her 7; after NextRequest("bob") it gives bob's
        // 1.
        Assert.Equal(7, app.Get<IPagePermission>().GetPermission("Orders"));

        app.NextRequest("bob");
        Assert.Equal(1, app.Get<IPagePermission>().GetPermission("Orders"));
    }
}
