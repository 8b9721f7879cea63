namespace Belvidex.Components.Crm.Integration
{
    /// <summary>
    /// A service that callers of the API reach with its security key, on the paths that it may access.
    /// </summary>
    public class ApiService
    {
        public string SecurityKey { get; set; }

        public string[] AccessPaths { get; set; }
    }
}
