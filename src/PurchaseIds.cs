/*
 * Static catalogue mapping each purchasable code to its store id and to the soft and hard coins it
 * grants; purchase buttons, price labels and the reward handler use it to convert between codes
 * and store ids.
 */
using System.Collections.Generic;

public static class PurchaseIds{

	public enum codes {

		no_ads,
		gold1,
		gold2,
		gold3,
        /// <summary>
        /// Has no entry in ids, so lookups by this code return null.
        /// </summary>
        extra

    }

	public class ProductInfo{
		public codes code;
		public string id = string.Empty;
		public int coins;
		public int hardCoins;

		public ProductInfo(codes _code, string _id, int _coins, int _hardCoins){
			code = _code;
			id = _id;
			coins = _coins;
			hardCoins = _hardCoins;
		}
	}

	/// <summary>
	/// E.g. a successful no_ads purchase adds 6000 coins and 50 hardCoins.
	/// </summary>
	public static readonly List<ProductInfo> ids = new List<ProductInfo>() {
		new ProductInfo(codes.no_ads, "no_ads",6000,50),
		new ProductInfo(codes.gold1, "gold1",0,70),
		new ProductInfo(codes.gold2, "gold2",0,150),
		new ProductInfo(codes.gold3, "gold3",0,500),
    };
    
    public static ProductInfo GetProductById(string idFind) {
		ProductInfo productInfo = null;
		foreach (var item in ids) {
			// Matches when the stored id contains idFind, and the first list entry that does wins;
			// e.g. "gold" resolves to gold1.
			if(item.id.Contains(idFind)){
				productInfo = item;
				break;
			}
		}
		return productInfo;
	}

    public static ProductInfo GetProductByCode(codes codeFind) {
        ProductInfo productInfo = null;
        foreach (var item in ids) {
            if (item.code == codeFind) {
                productInfo = item;
                break;
            }
        }
        return productInfo;
    }

    public static bool CheckIfIdExists(string idFind){
		bool check = false;
		foreach (var item in ids) {
			// Uses the same containment rule as GetProductById, so both agree on which ids exist.
			if(item.id.Contains(idFind)){
				check = true;
				break;
			}
		}
		return check;
	}

}
