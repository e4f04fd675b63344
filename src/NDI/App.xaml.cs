using RMUtility.ViewModel;
using SuperTicker.PlayerServer;
using MineRia;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SuperTicker.Player.NDI.ViewModel;
using SuperTicker.Player.Common.Web;
using System.Net;
using WebCaster.API;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace SuperTicker.Player.NDI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private MainViewModel ViewModel;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Utilities.IsWpfApplication = true;

            ErrorLog.FlushOldLogs(DateTime.Now.Subtract(TimeSpan.FromDays(30)));

            ModelBase.Dispatcher = this.Dispatcher;
            ServicePointManager.UseNagleAlgorithm = false;

            var settings = new SettingsModel();

            Core.Startup(settings.UseHardware);

#if DEBUG
            ErrorLog.SetLogFilter(ErrorLogType.All & ~(ErrorLogType.Network | ErrorLogType.NetworkDetail));
            NancyBootstrapper.DebugScriptFolder = "..\\..\\..\\..\\..\\PlayerCore\\";
#else
            ErrorLog.SetLogFilter(settings.LogSetting);
#endif

            if (e.Args?.Length > 0 && e.Args.Any(x => string.Equals(x, "-installer", StringComparison.CurrentCultureIgnoreCase)))
            {
                Process.Start(Assembly.GetEntryAssembly().Location);
                Application.Current.Shutdown();

                return;
            }

            VisualStudio2013Palette.LoadPreset(VisualStudio2013Palette.ColorVariation.Blue);

            this.ViewModel = new MainViewModel(settings);

            if (Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                ViewModel.Notification.Notify("Auto-Start ignored.", System.Windows.Forms.ToolTipIcon.Info);
                ViewModel.Notification.ShowWindow.Invoke();
            }
            else
            {
                Task.Factory.StartNew(() => ViewModel.Startup());
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if (this.ViewModel != null)
            {
                this.ViewModel.Dispose();
                this.ViewModel = null;
            }

            Core.Shutdown();
        }
    }
}
