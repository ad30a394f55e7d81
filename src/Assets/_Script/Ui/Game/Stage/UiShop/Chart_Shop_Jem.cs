/*
 * Loads the gem shop rows into dicData by id; the jem column becomes value, and hot is true only
 * when its cell is 1.
 */
using System.Collections.Generic;

// the gem shop (Resources/Chart/Chart_Shop_Jem.txt): store product, price, gems; price 0 is the row paid by an ad
public class Chart_Shop_Jem {
    public static Dictionary<int, Chart_Shop_Jem_Data> dicData = new Dictionary<int, Chart_Shop_Jem_Data>();

    internal static void Load() {
        dicData = Chart_Manager.ReadDic("Chart_Shop_Jem", "id", row => new Chart_Shop_Jem_Data {
            id = row.Int("id"),
            market_id = row["market_id"],
            price = row.Int("price"),
            value = row.Int("jem"),
            hot = row.Int("hot") == 1,
        });
    }
}

public class Chart_Shop_Jem_Data {
    public int id;
    public string market_id;
    public int price;
    public int value;
    public bool hot;

    public bool IsAds() {
        // Purchaser prices only the rows that have a market_id, so the price 0 ad row normally has
        // no store product.
        return price == 0;
    }

    public bool IsHot() {
        return hot;
    }
}
