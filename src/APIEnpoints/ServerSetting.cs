using System;

namespace PelneFen.APIEnpoints
{
    /// <summary>
    /// The server's root, the one setting every host of APIEnpoints is built from. Left empty, each
    /// host is the one its class names; the start and the tests point it at the server stand-in
    /// (also read from the PELNEFEN_SERVER environment variable).
    /// </summary>
    public static class ServerSetting
    {
        public static string Root { get; set; } = Environment.GetEnvironmentVariable("PELNEFEN_SERVER");

        public static string Host(string named)
        {
            if (string.IsNullOrEmpty(Root)) return named;
            var path = new Uri(named).PathAndQuery;
            return Root.TrimEnd('/') + path;
        }
    }
}
