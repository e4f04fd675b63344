/*
 * Runs one NDI output per instance: a web source renders a page, either a local server address or
 * a configured URL, and a caster publishes its frames under a stream name. StartNdi builds both
 * objects under streamLock and StopNdi tears them down, while the three commands queue these calls
 * through ModelBase.QueueTask. A settings snapshot, cachedSettings, is refreshed on start and on
 * every settings change, and CheckSource and CheckCaster compare it with the live objects to
 * reload the page or restart the stream. Status and IsNdiRunning are written inside InvokeAction
 * together with their change notifications.
 */
using MineRia;
using RMUtility;
using RMUtility.ViewModel;
using SuperTicker.Player.Common.ViewModel;
using SuperTicker.Player.NDI.Model;
using System;
using System.Windows.Input;

using winforms = System.Windows.Forms;

namespace SuperTicker.Player.NDI.ViewModel
{
    class NdiInstanceModel : InstanceModel
    {
        /// <summary>
        /// Taken by StartNdi and StopNdi; StartNdi calls StopNdi while holding it, which works
        /// because Monitor locks are reentrant on the same thread.
        /// </summary>
        public object streamLock = new object();
        /// <summary>
        /// Clone of the backing settings last seen; null until the first start or settings change,
        /// and CheckCaster treats null as a reason to restart.
        /// </summary>
        private NdiInstanceSettings cachedSettings = null;

        public NdiInstanceModel(NdiInstanceSettingsModel settings, string projectFormat) : base(settings, projectFormat)
        {
            // Any settings change queues a check of the source URL and the stream name, rather
            // than doing it on the thread that raised the change. The snapshot is taken first, so
            // the checks compare against the change itself.
            this.Settings.PropertyChanged += (s, e) => ModelBase.QueueTask(() =>
            {
                this.cachedSettings = this.NdiSettings.NdiBackingStore.Clone();
                CheckSource();
                CheckCaster();
            });

            // Each command ignores its parameter and queues the work instead of running it on the
            // caller's thread.
            this.StartNdiCommand = new DelegateCommand(x => ModelBase.QueueTask(() => StartNdi()));
            this.StopNdiCommand = new DelegateCommand(x => ModelBase.QueueTask(() => StopNdi()));
            this.ReloadNdiCommand = new DelegateCommand(x => ModelBase.QueueTask(() => ReloadNdi()));

            this.Player.StartShowWatcher();
        }

        public override void Dispose()
        {
            // The stream objects are released before the base disposes its own state.
            StopNdi();

            base.Dispose();
        }

        /// <summary>
        /// Null if Settings is not the NDI subtype, since "as" yields null on a type mismatch.
        /// </summary>
        public NdiInstanceSettingsModel NdiSettings => this.Settings as NdiInstanceSettingsModel;

        #region Ndi

        public ICommand StartNdiCommand { get; set; }
        public ICommand StopNdiCommand { get; set; }
        public ICommand ReloadNdiCommand { get; set; }

        /// <summary>
        /// Returns true only when the caster starts. On failure both objects are disposed and set
        /// to null, so a later StopNdi finds nothing to release. IsNdiRunning is set to the same
        /// result after the lock is released.
        /// </summary>
        public bool StartNdi()
        {
            bool result = false;

            lock (this.streamLock)
            {
                this.StopNdi();

                // This snapshot, and the one taken at each settings change, is what CheckSource and
                // CheckCaster compare against to decide whether to reload or restart.
                this.cachedSettings = this.NdiSettings.NdiBackingStore.Clone();

                this.Source = new WebCaster.API.WebSource();
                this.Source.Width = NdiSettings.NdiBackingStore.Width;
                this.Source.Height = NdiSettings.NdiBackingStore.Height;

                if (string.IsNullOrWhiteSpace(NdiSettings.Source))
                {
                    this.Source.Load($"http://localhost:{this.Settings.ServerPort}{(this.Settings.Endpoint == null ? "" : "/" + this.Settings.Endpoint)}");
                }
                else
                {
                    this.Source.Load(NdiSettings.Source);
                }

                this.Caster = new WebCaster.API.Tricaster();
                this.Caster.Name = NdiSettings.StreamName;
                this.Caster.Version = Utilities.ProductVersion;
                this.Caster.SetSource(this.Source);
                // Fps is a pair, and its two items are passed as separate arguments.
                this.Caster.SetVideoOptions(NdiSettings.NdiBackingStore.Width, NdiSettings.NdiBackingStore.Height, NdiSettings.NdiBackingStore.Fps.Item1, NdiSettings.NdiBackingStore.Fps.Item2, NdiSettings.NdiBackingStore.Progressive,
                                            NdiSettings.NdiBackingStore.AspectRatio);

                if (this.Caster.Start())
                {
                    // Attached only after a successful start, the handler rewrites Status on each
                    // event: zero or fewer clients gives no frame rate, one client uses the
                    // singular form, and more show the count.
                    this.Caster.StatusEvent += (s, e) =>
                    {
                        if (e.Clients <= 0)
                        {
                            this.Status = $"Running @ {this.NdiSettings.OutputFormat}. No clients connected.";
                        }
                        else if (e.Clients == 1)
                        {
                            this.Status = $"Running @ {this.NdiSettings.OutputFormat}.\n1 client connected.\nAverage FPS: {e.FrameRate}.";
                        }
                        else
                        {
                            this.Status = $"Running @ {this.NdiSettings.OutputFormat}.\n{e.Clients} clients connected.\nAverage FPS: {e.FrameRate}.";
                        }

                        result = true;
                    };

                    this.Status = $"Player [{this.Caster.Name}] started @ {DateTime.Now} with settings: {this.NdiSettings.OutputFormat}.";
                    result = true;
                }
                else
                {
                    // Reentrant: this thread already holds streamLock.
                    lock (this.streamLock)
                    {
                        if (this.Caster != null)
                        {
                            this.Caster.Dispose();
                            this.Caster = null;
                        }

                        if (this.Source != null)
                        {
                            this.Source.Dispose();
                            this.Source = null;
                        }
                    }
                }
            }

            this.IsNdiRunning = result;
            return result;
        }

