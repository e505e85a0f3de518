using DrawAStickman.Activities;
using StandIn;
using Xunit;

namespace DrawAStickman.Tests
{
    public class EpisodeTests
    {
        [Fact]
        public void Episode1ShowsItsPageScaledToTheDisplayBehindALoadingDialogAndTakesLongPresses()
        {
            var screen = Device.Open("Episode1");
            Assert.Contains("MyWebView page file:///android_asset/Episode1/index.htm, scale 119\n", screen);
            // The loading dialog must be both shown and dismissed by the time the page is
            // reported.
            Assert.Contains("did: dialog SplashLayout shown\n  did: dialog SplashLayout dismissed", screen);
            Assert.Empty(Phone.Dialogs);
            Assert.StartsWith("long press taken", Program.Do("longtap"));
        }

        [Fact]
        public void Episode2PlaysItsMusicLoopingAtTheStreamVolumeWhileShown()
        {
            // Read before opening: the episode sets its music to the current stream volume, and
            // VolumeUp should raise it by exactly one.
            var volume = Phone.MusicVolume;
            var screen = Device.Open("Episode2");
            Assert.Contains("page file:///android_asset/Episode2/index.html, scale 119, plug-ins on", screen);
            Assert.Contains($"did: music Music: volume {volume}\n  did: music Music: playing, looping", screen);
            Assert.Contains("did: music Music: paused", Program.Do("pause"));
            Assert.Contains("did: music Music: playing, looping", Program.Do("resume"));
            Assert.Contains($"did: music Music: volume {volume + 1}", Program.Do("key VolumeUp"));
        }

        [Fact]
        public void BackDialogClosesTheEpisodeOnlyOnBack()
        {
            Device.Open("Episode2");
            var screen = Program.Do("back");
            Assert.Contains("TextView Title \"Back to main menu?\" [ArchitectsDaughter]", screen);
            Assert.Contains("Button back \"Back\" [ArchitectsDaughter]\n        Button cancel \"Cancel\"", screen);
            Program.Do("tap cancel");
            Assert.Empty(Phone.Dialogs);
            // A back dialog left open across a pause must not survive it.
            Program.Do("back");
            Program.Do("pause");
            Assert.Empty(Phone.Dialogs);
            Program.Do("resume");

            // Only Back in the dialog ends the episode: music is released before the web view is
            // destroyed, and the menu is left as the only activity.
            Program.Do("back");
            screen = Program.Do("tap back");
            Assert.StartsWith("screen: EpisodesActivity", screen);
            Assert.Contains("did: music Music: released\n  did: web view destroyed", screen);
            Assert.Single(Phone.Activities);
        }
    }
}
