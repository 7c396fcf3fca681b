/*
 * Bridges in-app purchase types and store products. GetProductIds lists each non-empty product ID
 * that GlobalGameData's product info gives per IapProductType.TYPE value, or none when the OS type
 * cannot purchase; GetProductFromId finds the store Product with a type's ID, and
 * GetPurchaseOption maps an ID back to its type's option.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;

public class IapLogic
{
	/// <summary>
	/// 課金アイテムのID一覧
	/// </summary>
	public static List<string> GetProductIds()
	{
		List<string> productIds = new List<string> ();
		if (!OsType.GetType ().IsPurchaseable ()) {
			return productIds;
		}

		IapProductInfoModel iapProductInfo = Singleton<GlobalGameData>.I.iapProductInfo;
		foreach (IapProductType.TYPE type in Enum.GetValues(typeof(IapProductType.TYPE))) {
			string productId = type.GetProductId (iapProductInfo);
			if (!string.IsNullOrEmpty (productId)) {
				productIds.Add (productId);
			}
		}
		return productIds;
	}

	/// <summary>
	/// 課金アイテムの種類からストアの商品を取得
	/// </summary>
	public static Product GetProductFromId(IapProductType.TYPE type)
	{
		Product[] products = Singleton<GlobalGameData>.I.products;
		// No store products yet in GlobalGameData means no product.
		if (products == null) {
			return null;
		}

		string productId = type.GetProductId (Singleton<GlobalGameData>.I.iapProductInfo);
		// Array.Find gives null when no product has that id.
		return Array.Find (products, product => product.definition.id == productId);
	}

	/// <summary>
	/// 購入時にサーバーへ送るオプション(購入対象のID)
	/// </summary>
	public static string GetPurchaseOption(string productId)
	{
		return IapProductType.GetTypeFromProductId (productId, Singleton<GlobalGameData>.I.iapProductInfo).GetPurchaseOption ();
	}
}
