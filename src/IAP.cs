/*
 * Builds the store catalog. Setup returns a new StoreProduct array on each call, and what a
 * product's Tag holds depends on its IAPType: bits packs carry a PriceData, bundles a
 * BundlePackage, some skins an int, and gates a string. Every skin id listed in a bundle, and
 * every key of FREE_SKINS, matches a Skin product in that same array. Code reading Tag therefore
 * has to check the IAPType before casting, since Tag holds unrelated types.
 */
using System.Collections.Generic;

public class IAPs {    
    /// <summary>
    /// Selects how Setup fills a product: BitsPack, Bundle, Skin and Gate set Tag, UndoUpgrade sets
    /// Upgrade instead, and GateAndUndoUpgrade marks the one product that sells a gate together
    /// with an undo upgrade and carries the same string Tag as the plain Gate products.
    /// </summary>
    public enum IAPType {Bundle, UndoUpgrade, BitsPack, Skin, Gate, GateAndUndoUpgrade}
    public const string CURRENCY_BIT_ITEM_ID = "currency_bit";
    /// <summary>
    /// Id of the only product in Setup with AlwaysOwned set; its int Tag is 1, unlike the 1000 on
    /// the other tagged skins.
    /// </summary>
    public const string SKIN_DEFAULT_ITEM_ID = "skin_default";

    /// <summary>
    /// Maps skin product ids to an int. The field is static and mutable, so all readers share one
    /// instance. Seven of its keys, such as skin_default_glasses and skin_pr8_blue, also appear in
    /// bundle_2's skin list, so a skin can be both listed here and sold in a bundle.
    /// </summary>
    public static Dictionary<string, int> FREE_SKINS = new Dictionary<string, int>()
    {
        {"skin_default_glasses", 30},
        {"skin_default_party", 30},
        {"skin_default_sport", 30},
        {"skin_default_sport1", 30},
        {"skin_pr8_blue", 30},
        {"skin_pr8_green", 30},
        {"skin_pr8_white", 30},
        {"skin_antiball", 5},
        {"skin_rote", 5},
        {"skin_rayoflight", 5}
    };

