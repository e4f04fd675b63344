/*
 * Holds per-instance NDI output settings on top of the shared core server and player settings, and
 * turns the chosen OutputFormat into the numbers a video pipeline needs. Only OutputFormat,
 * AutoCast, StreamName and Source are written as XML attributes. Width, Height, Progressive,
 * AspectRatio and Fps are marked XmlIgnore and recomputed from OutputFormat on every read, so
 * changing the format alone changes all of them.
 */
using SuperTicker.PlayerServer.Core;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SuperTicker.Player.NDI.Model
{
    public class NdiInstanceSettings : CoreSettings
    {
        /// <summary>
        /// The defaults are 1080p60, casting off and no source. The stream name is a copy of the
        /// player name taken at this point, so a machine named STUDIO gets "STUDIO NDI" for both,
        /// and a later change to the player name does not follow into StreamName.
        /// </summary>
        public NdiInstanceSettings()
        {
            ServerSettings.Port = 55055;
            ServerSettings.Endpoint = "ndi";

            PlayerSettings.Name = $"{Environment.MachineName} NDI";
            PlayerSettings.ProjectFolder = "Projects";

            OutputFormat = OutputFormat.HD1080p60;
            AutoCast = false;
            StreamName = PlayerSettings.Name;
            Source = null;
        }

        /// <summary>
        /// The base constructor copies the core settings first, then the four NDI fields are copied
        /// one by one. A field added to this class must also be added here, or Clone drops it.
        /// </summary>
        public NdiInstanceSettings(NdiInstanceSettings original) : base(original)
        {
            OutputFormat = original.OutputFormat;
            AutoCast = original.AutoCast;
            StreamName = original.StreamName;
            Source = original.Source;
        }

        public NdiInstanceSettings Clone()
        {
            return new NdiInstanceSettings(this);
        }


        [DisplayName("OutputFormat")]
        [XmlAttribute("outputFormat")]
        public OutputFormat OutputFormat { get; set; }


        [DisplayName("AutoCast")]
        [XmlAttribute("autoCast")]
        public bool AutoCast { get; set; }


        [DisplayName("Stream Name")]
        [XmlAttribute("streamName")]
        public string StreamName { get; set; }


        [DisplayName("NDI Source")]
        [XmlAttribute("source")]
        public string Source { get; set; }





        [XmlIgnore]
        public int Width
        {
            get
            {
                // Only the two 720p formats narrow to 1280; every other format, including all the
                // interlaced ones, is 1920 wide.
                switch (OutputFormat)
                {
                    case OutputFormat.HD720p50:
                    case OutputFormat.HD720p60:
                        return 1280;
                    default:
                        return 1920;
                }
            }
        }

        [XmlIgnore]
        public int Height
        {
            get
            {
                switch (OutputFormat)
                {
                    case OutputFormat.HD720p50:
                    case OutputFormat.HD720p60:
                        return 720;
                    default:
                        return 1080;
                }
            }
        }

        [XmlIgnore]
        public bool Progressive
        {
            get
            {
                // Scan type is read from the format alone: the four 1080i formats give false, and
                // all others give true.
                switch (OutputFormat)
                {
                    case OutputFormat.HD1080i2997:
                    case OutputFormat.HD1080i25:
                    case OutputFormat.HD1080i30:
                    case OutputFormat.HD1080i60:
                        return false;
                    default:
                        return true;
                }
            }
        }

        [XmlIgnore]
        public float AspectRatio
        {
            get
            {
                // Fixed at 16:9 (about 1.778) for every format, which matches both 1920x1080 and
                // 1280x720.
                return 16.0f / 9.0f;
            }
        }

        
        /// <summary>
        /// The frame rate is given as a numerator and denominator rather than a float, so 29.97
        /// stays exact: HD1080i2997 yields 30000/1001. Interlaced formats share the pair of their
        /// progressive namesake, so HD1080i60 and HD1080p60 both give 60/1.
        /// </summary>
        [XmlIgnore]
        public Tuple<int, int> Fps
        {
            get
            {
                switch (OutputFormat)
                {
                    case OutputFormat.HD1080p50:
                    case OutputFormat.HD720p50:
                        return new Tuple<int, int>(50, 1);

                    case OutputFormat.HD1080i60:
                    case OutputFormat.HD1080p60:
                    case OutputFormat.HD720p60:
                        return new Tuple<int, int>(60, 1);

                    case OutputFormat.HD1080i25:
                    case OutputFormat.HD1080p25:
                        return new Tuple<int, int>(25, 1);

                    case OutputFormat.HD1080i30:
                    case OutputFormat.HD1080p30:
                        return new Tuple<int, int>(30, 1);

                    case OutputFormat.HD1080i2997:
                        return new Tuple<int, int>(30000, 1001);
                }

                // Every defined format is matched above, so this 60/1 fallback is reached only for
                // a value outside the enum, such as a number cast to OutputFormat.
                return new Tuple<int, int>(60, 1);
            }
        }
    }
}
