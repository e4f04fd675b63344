/*
 * Application-level view model that builds one NdiInstanceModel per saved instance, wires the
 * notification icon to show, toggle and shut down the main window, and starts servers and NDI
 * output in Startup. The instance list drives persistence: every add or remove rebuilds
 * Settings.InstanceSettings from Instances and saves. The IsShuttingDown flag is shared by
 * Dispose, DoShutdown and the window's Closing handler, and until it is set, closing the window
 * only hides it.
 */
using BLSoft;
using RMUtility;
using RMUtility.ViewModel;
using SuperTicker.Player.Common.ViewModel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using SuperTicker.Player.NDI.Model;
using SuperTicker.Player.NDI.View;
using RMUtility.Collections;
using System.Collections.Generic;
using Application = System.Windows.Application;
using MessageBox = System.Windows.Forms.MessageBox;

namespace SuperTicker.Player.NDI.ViewModel
{
    class MainViewModel : ModelBase
    {
        /// <summary>
        /// The log level is restored from the stored LogSetting before the change handler is
        /// attached, so this first assignment does not trigger a save.
        /// </summary>
        public MainViewModel(SettingsModel settings)
        {
            Settings = settings;
            Log = new LogViewModel((ErrorLogType)Settings.BackingStore.LogSetting);
            Log.PropertyChanged += Log_PropertyChanged;

            var iconStream = Application.GetResourceStream(new Uri("pack://application:,,,/Chameleon.NDI;component/chameleon_ndi.ico")).Stream;
            Notification = new NotificationModel(new Icon(iconStream))
            {
                ShowWindow = DoShowWindow,
                ToggleWindow = DoToggleWindow,
                OnShutdown = DoShutdown
            };

            Instances = new ObservableCollection<NdiInstanceModel>();

            foreach (var instance in Settings.InstanceSettings)
            {
                // Passing the current last instance as the one to follow makes each saved instance
                // land at the end, which keeps the stored order.
                AddInstance(instance, Instances.LastOrDefault());
            }

            //If none are added (like first time users), just add one for them.
            if (Instances.Count == 0)
            {
                AddInstance();
            }
        }

        public void Dispose()
        {
            // Set first so the Closing handler lets MainWindow.Close go through instead of hiding
            // the window and cancelling the close.
            IsShuttingDown = true;

            if (Notification != null)
            {
                Notification.Dispose();
                Notification = null;
            }

            // Each instance is disposed before the list is cleared. The cleared list is not saved,
            // so the stored instance settings stay as they were.
            foreach (var instance in Instances)
            {
                instance.Dispose();
            }

            Instances.Clear();

            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Close();
                Application.Current.MainWindow = null;
            }

            Application.Current.Shutdown();
        }



        public void Startup()
        {
            // Each Parallel.ForEach blocks until it is done, so every auto-start server is started
            // before any auto-cast NDI output, and the final notification reflects both passes.
            bool noErrors = true;

            //Start all NDI sources.
            Parallel.ForEach(Instances, x =>
            {
                if (x.Server.Settings.AutoStartServer)
                {
                    // Each start runs in parallel and only a failure writes the shared flag, so a
                    // parallel success cannot overwrite a false; every start is still attempted.
                    if (!x.Server.StartServer()) noErrors = false;
                }
            });

            // Second pass: starts NDI output for instances set to cast automatically, with the
            // same failure-only update of the flag.
            Parallel.ForEach(Instances, x =>
            {
                if (x.NdiSettings.AutoCast)
                {
                    if (!x.StartNdi()) noErrors = false;
                }
            });

            if (noErrors)
            {
                Notification.Notify("Started successfully.", ToolTipIcon.Info);
            }
            else
            {
                Notification.Notify("Started with errors.", ToolTipIcon.Warning);
            }
            
        }



        private bool IsShuttingDown;
        private void DoShowWindow()
        {
            InvokeAction(() =>
             {
                 if (Application.Current.MainWindow == null)
                 {
                     // The window is created once, on first show, and reused afterwards. Its
                     // Closing handler is attached only here, so later shows do not stack extra
                     // handlers.
                     Application.Current.MainWindow = new MainWindow() { DataContext = this };

                     Application.Current.MainWindow.Closing += (s, e) =>
                     {
                         // During shutdown the close proceeds. Otherwise the window is hidden, the
                         // user is told the app is still running, and the close is cancelled so
                         // the same window can be shown again.
                         if (IsShuttingDown) return;

                         Application.Current.MainWindow.Hide();
                         Notification?.Notify("Still running.", ToolTipIcon.Info);
                         e.Cancel = true;
                     };
                 }
                 Application.Current.MainWindow.Show();
                 Application.Current.MainWindow.Activate();
             });
        }

