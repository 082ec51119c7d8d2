/*
 * Lets the player pick a court by cycling through courtImages, then starts one of four game modes
 * on it through GameManager. Awake resets the shared index to -1 and advances it once, so the
 * first court shows at index 0. The arrow buttons and the mode buttons all use that same index.
 * Each mode button passes the current sprite's name as the court.
 */
using UnityEngine;
using eeGames.Widget;
using ALRATIX.Basketball.Utils;
using ALRATIX.Basketball.Managers;
using UnityEngine.UI;

namespace ALRATIX.Basketball.UI{
	public class UIModeSelection: Widget {


		
		[SerializeField]
		private Button modeAButton, modeBButton, modeCButton, modeDButton, backButton;
		[SerializeField]
		private Button nextButton, previousButton;
		[SerializeField]
		private Image courtImage;

		[SerializeField]
		private Sprite[] courtImages;
		private int currentCourtIndex;
		
		protected override void Awake () {
			base.Awake();
			currentCourtIndex = -1;
			NextCourtSelected();
			if(modeAButton != null)
				modeAButton.onClick.AddListener(ModeASelected);
			if(modeBButton != null)
				modeBButton.onClick.AddListener(ModeBSelected);
			if(modeCButton != null)
				modeCButton.onClick.AddListener(ModeCSelected);
			if(modeDButton != null)
				modeDButton.onClick.AddListener(ModeDSelected);

			if(backButton != null)
				backButton.onClick.AddListener(BackSelected);

			if(nextButton != null)
				nextButton.onClick.AddListener(NextCourtSelected);

			if(previousButton != null)
				previousButton.onClick.AddListener(PreviousCourtSelected);
				
		}

		private void ModeASelected(){
			// The court is identified by the sprite's asset name, so renaming a sprite changes
			// what StartGame receives.
			GameManager.Instance.StartGame(GameMode.TimeAttack, courtImages[currentCourtIndex].name);
		}

		private void ModeBSelected(){
			GameManager.Instance.StartGame(GameMode.Mode10Shots, courtImages[currentCourtIndex].name);
		}

		private void ModeCSelected(){
			GameManager.Instance.StartGame(GameMode.Mode5Shots, courtImages[currentCourtIndex].name);
		}

		private void ModeDSelected(){
			GameManager.Instance.StartGame(GameMode.ModeQuickShot, courtImages[currentCourtIndex].name);
		}

		private void BackSelected(){
			GameManager.Instance.ShowMainMenu();
		}

		private void NextCourtSelected(){
			// Wraps forward: with four courts, index 3 becomes (3 + 1) % 4 = 0. An empty
			// courtImages array would divide by zero here in Awake.
			currentCourtIndex = (currentCourtIndex + 1) % courtImages.Length;
			courtImage.sprite = courtImages[currentCourtIndex];
		}

		private void PreviousCourtSelected(){
			// Decrements first, then wraps: index 0 becomes -1 and jumps to the last court.
			currentCourtIndex =  (currentCourtIndex -= 1)<0? courtImages.Length-1 : currentCourtIndex;
			courtImage.sprite = courtImages[currentCourtIndex];
		}
	}

}
