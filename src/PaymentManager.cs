/*
 * Routes in-app purchases to one of three stores picked by configuration: OpenIAB, Google billing
 * or the au market helper. Each path shows the wait dialog while a purchase runs and ends in
 * ConsumeEmerald, which hands a product number, purchase JSON and signature to the ShopManager
 * object. Product numbers are indexes into productIdentifiers. Start initializes the chosen store,
 * and for OpenIAB it subscribes handlers that OnDestroy removes.
 */
using UnityEngine;
using System.Collections;
using System;
using OnePF;

public class PaymentManager : MonoSingleton<PaymentManager>  {
	/// <summary>
	/// Product number credited by the OpenIAB handlers, which pass it instead of deriving one from
	/// the purchase; the Google path sets it to 0.
	/// </summary>
	public int buy_item_no;
	
	public GameObject 	_dialogConfirm		;
	public GameObject 	_dialogComplete		;
	public GameObject 	_dialogWait			;
	public GameObject 	_dialogError		;
	public GameObject 	_dialogRestoreComplete;
    public GameObject   _dialogNotPurchase  ;
    public GameObject   _dialogNotBilling  ;

	public int 	_ios_purchase_mode;
	public int 	_android_purchase_mode;
	public int 	_storekitStatus;
	/// <summary>
	/// Set by the Google billing events; while it is false, BuyEmerald on the Google path shows the
	/// not-billing dialog instead of buying.
	/// </summary>
	public bool _billingOK           = false;
	
	public AuMarketHelper auMarketHelper;
	
	// openiabのinit完了状態
	public static bool isAppPassReady = false;
	
	/// <summary>
	/// Static, so OpenIAB.init runs once per process even if Start runs again, while the event
	/// handlers are still added on every Start.
	/// </summary>
	public static bool openIabInitialized = false;
	
	public Purchase openIABCurrentPurchase;

	/// <summary>
	/// Each id's position is its product number for BuyEmerald, GetProductNumnber and
	/// ConsumeEmerald; Start queries inventory with its own list of the same ids.
	/// </summary>
	private string[] productIdentifiers = 
	{
		"com.pellevo.dragonfang.emerald01",		// 0
		"com.pellevo.dragonfang.emerald06",		// 1
		"com.pellevo.dragonfang.emerald12",		// 2
        "com.pellevo.dragonfang.emerald30",      // 3
		"com.pellevo.dragonfang.emerald60",		// 4
		"com.pellevo.dragonfang.emerald85",		// 5
		"com.pellevo.dragonfang.pack01",			// 6
		"com.pellevo.dragonfang.pack02",			// 7
		"com.pellevo.dragonfang.pack03",			// 8
		"com.pellevo.dragonfang.pack_sp01",		// 9
		"com.pellevo.dragonfang.pack_sp02",		// 10
		"com.pellevo.dragonfang.pack_sp03",		// 11
		"com.pellevo.dragonfang.pack_sp04",		// 12
		"com.pellevo.dragonfang.pack_sp05",		// 13
	};
	private string my_public_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	public string GetProductID(int no){
		return productIdentifiers[no];
	}

	
	/// <summary>
	/// Linear search: for example, the pack01 id returns 6 and an unlisted id returns -1, while a
	/// null target throws NullReferenceException.
	/// </summary>
	public int GetProductNumnber(string target){
		for (int i = 0; i < productIdentifiers.Length; i++) {
			if (target.Equals(productIdentifiers[i])) {
				return i;
			}
		}
		return -1;
	}
	
