/*
 * Wraps Chartboost interstitials at the location named None. Init starts the SDK and caches one
 * interstitial. ShowAd shows it only if one is cached, then always requests the next.
 */
using UnityEngine;

namespace ALRATIX.Basketball.Utils{
	public class AdsManager{

		public static void Init(){
			Prime31.Chartboost.init(Configs.ANDROID_APP_ID, Configs.ANDROID_APP_SIGNATURE, Configs.IOS_APP_ID, Configs.IOS_APP_SIGNATURE, true);
			Prime31.Chartboost.cacheInterstitial("None");
		}
		
		public static void ShowAd(){
			if(Prime31.Chartboost.hasCachedInterstitial("None"))
				Prime31.Chartboost.showInterstitial("None");
			Prime31.Chartboost.cacheInterstitial("None");
		}
	}
}
