/*
 * Shared store, exposed through the Singleton base, for API connection values, the signed-in
 * user's data, purchase products and display metrics; it is a set of settable properties with no
 * logic of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class GlobalGameData : Singleton<GlobalGameData>
{
    // API関連
    public string appHost { get; set; }
    public string imgHost { get; set; }
    public string token { get;set;}
    public string userHash { get; set; }
    public UserModel user { get; set; }
    public List<UserPresentModel> userPresents { get; set; }
    public List<UserItemModel> userItems { get; set; }
    public IapProductInfoModel iapProductInfo { get; set; }
    /// <summary>
    /// These have the same types as the product array and the second argument that IAPManager
    /// passes to onCompleteInitialize.
    /// </summary>
    public Product[] products { get; set; }
    public Product remainProduct { get; set; }
    public AppSettingsModel appSettings { get; set; }
    public List<FunctionReleaseStatusModel> functionReleaseStatuses { get; set; }
    public List<UserFunctionTutorialStatusModel> userFunctionTutorialStatuses { get; set; }
    public bool isReviewRequest { get; set; }
    public List<ItemModel> items { get; set; }

    // その他
    public float lastDisplayScale { get; set; }
    public Vector2 screenSize { get; set; }
}
