// Plays the host's part that Unity would: builds the objects, adds the scripts and drives the frames.
using System;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using com.unity3d.player;

GameObject rotating = new GameObject();
ActRotatorExample rotator = rotating.AddComponent (typeof(ActRotatorExample)) as ActRotatorExample;
Console.WriteLine ($"rotator speed: {rotator.speed} degrees per second");
// Each frame sets Time.deltaTime and then calls Update on every component. Transform wraps each
// angle into the range 0 up to 360.
foreach (float deltaTime in new[] { 0.02f, 0.05f, 0.1f }) {
	PlayerLoop.Frame (deltaTime);
	Console.WriteLine ($"frame of {deltaTime}s: Y angle {rotating.transform.eulerAngles.y}");
}

// The price table of the store's stand-in, from item=price arguments.
if (args.Length == 0)
	args = new[] { "gem10=0.99", "gem50=3.99" };
// The item codes keep the order of the arguments. For example, "gem10=0.99" gives the code gem10
// and the price "0.99".
string[] itemCodes = new string[args.Length];
for (int i = 0; i < args.Length; i++) {
	string[] item = args[i].Split ('=');
	itemCodes[i] = item[0];
	UnityPlayer.currentActivity.prices[item[0]] = item[1];
}

VelrovoGoogleIAB billing = VelrovoGoogleIAB.Instance;
billing.OnSetupFinished = resultCode => Console.WriteLine ($"setup finished: {resultCode}");
billing.OnInitializedEndSetup = () => Console.WriteLine ("initialized");
billing.OnRecivedSKUPrice = skuPrices => Console.WriteLine ($"prices received: {skuPrices}");
billing.OnPurchaseStart = itemCode => Console.WriteLine ($"purchase started: {itemCode}");
billing.OnPurchaseFinished = itemCode => Console.WriteLine ($"purchase finished: {itemCode}");
billing.OnRecoveryPurchaseStart = itemCode => Console.WriteLine ($"recovery started: {itemCode}");
billing.OnError = errorCode => Console.WriteLine ($"error: {errorCode}");
billing.OnMessage = message => Console.WriteLine ($"message: {message}");

// The codes are joined by commas, and the activity splits them back at the commas.
billing.Initialize (int.Parse (billing.GAME_ID), false, true, string.Join (",", itemCodes), false);
billing.RequestItemPrice();
foreach (var itemPrice in billing.itemPrices)
	Console.WriteLine ($"price of {itemPrice.Key}: {itemPrice.Value}");
Console.WriteLine ($"buying {itemCodes[0]}");
// Nothing is marked paid here, so the activity sends onPurchaseStart and then onError "1".
billing.PurchaseItem (itemCodes[0]);
Console.WriteLine ("buying not-listed");
// A code that is not in the list gets only onError "4".
billing.PurchaseItem ("not-listed");
Console.WriteLine ("checking recovery");
// Nothing is paid, so recovery sends nothing between the two lines that are printed.
billing.CheckRecoveryPurchase();
Console.WriteLine ("recovery checked");
