/*
 * Wraps an NdiInstanceSettings record for binding: each property reads and writes the record
 * directly and raises a change notification. NdiInstanceModel listens to these notifications to
 * reload or restart its stream, and SettingsModel listens to them to save settings.
 */
using MineRia;
using RMUtility;
using RMUtility.ViewModel;
using SuperTicker.Player.NDI.Model;
using SuperTicker.Player.Common.ViewModel;

namespace SuperTicker.Player.NDI.ViewModel
{
    public class NdiInstanceSettingsModel : InstanceSettingsModel
    {
        /// <summary>
        /// Without data, it starts from a new default record.
        /// </summary>
        public NdiInstanceSettingsModel(NdiInstanceSettings data = null) : base(data ?? new NdiInstanceSettings())
        {
        }

        /// <summary>
        /// Builds a separate record by passing the original's record to the NdiInstanceSettings
        /// constructor, instead of sharing the original's wrapper.
        /// </summary>
        public NdiInstanceSettingsModel(NdiInstanceSettingsModel original) : base(new NdiInstanceSettings(original.NdiBackingStore))
        {
        }

        /// <summary>
        /// Null if the base record is not an NdiInstanceSettings.
        /// </summary>
        public NdiInstanceSettings NdiBackingStore => this.BackingStore as NdiInstanceSettings;

        public string StreamName
        {
            get => NdiBackingStore.StreamName;
            set
            {
                NdiBackingStore.StreamName = value;
                NotifyPropertyChanged(nameof(StreamName));
            }
        }

        public OutputFormat OutputFormat
        {
            get => NdiBackingStore.OutputFormat;
            set
            {
                NdiBackingStore.OutputFormat = value;
                NotifyPropertyChanged(nameof(OutputFormat));
            }
        }

        public bool AutoCast
        {
            get => NdiBackingStore.AutoCast;
            set
            {
                NdiBackingStore.AutoCast = value;
                NotifyPropertyChanged(nameof(AutoCast));
            }
        }

        public string Source
        {
            get => NdiBackingStore.Source;
            set
            {
                NdiBackingStore.Source = value;
                this.NotifyPropertyChanged(nameof(Source));
            }
        }
    }
}
