/*
 * ShowRewardedAd plays the rewarded video and adds amount to the coins only when the result is
 * Finished; Refresh writes amount onto its label.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class RewardedAds : MonoBehaviour
{
    public int amount;
    public Text amountText;
    public CoinsManager coinMan;

    public void Refresh()
    {
        amountText.text = amount.ToString();
    }

    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            coinMan.AddCoins(amount);
        }
    }
}
