using UnityEngine;

namespace ALRATIX.Basketball.Utils
{
	public static class Util
	{
		/*  Usage: FadeRenderer(this.gameObject, false, 0, 1);
		*/ 
		public static void FadeRenderer(GameObject gameobject, bool hasAlphaShader, float fadeTo, float fadeTime)
		{
			// Opaque materials are switched to alpha blending first, otherwise the LeanTween alpha
			// fade would not be visible.
			if(!hasAlphaShader)
			{
				Renderer renderer = gameobject.GetComponent<Renderer>();
				SetTransparent(renderer.material);
			}
			LeanTween.alpha(gameobject, fadeTo, fadeTime);
		}
		
		public static void OpenURL(string url)
		{
			Application.OpenURL(url);
		}
		
		/// <summary>
        /// Sets the blend mode of the given material to transparent.
        /// In other words: makes the given model not block light throws it.
        /// </summary>
        /// <param name="material">Material.</param>
        public static void SetTransparent(Material material) {
            // Property and keyword names follow Unity's Standard shader; _Mode 2 selects its Fade
            // mode.
            material.SetFloat("_Mode", 2);
            material.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            material.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            material.SetInt("_ZWrite", 0);
            material.DisableKeyword("_ALPHATEST_ON");
            material.EnableKeyword("_ALPHABLEND_ON");
            material.DisableKeyword("_ALPHAPREMULTIPLY_ON");
            // 3000 is the Transparent queue, so the faded object draws after opaque geometry.
            material.renderQueue = 3000;
        }
		
		
		public static string TimeInMinutes(int timeInSeconds)
		{
			// Example: 125 gives 02:05. Minutes are not capped, so 6000 gives 100:00.
			int seconds = timeInSeconds % 60;
			int minutes = timeInSeconds / 60;
			
			return minutes.ToString("00") + ":" + seconds.ToString("00");
		}
		
		
	}
}
