/*
 * Tracks coin pickups against checkpoints. Coins picked since the last checkpoint wait in a
 * pending list, and CheckPointReached adds their count to nCollectedCoins. ResetToCheckpoint puts
 * back only the pending coins, while Reset puts back all coins and zeroes the total.
 */
using System;
using System.Collections.Generic;
using Pelnelin;
using UnityEngine;

[Serializable]
public class CoinSystem
{
    private readonly List<Coin> coins = new List<Coin>();
    private readonly List<Coin> pickedCoins = new List<Coin>();
    public int nCollectedCoins;
    private int pitchCounter;

    /// <summary>
    /// Saved coins plus pending coins, so the total includes pickups that are not yet secured.
    /// </summary>
    public int NumberOfCollectedCoins => pickedCoins.Count + nCollectedCoins;

    public void Init()
    {
        coins.AddRange(GameObject.FindObjectsOfType<Coin>());
    }

    public void Step(float deltaTime)
    {
        for (int i = coins.Count - 1; i >= 0; i--)
        {
            // Hidden coins are skipped, so a picked coin is counted once even though its flag
            // stays set until a reset.
            if (!coins[i].IsHidden)
            {
                if (coins[i].picked)
                {
                    pickedCoins.Add(coins[i]);
                    coins[i].Hide();

                    // Pitch rises by 0.01 per pickup and wraps after 50 pickups: 0.90, 0.91, …
                    // 1.39, then 0.90 again.
                    coins[i].PlayPickedSound(0.9f + (pitchCounter++ % 50) * 0.01f);
                }
            }
        }
    }

    public void HideCoins()
    {
        foreach (Coin coin in coins)
        {
            coin.Hide();
        }
    }

    public void Reset()
    {
        nCollectedCoins = 0;
        foreach (Coin coin in coins)
        {
            coin.Show();
            coin.picked = false;
        }

        pickedCoins.Clear();
    }

    public void ResetToCheckpoint()
    {
        foreach (Coin coin in pickedCoins)
        {
            coin.Show();
            coin.picked = false;
        }

        pickedCoins.Clear();
    }

    public void CheckPointReached()
    {
        nCollectedCoins += pickedCoins.Count;
        pickedCoins.Clear();
    }
}
