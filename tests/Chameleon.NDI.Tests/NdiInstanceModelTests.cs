/*
 * Drives an NdiInstanceModel through its stream commands and its server, and checks the source,
 * caster and status text it exposes. After a command or a settings change, each test waits on
 * ModelBase's background queue before it asserts. Every instance is disposed in a finally block,
 * so its listener and timer are released even when an assert fails.
 */
using RMUtility.ViewModel;
using SuperTicker.Player.NDI.ViewModel;
using System.Diagnostics;
using System.Net;
using System.Threading;
using Xunit;

namespace Chameleon.NDI.Tests
{
    public class NdiInstanceModelTests
    {
        /// <summary>
        /// Queues a signal behind every action already queued. The single worker thread runs
        /// actions in queue order, so once the signal is set, all earlier actions have run. The
        /// ten-second limit turns a stuck queue into a failed assert instead of a hang.
        /// </summary>
        private static void WaitForQueue()
        {
            var done = new ManualResetEventSlim();
            ModelBase.QueueTask(done.Set);
            Assert.True(done.Wait(10000));
        }

        [Fact]
        public void StreamStartsOnTheServerPageReportsStatusAndStops()
        {
            var instance = new NdiInstanceModel(new NdiInstanceSettingsModel(), "CHAM 1.0");
            try
            {
                instance.StartNdiCommand.Execute(null);
                WaitForQueue();
                Assert.True(instance.IsNdiRunning);
                // The URL and the 1920 by 1080 size are what a fresh NdiInstanceSettingsModel
                // yields, so changing its defaults breaks this assert.
                Assert.Equal(("http://localhost:55055/ndi", 1920, 1080), (instance.Source.Url, instance.Source.Width, instance.Source.Height));
                Assert.Equal(instance.NdiSettings.StreamName, instance.Caster.Name);
                Assert.StartsWith($"Player [{instance.NdiSettings.StreamName}] started @ ", instance.Status);
                Assert.EndsWith(" with settings: HD1080p60.", instance.Status);

                // The status changes some time after start, so it is polled every 50 ms for up to
                // five seconds rather than read once. The stub caster's timer first raises its
                // status event one second after Start.
                var watch = Stopwatch.StartNew();
                while (instance.Status != "Running @ HD1080p60. No clients connected." && watch.ElapsedMilliseconds < 5000)
                {
                    Thread.Sleep(50);
                }
                Assert.Equal("Running @ HD1080p60. No clients connected.", instance.Status);

                instance.StopNdiCommand.Execute(null);
                WaitForQueue();
                Assert.False(instance.IsNdiRunning);
                Assert.Null(instance.Caster);
                Assert.Null(instance.Source);
                Assert.StartsWith("Player stopped @ ", instance.Status);
            }
            finally
            {
                instance.Dispose();
            }
        }

        [Fact]
        public void ServerAnswersAtTheDefaultStreamUrlAndRefusesABusyPort()
        {
            var settings = new NdiInstanceSettingsModel();
            settings.ServerPort = 55201;
            settings.PlayerName = "Test Player";
            var instance = new NdiInstanceModel(settings, "CHAM 1.0");
            // The second instance is built from a copy of the first one's settings, port 55201
            // included. Its server is expected to fail to start while the first one's listener
            // holds that port.
            var sharingThePort = new NdiInstanceModel(new NdiInstanceSettingsModel(settings), "CHAM 1.0");
            try
            {
                Assert.True(instance.Server.StartServer());
                Assert.True(instance.StartNdi());
                using (var client = new WebClient())
                {
                    Assert.Contains("Test Player", client.DownloadString(instance.Source.Url));
                }

                Assert.False(sharingThePort.Server.StartServer());
            }
            finally
            {
                instance.Dispose();
                sharingThePort.Dispose();
            }
        }

        [Fact]
        public void RunningStreamFollowsANewSourceAndStreamName()
        {
            var instance = new NdiInstanceModel(new NdiInstanceSettingsModel(), "CHAM 1.0");
            try
            {
                Assert.True(instance.StartNdi());
                // Changing the source while the stream runs should move it to the new URL. The
                // stream-name change that follows must keep both that URL and the running state.
                instance.NdiSettings.Source = "http://localhost:55301/other";
                WaitForQueue();
                Assert.Equal("http://localhost:55301/other", instance.Source.Url);

                instance.NdiSettings.StreamName = "Renamed Stream";
                WaitForQueue();
                Assert.Equal("Renamed Stream", instance.Caster.Name);
                Assert.True(instance.IsNdiRunning);
                Assert.Equal("http://localhost:55301/other", instance.Source.Url);
            }
            finally
            {
                instance.Dispose();
            }
        }
    }
}
