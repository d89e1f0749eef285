/*
 * Connects a Unity game to Google Play in-app billing running in the Android activity. Public
 * methods forward requests over JNI to Unity's current activity, which is first given this
 * GameObject's name. The private lowercase handlers receive string results, parse them where
 * needed and pass them on to the public Action fields. Initialize must run before a price result
 * arrives, because it stores the SKU list that onRecivedSKUPrice matches prices against. Instance
 * finds or creates one object that persists across scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VelrovoGoogleIAB : MonoBehaviour {
	
	
	#region // PUBLIC MEMBER
	
	// PUBLIC SETTING
	public string GAME_ID = "0000";
	public string FREE_GAME = "0";
	public string CHARGE_GAME = "1";
	
	// PUBLIC CALLBACK ACTION
	public Action<string> OnPurchaseStart = delegate{};
	/// <summary>
	/// Every callback starts as an empty delegate, so the handlers can invoke it without a null
	/// check even when nothing has subscribed.
	/// </summary>
	public Action<int> OnSetupFinished = delegate{};
	public Action<int> OnError = delegate{};
	public Action<string> OnPurchaseFinished = delegate{};
	public Action<string> OnMessage = delegate{};
	public Action<string> OnRecivedSKUPrice = delegate{};
	public Action<string> OnRecoveryPurchaseStart = delegate{};
	public Action OnInitializedEndSetup = delegate{};
	
	// BILLING_RESPONSE_RESULT : Result code from Google Play IAB
	public static int BILLING_RESPONSE_RESULT_OK 					= 0;
	public static int BILLING_RESPONSE_RESULT_USER_CANCELED 		= 1;
	public static int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE 	= 3;
	public static int BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE 		= 4;
	public static int BILLING_RESPONSE_RESULT_DEVELOPER_ERROR 		= 5;
	public static int BILLING_RESPONSE_RESULT_ERROR 				= 6;
	public static int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED 	= 7;
	public static int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED 		= 8;
	
	// IABHerperError Extra : Sending by 'onError()' callback
	public static int IABHELPER_ERROR_BASE			= -1000;
	public static int IABHELPER_REMOTE_EXCEPTION	= -1001;
	public static int IABHELPER_BAD_RESPONSE		= -1002;
	public static int IABHELPER_VERIFICATION_FAILED	= -1003;
	public static int IABHELPER_SEND_INTENT_FAILED	= -1004;
	public static int IABHELPER_USER_CANCELLED		= -1005;
	public static int IABHELPER_UNKNOWN_PURCHASE_RESPONSE	= -1006;
	public static int IABHELPER_MISSING_TOKEN 				= -1007;
	public static int IABHELPER_UNKNOWN_ERROR 				= -1008;
	public static int IABHELPER_SUBSCRIPTIONS_NOT_AVAILABLE = -1009;
	public static int IABHELPER_INVALID_CONSUMPTION 		= -1010;
	public static int IABHELPER_ERROR_RECOVERY_PURCHASE		= -1011;
	
	// INTENT PARAMS STRING
	public static string RESPONSE_CODE 						= "RESPONSE_CODE";
	public static string RESPONSE_GET_SKU_DETAILS_LIST 		= "DETAILS_LIST";
	public static string RESPONSE_BUY_INTENT 				= "BUY_INTENT";
	public static string RESPONSE_INAPP_PURCHASE_DATA 		= "INAPP_PURCHASE_DATA";
	public static string RESPONSE_INAPP_SIGNATURE 			= "INAPP_DATA_SIGNATURE";
	public static string RESPONSE_INAPP_ITEM_LIST 			= "INAPP_PURCHASE_ITEM_LIST";
	public static string RESPONSE_INAPP_PURCHASE_DATA_LIST 	= "INAPP_PURCHASE_DATA_LIST";
	public static string RESPONSE_INAPP_SIGNATURE_LIST 		= "INAPP_DATA_SIGNATURE_LIST";
	public static string INAPP_CONTINUATION_TOKEN 			= "INAPP_CONTINUATION_TOKEN";
	
	
	/**
	 * GETTER INSTANCE
	 */
	public static VelrovoGoogleIAB Instance{
		get{ 
			if( null == _instance){
				// INSTANCE
				_instance = FindObjectOfType<VelrovoGoogleIAB>();
				// If the scene has no component, a GameObject named "VelrovoGoogleIAB" is created.
				// DontDestroyOnLoad keeps it alive after scene changes, so the name sent to Java
				// still points to a live object.
				if( !_instance ){
					// IF NOT AVAILABLE IT , CREATE GAMEOBJECT AND AS 'MOBIRIGGOOGLEIAB'
					GameObject newGameObject = new GameObject();
					newGameObject.name = "VelrovoGoogleIAB";
					_instance = newGameObject.AddComponent(typeof(VelrovoGoogleIAB)) as VelrovoGoogleIAB;
					DontDestroyOnLoad(newGameObject);
				}
			}
			
			return _instance;
		}
	}
	#endregion
	
	#region // PRIVATE MEMBER
	private static VelrovoGoogleIAB _instance;
	private AndroidJavaClass  unityJavaActClass 		= null;
	private AndroidJavaObject unityJavaObject 			= null;
	private AndroidJavaObject velrovoGoogleJavaObject 	= null;
	private string[] skuCodes;
	public Dictionary<string, string> itemPrices = new Dictionary<string, string>();
	#endregion
	void Awake(){
		// Attaches the current thread to the Java VM before any AndroidJavaClass or
		// AndroidJavaObject call is made from this component.
		AndroidJNI.AttachCurrentThread();
	}
	#region // PRIVATE METHOD
	/// <summary>
	/// Caches the activity object on first use. The listener name is sent only then, so renaming
	/// the GameObject later is not passed on to Java.
	/// </summary>
	private AndroidJavaObject GetVelrovoGoogleJavaObject(){
		// RETURN ANDROID JNI INTERFACE
		if( null == velrovoGoogleJavaObject ){
			unityJavaActClass 		= new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			velrovoGoogleJavaObject = unityJavaActClass.GetStatic<AndroidJavaObject>("currentActivity");
			velrovoGoogleJavaObject.Call("SetEventListenerObjectName", new object[]{ gameObject.name});
		}
		
		return velrovoGoogleJavaObject;
	}
	
	#endregion
	
	#region 	// START VELROVO GOOGLE IAB 
	/**
	 * START INITIALIZE VELROVO GOOGLE IN APP BILLING
	 * Why want to use in app billing you need to start server and get 'public key' because you can verify it(sdk connect your server to verify signature. or you have to do in your game)
	 */
	public void Initialize(int gameID, bool isFreeGame, bool isDebugMode, string itemCodes, bool isUseVerifySvr){

		// Keeps the codes in their given order, for example "gem10,gem50" gives ["gem10","gem50"].
		// The price handler relies on this order to pair codes with prices by index.
		skuCodes = itemCodes.Split(',');

		// The method name string must match the Java method exactly. The game ID is converted to a
		// string, and the raw comma-separated code list is also passed on.
		GetVelrovoGoogleJavaObject ().Call ("Initilaize",  
           gameID.ToString(),
           isFreeGame,            
           isDebugMode,            
           itemCodes,	
           isUseVerifySvr);
	}

	public void CheckRecoveryPurchase(){
		GetVelrovoGoogleJavaObject ().Call ("CheckRecoveryPurchase");
	}
	
	public void PurchaseItem(string itemCode){
		GetVelrovoGoogleJavaObject().Call("PurchaseItem",itemCode);	
	}

	public void RequestItemPrice(){
		GetVelrovoGoogleJavaObject().Call("RequestSKUPrices");	
	}
	#endregion // END VELROVO GOOGLE IAB
	
	#region // CALLBACK FAMOUS BILLING CLIENT EVENT
	
	// START RECOVERY PURCHASE
	private void onRecoveryPurchaseStart(string itemCode){
		this.OnRecoveryPurchaseStart(itemCode);
	}	

	// CALLBACK INITIALZE FINISHED
	private void onSetupFinished(string resultCode){
		// int.Parse throws on a non-numeric payload. The parsed value can be compared with the
		// BILLING_RESPONSE_RESULT constants.
		this.OnSetupFinished(int.Parse(resultCode));
	}

	// CALLBACK RECEIVED SKU PRICES
	private void onRecivedSKUPrice(string skuPricese){
		Debug.Log (skuPricese);
		// Prices are split on '@' and matched to codes by position. For example, "$0.99@$4.99"
		// with codes gem10,gem50 sets itemPrices["gem10"]="$0.99" and itemPrices["gem50"]="$4.99".
		// Fewer prices than codes throws IndexOutOfRangeException, and repeated codes overwrite
		// earlier entries.
		string[] prices = skuPricese.Split ('@');
		for (int i = 0; i < skuCodes.Length; i++) {
			itemPrices[ skuCodes[ i]] = prices[i];
		}
		// Listeners receive the unsplit payload, not the dictionary.
		this.OnRecivedSKUPrice(skuPricese);
	}
	
	// CALLBACK START BILLING CLIENT
	private void onPurchaseStart(string itemCode){
		this.OnPurchaseStart(itemCode);
	}
	
	// CALLBACK FOR BILLING CLIENT EVENT ERROR
	private void onError(string errorCode){
		// The code is parsed like the setup result and may be a billing response or a negative
		// helper code.
		this.OnError(int.Parse(errorCode));
	}
	
	// CALLBACK BILLING CLIENT IS FINISHED
	private void onPurchaseFinished(string skuID){
		this.OnPurchaseFinished(skuID);
	}
	
	/**
	 CALLBACK will sending to MESSAGE

	 */
	private void onMessage(string messageWhat){
		this.OnMessage(messageWhat);
	}
	#endregion // CALLBACK FAMOUS BILLING CLIENT EVENT
}