	void Start(){
		DontDestroyOnLoad(this);

		string[] productIds = {
			"com.pellevo.dragonfang.emerald01",
			"com.pellevo.dragonfang.emerald06",
			"com.pellevo.dragonfang.emerald12",
	        "com.pellevo.dragonfang.emerald30",
			"com.pellevo.dragonfang.emerald60",
	        "com.pellevo.dragonfang.emerald85",


			"com.pellevo.dragonfang.pack01",
			"com.pellevo.dragonfang.pack02",
			"com.pellevo.dragonfang.pack03",
			"com.pellevo.dragonfang.pack_sp01",
			"com.pellevo.dragonfang.pack_sp02",
			"com.pellevo.dragonfang.pack_sp03",
			"com.pellevo.dragonfang.pack_sp04",
			"com.pellevo.dragonfang.pack_sp05",
		};

		// AppPass selects OpenIAB; otherwise Google billing is used unless SmartPass selects the
		// au market helper. BuyEmerald repeats the same checks.
		if (Configure.GetBool ("AppPass", false)) {

			if (!openIabInitialized) {
			// Openのみ本番でもTestPasswordのコードを生かしたいので
			// ビルドオプション化しての判定をやめる
			string productKey = "YOUR_APPPASS_STORE_PUBLIC_KEY";
			string developPackageName = "com.mobiroo.xgen";
			
			Options opts = new Options();
			// 自動verifyを無効化する
			opts.verifyMode = OptionsVerifyMode.VERIFY_SKIP;
			opts.storeKeys = new System.Collections.Generic.Dictionary<string, string> {
				{ developPackageName, productKey }
			};
			
			OpenIAB.enableDebugLogging(true);
			OpenIAB.init(opts);
				openIabInitialized = true;
			}
			
			OpenIABEventManager.billingSupportedEvent += OnOpenIABBillingSupported;
			OpenIABEventManager.billingNotSupportedEvent += OnOpenIABBillingNotSupported;
			OpenIABEventManager.queryInventorySucceededEvent += OnOpenIABQueryInventorySucceeded;
			OpenIABEventManager.queryInventoryFailedEvent += OnOpenIABQueryInventoryFailed;
			OpenIABEventManager.purchaseSucceededEvent += OnOpenIABPurchaseSucceeded;
			OpenIABEventManager.purchaseFailedEvent += OnOpenIABPurchaseFailed;
			OpenIABEventManager.consumePurchaseSucceededEvent += OnOpenIABConsumePurchaseSucceeded;
			OpenIABEventManager.consumePurchaseFailedEvent += OnOpenIABConsumePurchaseFailed;

		} else if (!Configure.GetBool("SmartPass",false)) {
	        //リストア時にインベントリのセットアップを行う
	        GoogleIAB.init(my_public_key);
	        GoogleIAB.enableLogging(false);
	        GoogleIAB.setAutoVerifySignatures(true);
			// ERROR mode makes the listener credit every Purchased item this startup query
			// returns.
			_android_purchase_mode = (int)PaymentManager.purchase_mode.ERROR;
			GoogleIAB.queryInventory(productIds);
		} else {
			auMarketHelper.Init(auMarketListener);
		}
	}

	protected override void OnDestroy() {
		// Only the OpenIAB handlers are removed here; the listener component's OnDisable removes
		// the Google ones.
		if (Configure.GetBool ("AppPass", false)) {
			OpenIABEventManager.billingSupportedEvent -= OnOpenIABBillingSupported;
			OpenIABEventManager.billingNotSupportedEvent -= OnOpenIABBillingNotSupported;
			OpenIABEventManager.queryInventorySucceededEvent -= OnOpenIABQueryInventorySucceeded;
			OpenIABEventManager.queryInventoryFailedEvent -= OnOpenIABQueryInventoryFailed;
			OpenIABEventManager.purchaseSucceededEvent -= OnOpenIABPurchaseSucceeded;
			OpenIABEventManager.purchaseFailedEvent -= OnOpenIABPurchaseFailed;
			OpenIABEventManager.consumePurchaseSucceededEvent -= OnOpenIABConsumePurchaseSucceeded;
			OpenIABEventManager.consumePurchaseFailedEvent -= OnOpenIABConsumePurchaseFailed;
		}
	}

	public bool GoogleIABInit(){
	
		return true;	
	}
	
	public void BuyEmerald( int no ){
		if (Configure.GetBool ("AppPass", false)) {
			buy_item_no = no;
			// The number is stored because the OpenIAB purchase callbacks credit buy_item_no
			// rather than the purchased product id.
			StartCoroutine(BuyEmeraldAppPass(no));
		} else if (!Configure.GetBool ("SmartPass", false)) {
			if( _billingOK ){
				buy_item_no = 0;
				_dialogWait.SetActive(true);		
				// NORMAL stops the listener from crediting inventory results, so the
				// purchase-succeeded event credits this buy by product id.
				_android_purchase_mode = (int)PaymentManager.purchase_mode.NORMAL;
				GoogleIAB.purchaseProduct(productIdentifiers[no]);
			}else{
				_dialogNotBilling.SetActive(true);		
			}
		} else {
	        auMarketHelper.BuyItem(no);
			_dialogWait.SetActive(true);
		}
		
	}

	/// <summary>
	/// The listener compares these as ints with greater-than, so their order matters.
	/// </summary>
	public enum purchase_mode {
		NORMAL			=	0,
		ERROR			,
		RECOVER			,		
		
	};
	
