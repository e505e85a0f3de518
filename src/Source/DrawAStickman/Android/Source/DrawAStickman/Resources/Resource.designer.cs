[assembly: global::Android.Runtime.ResourceDesignerAttribute("DrawAStickman.Resource", IsApplication=true)]

namespace DrawAStickman
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int back = 2131099656;
			public const int cancel = 2131099657;
			public const int Episode1 = 2131099649;
			public const int Episode1_Text = 2131099650;
			public const int Episode2 = 2131099651;
			public const int Episode2_Image = 2131099652;
			public const int Episode2_Image_Unlocked = 2131099653;
			public const int Episode2_Text = 2131099654;
			public const int EpisodeTitle = 2131099648;
			public const int PriceTag = 2131099655;
		}

		public partial class Layout
		{
			public const int BackDialog = 2130903040;
			public const int EpisodeSelect = 2130903041;
			public const int SplashLayout = 2130903042;
		}

		public partial class Raw
		{
			public const int Music = 2130968576;
		}
	}
}
