/*
 * Runs a paid random car unlock. OpenCase checks coins, then UnlockCase rolls a code from
 * PossibleUnlocks and rerolls up to 30 rolls in total if the code is already saved. On success it
 * charges the price and starts the open coroutine. After one second ConfirmUnlock stores the code
 * through CarManager and shows its sprite and name, and two seconds later renew restores the open
 * button and clears the display. unlockMan.state is 1 during the first wait and 0 afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CaseManager : MonoBehaviour
{
    public CoinsManager coinMan;
    /// <summary>
    /// Cost of one case. OpenCase requires strictly more coins than this, so exactly 250 coins is
    /// not enough.
    /// </summary>
    public int price = 250;
    public CarManager carMan;
    /// <summary>
    /// Code rolled by the latest UnlockCase, read by ConfirmUnlock after the one-second delay.
    /// </summary>
    string unlockedNow;

    public string[] PossibleUnlocks;
    public Sprite[] winningSprites;
    public Image WonImage;
    public Text WonText;
    /// <summary>
    /// Counts duplicate rolls. It is reset only in OpenCase, so a direct call to UnlockCase
    /// continues the previous count.
    /// </summary>
    int retryTimes;
    public UnlockRotator unlockMan;

    string UnlockedCars;

    public GameObject OpenButton;
    public GameObject FailText;
    public Sprite emptyIMG;
    void Start() {}
    public void OpenCase()
    {

        if (coinMan.Coins > price)
        {
            // Reset before the first roll so each opened case gets the full 30 rolls.
            retryTimes = 0;
            UnlockCase();

        }
    }
    public void UnlockCase()
    {
        //rade random automobil baserat på PossibleUnlocks[]
        int rnd = Random.Range(0, PossibleUnlocks.Length);
        // Random.Range with int arguments excludes the upper bound, so the result is always a
        // valid index of PossibleUnlocks.
        unlockedNow = PossibleUnlocks[rnd];
        //look up redan upplåsta automobiler
        //ställ randomizad bil mot upplåsta bilar
        UnlockedCars = PlayerPrefs.GetString("unlockedCars");

        // Substring test on the saved string, the same kind of check CarManager uses for its
        // buttons.
        if (UnlockedCars.Contains(unlockedNow))
        {
            Debug.Log("Rolled one that is already unlocked!, rolling new one");
            retryTimes++;
            // Retries by recursion. The first duplicate makes retryTimes 1, and the 30th duplicate
            // in a row reaches 30 and stops, showing FailText without charging coins.
            if ( retryTimes < 30)
            {
            UnlockCase();
            } else
            {

            Debug.Log("Case opening failed");
            FailText.SetActive(true);
            }
        } else
        {
            // Coins are taken here, one second before ConfirmUnlock saves the code.
            coinMan.RemoveCoins(price);
            unlockMan.state = 1;
            StartCoroutine(open());
            // Hidden so it cannot be pressed again until renew shows it.
            OpenButton.SetActive(false);
        }
    }
    /// <summary>
    /// Saves the rolled code and shows its prize. The sprite index follows the order of the
    /// branches, not the code itself.
    /// </summary>
    void ConfirmUnlock()
    {
        if (unlockedNow == "1b")
        {
            carMan.UnlockCar("1b");
            // UnlockCar does not refresh after appending, so this call updates the buttons and
            // selected car with the new code.
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED VIPER");
            WonImage.sprite = winningSprites[0];
            WonText.text = "Viper";
        }
        if (unlockedNow == "2b")
        {
            carMan.UnlockCar("2b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED CLASSY");
            WonImage.sprite = winningSprites[1];
            WonText.text = "Classy";
        }
        if (unlockedNow == "3b")
        {
            carMan.UnlockCar("3b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED JEEP");
            WonImage.sprite = winningSprites[2];
            WonText.text = "Jeep";
        }
        if (unlockedNow == "4b")
        {
            carMan.UnlockCar("4b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED RACER");
            WonImage.sprite = winningSprites[3];
            WonText.text = "Racer";
        }
        if (unlockedNow == "5b")
        {
            carMan.UnlockCar("5b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED LIMOUSINE");
            WonImage.sprite = winningSprites[4];
            WonText.text = "Limousine";
        }
        if (unlockedNow == "6b")
        {
            carMan.UnlockCar("6b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED LIMOUSINE");
            WonImage.sprite = winningSprites[5];
            WonText.text = "Nissun";
        }
        if (unlockedNow == "7b")
        {
            carMan.UnlockCar("7b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED POLICE");
            WonImage.sprite = winningSprites[6];
            WonText.text = "Police";
        }
        if (unlockedNow == "8b")
        {
            carMan.UnlockCar("8b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED PICKUP");
            WonImage.sprite = winningSprites[7];
            WonText.text = "Pickup";
        }
        if (unlockedNow == "9b")
        {
            carMan.UnlockCar("9b");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED GOLV");
            WonImage.sprite = winningSprites[8];
            WonText.text = "Golv";
        }
        if (unlockedNow == "1c")
        {
            carMan.UnlockCar("1c");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED TRUCK");
            WonImage.sprite = winningSprites[9];
            WonText.text = "Truck";
        }
        if (unlockedNow == "6c")
        {
            carMan.UnlockCar("6c");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED HOTROD");
            WonImage.sprite = winningSprites[10];
            WonText.text = "Hotrod";
        }
        if (unlockedNow == "7c")
        {
            carMan.UnlockCar("7c");
            carMan.RefreshSettings();
            Debug.Log("UNLOCKED HUNGY");
            WonImage.sprite = winningSprites[11];
            WonText.text = "Hungy";
        }
        
        // Starts the two-second reset after the prize is shown.
        StartCoroutine(renew());
    }

    IEnumerator open()
    {
        yield return new WaitForSeconds(1.0f);
        ConfirmUnlock();
        unlockMan.state = 0;
    }
    /// <summary>
    /// Clears the prize display and re-enables opening.
    /// </summary>
    IEnumerator renew()
    {
        yield return new WaitForSeconds(2.0f);
        OpenButton.SetActive(true);
        WonImage.sprite = emptyIMG;
        WonText.text = " ";
    }
}
