/*
 * Stores a car colour as three floats plus a chosen swatch index in PlayerPrefs and applies them
 * to a shared material. Load reads the values, sets mat.color and disables the button for the
 * saved swatch. SetPrice must be called first. Each setter saves only if that price does not
 * exceed the coin total, and SetColor charges the price 0.15 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ColorManager : MonoBehaviour
{
    public CoinsManager coinsMan;
    public Material mat;
    public float c1;
    public float c2;
    public float c3;
    public int Col;
    public Button[] buttons;

    void Start()
    {
        Load();
    }

    public void Load()
    {
        // Keys that were never written read as 0, so a fresh install shows black and selects
        // swatch 0.
        c1 = PlayerPrefs.GetFloat("c1");
        c2 = PlayerPrefs.GetFloat("c2");
        c3 = PlayerPrefs.GetFloat("c3");
        Col = PlayerPrefs.GetInt("Col");
        mat.color = new Color(c1, c2, c3, 1);


        // All buttons are re-enabled first, so only the saved swatch ends up non-clickable.
        for (int a = 0; a < buttons.Length; a++)
        {
            buttons[a].interactable = true;
        }

        // Col must be a valid index into buttons. Otherwise the array access throws.
        buttons[Col].interactable = false;
    }

    /// <summary>
    /// Keeps its value between calls, so each purchase uses the last price passed to SetPrice.
    /// </summary>
    int Price;
    public void SetPrice(int price)
    {
        Price = price;
    }

    public void SetColor1(float co1)
    {
        if(Price <= coinsMan.Coins)
        {
            PlayerPrefs.SetFloat("c1", co1);
            PlayerPrefs.Save();
            Load();
        }
        
    }
    public void SetColor2(float co2)
    {
        if(Price <= coinsMan.Coins)
        {
            PlayerPrefs.SetFloat("c2", co2);
            PlayerPrefs.Save();
            Load();
        }
        
    }
    public void SetColor3(float co3)
    {
        if(Price <= coinsMan.Coins)
        {
            PlayerPrefs.SetFloat("c3", co3);
            PlayerPrefs.Save();
            Load();
        }
        
    }
    public void SetColor(int col)
    {
        if(Price <= coinsMan.Coins)
        {
            PlayerPrefs.SetInt("Col", col);
            PlayerPrefs.Save();
            Load();
            // Of the setters, only this one deducts coins.
            StartCoroutine(RemCoins());
        }
        
    }

    IEnumerator RemCoins()
    {
        yield return new WaitForSeconds(0.15f);
        coinsMan.RemoveCoins(Price);
    }
}
