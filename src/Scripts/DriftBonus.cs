/*
 * Each frame, treats the car as drifting when OneIsDrifting and TwoIsDrifting are both set and
 * PlayMenu has not crashed. The drift sound is enabled only if the "Sounds" setting is 0. While
 * drifting, Timer counts down. When it drops below zero, the script awards a coin, a ScoreManager
 * bonus and a challenge drift count, shows the notice and restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DriftBonus : MonoBehaviour
{
    public bool OneIsDrifting;
    public bool TwoIsDrifting;
    public bool IsDrifting;
    public CoinsManager coinMan;
    public PlayMenu playMan;
    public ScoreManager scoreMan;
    public AudioSource audioSource;
    public GameObject DriftBonusNotify;
    public ChallengeManager challengeMan;
    public float Timer = 50;
    void Update()
    {
       if(OneIsDrifting  && TwoIsDrifting && playMan.crashed == false)
        {
            if(PlayerPrefs.GetInt("Sounds") == 0)
            {
                audioSource.enabled = true;
            }
            IsDrifting = true;
        }
        else
        {
            IsDrifting = false;
            // Disabled whenever drifting stops, whatever the sound setting.
            audioSource.enabled = false;
        }


        if(IsDrifting == true)
        {
            // Scaled by deltaTime, so the countdown runs in seconds: 50 / 100 gives about 0.5 s of
            // drifting to the first bonus.
            Timer-= 100 * Time.deltaTime;
            StartCoroutine(notify());
        }


        if(Timer < 0 && IsDrifting == true)
        {
            // Reset so that each further bonus needs a fresh countdown.
            Timer = 50;
            coinMan.AddCoins(1);
            scoreMan.Bonus++;
            DriftBonusNotify.SetActive(true);
            StartCoroutine(notify());
            challengeMan.driftThisRound++;
        }

        
    }

    /// <summary>
    /// Hides the notice 1.5 s after it starts and puts Timer back to 50, so any copy finishing
    /// mid-drift restarts the countdown.
    /// </summary>
    IEnumerator notify()
    {
        yield return new WaitForSeconds(1.5f);
        DriftBonusNotify.SetActive(false);
        Timer = 50;
    }
}