        /// <summary>
        /// Skips null objects but always rewrites Status and clears IsNdiRunning, so when StartNdi
        /// calls it first, the stop message is replaced by the start message.
        /// </summary>
        public void StopNdi()
        {
            lock (this.streamLock)
            {
                if (this.Caster != null)
                {
                    this.Caster.Stop();
                    this.Caster.Dispose();
                    this.Caster = null;
                }

                if (this.Source != null)
                {
                    this.Source.Dispose();
                    this.Source = null;
                }

                this.Status = $"Player stopped @ {DateTime.Now}.";
                this.IsNdiRunning = false;
            }
        }

        /// <summary>
        /// Asks the current page to reload; does nothing while stopped.
        /// </summary>
        private void ReloadNdi()
        {
            if (this.Source != null)
            {
                this.Source.Reload();
            }
        }

        /// <summary>
        /// Acts only while a source exists. The target is the snapshot's Source, or the local
        /// server address built as in StartNdi when that is blank. The page loads again only when
        /// that URL differs from the loaded one, so changes to unrelated settings leave it alone.
        /// </summary>
        private void CheckSource()
        {
            if (this.Source != null)
            {
                string url = null;

                if (this.cachedSettings != null)
                {
                    url = this.cachedSettings.Source;
                }

                if (string.IsNullOrWhiteSpace(url))
                {
                    url = $"http://localhost:{this.Settings.ServerPort}{(this.Settings.Endpoint == null ? "" : "/" + this.Settings.Endpoint)}";
                }

                if (!string.Equals(url, this.Source.Url))
                {
                    this.Source.Load(url);
                }
            }
        }

        /// <summary>
        /// Restarts the stream when there is no snapshot or when the snapshot's stream name differs
        /// from the running caster's name, compared ordinally and case-sensitively.
        /// </summary>
        private void CheckCaster()
        {
            if (this.Caster != null)
            {
                if (this.cachedSettings == null || !string.Equals(this.Caster.Name, this.cachedSettings.StreamName))
                {
                    this.StopNdi();
                    this.StartNdi();
                }
            }

            // Ensures a snapshot exists even when no caster is running.
            this.cachedSettings = this.NdiSettings.NdiBackingStore.Clone();
        }

        private bool _IsNdiRunning = false;
        public bool IsNdiRunning
        {
            get => this._IsNdiRunning;
            set
            {
                // The field write and the change notification happen together inside InvokeAction.
                this.InvokeAction(() =>
                {
                    this._IsNdiRunning = value;
                    this.NotifyPropertyChanged(nameof(IsNdiRunning));
                });
            }
        }

        private string _Status = null;
        public string Status
        {
            get => this._Status;
            set
            {
                this.InvokeAction(() =>
                {
                    this._Status = value;
                    this.NotifyPropertyChanged(nameof(Status));
                });
            }
        }

        /// <summary>
        /// Null whenever the output is stopped; only this class assigns it.
        /// </summary>
        public WebCaster.API.WebSource Source
        {
            get;
            private set;
        }

        public WebCaster.API.Tricaster Caster
        {
            get;
            private set;
        }

        private static bool WebcasterInitialized = false;

        #endregion
    }
}
