using System;
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;
using Xunit;

// A billing component placed in the scene before anything touches VelrovoGoogleIAB.Instance.
public class PlacedBilling
{
	/// <summary>
	/// AddComponent runs the component's Awake, if it has one, before returning.
	/// </summary>
	public readonly VelrovoGoogleIAB placed = new GameObject { name = "Billing" }.AddComponent (typeof(VelrovoGoogleIAB)) as VelrovoGoogleIAB;
}

// Each test uses item codes of its own, as the stand-in's activity is shared.
public class BillingTests : IClassFixture<PlacedBilling>
{
	private readonly PlacedBilling scene;
	private readonly VelrovoGoogleIAB billing = VelrovoGoogleIAB.Instance;
	private readonly List<string> heard = new List<string>();

	public BillingTests(PlacedBilling scene)
	{
		this.scene = scene;
		// The component is shared, so these handlers replace the ones the previous test instance
		// set.
		billing.OnSetupFinished = resultCode => heard.Add ("setup " + resultCode);
		billing.OnRecivedSKUPrice = skuPrices => heard.Add ("prices " + skuPrices);
		billing.OnPurchaseStart = itemCode => heard.Add ("start " + itemCode);
		billing.OnPurchaseFinished = itemCode => heard.Add ("finished " + itemCode);
		billing.OnRecoveryPurchaseStart = itemCode => heard.Add ("recovery " + itemCode);
		billing.OnError = errorCode => heard.Add ("error " + errorCode);
		billing.OnMessage = message => heard.Add ("message " + message);
	}

	[Fact]
	public void InstanceReusesThePlacedComponent()
	{
		Assert.Same (scene.placed, VelrovoGoogleIAB.Instance);
		Assert.Same (VelrovoGoogleIAB.Instance, VelrovoGoogleIAB.Instance);
	}

	[Fact]
	public void SetupFinishesWithItsResultCode()
	{
		billing.Initialize (1, false, true, "setup1,setup2", false);
		Assert.Equal (new[] { "setup 0" }, heard);
	}

	[Fact]
	public void PricesAreMatchedToItemCodesByPosition()
	{
		UnityPlayer.currentActivity.prices["price1"] = "0.99";
		UnityPlayer.currentActivity.prices["price2"] = "3.99";
		billing.Initialize (1, false, true, "price1,price2", false);
		billing.RequestItemPrice();
		Assert.Equal ("0.99", billing.itemPrices["price1"]);
		Assert.Equal ("3.99", billing.itemPrices["price2"]);
		// heard[0] is "setup 0". The prices arrive joined by '@' in the order of the item codes
		// given to Initialize.
		Assert.Equal ("prices 0.99@3.99", heard[1]);
	}

	[Fact]
	public void PurchaseEndsInErrorUnpaidAndFinishesPaid()
	{
		billing.Initialize (1, false, true, "unpaid,paid", false);
		// The paid mark is checked when PurchaseItem runs, so it can be set after Initialize.
		UnityPlayer.currentActivity.paid.Add ("paid");
		billing.PurchaseItem ("unpaid");
		billing.PurchaseItem ("paid");
		Assert.Equal (new[] { "setup 0", "start unpaid", "error 1", "start paid", "finished paid" }, heard);
	}

	[Fact]
	public void RecoveryFinishesEachPaidPurchase()
	{
		billing.Initialize (1, false, true, "lost1,lost2", false);
		UnityPlayer.currentActivity.paid.Add ("lost2");
		billing.CheckRecoveryPurchase();
		// lost1 is unpaid and sends nothing, while lost2 gets its recovery message and then its
		// finish message.
		Assert.Equal (new[] { "setup 0", "recovery lost2", "finished lost2" }, heard);
	}

	[Fact]
	public void ErrorsAndMessagesFromAndroidReachTheirCallbacks()
	{
		// These messages go straight to the GameObject by name, with no Initialize first, and
		// "-1003" is passed through unchanged.
		UnityPlayer.UnitySendMessage (billing.gameObject.name, "onError", "-1003");
		UnityPlayer.UnitySendMessage (billing.gameObject.name, "onMessage", "hello");
		Assert.Equal (new[] { "error -1003", "message hello" }, heard);
	}

	[Fact]
	public void MalformedAnswersThrow()
	{
		billing.Initialize (1, false, true, "short1,short2", false);
		// One price for two codes makes the test expect IndexOutOfRangeException. The exception
		// comes out unwrapped because Message invokes with DoNotWrapExceptions.
		Assert.Throws<IndexOutOfRangeException> (() => UnityPlayer.UnitySendMessage (billing.gameObject.name, "onRecivedSKUPrice", "0.99"));
		heard.Clear();
		// "ok" is not an integer, so the test expects FormatException and no callback.
		Assert.Throws<FormatException> (() => UnityPlayer.UnitySendMessage (billing.gameObject.name, "onSetupFinished", "ok"));
		Assert.Empty (heard);
	}
}
