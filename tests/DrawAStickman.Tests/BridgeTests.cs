using System.Text.RegularExpressions;
using Xunit;

namespace DrawAStickman.Tests
{
    public class BridgeTests
    {
        [Fact]
        public void PauseSoundPausesTheStreamThatPlaySoundStarted()
        {
            Device.Open("Episode2");
            // PlaySound looks up the path under the episode's folder, and its printed stream
            // number is kept so that the pause is checked against that same stream.
            var played = Regex.Match(Program.Do("js PlaySound Sounds/Pop.wav"), @"did: sound Episode2/Sounds/Pop.wav: playing at volume \d+, stream (\d+)");
            Assert.Contains($"did: sound Episode2/Sounds/Pop.wav: paused, stream {played.Groups[1].Value}\n", Program.Do("js PauseSound Sounds/Pop.wav"));
            // A missing sound file, and a sound that was never played, must leave no sound event
            // at all.
            Assert.DoesNotContain("did: sound", Program.Do("js PlaySound Sounds/None.wav"));
            Assert.DoesNotContain("did: sound", Program.Do("js PauseSound Sounds/Pencil.wav"));
        }

        [Fact]
        public void BridgeOpensTheBrowserGoesHomeAndReloadsTheIndex()
        {
            Device.Open("Episode2");
            Assert.Contains("did: another app opens http://localhost/", Program.Do("js OpenBrowser http://localhost/"));
            Assert.Contains("dialog \"Back to main menu?\"", Program.Do("js Home"));
            Assert.Contains("page http://localhost/", Program.Do("js LoadUrl http://localhost/"));
            Assert.Contains("page file:///android_asset/Episode2/index.html", Program.Do("js ReloadIndex"));
            Assert.Contains("zoom controls", Program.Do("js UnlockZoom"));
        }
    }
}
