// Stand-in for RMUtility, the maker's utility library: settings read and written with XmlSerializer.
using System;
using System.IO;
using System.Xml.Serialization;

namespace RMUtility
{
    public static class SettingsManager<T> where T : new()
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        public static T LoadSettings(string filename, bool createIfMissing)
        {
            if (!File.Exists(filename))
            {
                var settings = new T();
                if (createIfMissing)
                {
                    SaveSettings(settings, filename);
                }

                return settings;
            }

            using (var stream = File.OpenRead(filename))
            {
                return (T)Serializer.Deserialize(stream);
            }
        }

        public static bool SaveSettings(T settings, string filename)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                using (var stream = File.Create(filename))
                {
                    Serializer.Serialize(stream, settings);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