    /// <summary>
    /// The array is created inside the call, so callers can change it without affecting later
    /// calls. They receive products in the order written here.
    /// </summary>
    public static StoreProduct[] Setup()
    {
        // Products are grouped as bits packs, bundles, skins with an int Tag, skins with no Tag,
        // undo upgrades and gates. Bits prices come in pairs: bits_b and bits_c both cost 2.99,
        // bits_d and bits_e cost 5.99, and bits_g and bits_h cost 19.99. In each pair the second
        // product has more bits, its promotion flag is true, and it passes a third value that is
        // stored as regularPrice. premium_door_1 and premium_door_1a share a Tag but have
        // different prices.
        StoreProduct[] items = new StoreProduct[]
        {
            new StoreProduct("bits_a", IAPType.BitsPack, "150 Bits", 0.99m){Consumable = true, Tag = new PriceData(150, false)},
            new StoreProduct("bits_b", IAPType.BitsPack, "750 Bits", 2.99m){Consumable = true, Tag = new PriceData(750, false)},
            new StoreProduct("bits_c", IAPType.BitsPack, "1050 Bits", 2.99m){Consumable = true, Tag = new PriceData(1050, true, 300)},
            new StoreProduct("bits_d", IAPType.BitsPack, "1500 Bits", 5.99m){Consumable = true, Tag = new PriceData(1500, false)},
            new StoreProduct("bits_e", IAPType.BitsPack, "1950 Bits", 5.99m){Consumable = true, Tag = new PriceData(1950, true, 450)},
            new StoreProduct("bits_f", IAPType.BitsPack, "3000 Bits", 9.99m){Consumable = true, Tag = new PriceData(3000, false)},
            new StoreProduct("bits_g", IAPType.BitsPack, "7500 Bits", 19.99m){Consumable = true, Tag = new PriceData(7500, false)},
            new StoreProduct("bits_h", IAPType.BitsPack, "9750 Bits", 19.99m){Consumable = true, Tag = new PriceData(9750, true, 2250)},

            new StoreProduct("bundle_3", IAPType.Bundle, "Bundle 3", 5.99m){Tag = new BundlePackage("bundle_3_offer", new List<string>() {"skin_pr7_blue", "skin_pr7_clean", "skin_pr7_white", "skin_pr7_green"}, 1050)},
            new StoreProduct("bundle_1", IAPType.Bundle, "Bundle 1", 7.99m){Tag = new BundlePackage("bundle_1_offer", new List<string>() {"skin_qa1_red", "skin_qa1_white", "skin_qa1_black"}, 2100)},
            new StoreProduct("bundle_2", IAPType.Bundle, "Bundle 2", 11.99m){Tag = new BundlePackage("bundle_2_offer", new List<string>() {"skin_mr8_black", "skin_fr8_red", "skin_pr8_white", "skin_pr8_blue", "skin_pr8_green", "skin_clean", "skin_default_glasses", "skin_default_party", "skin_default_sport", "skin_default_sport1", "skin_hippie"}, 3000)},

            new StoreProduct(SKIN_DEFAULT_ITEM_ID, IAPType.Skin, "PR8", 0.99m){Tag = 1, AlwaysOwned = true},
            new StoreProduct("skin_default_glasses", IAPType.Skin, "Hipster PR8", 0.99m){Tag = 1000},
            new StoreProduct("skin_default_party", IAPType.Skin, "Party PR8", 0.99m){Tag = 1000},
            new StoreProduct("skin_default_sport", IAPType.Skin, "PR8 Sport", 0.99m){Tag = 1000},
            new StoreProduct("skin_default_sport1", IAPType.Skin, "PR8 Yo", 0.99m){Tag = 1000},
            new StoreProduct("skin_hippie", IAPType.Skin, "Hippie PR8", 0.99m){Tag = 1000},
            new StoreProduct("skin_clean", IAPType.Skin, "Clean PR8", 0.99m){Tag = 1000},
            new StoreProduct("skin_pr8_blue", IAPType.Skin, "PR8 FastFood bot", 0.99m){Tag = 1000},
            new StoreProduct("skin_pr8_green", IAPType.Skin, "PR8 Garden Gardian", 0.99m){Tag = 1000},
            new StoreProduct("skin_pr8_white", IAPType.Skin, "PR8 Antartica", 0.99m){Tag = 1000},

            new StoreProduct("skin_pr5", IAPType.Skin, "PR5 New", 0.99m),
            new StoreProduct("skin_pr5_crashed", IAPType.Skin, "PR5 Crashed", 0.99m),
            new StoreProduct("skin_adam", IAPType.Skin, "Adam", 1.99m),
            new StoreProduct("skin_fr8_red", IAPType.Skin, "FR8 Firefighter", 0.99m),
            new StoreProduct("skin_mr8_black", IAPType.Skin, "MR8 Lava Bot", 0.99m),
            new StoreProduct("skin_panda", IAPType.Skin, "Robot Panda", 1.99m),
            new StoreProduct("skin_bear",IAPType.Skin, "Robot Bear", 1.99m),
            new StoreProduct("skin_fox", IAPType.Skin, "Robot Fox", 1.99m),
            new StoreProduct("skin_pr7_blue", IAPType.Skin, "PR7 FastFood bot", 0.99m),
            new StoreProduct("skin_pr7_clean", IAPType.Skin, "PR7 Regular bot", 0.99m),
            new StoreProduct("skin_pr7_green", IAPType.Skin, "PR7 Garden Gardian", 0.99m),
            new StoreProduct("skin_pr7_white", IAPType.Skin, "PR7 Antartica", 0.99m),
            new StoreProduct("skin_qa1_black", IAPType.Skin, "QA1 Black", 1.99m),
            new StoreProduct("skin_qa1_red", IAPType.Skin, "QA1 Red", 1.99m),
            new StoreProduct("skin_qa1_white", IAPType.Skin, "QA1 Antartica", 1.99m),
            new StoreProduct("skin_rayoflight", IAPType.Skin, "Abraham lights", 3.99m),
            new StoreProduct("skin_antiball", IAPType.Skin, "Dark Mater", 0.99m),
            new StoreProduct("skin_rote", IAPType.Skin, "Rote", 2.99m),
            new StoreProduct("undo_limit", IAPType.UndoUpgrade, "Undo Max Upgrade 1", 1.99m){Upgrade = 1},
            new StoreProduct("undo_limit_2", IAPType.UndoUpgrade, "Undo Max Upgrade 2", 3.99m){Upgrade = 2},

            new StoreProduct("premium_door_1", IAPType.Gate, "Extra levels (pack 1)", 2.99m){Tag = "SID9d0"},
            new StoreProduct("premium_door_1a", IAPType.Gate, "Extra levels (pack 1)", 1.99m){Tag = "SID9d0"},
            new StoreProduct("premium_door_1_and_undo_limit_2", IAPType.GateAndUndoUpgrade, "Extra levels (pack 1) + Time Coins Unlimited + No Ads", 4.99m){Tag = "SID9d0"}
        };
        return items;
    }
}

/// <summary>
/// Tag for Bundle products. It holds a list of skin ids, a promo text key such as bundle_1_offer,
/// and an amount of bits.
/// </summary>
class BundlePackage
{
    public List<string> skinPack;
    public string promoText;
    public int bits;

    public BundlePackage(string _promoText, List<string> _skinPack, int _bits)
    {
        promoText = _promoText;
        // Keeps a reference to the caller's list rather than a copy, so later changes to that list
        // show up here.
        skinPack = _skinPack;
        bits = _bits;
    }
}

/// <summary>
/// Tag for BitsPack products. price always equals the bits count in the product title, for example
/// 150 for bits_a.
/// </summary>
class PriceData
{
    public int price;
    public bool promotion;
    public int regularPrice;
    /// <summary>
    /// regularPrice defaults to 0, and every pack in Setup whose promotion flag is false takes that
    /// default.
    /// </summary>
    public PriceData(int _price, bool _promotion, int _regularPrice = 0)
    {
        price = _price;
        promotion = _promotion;
        regularPrice = _regularPrice;
    }
}
