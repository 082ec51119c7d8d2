/*
 * Collects string names shared across the game: object tags, scene names, PlayerPrefs keys and
 * camera animation parameters.
 */
namespace ALRATIX.Basketball.Utils{
	public static class Constants{
		public const string NET_TAG = "Net";
		public const string FLOOR_TAG = "Floor";
		public const string BASKETBALL_TAG = "Basketball";

		public const string MAIN_SCENE = "Main";
		public const string GAME_PLAY_SCENE = "Court-A";

		public const string PLAYER_BODY_KEY = "body";
		/// <summary>
		/// UIMainMenu stores the selected ball's zero-based index under this key.
		/// </summary>
		public const string PLAYER_BALL_KEY = "ball";
		public const string XPS_KEY = "xps";

		//PARMS while Camera move
		public const string PARM_CAMERA_FORWAD = "MoveForward";
		public const string PARM_CAMERA_BACK = "MoveBack";
		/// <summary>
		/// These keys take the same ball-plus-number and body-plus-number form that
		/// IAPManager.SaveItem writes for bought items.
		/// </summary>
		public static readonly string[] FREE_ITEMS_KEY = {"ball1", "ball2", "body0"};
		
	}
}
