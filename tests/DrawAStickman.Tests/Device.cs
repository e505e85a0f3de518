using StandIn;
using Xunit;

// The device holds one phone: its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrawAStickman.Tests
{
    static class Device
    {
        public static string WaitForMenu()
        {
            // Polls every 50 ms up to 100 times, so it gives up after about 5 s and returns
            // whatever screen is showing.
            for (var i = 0; i < 100 && Phone.Top is not Activities.EpisodesActivity; i++) Thread.Sleep(50);
            return Program.Screen();
        }

        // Launches the app as the device does, waits out the splash, and opens an episode.
        public static string Open(string episode)
        {
            Program.Launch();
            WaitForMenu();
            return Program.Do("tap " + episode);
        }
    }
}
