/*
 * A null principal, one that isn't a ClaimsPrincipal, and one without a NameIdentifier claim all
 * give null.
 */
using System.Security.Claims;
using System.Security.Principal;

namespace Evrerel;

public static class PrincipalExtensions
{
    /// <summary>
    /// 获取使用者编号，没有使用者时为 null
    /// </summary>
    public static string? GetUserId(this IPrincipal? principal)
        => (principal as ClaimsPrincipal)?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
}
