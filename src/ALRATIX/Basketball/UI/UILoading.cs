using UnityEngine;

using eeGames.Widget;

namespace ALRATIX.Basketball.UI
{
	public class UILoading : Widget 
	{
		// Use this for initialization
		void Start () 
		{
		}
	}
}
