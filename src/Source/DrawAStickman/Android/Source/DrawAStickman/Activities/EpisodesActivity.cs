using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Text;


namespace DrawAStickman.Activities
{
    [Activity(Theme = "@android:style/Theme.NoTitleBar.Fullscreen", NoHistory = false,
     ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation)]
    public class EpisodesActivity : Activity
    {
        public static string Episode = "Episode";

        ImageView _unlocked, _locked;
        TextView _price;

        bool _textChanged;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.EpisodeSelect);

            FindViewById<LinearLayout>(Resource.Id.Episode1).Click += delegate
            {
                var intent = new Intent(this, typeof(WebViewActivity));
                intent.AddFlags(ActivityFlags.NoAnimation);
                intent.PutExtra(EpisodesActivity.Episode, 1);
                StartActivity(intent);
            };

            FindViewById<LinearLayout>(Resource.Id.Episode2).Click += delegate
            {
                var intent = new Intent(this, typeof(WebViewActivity));
                intent.AddFlags(ActivityFlags.NoAnimation);
                intent.PutExtra(EpisodesActivity.Episode, 2);
                StartActivity(intent);
            };


            FindViewById<TextView>(Resource.Id.EpisodeTitle).SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);

            _unlocked = FindViewById<ImageView>(Resource.Id.Episode2_Image_Unlocked);
            _locked = FindViewById<ImageView>(Resource.Id.Episode2_Image);
            _price = FindViewById<TextView>(Resource.Id.PriceTag);

            _price.TextChanged += (sender, e) =>
            {
                _price.Invalidate();
                _price.Gravity = GravityFlags.Center;
            };

            _price.Text = MainApplication.Price;
            _textChanged = true;

            _locked.Visibility = ViewStates.Gone;
            _price.Visibility = ViewStates.Gone;
            _unlocked.Visibility = ViewStates.Visible;

            FindViewById<TextView>(Resource.Id.Episode2_Text).SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);

            FindViewById<TextView>(Resource.Id.Episode1_Text).SetTypeface(MainApplication.Typeface, TypefaceStyle.Normal);
            

            _textChanged = true;

            _price.ViewTreeObserver.DispatchOnPreDraw();
        }
    }
}
