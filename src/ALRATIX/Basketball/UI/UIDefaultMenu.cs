/*
 * Menu header widget that, on waking, derives the player's level from the saved XP and fills the
 * level label, XP label and XP bar.
 */
using UnityEngine;
using UnityEngine.UI;

using eeGames.Widget;

using ALRATIX.Basketball.Managers;
using ALRATIX.Basketball.Utils;

namespace ALRATIX.Basketball.UI
{
	public class UIDefaultMenu : Widget
	{
		[SerializeField]
		private Button profileButton;

		[SerializeField]
		private Text levelLabel;

		[SerializeField]
		private Text xpsLabel;

		[SerializeField]
		private Image xpsBar;

		protected override void Awake()
		{
			base.Awake();

			if(profileButton != null)
			{
				profileButton.onClick.AddListener(ShowProfileBox);
			}

			int playerXps = PlayerPrefs.GetInt(Constants.XPS_KEY, 0);
			int playerLevel = 0;
			// With ascending thresholds this counts the levels reached. For example, thresholds
			// 100 and 300 with 150 XP give level 1.
			for(int i=0; i<Configs.LEVEL_XPS.Length; i++)
			{
				if(Configs.LEVEL_XPS[i] <= playerXps)
				{
					playerLevel = i+1;
				}
			}
			levelLabel.text = playerLevel + string.Empty;
			xpsLabel.text = playerXps + string.Empty;
			// XP is divided by the next level's threshold, or by the last one once all are
			// reached. For example, 150 XP against 300 fills half the bar.
			xpsBar.fillAmount = (float)playerXps/Configs.LEVEL_XPS[Mathf.Min(playerLevel, Configs.LEVEL_XPS.Length - 1)];
		}

		private void ShowProfileBox()
		{
		}
	}
}
