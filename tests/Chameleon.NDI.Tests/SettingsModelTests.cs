/*
 * Checks that SettingsModel saves each edit to Settings.Filename, including edits made on instance
 * settings after they were added, and that a new SettingsModel reads them back in the same order.
 * Also checks the size, scan and frame rate that NdiInstanceSettings derives from an output
 * format.
 */
using SuperTicker.Player.NDI.Model;
using SuperTicker.Player.NDI.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Chameleon.NDI.Tests
{
    public class SettingsModelTests
    {
        [Fact]
        public void EditsReachTheFileAndReadBackInOrder()
        {
            // The file is deleted before and after the test, so the test starts with no saved
            // settings and leaves none behind. A fresh SettingsModel is then expected to hold no
            // instances.
            File.Delete(Settings.Filename);
            try
            {
                var settings = new SettingsModel();
                Assert.Empty(settings.InstanceSettings);

                var first = new NdiInstanceSettingsModel();
                var second = new NdiInstanceSettingsModel(first);
                settings.InstanceSettings = new List<NdiInstanceSettingsModel> { first, second };
                settings.UseHardware = true;
                settings.LogSetting = 0x0F;
                first.StreamName = "First Stream";
                first.OutputFormat = OutputFormat.HD1080i2997;
                first.Source = "http://localhost:55102/page";
                first.AutoCast = true;
                second.PlayerName = "Second Player";
                second.ServerPort = 55101;

                // No save call is made here. The second SettingsModel reads every value back,
                // which shows that each setter saved on its own.
                var loaded = new SettingsModel();
                Assert.True(loaded.UseHardware);
                Assert.Equal(0x0F, loaded.LogSetting);
                Assert.Equal(2, loaded.InstanceSettings.Count);
                var a = loaded.InstanceSettings[0];
                var b = loaded.InstanceSettings[1];
                Assert.Equal(("First Stream", OutputFormat.HD1080i2997, "http://localhost:55102/page", true), (a.StreamName, a.OutputFormat, a.Source, a.AutoCast));
                Assert.Equal(("Second Player", 55101, false), (b.PlayerName, b.ServerPort, b.AutoCast));
                // The first instance's port was never set, so this checks that 55055 is the
                // default that was saved and read back.
                Assert.Equal(55055, a.ServerPort);
            }
            finally
            {
                File.Delete(Settings.Filename);
            }
        }

        [Fact]
        public void OutputFormatsGiveTheirSizeScanAndFrameRate()
        {
            (int, int, bool, Tuple<int, int>) Describe(OutputFormat format)
            {
                var settings = new NdiInstanceSettings { OutputFormat = format };
                return (settings.Width, settings.Height, settings.Progressive, settings.Fps);
            }

            Assert.Equal((1280, 720, true, Tuple.Create(50, 1)), Describe(OutputFormat.HD720p50));
            // 29.97 frames per second is held as the exact ratio 30000/1001, and this interlaced
            // format gives Progressive false.
            Assert.Equal((1920, 1080, false, Tuple.Create(30000, 1001)), Describe(OutputFormat.HD1080i2997));
            Assert.Equal((1920, 1080, true, Tuple.Create(25, 1)), Describe(OutputFormat.HD1080p25));
        }
    }
}
