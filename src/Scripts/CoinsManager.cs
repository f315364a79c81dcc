/*
 * Keeps the player's coin total in PlayerPrefs under "Coins" and mirrors it in a text label.
 * RemoveCoins and AddCoins reload the stored value, apply the change, save it and redraw the
 * label. AddCoins also plays the pickup sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinsManager : MonoBehaviour
{

    public int Coins;
    public Text CoinsText;
    public AudioClip coinPickup;
    public AudioSource audioSource;


    void Start()
    {
        RefreshCoins();
    }
    public void RefreshCoins()
    {
       Coins = PlayerPrefs.GetInt("Coins");
       CoinsText.text = Coins.ToString();
    }

    public void RemoveCoins(int amount)
    {
        // Reloading first makes the stored value, not the field, the base of the change.
        RefreshCoins();
        Coins = Coins - amount;
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.Save();
        RefreshCoins();
    }

    public void AddCoins(int amount)
    {
        RefreshCoins();
        Coins = Coins + amount;
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.Save();
        audioSource.PlayOneShot(coinPickup, 1);
        RefreshCoins();
    }
}
