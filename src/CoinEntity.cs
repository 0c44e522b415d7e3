/*
 * Holds the coin count and ad-click count in one lazily created shared instance.
 */
using UnityEngine;


public class CoinEntity {
    static CoinEntity instance;
    public static CoinEntity Instance {
        get {
            if (instance == null) {
                instance = new CoinEntity();
            }
            return instance;
        }
    }

    public int coin;

    public int times;

}
