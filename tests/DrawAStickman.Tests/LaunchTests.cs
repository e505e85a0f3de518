using DrawAStickman.Activities;
using StandIn;
using Xunit;

namespace DrawAStickman.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void LaunchShowsTheSplashThenTheMenu()
        {
            Assert.StartsWith("screen: SplashActivity", Program.Launch());
            Assert.Equal("ArchitectsDaughter", MainApplication.Typeface.Name);
            // Still on the splash after 1.5 s, so the splash must last longer than that.
            Thread.Sleep(1500);
            Assert.IsType<SplashActivity>(Phone.Top);
            Assert.StartsWith("screen: EpisodesActivity", Device.WaitForMenu());
            // The splash is finished, not kept under the menu.
            Assert.Single(Phone.Activities);
        }

        [Fact]
        public void MenuShowsTheStoredPriceAndEpisode2UnlockedAndOpensAnEpisode()
        {
            Program.Launch();
            // Set before the menu appears, so the menu must show these stored values.
            MainApplication.Price = "1,99 €";
            MainApplication.IsUnlocked = true;
            var screen = Device.WaitForMenu();

            Assert.True(MainApplication.IsUnlocked);
            Assert.Equal("1,99 €", Phone.Top.FindViewById<Android.Widget.TextView>(Resource.Id.PriceTag).Text);
            Assert.Contains("TextView EpisodeTitle \"Draw A Stickman\" [ArchitectsDaughter]", screen);
            Assert.EndsWith("LinearLayout Episode2\n      ImageView Episode2_Image_Unlocked\n      TextView Episode2_Text \"Episode 2\" [ArchitectsDaughter]\n", screen);

            Program.Do("tap Episode2");
            // The episode number travels as an intent extra; the default 0 would fail the check if
            // the extra were missing.
            Assert.Equal(2, Assert.IsType<WebViewActivity>(Phone.Top).Intent.GetIntExtra(EpisodesActivity.Episode, 0));
        }
    }
}
