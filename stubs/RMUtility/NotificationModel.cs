// Stand-in for RMUtility, the maker's utility library: the tray icon with its balloon tips and menu.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RMUtility.ViewModel
{
    public class NotificationModel : IDisposable
    {
        private NotifyIcon notifyIcon;

        public NotificationModel(Icon icon)
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("Show", null, (s, e) => this.ShowWindow?.Invoke());
            menu.Items.Add("Exit", null, (s, e) => this.OnShutdown?.Invoke());

            this.notifyIcon = new NotifyIcon
            {
                Icon = icon,
                Text = "Chameleon NDI",
                ContextMenuStrip = menu,
                Visible = true
            };
            this.notifyIcon.DoubleClick += (s, e) => this.ToggleWindow?.Invoke();
        }

        public Action ShowWindow { get; set; }
        public Action ToggleWindow { get; set; }
        public Action OnShutdown { get; set; }

        public void Notify(string text, ToolTipIcon icon)
        {
            this.notifyIcon?.ShowBalloonTip(3000, this.notifyIcon.Text, text, icon);
        }

        public void Dispose()
        {
            if (this.notifyIcon != null)
            {
                this.notifyIcon.Visible = false;
                this.notifyIcon.Dispose();
                this.notifyIcon = null;
            }
        }
    }
}
