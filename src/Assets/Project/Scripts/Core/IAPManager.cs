/*
 * Wraps Unity IAP for consumable products and saves each requested purchase's receipt on the game
 * server before the store transaction is finished. Initialize registers products, and the store
 * answers through OnInitialized. PurchaseItem starts a purchase, and ProcessPurchase records the
 * product and posts its receipt when a purchase was requested. ProcessPurchase always returns
 * Pending, so the transaction stays open until ConfirmPendingPurchase. isPurchaseInProgress blocks
 * overlapping PurchaseItem and ForwardRemainProcess calls.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using System;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{
    private IStoreController storeController;
    private IAppleExtensions appleExtensions;
    /// <summary>
    /// Set when a purchase, resend or restore starts. It is cleared by ResetPurchaseParams,
    /// CancelPurchase, OnPurchaseFailed, OnTransactionsRestored or the retry dialog's cancel path.
    /// A successful server save leaves it set.
    /// </summary>
    private bool isPurchaseInProgress;
    private bool isInitialized;
    private Transform targetTransform;
    /// <summary>
    /// Holds the last product delivered to ProcessPurchase until ResetPurchaseParams runs; this is
    /// the product that is confirmed, reported to callbacks and resent by ForwardRemainProcess.
    /// </summary>
    private Product purchasedProduct;
    private string paymentOption;

    public Action<Product[], Product> onCompleteInitialize;
    public Action<Product> onPurchaseSucceed;
    public Action<Product, PurchaseFailureReason> onPurchaseFailed;
    /// <summary>
    /// Fired from ProcessPurchase together with whether a purchase was in progress, so listeners
    /// can tell a requested purchase from one that arrived with none started.
    /// </summary>
    public Action<Product, bool> onPurchased;
    public Action<Product> onRestoreSucceed;
    public Action onRestoreFailed;

    public void Initialize(List<string> productIds)
    {
        // Repeat calls skip store setup and replay onCompleteInitialize with the current products
        // and purchasedProduct.
        if (isInitialized)
        {
            if (onCompleteInitialize != null)
            {
                onCompleteInitialize(storeController.products.all, purchasedProduct);
            }
            return;
        }

        var module = StandardPurchasingModule.Instance();
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        var builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("YOUR_GOOGLE_PLAY_PUBLIC_KEY");

        // Every id is registered as Consumable, so each purchase has to be confirmed and the same
        // product can be bought again.
        foreach (var productId in productIds)
        {
            Debug.Log("[IAP] productId:" + productId);
            builder.AddProduct(productId, ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Returns false if another purchase is running or if the id is unknown or unavailable;
    /// otherwise it starts the store purchase and returns true. storeController is only set in
    /// OnInitialized, so this call must come after a successful initialization.
    /// </summary>
    public bool PurchaseItem(string productId, Transform targetTransform, string option)
    {
        this.targetTransform = targetTransform;
        paymentOption = option;

        if (isPurchaseInProgress)
        {
            Debug.Log("Please wait, purchasing ...");
            return false;
        }

        var product = storeController.products.WithID(productId);

        if (product == null || !product.availableToPurchase)
        {
            Debug.Log("productId is invalid ...");
            return false;
        }

        isPurchaseInProgress = true;
        storeController.InitiatePurchase(product, "YOUR_PURCHASE_PAYLOAD");

        return true;
    }

    /// <summary>
    /// Resends the receipt held in purchasedProduct when its id matches productId, covering a
    /// product that ProcessPurchase received while no purchase was in progress. Returns false with
    /// no side effects when busy, when nothing is held, or when the ids differ.
    /// </summary>
    public bool ForwardRemainProcess(string productId, Transform targetTransform, string option)
    {
        if (isPurchaseInProgress)
        {
            Debug.Log("Please wait, purchasing ...");
            return false;
        }

        if (purchasedProduct == null)
        {
            Debug.Log("purchasedProduct not found.");
            return false;
        }

        if (purchasedProduct.definition.id != productId)
        {
            Debug.Log("productId is invalid ...");
            return false;
        }

        this.targetTransform = targetTransform;
        paymentOption = option;

        isPurchaseInProgress = true;
        RequestBillingSaveReceipt(
            purchasedProduct.definition.id,
            (float)purchasedProduct.metadata.localizedPrice,
            purchasedProduct.transactionID,
            purchasedProduct.receipt,
            paymentOption
        );

        return true;
    }

    /// <summary>
    /// Finishes the held purchase with the store and clears purchase state. If no purchase is in
    /// progress, it only fires onRestoreFailed and leaves the store transaction open.
    /// </summary>
    public void ConfirmPendingPurchase()
    {
        if (!isPurchaseInProgress)
        {            
            if (onRestoreFailed != null)
            {
                onRestoreFailed();
            }

            return;
        }

        storeController.ConfirmPendingPurchase(purchasedProduct);

        ResetPurchaseParams();
    } 

    public void ResetPurchaseParams()
    {
        isPurchaseInProgress = false;
        purchasedProduct = null;
    }

    public void CancelPurchase()
    {
        isPurchaseInProgress = false;
    }

    /// <summary>
    /// Does nothing before initialization or on any platform other than iPhone. On iPhone it
    /// requests a restore and marks a purchase in progress until OnTransactionsRestored clears the
    /// flag.
    /// </summary>
    public void RestoreItem()
    {
        if (!isInitialized)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            appleExtensions.RestoreTransactions(OnTransactionsRestored);
            isPurchaseInProgress = true;  
        }
    }

    /// <summary>
    /// Any non-SUCCESS server code opens a retry dialog: retry resends the same request, and cancel
    /// reports onPurchaseFailed with Unknown and clears the flag. Success fires onPurchaseSucceed
    /// but leaves the flag and purchasedProduct in place for ConfirmPendingPurchase.
    /// </summary>
    private void RequestBillingSaveReceipt
    (
        string productId,
        float yen,
        string transactionId,
        string receipt,
        string option
    )
    {
        var apiModel = new BillingsSaveReceiptApiModel();

        apiModel.onStartRequest = () =>
        {
            Singleton<CommonColider>.I.SetEnabled(true);
        };
        
        apiModel.onFinishRequest = (ret) =>
        {
            var error = NetworkUtil.CheckErrorCode(ret.error.errorCode);

            if (error != NetworkUtil.ErrorType.SUCCESS)
            {
                NetworkUtil.OpenRetryDialog(
                    ret.error.errorString,
                    targetTransform,
                    () =>
                    {
                        apiModel.Retry();
                    },
                    () =>
                    {
                        if (onPurchaseFailed != null)
                        {
                            onPurchaseFailed(purchasedProduct, PurchaseFailureReason.Unknown);
                        }

                        isPurchaseInProgress = false;
                    }
                );

                Singleton<CommonColider>.I.SetEnabled(false);

                return;
            }

            if (onPurchaseSucceed != null)
            {
                onPurchaseSucceed(purchasedProduct);
            }
        };

        Debug.Log("[IAP] productId:" + productId);
        Debug.Log("[IAP] yen:" + yen);
        Debug.Log("[IAP] transactionId:" + transactionId);
        Debug.Log("[IAP] receipt:" + receipt);
        Debug.Log("[IAP] option:" + option);

        apiModel.Request(productId, yen, transactionId, receipt, option);
    }

    /// <summary>
    /// isInitialized is set before anything else, so Initialize and RestoreItem treat the store as
    /// ready from this point on.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        isInitialized = true;
        storeController = controller;
        appleExtensions = extensions.GetExtension<IAppleExtensions>();
        appleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Debug.Log("Available items:");

        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ", new[]
                {
                    item.definition.id,
                    item.definition.storeSpecificId,
                    item.metadata.localizedTitle,
                    item.metadata.localizedDescription,
                    item.metadata.isoCurrencyCode,
                    item.metadata.localizedPrice.ToString(),
                    item.metadata.localizedPriceString,
                    item.transactionID,
                    item.receipt
                }));
            }
        }

        if (onCompleteInitialize != null)
        {
            onCompleteInitialize(storeController.products.all, purchasedProduct);
        }
    }

    /// <summary>
    /// Only logs the reason. isInitialized stays false and onCompleteInitialize is not fired, so
    /// callers receive no notice of the failure.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");

        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("Billing disabled!");
                break;

            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    /// <summary>
    /// The receipt is posted only when a purchase was started through this class. A product
    /// arriving without one waits in purchasedProduct for ForwardRemainProcess, and onPurchased is
    /// fired in both cases.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {

        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        purchasedProduct = e.purchasedProduct;

        if (isPurchaseInProgress)
        {
            RequestBillingSaveReceipt(
                e.purchasedProduct.definition.id,
                (float)e.purchasedProduct.metadata.localizedPrice,
                e.purchasedProduct.transactionID,
                e.purchasedProduct.receipt,
                paymentOption
            );
        }

        if (onPurchased != null)
        {
            onPurchased(purchasedProduct, isPurchaseInProgress);
        }

        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Reports the failure and clears the flag; purchasedProduct is left unchanged.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);

        if (onPurchaseFailed != null)
        {
            onPurchaseFailed(item, r);
        }

        isPurchaseInProgress = false;
    }

    /// <summary>
    /// The flag is cleared before listeners are notified. On success it passes purchasedProduct,
    /// which is null unless ProcessPurchase has stored a product.
    /// </summary>
    private void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");

        isPurchaseInProgress = false;

        if (success)
        {
            if (onRestoreSucceed != null)
            {
                onRestoreSucceed(purchasedProduct);
            }
        }
        else
        {
            if (onRestoreFailed != null)
            {
                onRestoreFailed();
            }
        }
    }

    /// <summary>
    /// Only logs; a deferred purchase changes no flag and fires no callback.
    /// </summary>
    private void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }
}
