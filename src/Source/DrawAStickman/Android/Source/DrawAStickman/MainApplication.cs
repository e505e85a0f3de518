using System;
using System.Runtime;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Preferences;
using Android.OS;
using Android.Runtime;

namespace DrawAStickman
{
    [Application]
    public class MainApplication : Application
    {
        public static Typeface Typeface;

        public static bool IsUnlocked
        {
            get
            {
                using(var locale = PreferenceManager.GetDefaultSharedPreferences(Application.Context))
                {
                    return locale.GetBoolean("IsUnlocked", false);
                }
            }
            set
            {
                using(var locale = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit())
                {
                    locale.PutBoolean("IsUnlocked", value);
                    locale.Commit();
                }
            }
        }

        public static string Price
        {
            get
            {
                using(var locale = PreferenceManager.GetDefaultSharedPreferences(Application.Context))
                {
                    return locale.GetString("Price", "???");
                }
            }
            set
            {
                using (var locale = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit())
                {
                    locale.PutString("Price", value);
                    locale.Commit();
                }
            }
        }

        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        { }


        public override void OnCreate()
        {
            base.OnCreate();

            Typeface = Typeface.CreateFromAsset(Assets, "ArchitectsDaughter.ttf");
        }
    }
}
