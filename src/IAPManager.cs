using UnityEngine;
using Prime31;

public class IAPManager : MonoBehaviour
{

	public string productID;
	public string[] iOSProductIDs;
	public string[] androidSKUs;

	// Singleton instance.
	private static IAPManager _instance;
    
	/// <summary>
	/// Gets the singleton instance.
	/// </summary>
	/// <value>The instance.</value>
	public static IAPManager Instance
	{
		get{return _instance;}
	}
	void Awake()
	{
		_instance = this;
	}
	
	void Start()
	{
		var key = @"your public key from the Android developer portal here";
		var key64 = @"YOUR_ANDROID_PUBLIC_KEY";

		IAP.init( key64 );
		
		// request the product data so we can display localized prices/currency
		IAP.requestProductData( iOSProductIDs, androidSKUs, productList =>
		{
		    Debug.Log( "Product list received!!!" );
		    Utils.logObject( productList );
		});
	}
	
	#region Purchase product
	/// <summary>
	/// Purchase the noncomsumable product, when it is successfully purchased, don't forget to save it using PlayerPrefs
	/// </summary>
	/// <param name='id'>
	/// Product ID.
	/// </param>
	/// <param name='callback'>
	/// Invoked after a successful purchase.
	/// </param>
	public void PurchaseNonConsumableItem(string id, System.Action callback)
	{
		var productId = id;
		IAP.purchaseNonconsumableProduct(productId, ( didSucceed, error ) =>
			{
			Debug.Log( "purchasing product " + productId + " result: " + didSucceed );
			if(didSucceed){
					// save puchase record or content restore here
				SaveItem(id);
				if(callback!=null)
					callback();
			}else{
				Debug.Log("Purchased Failed");
				}
			});
	}
	#endregion
	#region Restore product
	/// <summary>
	/// Restore noncomsumable product, after this method, requery the original item that had been purchased.
	/// </summary>
	public void RestoreNonConsumableItem()
	{
		IAP.restoreCompletedTransactions(productId =>
		{
			Debug.Log( "restored purchased product: " + productId );
			SaveItem(productId);
			PlayerPrefs.Save();
			PlayerPrefs.Save();
		});
	}
	#endregion

	/// <summary>
	/// Stores a bought or restored item under the key the shops read: a ball under its own name, a kit as its body.
	/// </summary>
	private void SaveItem(string id)
	{
		var arr = id.Split('.');
		var itemIndex = arr[arr.Length-1];
		if(itemIndex.Contains("ball")){
			PlayerPrefs.SetInt(itemIndex, 0);
		}else if(itemIndex.Equals("orangekit")){
			PlayerPrefs.SetInt(ALRATIX.Basketball.Utils.Constants.PLAYER_BODY_KEY+1, 0);
		}else if(itemIndex.Equals("greenkit")){
			PlayerPrefs.SetInt(ALRATIX.Basketball.Utils.Constants.PLAYER_BODY_KEY+2, 0);
		}else if(itemIndex.Equals("redkit")){
			PlayerPrefs.SetInt(ALRATIX.Basketball.Utils.Constants.PLAYER_BODY_KEY+3, 0);
		}
		PlayerPrefs.Save();
	}
}
