/*
 * Root settings object read from and written to ndi_settings.xml in the common application data
 * folder, holding the list of NDI instances plus global options. Every load reads the file anew,
 * so ReadSettings and UpdateSettings each work on a fresh copy rather than a shared instance.
 */
using RMUtility;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using BLSoft;

namespace SuperTicker.Player.NDI.Model
{
    public class Settings
    {
        /// <summary>
        /// Starts with an empty, non-null instance array, so callers can enumerate InstanceSettings
        /// before any instance is added.
        /// </summary>
        public Settings()
        {
            LogSetting = 0x2B;
            InstanceSettings = new NdiInstanceSettings[] { };
        }

        public static string Filename => Path.Combine(BLSoft.Utilities.BaseCommonAppPath(), "ndi_settings.xml");

        public static Settings LoadSettings()
        {
            return SettingsManager<Settings>.LoadSettings(Filename, true);
        }

        public static bool SaveSettings(Settings settings)
        {
           return  SettingsManager<Settings>.SaveSettings(settings, Filename);
        }

        public static void ReadSettings(System.Action<Settings> a)
        {
            a(LoadSettings());
        }


        /// <summary>
        /// Load, change, save: the callback edits the freshly loaded copy and returns true to have
        /// it written back, while returning false discards its edits.
        /// </summary>
        public static void UpdateSettings(System.Func<Settings, bool>f)
        {
            Settings s = LoadSettings();
            var shouldSave = f(s);
            if (shouldSave)
            {
                SaveSettings(s);
            }
        }

        /// <summary>
        /// Serialized as an "instances" element holding one "instance" element per entry, in array
        /// order.
        /// </summary>
        [XmlArray("instances"), XmlArrayItem("instance")]
        public NdiInstanceSettings[] InstanceSettings { get; set; }

        [DisplayName("Use Hardware"), XmlAttribute("useHardware")]
        public bool UseHardware { get; set; }


        [XmlAttribute("log")]
        public long LogSetting { get; set; }
    }
}
