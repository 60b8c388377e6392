/*
 * Drives a manual test screen for the GoogleIAB billing calls. Each frame Update polls eight
 * on-screen buttons and turns a click into a call on the static GoogleIAB API, using the public
 * key field for setup and the text field's contents as the product id. Results come back later
 * through static GoogleIABManager events, which this component subscribes to only while enabled.
 * Most requests and every result are written as a coloured line to the shared TestConsole.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Command_Test_IAB : MonoBehaviour 
{
	public I_GUI_Button startBilling;

	public I_GUI_Button startPushare;

	public I_GUI_Button startConsume;

	public I_GUI_Button startGetInfo;

	public I_GUI_Button closeBilling;

	public I_GUI_Button butSetAutoVerify;

	public I_GUI_Button butEnableLogging;

	public I_GUI_Button butSubscriptionsSupported;

	public I_GUI_TextField textField;
	
	/// <summary>
	/// Passed unchanged to GoogleIAB.init when the billing button is clicked; it stays empty unless
	/// set in the Inspector.
	/// </summary>
	public string key = string.Empty;

	/// <summary>
	/// Local copies of the two plugin switches, both starting true; each toggle flips its copy
	/// first and then sends the new value, so the first click sends false.
	/// </summary>
	private bool isAvtoVerifySignatures = true;
	private bool isEnableLogging = true;

	public  delegate void ResultPurchaseEvent(bool result);

	/// <summary>
	/// Buttons are checked independently in a fixed order, so if several report a click in the same
	/// frame, every matching action runs, billing setup first.
	/// </summary>
	void Update()
	{		
		if(startBilling.isClickButton())
		{
			StartBilling();
		}
		if(startPushare.isClickButton())
		{
			StartPushare();
		}
		
		if(startConsume.isClickButton())
		{
			StartConsume();
		}
		
		if(startGetInfo.isClickButton())
		{
			StartGetInfo();
		}		
		
		if(closeBilling.isClickButton())
		{
			CloseBilling();
		}	
				
		if(butSetAutoVerify.isClickButton())
		{
			SetAutoVerifySignatures();
		}
		
		if(butEnableLogging.isClickButton())
		{
			EnableLogging();
		}
		
		if(butSubscriptionsSupported.isClickButton())
		{
			PrintSubscriptionsSupported();
		}
	}

	/// <summary>
	/// These eight subscriptions must stay paired with the removals in OnDisable; the events are
	/// static, so a handler left attached would keep this instance receiving callbacks after it is
	/// disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += 			billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += 		billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent += 			purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += 			purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += 	consumePurchaseSucceededEvent;		
		GoogleIABManager.consumePurchaseFailedEvent += 		consumePurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += 	QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += 		QueryInventoryFailedEvent;
	}
	
	void OnDisable()
	{
		GoogleIABManager.billingSupportedEvent -= 			billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= 		billingNotSupportedEvent;
		GoogleIABManager.purchaseSucceededEvent -= 			purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= 			purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= 	consumePurchaseSucceededEvent;		
		GoogleIABManager.consumePurchaseFailedEvent -= 		consumePurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= 	QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= 		QueryInventoryFailedEvent;
	}
	
	private void StartBilling()
	{		
		GoogleIAB.init( key );
	}
	
	private void StartPushare()
	{
		// The text field is read at click time, and whatever id is typed is sent as it stands.
		GoogleIAB.purchaseProduct( textField.text );		
		TestConsole.i.Add("запрос покупки, id ="+textField.text);
	}
	
	private void StartConsume()
	{
		GoogleIAB.consumeProduct( textField.text );		
		TestConsole.i.Add("запрос использования, id ="+textField.text);
	}
	
	private void StartGetInfo()
	{
		// The inventory query takes an array of ids; here that array always holds the single id
		// from the text field.
		GoogleIAB.queryInventory( new string[] {textField.text} );
		TestConsole.i.Add("запрос информации, id ="+textField.text);
	}
	
	private void CloseBilling()
	{
		GoogleIAB.unbindService();
		TestConsole.i.Add("команда закрыть билинг отправлена",Color.blue);
	}
	
	private void SetAutoVerifySignatures()
	{
		isAvtoVerifySignatures = !isAvtoVerifySignatures;
		GoogleIAB.setAutoVerifySignatures(isAvtoVerifySignatures);
		TestConsole.i.Add("команда сменить авто сигнатуру на -"+isAvtoVerifySignatures,Color.blue);
	}
	
	private void EnableLogging()
	{
		isEnableLogging = !isEnableLogging;
		GoogleIAB.enableLogging(isEnableLogging);
		TestConsole.i.Add("команда сменить Enable Logging на -"+isEnableLogging,Color.blue);
	}
	
	private void PrintSubscriptionsSupported()
	{
		// Read synchronously, unlike the other results, which arrive through events.
		var subscriptionSupported =	GoogleIAB.areSubscriptionsSupported() ;
		TestConsole.i.Add("состояние Subscriptions = "+subscriptionSupported);
	}
		


	void billingNotSupportedEvent (string obj)
	{
		TestConsole.i.Add("провал биллинг",Color.red);
		TestConsole.i.Add("Причина - "+obj,Color.red);
	}

	void billingSupportedEvent ()
	{
		TestConsole.i.Add("успех биллинг",Color.green);
	}

	void purchaseSucceededEvent (GooglePurchase obj)
	{
		TestConsole.i.Add("успех покупки",Color.green);
	}

	void purchaseFailedEvent (string obj)
	{
		TestConsole.i.Add("провал покупки",Color.red);
		TestConsole.i.Add("Причина - "+obj,Color.red);
	}

	void consumePurchaseSucceededEvent (GooglePurchase obj)
	{
		TestConsole.i.Add("успех использования",Color.green);
	}

	void consumePurchaseFailedEvent (string obj)
	{
		TestConsole.i.Add("провал использования",Color.red);
		TestConsole.i.Add("Причина - "+obj,Color.red);
	}

	void QueryInventoryFailedEvent (string errorMessage)
	{
		TestConsole.i.Add("провал запроса информации о товарах",Color.red);
		TestConsole.i.Add("Причина - "+errorMessage,Color.red);
	}

	/// <summary>
	/// Only the SKU details in the second list are logged, one line each with title and price; the
	/// purchases in the first list are ignored.
	/// </summary>
	void QueryInventorySucceededEvent (List<GooglePurchase> op1, List<GoogleSkuInfo> op2)
	{
		TestConsole.i.Add("успех запроса информации о товарах",Color.green);
		foreach(var current in op2)
		{
			TestConsole.i.Add(string.Format("имя товара = {0} , цена товара = {1}",current.title,current.price));
		}
	}
}
