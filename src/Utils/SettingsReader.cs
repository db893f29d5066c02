/*
 * Builds application settings from a fixed built-in service address, without reading any file.
 */
namespace WebScanner.Utils
{
    public class SettingsReader
    {
        private const string ServiceUrl = "http://warehouse.scanner-host.example//PaperlessScanner";

        public static AppSettings GetSettings()
        {
            return new AppSettings(serviceUrl: ServiceUrl);
        }
    }
}
