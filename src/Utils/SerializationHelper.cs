/*
 * Loads a settings object of any type with a parameterless constructor from an XML file, or
 * returns a new default instance when the file is absent.
 */
using System.IO;
using System.Xml.Serialization;

namespace WebScanner.Utils
{
    internal class SerializationHelper<TTargetType> where TTargetType : new()
    {
        public static TTargetType GetData(string cfgName)
        {
            if (File.Exists(cfgName))
            {
                // The whole file is read into memory before the XML is parsed.
                using (Stream fs = new MemoryStream(File.ReadAllBytes(cfgName)))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TTargetType));
                    return (TTargetType)serializer.Deserialize(fs);
                }
            }
            else
            {
                return new TTargetType();
            }
        }
    }
}
