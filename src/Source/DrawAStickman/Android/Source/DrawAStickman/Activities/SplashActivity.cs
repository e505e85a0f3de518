using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Graphics;
using Android.Media;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Java.Interop;
using Java.Lang;
using Android.Util;

using Java.Net;
using Android.Net;


namespace DrawAStickman.Activities
{
    [Activity(  Label = "Draw A Stickman",
                MainLauncher = true,
                Theme = "@android:style/Theme.NoTitleBar.Fullscreen",
                NoHistory = true,
                ScreenOrientation = ScreenOrientation.SensorLandscape)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SplashLayout);



        }

        public override async void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            var intent = new Intent(this, typeof(EpisodesActivity));
            intent.AddFlags(ActivityFlags.NoAnimation);

            await Task.Delay(2500);
            Finish();

            StartActivity(intent);
        }

    }
}
