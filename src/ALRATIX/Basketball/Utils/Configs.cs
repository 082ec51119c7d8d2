/*
 * Holds shared tuning values, the outside pages opened by main menu buttons, and the app IDs and
 * signatures passed to AdsManager.Init.
 */
using UnityEngine;

namespace ALRATIX.Basketball.Utils{
	public static class Configs{
		public const float DEFAULT_TIME_TO_REACH = 1f;
		public static readonly Vector3 DEFAULT_TORQUE = new Vector3(-1f, 0, 1f);
		/// <summary>
		/// Read together with DEFAULT_MAX_RANGE below, the x values span -0.4 to 0.4 and the y
		/// values span 0.75 to 1.15.
		/// </summary>
		public static readonly Vector2 DEFAULT_MIN_RANGE = new Vector2(-0.4f, 0.75f);
		public static readonly Vector2 DEFAULT_MAX_RANGE = new Vector2(0.4f, 1.15f);
		public static readonly Vector2 DEFAULT_PERFECT_RANGE = new Vector2(0.0f, 175.0f);
		public const int TURNS_PER_SHOOT_POSITION = 5;
		public const int TURNS_FOR_PERFECT_SHOOT = 3;
		public const float TIME_TO_DESTROY = 4f;
		/// <summary>
		/// Ten ascending thresholds, from 5 up to 1500.
		/// </summary>
		public static readonly int[] LEVEL_XPS = new int[] {5, 10, 20, 50, 100, 175, 300, 500, 1000, 1500};
		public const string YOUTUBE_LINK = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
		public const string BOOKSTORE_LINK = "http://bookstore.example/Products/sample-book.aspx";
		public const string BOOKING_LINK = "https://booking.example/coaches/sample-coach";
		public const string COACHING_LINK = "http://coaching.example/learn-more/?ref=0";
		/// <summary>
		/// Opened by the main menu's rate button.
		/// </summary>
		public const string STORE_LINK = "https://play.google.com/store/apps/details?id=com.example.basketballshoot";

		public const string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";
		public const string ANDROID_APP_SIGNATURE = "YOUR_ANDROID_APP_SIGNATURE";
		public const string IOS_APP_ID = "YOUR_IOS_APP_ID";
		public const string IOS_APP_SIGNATURE = "YOUR_IOS_APP_SIGNATURE";

	}
}
