/*
 * Enumerations for video format choices used by the NDI settings. Where an XmlEnum attribute is
 * present, the stored XML text comes from that string rather than from the member name.
 */
using System.ComponentModel;

namespace SuperTicker.Player.NDI.Model
{
    public enum AspectRatio
    {
        [System.Xml.Serialization.XmlEnum("AR_16_9")]
        AR_16_9,
        [System.Xml.Serialization.XmlEnum("AR_4_3")]
        AR_4_3
    }

    public enum FrameRate
    {
        [System.Xml.Serialization.XmlEnum("FPS30_00")]
        FPS30_00,
        [System.Xml.Serialization.XmlEnum("FPS25_00")]
        FPS25_00,
        [System.Xml.Serialization.XmlEnum("FPS29_97")]
        FPS29_97,
        [System.Xml.Serialization.XmlEnum("FPS60_00")]
        FPS60_00,
        [System.Xml.Serialization.XmlEnum("FPS59_94")]
        FPS59_94
    }

    /// <summary>
    /// Drives the derived size, scan and rate properties of NdiInstanceSettings, and the
    /// Description strings are the readable labels. Only HD1080p60 also carries an EnumDisplayName.
    /// As the first member it is also the value of default(OutputFormat).
    /// </summary>
    public enum OutputFormat
    {
        [RMUtility.EnumDisplayName("HD 1080p @ 60 fps")]
        [System.ComponentModel.Description("HD 1080p @ 60 fps")]
        HD1080p60,
        [System.ComponentModel.Description("HD 1080p @ 50 fps")]
        HD1080p50,
        [System.ComponentModel.Description("HD 1080p @ 30 fps")]
        HD1080p30,
        [System.ComponentModel.Description("HD 1080p @ 25 fps")]
        HD1080p25,
        [System.ComponentModel.Description("HD 1080i @ 60 fps")]
        HD1080i60,
        [System.ComponentModel.Description("HD 1080i @ 30 fps")]
        HD1080i30,
        [System.ComponentModel.Description("HD 1080i @ 29.97 fps")]
        HD1080i2997,
        [System.ComponentModel.Description("HD 1080i @ 25 fps")]
        HD1080i25,
        [System.ComponentModel.Description("HD 720p @ 60 fps")]
        HD720p60,
        [System.ComponentModel.Description("HD 720p @ 50 fps")]
        HD720p50
    }
}
