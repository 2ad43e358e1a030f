/*
 * Keeps the player's coin balance under the PlayerPrefs key Coin, starting at
 * GameConfig.START_COIN, and copies it into coinText after each change. Every change is saved at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoSingleton<ShopController> {

    private int coin;
	public Text coinText;

	void Awake()
    {
        coin = PlayerPrefs.GetInt("Coin", GameConfig.START_COIN);
        CoinTextChange(coin);
    }

    public void BuyCoin(int _coin)
    {
        Debug.Log("IAP");
        coin += _coin;
        PlayerPrefs.SetInt("Coin", coin);
        PlayerPrefs.Save();
        CoinTextChange(coin);
    }

    public bool UseCoin(int _coin)
    {
        // When the balance is short, nothing changes and false is returned. With 50 coins, a cost
        // of 80 returns false; a cost of 50 returns true and leaves a balance of 0.
        if (_coin <= coin)
        {
            coin -= _coin;
            PlayerPrefs.SetInt("Coin", coin);
            PlayerPrefs.Save();
            CoinTextChange(coin);
            return true;
        }
        return false;
    }

    private void CoinTextChange(int _coin)
    {
		if (coinText != null) {
			coinText.text = _coin.ToString ();
		}        
    }
}
