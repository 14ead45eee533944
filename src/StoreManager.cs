/*
 * Wraps Unity IAP as a singleton store listener. Initialize indexes the game's StoreProduct
 * catalogue by id and by type, registers each id with the purchasing builder, and starts
 * asynchronous initialization. OnInitialized links each store Product back to its StoreProduct.
 * Purchases go from StoreProduct.Buy through BuyProduct to the store, which answers through
 * ProcessPurchase or OnPurchaseFailed. Those callbacks update the balance and raise the public
 * Action events. Both the upgrade queries and Get depend on the dictionaries that Initialize
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Ixmefen.Utils;

public class StoreManager : Ixmefen.Utils.Singleton<StoreManager>, UnityEngine.Purchasing.IStoreListener {
    /// <summary>
    /// Keyed by ItemId; a repeated id overwrites the earlier entry.
    /// </summary>
    Dictionary<string, StoreProduct> products = new Dictionary<string, StoreProduct>();
    /// <summary>
    /// Groups products by their Type enum value in catalogue order. This is the source for
    /// GetByType and the upgrade lookups.
    /// </summary>
    Dictionary<Enum, List<StoreProduct>> productsByType = new Dictionary<Enum, List<StoreProduct>>();

    bool initializing = false;
    bool isInit = false;

    UnityEngine.Purchasing.IStoreController controller;
    UnityEngine.Purchasing.IExtensionProvider extensions;

    public Action OnStoreInitialized;
    public Action<int> OnUnexpectedStoreError;
    public Action<StoreProduct> OnMarketPurchaseStart;
    public Action<StoreProduct> OnMarketPurchase;
    public Action<StoreProduct> OnMarketPurchaseCancelled;
    public Action<bool> OnRestoreTransactionsFinished;

    /// <summary>
    /// Returns true from the moment Initialize is called, not only after the store answers, so a
    /// second Initialize throws.
    /// </summary>
    public bool IsInitalized() {
        return initializing || isInit;
    }

    public void Initialize(StoreProduct[] productList) {
        if (IsInitalized()) {
            throw new Exception("StoreManager : Already initializing or initialized");
        }
        // Each id is registered as Consumable or NonConsumable according to the StoreProduct flag.
        ConfigurationBuilder ConfigBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        for (int I = 0; I < productList.Length; I++) {
            StoreProduct product = productList[I];
            products[product.ItemId] = product;

            List<StoreProduct> set;
            productsByType.TryGetValue(product.Type, out set);
            if (set == null) {
                set = new List<StoreProduct>();
                productsByType[product.Type] = set;
            }
            set.Add(product);

            ConfigBuilder.AddProduct(
                product.ItemId,
                product.Consumable ? UnityEngine.Purchasing.ProductType.Consumable : UnityEngine.Purchasing.ProductType.NonConsumable
            );
        }

        // The store replies asynchronously through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, ConfigBuilder);
        initializing = true;
    }

    public void OnInitialized(UnityEngine.Purchasing.IStoreController controller, UnityEngine.Purchasing.IExtensionProvider extensions) {
        // purchasing has succeeded initializing. Collect our Purchasing references.
        isInit = true;
        initializing = false;

        this.controller = controller;
        this.extensions = extensions;

        // Each store product is looked up by its definition id, so every id the store returns must
        // be in the catalogue. SetProduct then sets the balance from the receipt.
        foreach (UnityEngine.Purchasing.Product product in controller.products.all) {
            products[product.definition.id].SetProduct(product);
        }

        if (OnStoreInitialized != null) {
            OnStoreInitialized.Invoke();
        }
    }

    /// <summary>
    /// Clears isInit but leaves initializing set, so IsInitalized keeps returning true afterwards.
    /// </summary>
    public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason error) {
        isInit = false;
        OnUnexpectedStoreError.Invoke((int)error);
    }

    /// <summary>
    /// Does nothing when the store is not initialized, or when the product is null or not
    /// available. Any exception from the store is swallowed.
    /// </summary>
    public void BuyProduct(UnityEngine.Purchasing.Product product) {
        try {
            if (isInit) {
                if (product != null && product.availableToPurchase) {
                    controller.InitiatePurchase(product);
                }
            }
        } catch (Exception) {
        }
    }

    public void RestorePurchases() {
        if (!isInit) {
            UnityEngine.Debug.LogError("StoreManager : RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Apple builds ask the store to restore transactions and forward its success flag. All
        // other platforms report success at once.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer) {
            IAppleExtensions apple = extensions.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                OnRestoreTransactionsFinished(result);
            });
        } else {
            OnRestoreTransactionsFinished(true);
        }
    }

    public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs args) {
        StoreProduct product = Get(args.purchasedProduct.definition.id);

        // Gives the unit with notify off, so that OnMarketPurchase fires only once, on the next
        // line.
        product.Give(1, false);

        Singleton<StoreManager>.Instance.OnMarketPurchase(product);

        //Analytics
        SharedData.analytics.BusinessEvent(product, args.purchasedProduct.receipt);

        // Complete tells the store the transaction is finished.
        return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, UnityEngine.Purchasing.PurchaseFailureReason failureReason) {
        OnMarketPurchaseCancelled.Invoke(Get(product.definition.id));
    }

    /// <summary>
    /// Returns null for an id that is not in the catalogue.
    /// </summary>
    public StoreProduct Get(string id) {
        StoreProduct product;
        products.TryGetValue(id, out product);
        return product;
    }

    public StoreProduct[] GetByType(Enum type) {
        List<StoreProduct> set;
        productsByType.TryGetValue(type, out set);
        // Returns a fresh array, so callers can't change the stored list; returns null for an
        // unknown type.
        return set != null ? set.ToArray() : null;
    }

    /// <summary>
    /// Returns the highest Upgrade among owned products of the type, or 0 when none are owned.
    /// Owning upgrades 1 and 3 gives 3.
    /// </summary>
    public int GetTypeUpgrade(Enum type) {
        int maxUpgrade = 0;
        StoreProduct[] set = GetByType(type);
        if (set == null) return 0;

        for (int I = 0; I < set.Length; I++) {
            StoreProduct product = set[I];
            if (product.GetBalance() != 0 && product.Upgrade > maxUpgrade) {
                maxUpgrade = product.Upgrade;
            }
        }
        return maxUpgrade;
    }

    /// <summary>
    /// With upgrades 1, 2 and 3 and only 1 owned, maxUpgrade is 1 and the second loop returns
    /// upgrade 2. If 3 is owned, no upgrade 4 exists, so the owned upgrade 3 is returned. If
    /// nothing is owned, upgrade 1 is returned, or else the first product.
    /// </summary>
    public StoreProduct GetNextUpgrade(Enum type) {
        StoreProduct[] set = GetByType(type);
        StoreProduct nextProduct = null;
        int maxUpgrade = 0;


        for (int I = 0; I < set.Length; I++) {
            StoreProduct product = set[I];

            if (product.GetBalance() != 0 && product.Upgrade > maxUpgrade) {
                maxUpgrade = product.Upgrade;
                nextProduct = product;
            } else if (nextProduct == null) {
                nextProduct = product;
            }
        }

        for (int I = 0; I < set.Length; I++) {
            StoreProduct product = set[I];
            if (product.Upgrade == maxUpgrade + 1) {
                return product;
            }
        }
        return nextProduct;
    }

    /// <summary>
    /// Passes the save on to every product in the catalogue.
    /// </summary>
    internal void Save() {
        foreach (var item in products) {
            item.Value.Save();
        }
    }
}
