/*
 * Holds the scanner service address, serialized to XML as a WebScanner root with a Url element.
 */
using System.Xml.Serialization;

namespace WebScanner.Utils
{
    [XmlRoot("WebScanner")]
    public class AppSettings
    {
        public AppSettings()
        {
        }

        public AppSettings(string serviceUrl)
        {
            ServiceUrl = serviceUrl;
        }

        [XmlElement("Url")]
        public string? ServiceUrl { get; set; }

        /// <summary>
        /// A whitespace-only value such as "  " trims to empty, so this gives false.
        /// </summary>
        public bool UrlExists => !string.IsNullOrEmpty(ServiceUrl?.Trim());
    }
}
