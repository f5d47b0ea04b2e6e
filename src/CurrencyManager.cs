/*
 * Exposes the coin and star totals as properties read and written through DalDataManager under
 * fixed keys, passing 0 as the default.
 */
using Pelnelin;

public static class CurrencyManager {
    public static long CoinNumber {
        get => DalDataManager.GetLong("coin", 0);
        set => DalDataManager.SetLong("coin", value);
    }
    
    public static long StarNumber {
        get => DalDataManager.GetLong("star", 0);
        set => DalDataManager.SetLong("star", value);
    }
}
