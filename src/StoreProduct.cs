/*
 * A game-side catalogue entry that holds an id, a type, a name, a fallback price and a local
 * balance. StoreManager attaches the Unity IAP Product to it through SetProduct. Until then, price
 * and price text come from the catalogue values, and Buy reaches the store with a null product.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Ixmefen.Utils;

public class StoreProduct {
    public readonly string ItemId;
    public readonly Enum Type;
    public bool Consumable = false;

    string Name;

    UnityEngine.Purchasing.Product Product;
    int Balance = 0;
    decimal Price = 0m;
    public object Tag;

    public bool AlwaysOwned = false;

    public int Upgrade;

    public StoreProduct(string itemId, Enum type, string name, decimal price) {
        this.ItemId = itemId;
        this.Type = type;
        this.Name = name;
        this.Price = price;
    }

    public void Buy(string payload = "", bool notify = true) {
        // Listeners hear that the purchase has started before the store request is made.
        if (Singleton<StoreManager>.Instance.OnMarketPurchaseStart != null) {
            Singleton<StoreManager>.Instance.OnMarketPurchaseStart(this);
        }

        Singleton<StoreManager>.Instance.BuyProduct(Product);
    }

    /// <summary>
    /// Adds to the balance; notify controls whether OnMarketPurchase fires.
    /// </summary>
    public void Give(int amount = 1, bool notify = true) {
        Balance += amount;
        if (notify) {
            Singleton<StoreManager>.Instance.OnMarketPurchase(this);
        }
    }

    public string GetName() {
        return Name;
    }

    public int GetBalance() {
        // An AlwaysOwned product with no balance reports 1, so ownership checks treat it as owned.
        if (AlwaysOwned && Balance == 0) return 1;
        return Balance;
    }

    // A store without price data for the product leaves the metadata empty: the catalogue price stands.
    public decimal GetPrice() {
        if (Product != null && Product.metadata.localizedPriceString != "") {
            return Product.metadata.localizedPrice;
        }
        return Price;
    }

    public string GetPriceString() {
        if (Product != null && Product.metadata.localizedPriceString != "") {
            return Product.metadata.localizedPriceString;
        }
        // With a catalogue price of 4.99, this gives "4.99$".
        return this.Price + "$";
    }

    public void SetProduct(UnityEngine.Purchasing.Product product) {
        this.Product = product;
        // Replaces the balance rather than adding to it: 1 when the store holds a receipt,
        // otherwise 0.
        this.Balance = product.hasReceipt ? 1 : 0;
    }

    public string GetProductIsoCurrencyCode() {
        return Product.metadata.isoCurrencyCode;
    }

    public void Save() {
        // Nothing to Save!
    }
}