        private void DoToggleWindow()
        {
            // Shows the window when it was never created or is hidden; only a visible window is
            // hidden.
            if (Application.Current.MainWindow == null ||
                !Application.Current.MainWindow.IsVisible)
            {
                DoShowWindow();
                return;
            }

            Application.Current.MainWindow.Hide();
        }

        private void DoShutdown()
        {
            // Set before Shutdown so the Closing handler does not cancel the window's close.
            IsShuttingDown = true;
            Application.Current.Shutdown();
        }



        void AddInstance(NdiInstanceSettingsModel settings = null, NdiInstanceModel after = null)
        {
            // A new instance with no settings given copies the settings of the instance it
            // follows, or starts from defaults when there is none, and then gets the first free
            // player name.
            if (settings == null)
            {
                if (after == null)
                {
                    settings = new NdiInstanceSettingsModel();
                }
                else
                {
                    settings = new NdiInstanceSettingsModel(after.NdiSettings);
                }

                
                // Tries names in turn: j=1 gives "<machine> NDI", j=2 gives "<machine> NDI 2", and
                // so on. If the first two names are taken, the loop stops at j=3, and it always
                // ends because only finitely many names are in use.
                for (int j = 1; true; j++)
                {
                    var playerName = $"{Environment.MachineName} NDI";
                    if (j > 1)
                    {
                        playerName = $"{Environment.MachineName} NDI {j}";
                    }

                    if (Instances.Any(x => string.Equals(x.Settings.PlayerName, playerName)) == false)
                    {
                        settings.PlayerName = playerName;
                        break;
                    }
                }
            }

            var instance = new NdiInstanceModel(settings, "CHAM 1.0")
            {
                AddInstanceCommand = new DelegateCommand(x =>
                {
                    // The command parameter is used as the instance to insert after.
                    AddInstance(null, x as NdiInstanceModel);
                }, true),

                RemoveInstanceCommand = new DelegateCommand(x =>
                {
                    var removeInstance = x as NdiInstanceModel;
                    // Only Yes removes the instance; No and Cancel leave it in place.
                    if (MessageBox.Show($"Are you sure you want to remove the instance: {removeInstance.Settings.Name}?",
                        "Confirm Instance Removal", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                    {
                        RemoveInstance(removeInstance);
                    }

                }, true),
            };

            // The new instance is inserted right after the given one: with three instances and
            // after at index 1, it goes to index 2. An empty list uses index 0, and a non-empty
            // list with no after gives IndexOf(null)+1 = 0, the front.
            var indexToAdd = Instances.Count;
            if (indexToAdd > 0)
            {
                indexToAdd = Instances.IndexOf(after) + 1;
            }

            InvokeAction(() =>
            {
                Instances.Insert(indexToAdd, instance);
            });

            // The saved list is rebuilt from Instances, so its order matches the display order.
            Settings.InstanceSettings = Instances.Select(x => x.NdiSettings).ToList();
            Settings.Save();
        }

        void RemoveInstance(NdiInstanceModel instance)
        {
            // The instance is removed through InvokeAction first. When that reports false, nothing
            // is saved and the instance is not disposed.
            if (InvokeAction(() => Instances.Remove(instance)) == false) return;

            Settings.InstanceSettings = Instances.Select(x => x.NdiSettings).ToList();
            Settings.Save();

            // Disposal is queued only after both the list and the saved settings no longer include
            // the instance.
            QueueTask(instance.Dispose);
        }





        public LogViewModel Log { get; }
        public SettingsModel Settings { get; }

        public NotificationModel Notification { get; private set; }
        public ObservableCollection<NdiInstanceModel> Instances { get; }

        private void Log_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the log view model rewrites and saves the stored log setting,
            // whichever property changed.
            Settings.BackingStore.LogSetting = (long)Log.LogSetting;
            Settings.Save();
        }
    }
}
