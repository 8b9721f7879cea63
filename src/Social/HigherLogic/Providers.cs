/*
 * Keeps one MembershipProvider and one RoleProvider, created when the class is first used and
 * shared by every caller, such as ActivityService's member lookup.
 */
using System.Web;
using Belvidex.Components.Crm.Web.Authentication;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
  public static class Providers
  {
    private static MembershipProvider membershipProvider = new MembershipProvider();
    private static RoleProvider roleProvider = new RoleProvider();

    public static MembershipProvider MembershipProvider
    {
      get { return membershipProvider; }
    }

    public static RoleProvider RoleProvider
    {
      get { return roleProvider; }
    }
  }
}
