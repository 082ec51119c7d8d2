/*
 * Gives the UI one shared instance through the generic Singleton base; Start is empty.
 */
using UnityEngine;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.UI{
	public class UISingleton : Singleton<UISingleton> {
		private void Start(){
		}
	}
}
