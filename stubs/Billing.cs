// Stand-in for the Google Play in-app billing plug-in (AndroidInAppPurchaseManager,
// BillingResult, GooglePurchaseTemplate, GoogleProductTemplate): always unpaid. Setup and product
// retrieval succeed with nothing owned, and a purchase ends not successful. The callbacks are
// public static delegate fields, so a test (and only a test) can raise a paid result itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string Title;
	public string OriginalJson;
	public string LocalizedPrice;
	public string PriceCurrencyCode;
	public bool IsOpen;
}

public class BillingResult
{
	public const int RESPONSE_OK = 0;
	public const int RESPONSE_USER_CANCELED = 1;

	public readonly int Response;
	public readonly string Message;
	public readonly GooglePurchaseTemplate Purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase = null)
	{
		Response = response;
		Message = message;
		Purchase = purchase;
	}

	public bool IsSuccess {
		get { return Response == RESPONSE_OK; }
	}
}

/// <summary>
/// What the store knows: products (none listed here) and purchases owned (none unless a test adds
/// one).
/// </summary>
public class BillingInventory
{
	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate> ();
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate> ();

	public bool IsProductPurchased (string sku)
	{
		return Purchases.Exists (p => p.SKU == sku);
	}
}

public class AndroidInAppPurchaseManager : SA.Common.Pattern.Singleton<AndroidInAppPurchaseManager>
{
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;
	public static Action<BillingResult> ActionProductPurchased;

	static AndroidInAppPurchaseManager ()
	{
		// A reset engine stands for a fresh start of the app: nothing subscribed then.
		Engine.Resetting += delegate {
			ActionBillingSetupFinished = null;
			ActionRetrieveProducsFinished = null;
			ActionProductPurchased = null;
		};
	}

	public static AndroidInAppPurchaseManager Client {
		get { return Instance; }
	}

	public readonly BillingInventory Inventory = new BillingInventory ();

	/// <summary>
	/// Setup succeeds at once.
	/// </summary>
	public void Connect ()
	{
		Debug.Log ("[Billing] Connected to the store");
		Raise (ActionBillingSetupFinished, new BillingResult (BillingResult.RESPONSE_OK, "Setup successful."));
	}

	/// <summary>
	/// Succeeds on the next frame: the game subscribes to the result only after this call.
	/// </summary>
	public void RetrieveProducDetails ()
	{
		Debug.Log ("[Billing] Retrieving product details");
		BillingFrameRunner.NextFrame (delegate {
			Raise (ActionRetrieveProducsFinished, new BillingResult (BillingResult.RESPONSE_OK, "Inventory refresh done."));
		});
	}

	/// <summary>
	/// Nothing can be paid here: the purchase ends at once, not successful.
	/// </summary>
	public void Purchase (string sku)
	{
		Debug.Log ("[Billing] Purchase of " + sku + " not completed: payments are not available");
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate ();
		purchase.SKU = sku;
		Raise (ActionProductPurchased, new BillingResult (BillingResult.RESPONSE_USER_CANCELED, "Purchase not completed.", purchase));
	}

	static void Raise (Action<BillingResult> action, BillingResult result)
	{
		if (action != null) {
			action (result);
		}
	}
}

/// <summary>
/// Runs the billing results that come on a later frame, from a hidden kept object.
/// </summary>
internal class BillingFrameRunner : MonoBehaviour
{
	static BillingFrameRunner runner;
	static readonly List<Action> pending = new List<Action> ();

	internal static void NextFrame (Action action)
	{
		if (runner == null) {
			// None yet, or the engine was reset: what was pending belonged to the old objects.
			pending.Clear ();
			GameObject go = new GameObject ("BillingFrameRunner");
			go.hideFlags |= HideFlags.HideAndDontSave;
			DontDestroyOnLoad (go);
			runner = go.AddComponent<BillingFrameRunner> ();
		}
		pending.Add (action);
	}

	void Update ()
	{
		Action[] due = pending.ToArray ();
		pending.Clear ();
		foreach (Action action in due) {
			try {
				action ();
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}
	}
}
