/*
 * Shows the player skin shop and leaves skin state to a PlayerCustomizer found in the scene during
 * Awake. Init, NextSkin and PreviousSkin each return whether the shown skin is owned.
 * UpdateButtons turns that answer into either a Use button or a Buy button with its price panel.
 */
using UnityEngine;
using eeGames.Widget;
using UnityEngine.UI;
using ALRATIX.Basketball.Managers;

namespace ALRATIX.Basketball.UI{
	public class UIPlayerSelection : Widget{

		[SerializeField]
		private Text priceLabel;
		
		[SerializeField]
		private Button nextButton, previousButton, useButton, buyButton, backButton;
		private PlayerCustomizer customizer;
		
		protected override void Awake () {
			base.Awake();
			if(customizer == null){
				customizer = FindObjectOfType<PlayerCustomizer>();
				// FindObjectOfType must find a PlayerCustomizer, since Init is called on the
				// result without a check.
				UpdateButtons(customizer.Init());
			}
			if(backButton != null)
				backButton.onClick.AddListener(BackClicked);

			if(useButton != null)
				useButton.onClick.AddListener(UseClicked);

			if(buyButton != null)
				buyButton.onClick.AddListener(BuyClicked);

			if(nextButton != null)
				nextButton.onClick.AddListener(NextSkinSelected);
				
			if(previousButton != null)
				previousButton.onClick.AddListener(PrevSkinSelected);
		}
		
		/// <summary>
		/// Resets the customizer's skin before returning to the main menu.
		/// </summary>
		private void BackClicked(){
			if(customizer!=null)
				customizer.ResetSkin();
			GameManager.Instance.ShowMainMenu();
		}

		private void UseClicked(){
			if(customizer!=null)
				customizer.UseSkin();
		}

		private void BuyClicked(){
			// The skin index is offset by four into the iOS product ID list, so skin 0 buys
			// element 4.
			string productID = IAPManager.Instance.iOSProductIDs[customizer.CurrentSkinIndex + 4];
			print("Requesting to buy: " + productID);
			IAPManager.Instance.PurchaseNonConsumableItem(productID, () => {
				UpdateButtons(true);
			});
		}
		
		private void NextSkinSelected(){
			if(customizer!=null)
				UpdateButtons(customizer.NextSkin());
		}
		
		private void PrevSkinSelected(){
			if(customizer!=null)
				UpdateButtons(customizer.PreviousSkin());
		}

		private void UpdateButtons(bool hasBought){
			if(hasBought){
				// The label's parent object is toggled, not the label itself.
				priceLabel.transform.parent.gameObject.SetActive(false);
				useButton.gameObject.SetActive(true);
				buyButton.gameObject.SetActive(false);
			}else{
				priceLabel.transform.parent.gameObject.SetActive(true);
				useButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
			}
		}

	}
}