	/// <summary>
	/// Yields once per frame until isAppPassReady is true before starting the OpenIAB purchase. The
	/// wait dialog stays up for the purchase-failed or consume handlers to hide.
	/// </summary>
	public IEnumerator BuyEmeraldAppPass(int no) {
		WindowManager.LockScreen();
		_dialogWait.SetActive(true);
		
		while(!isAppPassReady)
		{
			yield return 0;
		}
		OpenIAB.purchaseProduct(productIdentifiers[no]);
		WindowManager.UnlockScreen();		
	}

	// emerald数を加算する
	public void ConsumeEmerald(int no,string infojson,string signature){
		// Finds the active object named ShopManager on each call and passes all three values to
		// its plusEmerald.
		GameObject.Find("ShopManager").GetComponent<ShopManager>().plusEmerald(no,infojson,signature);					
	}
	
	#region Au Market
	/// <summary>
	/// ERROR is checked before CANCEL. Any other message must be a newline-separated product
	/// number, purchase JSON and signature, so "3\nJSON\nSIG" credits product 3. Fewer than three
	/// lines throws IndexOutOfRangeException, and a non-numeric first line throws FormatException.
	/// </summary>
	void auMarketListener(string message)
	{
		if( message.Contains("ERROR") )
		{
		        _dialogWait.SetActive(false);
		        _dialogError.SetActive(true);

		} else if( message.Contains("CANCEL") ) {
	    	_dialogWait.SetActive(false);
	    } else {
			string[] param = message.Split('\n');
			_dialogWait.SetActive(false);
			ConsumeEmerald(int.Parse(param[0]), param[1], param[2]);
		}
	} // End. auMarketListener
	#endregion
	
	#region OpenIAB Callback related functions

	void OnOpenIABBillingSupported() {
		Configure.Log("OpenIabLog", "billingSupportedEvent");
		// Once billing is supported, an inventory query lets the succeeded handler credit any
		// purchases already owned.
		OpenIAB.queryInventory();
	}
	
	void OnOpenIABBillingNotSupported( string error ) {
		Configure.Log("OpenIabLog", "billingNotSupportedEvent: " + error);
		CommonDialog.Instance.Open (StringManager.GetString ("System:ERROR"), StringManager.GetString ("System:PAYMENT_NOT_SUPPORTED_BODY"), null);
	}
	
	void OnOpenIABQueryInventorySucceeded( Inventory inventory ) {
		Configure.Log("OpenIabLog", "queryInventorySucceededEvent: " + inventory);
		
		if (inventory == null) {
			return;
		}
		// Only the first purchase is credited, because of the break, and it is credited as
		// buy_item_no rather than by its own product id.
		foreach (Purchase p in inventory.GetAllPurchases()) {
			openIABCurrentPurchase = p;
			// openIABで取得できるデータはNGU側のデータに比べ「order_id」がなくなっているのでoriginalJsonで補填している
			ConsumeEmerald(buy_item_no, p.OriginalJson, p.Signature);
			break;
		}
	}
	
	void OnOpenIABQueryInventoryFailed( string error ) {
		Configure.Log("OpenIabLog", "queryInventoryFailedEvent: " + error);
		CommonDialog.Instance.Open (StringManager.GetString ("System:ERROR"), StringManager.GetString ("System:PAYMENT_QUERY_INVENTORY_FAILED"), null);
	}
	
	void OnOpenIABPurchaseSucceeded( Purchase purchase ) {
		Configure.Log("OpenIabLog", "purchaseSucceededEvent: " + purchase);
		openIABCurrentPurchase = purchase;
		// openIABで取得できるデータはNGU側のデータに比べ「order_id」がなくなっているのでoriginalJsonで補填している
		ConsumeEmerald(buy_item_no, purchase.OriginalJson, purchase.Signature);
	}
	
	void OnOpenIABPurchaseFailed( int errorCode, string errorMessage ) {
		// A failed purchase only hides the wait dialog and logs; no error dialog is shown.
		_dialogWait.SetActive(false);		
		Configure.Log("OpenIabLog", "purchaseFailedEvent: " + errorMessage);
	}
	
	void OnOpenIABConsumePurchaseSucceeded( Purchase purchase ) {
		Configure.Log("OpenIabLog", "consumePurchaseSucceededEvent: " + purchase);
		_dialogWait.SetActive(false);				
	}
	
	void OnOpenIABConsumePurchaseFailed( string error ) {
		Configure.Log("OpenIabLog", "consumePurchaseFailedEvent: " + error);
		_dialogWait.SetActive(false);
		CommonDialog.Instance.Open (StringManager.GetString ("System:ERROR"), StringManager.GetString ("System:PAYMENT_CONSUME_PURCHASE_FAILED"), null);
	}
	#endregion
	
}
