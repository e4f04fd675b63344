// Plain stand-in for SuperTicker.PlayerServer, the player server and its graphics player: the
// server answers at its URL with a page that names the player, and the player only watches its
// project folder.
using SuperTicker.PlayerServer.Core;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SuperTicker.PlayerServer
{
    public class Server : IDisposable
    {
        private readonly CoreSettings settings;
        private HttpListener listener;

        public Server(CoreSettings settings)
        {
            this.settings = settings;
        }

        public ServerSettings Settings => this.settings.ServerSettings;

        public bool StartServer()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://localhost:{this.Settings.Port}/{(string.IsNullOrEmpty(this.Settings.Endpoint) ? "" : this.Settings.Endpoint + "/")}");
            try
            {
                listener.Start();
            }
            catch (Exception)
            {
                listener.Close();
                return false;
            }

            this.listener = listener;
            listener.BeginGetContext(this.Answer, listener);
            return true;
        }

        private void Answer(IAsyncResult result)
        {
            var listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(this.Answer, listener);
            }
            catch (Exception)
            {
                // The listener was stopped.
                return;
            }

            var page = Encoding.UTF8.GetBytes($"<html><body><h1>{WebUtility.HtmlEncode(this.settings.PlayerSettings.Name)}</h1></body></html>");
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(page, 0, page.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            this.listener?.Close();
            this.listener = null;
        }
    }

    public class ShowPlayer : IDisposable
    {
        private readonly PlayerSettings settings;
        private FileSystemWatcher watcher;

        public ShowPlayer(PlayerSettings settings, string projectFormat)
        {
            this.settings = settings;
        }

        public void StartShowWatcher()
        {
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.settings.ProjectFolder);
            Directory.CreateDirectory(folder);
            this.watcher = new FileSystemWatcher(folder) { IncludeSubdirectories = true, EnableRaisingEvents = true };
        }

        public void Dispose()
        {
            this.watcher?.Dispose();
            this.watcher = null;
        }
    }
}
