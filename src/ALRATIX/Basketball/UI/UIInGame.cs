/*
 * In-game HUD widget that redraws the score and remaining balls or time on each ScoreBoardUpdate.
 * A game-end update marks the court Finished, shows the game-over panel with the final score and
 * adds that score to the saved XP. Its buttons hand restart and return-home to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

using eeGames.Widget;

using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.UI
{
	public class UIInGame : Widget
	{
		#region SerializeField References
		[SerializeField]
		private Text scoreLabel;

		[SerializeField]
		private Text remainingCountLabel;

		[SerializeField]
		private GameObject gameoverPanel;
		[SerializeField]
		private Text finalScoreLabel;
		[SerializeField]
		private Button restartButton;
		[SerializeField]
		private Button homeButton;
		#endregion

		#region Unity callbacks
		protected override void Awake()
		{
			base.Awake();

			restartButton.onClick.AddListener(RestartGame);
			homeButton.onClick.AddListener(ReturnToHome);

			Events.ScoreBoardUpdate += OnScoreBoardUpdate;
		}

		void OnDestroy()
		{
			Events.ScoreBoardUpdate -= OnScoreBoardUpdate;
		}
		#endregion

		#region Private Methods
		private void OnScoreBoardUpdate(object sender, ScoreBoardArgs args)
		{
			// Padded to at least two digits, so 7 shows as 07.
			scoreLabel.text = args.StreakCount.ToString("00");
			if(!args.IsTimerMode)
			{
				remainingCountLabel.text = "Balls: " + args.RemainingShots;
			}
			else
			{
				remainingCountLabel.text = Util.TimeInMinutes(args.RemainingShots);
			}

			if(args.IsGameEnd)
			{
				GameManager.Instance.SetState(CourtState.Finished);
				if(gameoverPanel != null)
				{
					gameoverPanel.SetActive(true);
				}
				if(finalScoreLabel != null)
				{
					// Reuses the formatted label, so the result reads, for example, Score: 07.
					finalScoreLabel.text = "Score: " + scoreLabel.text;
				}
				// Adds StreakCount to the saved XP that UIDefaultMenu turns into a level; Save
				// writes it out immediately.
				PlayerPrefs.SetInt(Constants.XPS_KEY, PlayerPrefs.GetInt(Constants.XPS_KEY, 0) + args.StreakCount);
				PlayerPrefs.Save();
			}
		}

		private void RestartGame()
		{
			GameManager.Instance.RestartGame();
		}

		private void ReturnToHome()
		{
			GameManager.Instance.ReturnToHome();
		}
		#endregion
	}
}
