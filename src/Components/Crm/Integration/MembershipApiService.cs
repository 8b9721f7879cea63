namespace Belvidex.Components.Crm.Integration
{
    /// <summary>
    /// An API service that reports changed members: those with activities of the types it names (comma separated).
    /// </summary>
    public class MembershipApiService : ApiService
    {
        public string ChangedMemberActivityTypeNames { get; set; }
    }
}
