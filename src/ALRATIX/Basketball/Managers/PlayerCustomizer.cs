/*
 * Lets the player preview body skins and then keep or cancel the choice. Init records the current
 * skin to revert to, and NextSkin and PreviousSkin cycle through bodyTextures. UseSkin saves the
 * choice and ResetSkin restores the recorded one. The camera is triggered forward on Init and back
 * on ResetSkin. Each skin change returns whether a PlayerPrefs key exists for that skin.
 */
using UnityEngine;

using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.Managers
{
	public class PlayerCustomizer : MonoBehaviour 
	{
		[SerializeField]
		private Animator cameraAnimator;

		[SerializeField]
		private Renderer body;

		[SerializeField]
		private Texture[] bodyTextures;

		private int currentSkinIndex;
		/// <summary>
		/// Skin to fall back to on cancel; only Init and UseSkin update it.
		/// </summary>
		private int prevSkinIndex;

		public int CurrentSkinIndex
		{
			get
			{
				return currentSkinIndex;
			}
		}

		// Use this for initialization
		void Start () 
		{
			currentSkinIndex = PlayerPrefs.GetInt(Constants.PLAYER_BODY_KEY, 0);
			UpdatePlayerSkin(currentSkinIndex);
		}

		public bool Init()
		{
			if(cameraAnimator != null)
			{
				cameraAnimator.SetTrigger(Constants.PARM_CAMERA_FORWAD);
			}
			prevSkinIndex = currentSkinIndex;
			return UpdatePlayerSkin(currentSkinIndex);
		}

		public void ResetSkin()
		{
			if(cameraAnimator != null)
			{
				cameraAnimator.SetTrigger(Constants.PARM_CAMERA_BACK);
			}
			currentSkinIndex = prevSkinIndex;
			UpdatePlayerSkin(currentSkinIndex);
		}

		public void UseSkin()
		{
			prevSkinIndex = currentSkinIndex;
			PlayerPrefs.SetInt(Constants.PLAYER_BODY_KEY, currentSkinIndex);
		}

		public bool NextSkin()
		{
			// Wraps forward, so with 4 textures index 3 goes to 0.
			currentSkinIndex = ++currentSkinIndex % bodyTextures.Length;
			return UpdatePlayerSkin(currentSkinIndex);
		}

		public bool PreviousSkin()
		{
			// Wraps backward, so index 0 goes to the last texture.
			currentSkinIndex = --currentSkinIndex < 0 ? bodyTextures.Length - 1 : currentSkinIndex;
			return UpdatePlayerSkin(currentSkinIndex);
		}

		private bool UpdatePlayerSkin(int skinIndex)
		{
			// An out-of-range index leaves the texture unchanged but still returns the key check.
			if(body != null && bodyTextures != null && bodyTextures.Length > skinIndex)
			{
				body.material.mainTexture = bodyTextures[skinIndex];
			}

			return PlayerPrefs.HasKey("body" + skinIndex);
		}
	}
}
