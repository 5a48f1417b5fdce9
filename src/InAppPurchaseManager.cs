/*
 * Scene-persistent purchase manager over EasyMobile InAppPurchasing. Store completion and failure
 * events are wrapped in a PurchaseResult, logged, sent to analytics on success, and rebroadcast
 * with the product id through the static OnFinishedPurchase delegate that reward handlers
 * subscribe to. Product lookup scans the catalogue by Id, while purchases and localized data use
 * the product Name.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMobile;

public class InAppPurchaseManager : MonoBehaviour {

    public static InAppPurchaseManager instance;

	public delegate void EventHandlerResult(bool success, string id);
	/// <summary>
	/// Shared by all instances; NotifyFinishedPurchase invokes it only when it has subscribers.
	/// </summary>
	public static EventHandlerResult OnFinishedPurchase;

	public static void NotifyFinishedPurchase(bool success, string id){
		if (OnFinishedPurchase != null)
			OnFinishedPurchase(success, id);
	}

	void OnEnable(){
		EasyMobile.InAppPurchasing.PurchaseCompleted += OnPurchaseComplete;
		EasyMobile.InAppPurchasing.PurchaseFailed += OnPurchaseFailed;
	}

	void OnDisable(){
		EasyMobile.InAppPurchasing.PurchaseCompleted -= OnPurchaseComplete;
		EasyMobile.InAppPurchasing.PurchaseFailed -= OnPurchaseFailed;
	}

	void Awake(){
        instance = this;
    }

	void Start () {
        DontDestroyOnLoad(gameObject);
	}

    public void RestorePurchases(){
        InAppPurchasing.RestorePurchases();
	}

	public void Purchase(string id){
		// Purchases are ignored until the store is initialized.
		if(!IsConnected ())
			return;

		var inapp = GetProductById(id);
		// The store is addressed by the product's Name, not its Id.
		InAppPurchasing.Purchase(inapp.Name);
	}

	void OnPurchaseFlowFinishedAction (PurchaseResult result) {

		if (result.isSuccess) {
			Debug.Log ("Product " + result.product.Id + " purchase Success");
			AnalyticsManager.instance.SendEvent("InAppPurchase","Purchased " +result.product.Id,string.Empty);
		} else {
			Debug.Log ("Product " + result.product.Id + " purchase Failed");
		}
			
		//ask for inmediate pruchase reward
		NotifyFinishedPurchase(result.isSuccess, result.product.Id);

	}

	private void OnPurchaseComplete(IAPProduct product)
	{
		PurchaseResult r = new PurchaseResult(product, true);
		OnPurchaseFlowFinishedAction(r);
	}

	private void OnPurchaseFailed(IAPProduct product)
	{
		PurchaseResult r = new PurchaseResult(product, false);
		OnPurchaseFlowFinishedAction(r);
	}

	//Booleans to product info
	public bool IsConnected () {
		return InAppPurchasing.IsInitialized ();
	}

	public List<IAPProduct> GetInAppProducts () {

		// Builds a new list on every call from the store's current product array.
		IAPProduct[] products = InAppPurchasing.GetAllIAPProducts ();
		List<IAPProduct> productList = new List<IAPProduct>();

		foreach (var  item in products) {
			productList.Add (item);
		}
		return productList;
	}

	/// <summary>
	/// Returns the first product whose Id equals id exactly, or null when none matches.
	/// </summary>
	public IAPProduct GetProductById (string id) {

		IAPProduct product = null;
		var products  = InAppPurchasing.GetAllIAPProducts ();

		foreach (var item in products) {
			if (item.Id == id) {
				product = item;
				break;
			}
		}

		return product;
	}

	public class PurchaseResult{
		public IAPProduct product;
		public bool isSuccess;

		public PurchaseResult(IAPProduct _product, bool _isSucess){
			product = _product;
			isSuccess = _isSucess;
		}
	}


}
