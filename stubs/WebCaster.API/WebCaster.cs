// Plain stand-in for WebCaster.API, the off-screen browser and NDI sender: the source keeps the URL
// that it was given, and the caster sends nothing but reports its status once a second.
using System;
using System.Threading;

namespace WebCaster.API
{
    public class WebSource : IDisposable
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public string Url { get; private set; }

        public void Load(string url)
        {
            this.Url = url;
        }

        public void Reload()
        {
            this.Load(this.Url);
        }

        public void Dispose()
        {
        }
    }

    public class StatusEventArgs : EventArgs
    {
        public int Clients { get; set; }

        public double FrameRate { get; set; }
    }

    public class Tricaster : IDisposable
    {
        private WebSource source;
        private double frameRate;
        private Timer timer;

        public string Name { get; set; }

        public string Version { get; set; }

        public event EventHandler<StatusEventArgs> StatusEvent;

        public void SetSource(WebSource source)
        {
            this.source = source;
        }

        public void SetVideoOptions(int width, int height, int fpsNumerator, int fpsDenominator, bool progressive, float aspectRatio)
        {
            this.frameRate = (double)fpsNumerator / fpsDenominator;
        }

        public bool Start()
        {
            if (this.source == null)
            {
                return false;
            }

            this.timer = new Timer(x => this.StatusEvent?.Invoke(this, new StatusEventArgs { Clients = 0, FrameRate = this.frameRate }), null, 1000, 1000);
            return true;
        }

        public void Stop()
        {
            this.timer?.Dispose();
            this.timer = null;
        }

        public void Dispose()
        {
            this.Stop();
        }
    }
}
