/*
 * Coin store screen. Awake wires three pack buttons to purchases through IAPManager and fills in
 * their prices and amounts. Update then polls the coin balance. Whenever the balance differs from
 * the cached value, a coroutine counts the displayed number up to the new balance over about a
 * second.
 */
using Pelnelin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinStorePopup : MonoBehaviour
{
    #region ### Inspector Fields ###

    public Button coinPack1Button;
    public Button coinPack2Button;
    public Button coinPack3Button;
	
	public Text coinPack1PriceText;
	public Text coinPack2PriceText;
	public Text coinPack3PriceText;
	
	
	public Text coinPack1AmountText;
	public Text coinPack2AmountText;
	public Text coinPack3AmountText;

	public Text coinNumberText;

    #endregion ### Inspector Fields ###

    #region ### Private Fields ###

    private long nCoins;

    private Coroutine updateCoinNumber;

    #endregion ### Private Fields ###

    #region ### Unity Methods ###

    private void Awake()
    {
        nCoins = CurrencyManager.CoinNumber;

        coinNumberText.text = $"{nCoins}";

        coinPack1Button.onClick.AddListener(()=> {

            UnitySingleton<IAPManager>.Instance.BuyProduct("coin_pack_1");

        });

        coinPack1PriceText.text = UnitySingleton<IAPManager>.Instance.GetProductPrice("coin_pack_1");

        // Amount labels are fixed text here and are not read from the store.
        coinPack1AmountText.text = "100";


        coinPack2Button.onClick.AddListener(() => {

            UnitySingleton<IAPManager>.Instance.BuyProduct("coin_pack_2");
        });

        coinPack2PriceText.text = UnitySingleton<IAPManager>.Instance.GetProductPrice("coin_pack_2");

        coinPack2AmountText.text = "200";


        coinPack3Button.onClick.AddListener(()=> {

            UnitySingleton<IAPManager>.Instance.BuyProduct("coin_pack_3");
        });

        coinPack3PriceText.text = UnitySingleton<IAPManager>.Instance.GetProductPrice("coin_pack_3");


        coinPack3AmountText.text = "500";
    }

    void Update()
    {
        if(CurrencyManager.CoinNumber != nCoins)
        {
            if(updateCoinNumber != null)
            {
                StopCoroutine(updateCoinNumber);
                updateCoinNumber = null;
            }

            // The new count starts from the previous target, not from the number on screen, so an
            // interrupted count jumps ahead.
            updateCoinNumber = StartCoroutine(UpdateCoinNumber(nCoins, CurrencyManager.CoinNumber));

            nCoins = CurrencyManager.CoinNumber;
        }
    }
    #endregion ### Unity Methods ###

    #region ### Coroutines ###

    IEnumerator UpdateCoinNumber(long nOldCoinNumber ,long newCoinNumber)
    {
        // The step length spreads the count over one second: 100 new coins give 0.01 seconds per
        // step, though each step still lasts at least one frame. If the balance drops, the delay
        // is negative, the loop is skipped and the text jumps straight to the new value.
        WaitForSeconds wait = new WaitForSeconds(1f / (newCoinNumber - nOldCoinNumber));

        for (long i = nOldCoinNumber; i < newCoinNumber; i++)
        {
            coinNumberText.text = $"{i}";
            yield return wait;
        }

        coinNumberText.text = $"{newCoinNumber}";
    }

    #endregion ### Coroutines ###
}
