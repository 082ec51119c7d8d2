/*
 * Runs start-up once, guarded by a static flag across scene loads. It seeds the free-item keys
 * with 0 when the first key is missing, initializes ads, then shows the menus.
 */
using UnityEngine;

using eeGames.Widget;
using ALRATIX.Basketball.UI;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.Managers
{
	public class GameInitializer : MonoBehaviour
	{
		private static bool isInitializing = false;

		// Use this for initialization
		void Start()
		{
			if(isInitializing == false)
			{
				if(!PlayerPrefs.HasKey(Constants.FREE_ITEMS_KEY[0]))
				{
					foreach(string key in Constants.FREE_ITEMS_KEY)
					{
						PlayerPrefs.SetInt(key, 0);
					}
				}

				AdsManager.Init();

				GameManager.Instance.Initialize();

				isInitializing = true;
			}
		}
	}
}
