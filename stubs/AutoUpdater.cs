// Stand-in for Autoupdater.NET's AutoUpdater (not served by NuGet here): it keeps the settings
// the program gives it and contacts no server, so no update is ever offered.
namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static bool RunUpdateAsAdmin { get; set; }

        public static string DownloadPath { get; set; }

        public static void Start(string appCast)
        {
        }
    }
}
