/*
 * Loads the application settings, or uses the ones given, and wraps each instance record in an
 * NdiInstanceSettingsModel. Any property change on an instance model, and any change to
 * UseHardware or LogSetting, saves the whole settings record. Assigning InstanceSettings moves the
 * change subscriptions from the old list to the new one and writes the instance records back into
 * the backing store, so Save persists the current list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using RMUtility;
using RMUtility.ViewModel;
using MineRia;
using SuperTicker.Player.NDI.Model;

namespace SuperTicker.Player.NDI.ViewModel
{
    public class SettingsModel : ModelBase<Settings>
    {
        public SettingsModel(Settings data = null) : base(data ?? Settings.LoadSettings())
        {
            var instanceSettings = new List<NdiInstanceSettingsModel>();

            foreach (var instance in this.BackingStore.InstanceSettings)
            {
                instanceSettings.Add(new NdiInstanceSettingsModel(instance));
            }

            // Goes through the setter below, so subscriptions are attached and the backing array
            // is rebuilt.
            this.InstanceSettings = instanceSettings;
        }

        public void Save()
        {
            Settings.SaveSettings(this.BackingStore);
        }

        /// <summary>
        /// Each single property edit on any instance writes all settings out.
        /// </summary>
        private void SubSettingChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.Save();
        }

        public bool UseHardware
        {
            get { return this.BackingStore.UseHardware; }
            set
            {
                this.BackingStore.UseHardware = value;
                // Saved before notifying, so listeners run after the new value is persisted.
                this.Save();
                this.NotifyPropertyChanged(nameof(UseHardware));
            }
        }

        public Int64 LogSetting
        {
            get { return this.BackingStore.LogSetting; }
            set
            {
                this.BackingStore.LogSetting = value;
                this.Save();
                this.NotifyPropertyChanged(nameof(LogSetting));
            }
        }

        private List<NdiInstanceSettingsModel> _InstanceSettings
        {
            get;
            set;
        }

        public List<NdiInstanceSettingsModel> InstanceSettings
        {
            get => this._InstanceSettings;
            set
            {
                // Reassigning the same list skips resubscription but still notifies and rebuilds
                // the backing array.
                if (this._InstanceSettings != value)
                {
                    // Unsubscribing the old list stops models that were dropped from triggering
                    // saves.
                    if (this._InstanceSettings != null)
                    {
                        foreach (var instance in _InstanceSettings)
                        {
                            instance.PropertyChanged -= SubSettingChanged;
                        }
                    }

                    this._InstanceSettings = value;

                    if (this._InstanceSettings != null)
                    {
                        foreach (var instance in _InstanceSettings)
                        {
                            instance.PropertyChanged += SubSettingChanged;
                        }
                    }
                }

                this.NotifyPropertyChanged(nameof(InstanceSettings));

                this.UpdateBackingStore();
            }
        }

        /// <summary>
        /// A null or empty list stores an empty array, never null; otherwise the array holds each
        /// model's record in list order.
        /// </summary>
        public override void UpdateBackingStore()
        {
            if (this._InstanceSettings == null || this._InstanceSettings.Count == 0)
            {
                this.BackingStore.InstanceSettings = new NdiInstanceSettings[0];
            }
            else
            {
                this.BackingStore.InstanceSettings = this._InstanceSettings.Select(x => x.NdiBackingStore).ToArray();
            }
        }
    }
}
