/*
 * When a rewarded video is ready, picks a reward tier at random, tints img to match and passes the
 * amount to RewardedAds. Otherwise it hides its own object.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class FreeCoins : MonoBehaviour
{
    public RewardedAds rewAds;
    public Image img;
    int chance;


    void Start()
    {
        if(Advertisement.IsReady("rewardedVideo"))
        {
            // With int arguments, Random.Range excludes the maximum, so chance is 0 to 99. Values
            // 0–4 give 50 (5 in 100), 5–12 give 35 (8 in 100), and the rest give 25.
            chance = Random.Range(0, 100);
            img.color = new Color(0.8f, 0, 0, 0.7f);
            rewAds.amount = 25;
            if(chance <= 12)
            {
                rewAds.amount = 35;
                 img.color = new Color(0f, 1f, 1f, 0.7f);
            }

            // Tested after the 35 tier, so for the lowest values it overrides that amount and
            // colour.
            if(chance <= 4)
            {
                rewAds.amount = 50;
                 img.color = new Color(1f, 1f, 0f, 0.7f);
            }
            // Called only after the amount is final, so RewardedAds sees the chosen tier.
            rewAds.Refresh();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
