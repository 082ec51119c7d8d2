/*
 * Runs the main menu widget. Awake hides the info and ball shop panels, then wires each assigned
 * button to a handler. Those handlers open another widget, show an ad, open an outside page, or
 * work the ball shop. The shop pages through the balls sprites with one shared index. It shows
 * Select for owned balls and Buy with a price for the rest, reading ownership from PlayerPrefs
 * keys that IAPManager.SaveItem writes after a purchase.
 */
using UnityEngine;
using eeGames.Widget;
using ALRATIX.Basketball.Utils;
using UnityEngine.UI;
using ALRATIX.Basketball.Managers;

namespace ALRATIX.Basketball.UI{
	public class UIMainMenu : Widget {

		[SerializeField]
		private Button playButton, moreGamesButton, rateUsButton, settingsButton, infoButton, restoreButton, characterSelectionButton;
		
		[SerializeField]
		private GameObject infoPanel;
		
		[SerializeField]
		private Button youtubeButton, booksButton, coachingButton, bookingButton, closeButton;

		[SerializeField]
		private GameObject ballsPanel;

		[SerializeField]
		private Text priceLabel;

		[SerializeField]
		private Button nextButton, prevButton, selectButton, buyButton, shopCloseButton;

		[SerializeField]
		private Image ballImage;
		[SerializeField]
		private Sprite[] balls;
		private int currentBallIndex;
		
		/// <summary>
		/// The two panel closers run without null checks, so infoPanel and ballsPanel must be
		/// assigned in the inspector. Every button is optional and is skipped when unassigned.
		/// </summary>
		protected override void Awake () {
			base.Awake();
			CloseInfoPanel();
			CloseShopPanel();
			if(playButton != null)
				playButton.onClick.AddListener(SelectMode);
			if(moreGamesButton != null)
				moreGamesButton.onClick.AddListener(ShowMoreGames);
			if(rateUsButton != null)
				rateUsButton.onClick.AddListener(ShowRatingBox);
			// The settings button opens the ball shop.
			if(settingsButton != null)
				settingsButton.onClick.AddListener(ShowShop);
			if(infoButton != null)
				infoButton.onClick.AddListener(ShowInfoBox);

			// The restore button is hidden and given no listener.
			if(restoreButton != null)
					restoreButton.gameObject.SetActive(false);

			if(characterSelectionButton != null)
				characterSelectionButton.onClick.AddListener(ShowCharacterSelection);
				
			if(youtubeButton != null)
				youtubeButton.onClick.AddListener(ShowYoutubeChannel);
			if(booksButton != null)
				booksButton.onClick.AddListener(ShowBooksStore);
			if(bookingButton != null)
				bookingButton.onClick.AddListener(ShowBookingChannel);
			if(coachingButton != null)
				coachingButton.onClick.AddListener(ShowCoachingChannel);
			if(closeButton != null)
				closeButton.onClick.AddListener(CloseInfoPanel);

			if(nextButton != null)
				nextButton.onClick.AddListener(ShowNextBall);
			if(prevButton != null)
				prevButton.onClick.AddListener(ShowPrevBall);
			if(selectButton != null)
				selectButton.onClick.AddListener(BallSelected);
			if(buyButton != null)
				buyButton.onClick.AddListener(BuySelected);
			if(shopCloseButton != null)
				shopCloseButton.onClick.AddListener(CloseShopPanel);
		}

		private void SelectMode(){
			GameManager.Instance.ShowModesSelection();
		}

		private void ShowMoreGames(){
			AdsManager.ShowAd();
		}

		private void ShowRatingBox(){
			Util.OpenURL(Configs.STORE_LINK);
		}

		private void ShowShop(){
			// Starting at -1 lets ShowNextBall land on index 0, so the shop always opens on the
			// first ball. balls needs at least one sprite, or the modulo divides by zero.
			currentBallIndex = -1;
			ShowNextBall();
			ballsPanel.SetActive(true);
		}

		private void ShowNextBall(){
			// Wraps forward: with three balls, index 2 becomes (2 + 1) % 3 = 0.
			currentBallIndex = (currentBallIndex + 1) % balls.Length;
			UpdateBall(currentBallIndex);
		}

		private void ShowPrevBall(){
			// The compound assignment decrements first and then wraps: from 0 it becomes -1, which
			// is below zero, so it jumps to balls.Length - 1.
			currentBallIndex =  (currentBallIndex -= 1)<0? balls.Length-1 : currentBallIndex;
			UpdateBall(currentBallIndex);
		}

		private void UpdateBall(int index){
			ballImage.sprite = balls[index];
			// Ownership keys are one-based while the index is zero-based, so index 0 checks the
			// key ball1.
			if(PlayerPrefs.HasKey("ball" + (index + 1))){
				priceLabel.gameObject.SetActive(false);
				selectButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}else{
				priceLabel.gameObject.SetActive(true);
				selectButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
			}
		}

		private void BallSelected(){
			// Stores the zero-based index under the plain ball key, which is separate from the
			// numbered ownership keys.
			PlayerPrefs.SetInt(Constants.PLAYER_BALL_KEY, currentBallIndex);
			CloseShopPanel();
		}

		private void BuySelected(){
			// Appends .ball plus the one-based number. For index 2, SaveItem keeps the text after
			// the last dot and records ball3, which is the key UpdateBall checks in the callback.
			string productID = IAPManager.Instance.productID + ".ball" + (currentBallIndex + 1);
			print("Requesting to buy: " + productID);
			IAPManager.Instance.PurchaseNonConsumableItem(productID, () => {
				UpdateBall(currentBallIndex);
			});
		}

		private void ShowInfoBox(){
			infoPanel.SetActive(true);
		}

		private void ShowRestoreBox(){
			IAPManager.Instance.RestoreNonConsumableItem();
		}

		private void ShowCharacterSelection(){
			WidgetManager.Instance.Push(WidgetName.BasketballPlayerSelection, true, false, false);
		}

		private void ShowYoutubeChannel(){
			Util.OpenURL(Configs.YOUTUBE_LINK);
		}

		private void ShowBooksStore(){
			Util.OpenURL(Configs.BOOKSTORE_LINK);
		}

		private void ShowBookingChannel(){
			Util.OpenURL(Configs.BOOKING_LINK);
		}

		private void ShowCoachingChannel(){
			Util.OpenURL(Configs.COACHING_LINK);
		}

		private void CloseInfoPanel(){
			infoPanel.SetActive(false);
		}

		private void CloseShopPanel(){
			ballsPanel.SetActive(false);
		}
	}

}
