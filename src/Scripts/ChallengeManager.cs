/*
 * Runs a fixed ladder of 65 challenges, each judged against the per-round totals held in the
 * public fields coinsThisRound, driftThisRound, nearmissesThisRound and scoreThisRound. The
 * current step is stored in PlayerPrefs under "Challenge". Refresh loads it, updates the counter
 * label and calls ChallengeCheck, which writes the active goal into challengeText and tests it.
 * When a goal passes, CurrentChallenge moves up by one and ChallengeComplete pays 25 coins, saves
 * the new step, shows CompletePanel and unlocks cars by threshold. Refresh then runs the check
 * again, so one set of round totals can clear several steps in a row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChallengeManager : MonoBehaviour
{
    /// <summary>
    /// Step number, 1 to 65 while goals remain. After each Refresh it matches the "Challenge" key.
    /// A passing block raises it by one before ChallengeComplete saves it.
    /// </summary>
    public int CurrentChallenge;
    /// <summary>
    /// Each matching block overwrites this with its description before testing the goal, so after a
    /// check it names the last step that was tested.
    /// </summary>
    public Text challengeText;
    /// <summary>
    /// Label on CompletePanel. panelDis fills it with the goal just passed. Refresh copies in
    /// whatever challengeText held before ChallengeCheck rewrites it.
    /// </summary>
    public Text challengeText2;
    public Text challengeNumber;
    /// <summary>
    /// Used only as the denominator in the counter label. The blocks in ChallengeCheck stop after
    /// step 65 whatever this value is.
    /// </summary>
    public int challengesAmount;
    public PlayMenu playMan;
    public CoinsManager coinMan;

    /// <summary>
    /// This class only reads the round totals. CollisionInformator increments the coin and
    /// near-miss counts, and DriftBonus increments the drift count.
    /// </summary>
    public int coinsThisRound;
    public int driftThisRound;
    public int nearmissesThisRound;
    public int scoreThisRound;
    /// <summary>
    /// Shown for six seconds by panelDis after each passed step.
    /// </summary>
    public GameObject CompletePanel;
    /// <summary>
    /// Receives car unlock requests from ChallengeComplete.
    /// </summary>
    public CarManager carMan;
    /// <summary>
    /// Reloads the saved step, redraws the labels and re-runs ChallengeCheck. ChallengeCheck calls
    /// this again after every pass, so the two recurse until a goal fails on the current totals or
    /// no block matches.
    /// </summary>
    public void Refresh()
    {
        // GetInt returns 0 when the key has never been written. ChallengeCheck treats 0 as a fresh
        // start.
        CurrentChallenge = PlayerPrefs.GetInt("Challenge");
        challengeNumber.text = "Current: " + CurrentChallenge + "/" + challengesAmount;
        // Runs before ChallengeCheck, so challengeText2 receives the previous description, not the
        // one about to be written.
        challengeText2.text = challengeText.text;
        ChallengeCheck();
    }
    void Start()
    {
        // Loading through Refresh also tests the current goal against the round totals as they
        // stand at startup.
        Refresh();
        if(CurrentChallenge == 0)
        {
                PlayerPrefs.SetInt("Challenge", 1);
        PlayerPrefs.Save();
        Refresh();
        }
    }

    /// <summary>
    /// The blocks are plain ifs in ascending order, not else-ifs, and each pass raises
    /// CurrentChallenge. After a pass, control can therefore enter the next block with the new
    /// value. Together with the Refresh call inside each pass, this lets several goals clear on one
    /// set of totals.
    /// </summary>
    public void ChallengeCheck()
    {
        // A stored 0 is raised to 1 and saved, so the ladder starts at step 1.
        if(CurrentChallenge == 0)
        {
           PlayerPrefs.SetInt("Challenge", 1);
        PlayerPrefs.Save();
        Refresh(); 
        }

        Debug.Log("ChallengeCheck");
        // Example: at step 1 with scoreThisRound 35, this block passes (35 >= 20) and step 2
        // passes (35 >= 30), each paying 25 coins. Step 3 needs coinsThisRound >= 4, so with 2
        // coins the chain stops at 3.
        if (CurrentChallenge == 1)
        {
            challengeText.text = "Score 20 or higher";
            if (scoreThisRound >= 20)
            {
                // Set before ChallengeComplete, because that method saves CurrentChallenge and
                // compares it against the car unlock thresholds.
                CurrentChallenge = 2;
                ChallengeComplete();
                // Reads back the value just saved and re-enters ChallengeCheck for the next step.
                Refresh();
            }

        }

        if (CurrentChallenge == 2)
        {
            challengeText.text = "Score 30 or higher";
            if (scoreThisRound >= 30)
            {
                CurrentChallenge = 3;
                ChallengeComplete();
                Refresh();
            }
        }

        // coinsThisRound counts only coin pickups reported by CollisionInformator this round. It
        // is separate from the saved coin total and from the 25-coin payouts.
        if (CurrentChallenge == 3)
        {
            challengeText.text = "Collect 4 or more coins in one go";
            if (coinsThisRound >= 4)
            {
                CurrentChallenge = 4;
                ChallengeComplete();
                Refresh();
            }
        }


        // driftThisRound counts bonuses awarded by DriftBonus, one per completed countdown, not
        // time spent drifting.
        if (CurrentChallenge == 4)
        {
            challengeText.text = "Get drift bonus atleast 6 times in one go";
            if (driftThisRound >= 6)
            {
                CurrentChallenge = 5;
                ChallengeComplete();
                Refresh();
            }
        }

        if (CurrentChallenge == 5)
        {
            challengeText.text = "Collect 5 or more coins in one go";
            if (coinsThisRound >= 5)
            {
                CurrentChallenge = 6;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 6)
        {
            challengeText.text = "Score 50 or higher";
            if (scoreThisRound >= 50)
            {
                CurrentChallenge = 7;
                ChallengeComplete();
                Refresh();
            }
        }

        // Same goal as step 4. A round with 6 or more drifts that clears step 4 reaches this block
        // in the same chain only if steps 5 (5 coins) and 6 (score 50) also pass on the same
        // totals.
        if (CurrentChallenge == 7)
        {
            challengeText.text = "Get drift bonus atleast 6 times in one go";
            if (driftThisRound >= 6)
            {
                CurrentChallenge = 8;
                ChallengeComplete();
                Refresh();
            }
        }

        // nearmissesThisRound rises by one each time CollisionInformator's object leaves a trigger
        // tagged NearMiss.
        if (CurrentChallenge == 8)
        {
            challengeText.text = "Near miss atleast 2 times in one go";
            if (nearmissesThisRound >= 2)
            {
                CurrentChallenge = 9;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 9)
        {
            challengeText.text = "Collect 8 or more coins in one go";
            if (coinsThisRound >= 8)
            {
                CurrentChallenge = 10;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 10)
        {
            challengeText.text = "Get drift bonus atleast 7 times in one go";
            if (driftThisRound >= 7)
            {
                CurrentChallenge = 11;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 11)
        {
            challengeText.text = "Score 60 or higher";
            if (scoreThisRound >= 60)
            {
                CurrentChallenge = 12;
                ChallengeComplete();
                Refresh();
            }
        }



        if (CurrentChallenge == 12)
        {
            challengeText.text = "Near miss atleast 3 times in one go";
            if (nearmissesThisRound >= 3)
            {
                CurrentChallenge = 13;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 13)
        {
            challengeText.text = "Get drift bonus atleast 10 times in one go";
            if (driftThisRound >= 10)
            {
                CurrentChallenge = 14;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 14)
        {
            challengeText.text = "Collect 10 or more coins in one go";
            if (coinsThisRound >= 10)
            {
                CurrentChallenge = 15;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 15)
        {
            challengeText.text = "Near miss atleast 4 times in one go";
            if (nearmissesThisRound >= 4)
            {
                CurrentChallenge = 16;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 16)
        {
            challengeText.text = "Get drift bonus atleast 10 times in one go";
            if (driftThisRound >= 10)
            {
                CurrentChallenge = 17;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 17)
        {
            challengeText.text = "Score 65 or higher";
            if (scoreThisRound >= 65)
            {
                CurrentChallenge = 18;
                ChallengeComplete();
                Refresh();
            }
        }


        // Exact goals use ==, so overshooting fails: score 31 does not pass. Because step 17 needs
        // 65 or more, a round that clears step 17 cannot also clear this step in the same chain.
        if (CurrentChallenge == 18)
        {
            challengeText.text = "Score exacly 30";
            if (scoreThisRound == 30)
            {
                CurrentChallenge = 19;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 19)
        {
            challengeText.text = "Get drift bonus atleast 12 times in one go";
            if (driftThisRound >= 12)
            {
                CurrentChallenge = 20;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 20)
        {
            challengeText.text = "Collect 12 or more coins in one go";
            if (coinsThisRound >= 12)
            {
                CurrentChallenge = 21;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 21)
        {
            challengeText.text = "Near miss atleast 5 times in one go";
            if (nearmissesThisRound >= 5)
            {
                CurrentChallenge = 22;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 22)
        {
            challengeText.text = "Get drift bonus exacly 5 times in one go";
            if (driftThisRound == 5)
            {
                CurrentChallenge = 23;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 23)
        {
            challengeText.text = "Collect exacly 6 coins in one go";
            if (coinsThisRound == 6)
            {
                CurrentChallenge = 24;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 24)
        {
            challengeText.text = "Get drift bonus exacly 7 times in one go";
            if (driftThisRound == 7)
            {
                CurrentChallenge = 25;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 25)
        {
            challengeText.text = "Near miss exacly 2 times in one go";
            if (nearmissesThisRound == 2)
            {
                CurrentChallenge = 26;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 26)
        {
            challengeText.text = "Score exacly 40";
            if (scoreThisRound == 40)
            {
                CurrentChallenge = 27;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 27)
        {
            challengeText.text = "Collect 14 or more coins in one go";
            if (coinsThisRound >= 14)
            {
                CurrentChallenge = 28;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 28)
        {
            challengeText.text = "Get drift bonus atleast 14 times in one go";
            if (driftThisRound >= 14)
            {
                CurrentChallenge = 29;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 29)
        {
            challengeText.text = "Score exacly 45";
            if (scoreThisRound == 45)
            {
                CurrentChallenge = 30;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 30)
        {
            challengeText.text = "Near miss exacly 4 times in one go";
            if (nearmissesThisRound == 4)
            {
                CurrentChallenge = 31;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 31)
        {
            challengeText.text = "Get drift bonus atleast 15 times in one go";
            if (driftThisRound >= 15)
            {
                CurrentChallenge = 32;
                ChallengeComplete();
                Refresh();
            }
        }


        // Both totals must hold at once: 5 coins with only 1 near miss fails.
        if (CurrentChallenge == 32)
        {
            challengeText.text = "Get atleast 5 coins and 2 near misses in one go";
            if (coinsThisRound >= 5 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 33;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 33)
        {
            challengeText.text = "Get drift bonus exacly 9 times in one go";
            if (driftThisRound == 9)
            {
                CurrentChallenge = 34;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 34)
        {
            challengeText.text = "Collect exacly 10 coins in one go";
            if (coinsThisRound == 10)
            {
                CurrentChallenge = 35;
                ChallengeComplete();
                Refresh();
            }
        }


        // Goals with a maximum use <=, so a lower score still passes: 5 drifts with score 12
        // passes, while score 17 fails.
        if (CurrentChallenge == 35)
        {
            challengeText.text = "Get drift bonus exacly 5 times and max 16 score";
            if (driftThisRound == 5 && scoreThisRound <= 16)
            {
                CurrentChallenge = 36;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 36)
        {
            challengeText.text = "Score exacly 55 and get atleast 5 coins";
            if (scoreThisRound == 55 && coinsThisRound >= 5)
            {
                CurrentChallenge = 37;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 37)
        {
            challengeText.text = "Get drift bonus atleast 17 times in one go";
            if (driftThisRound >= 17)
            {
                CurrentChallenge = 38;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 38)
        {
            challengeText.text = "Get drift bonus atleast 8 times and max 35 score";
            if (driftThisRound >= 8 && scoreThisRound <= 35)
            {
                CurrentChallenge = 39;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 39)
        {
            challengeText.text = "Score exacly 60";
            if (scoreThisRound == 60)
            {
                CurrentChallenge = 40;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 40)
        {
            challengeText.text = "Get drift bonus exacly 15 times in one go";
            if (driftThisRound == 15)
            {
                CurrentChallenge = 41;
                ChallengeComplete();
                Refresh();
            }
        }


        // Steps 41, 44, 54 and 63 each require the same minimum for drifts and near misses. Steps
        // 44, 54 and 63 use identical conditions.
        if (CurrentChallenge == 41)
        {
            challengeText.text = "Drift and near miss atleast 2 times in one go";
            if (driftThisRound >= 2 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 42;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 42)
        {
            challengeText.text = "Get 2 near misses and max 30 score";
            if (scoreThisRound <= 30 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 43;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 43)
        {
            challengeText.text = "Score 70 or higher";
            if (scoreThisRound >= 70)
            {
                CurrentChallenge = 44;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 44)
        {
            challengeText.text = "Drift and near miss atleast 3 times in one go";
            if (driftThisRound >= 3 && nearmissesThisRound >= 3)
            {
                CurrentChallenge = 45;
                ChallengeComplete();
                Refresh();
            }
        }


        // Combines a drift minimum with a score ceiling: 12 drifts with score 45 passes, but score
        // 46 does not.
        if (CurrentChallenge == 45)
        {
            challengeText.text = "Get drift bonus atleast 10 times and max 45 score";
            if (driftThisRound >= 10 && scoreThisRound <= 45)
            {
                CurrentChallenge = 46;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 46)
        {
            challengeText.text = "Score 50 or higher and get atleast 2 near misses";
            if (scoreThisRound >= 50 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 47;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 47)
        {
            challengeText.text = "Get drift bonus exacly 12 times in one go";
            if (driftThisRound == 12)
            {
                CurrentChallenge = 48;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 48)
        {
            challengeText.text = "Near miss atleast 3 times in one go";
            if (nearmissesThisRound >= 3)
            {
                CurrentChallenge = 49;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 49)
        {
            challengeText.text = "Collect exacly 12 coins in one go";
            if (coinsThisRound == 12)
            {
                CurrentChallenge = 50;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 50)
        {
            challengeText.text = "Score 40 or higher and collect atleast 7 coins";
            if (scoreThisRound >= 40 && coinsThisRound >= 7)
            {
                CurrentChallenge = 51;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 51)
        {
            challengeText.text = "Score 55 or higher and get atleast 2 near misses";
            if (scoreThisRound >= 55 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 52;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 52)
        {
            challengeText.text = "Get drift bonus exacly 7 times in one go";
            if (driftThisRound == 7)
            {
                CurrentChallenge = 53;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 53)
        {
            challengeText.text = "Get drift bonus atleast 10 times and max 55 score";
            if (driftThisRound >= 10 && scoreThisRound <= 55)
            {
                CurrentChallenge = 54;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 54)
        {
            challengeText.text = "Drift and near miss atleast 3 times in one go";
            if (driftThisRound >= 3 && nearmissesThisRound >= 3)
            {
                CurrentChallenge = 55;
                ChallengeComplete();
                Refresh();
            }
        }


        // Mixes an exact score with a coin minimum: score 30 with 2 coins fails, and score 31 with
        // 5 coins also fails.
        if (CurrentChallenge == 55)
        {
            challengeText.text = "Score exacly 30 and get atleast 3 coins";
            if (scoreThisRound == 30 && coinsThisRound >= 3)
            {
                CurrentChallenge = 56;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 56)
        {
            challengeText.text = "Score 60 or higher and get atleast 2 near misses";
            if (scoreThisRound >= 60 && nearmissesThisRound >= 2)
            {
                CurrentChallenge = 57;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 57)
        {
            challengeText.text = "Collect exacly 9 coins in one go";
            if (coinsThisRound == 9)
            {
                CurrentChallenge = 58;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 58)
        {
            challengeText.text = "Score 75 or higher";
            if (scoreThisRound >= 75)
            {
                CurrentChallenge = 59;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 59)
        {
            challengeText.text = "Score 50 or higher and get atleast 10 drift bonuses";
            if (scoreThisRound >= 50 && driftThisRound >= 10)
            {
                CurrentChallenge = 60;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 60)
        {
            challengeText.text = "Near miss atleast 3 times in one go";
            if (nearmissesThisRound >= 3)
            {
                CurrentChallenge = 61;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 61)
        {
            challengeText.text = "Get drift bonus exacly 15 times in one go";
            if (driftThisRound == 15)
            {
                CurrentChallenge = 62;
                ChallengeComplete();
                Refresh();
            }
        }


        // Needs a score of exactly 15 and at least one coin, so a round with no pickups never
        // passes this step.
        if (CurrentChallenge == 62)
        {
            challengeText.text = "Score exacly 15 and get atleast 1 coins";
            if (scoreThisRound == 15 && coinsThisRound >= 1)
            {
                CurrentChallenge = 63;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 63)
        {
            challengeText.text = "Drift and near miss atleast 3 times in one go";
            if (driftThisRound >= 3 && nearmissesThisRound >= 3)
            {
                CurrentChallenge = 64;
                ChallengeComplete();
                Refresh();
            }
        }


        if (CurrentChallenge == 64)
        {
            challengeText.text = "Score 80 or higher";
            if (scoreThisRound >= 80)
            {
                CurrentChallenge = 65;
                ChallengeComplete();
                Refresh();
            }
        }


        // Last defined step. Passing it sets 66, which no block matches. Later calls then leave
        // challengeText on this goal and award nothing more.
        if (CurrentChallenge == 65)
        {
            challengeText.text = "Get 3 near misses and max 50 score";
            if (scoreThisRound <= 50 && nearmissesThisRound >= 3)
            {
                CurrentChallenge = 66;
                ChallengeComplete();
                Refresh();
            }
        }
    }

    /// <summary>
    /// Called once per passed step, with CurrentChallenge already pointing at the next step.
    /// </summary>
    public void ChallengeComplete()
    {
        // AddCoins also saves the coin total and plays the pickup sound, so a chain of passes
        // plays it once per step.
        coinMan.AddCoins(25);
        // Must be saved before the Refresh that follows, because Refresh reloads CurrentChallenge
        // from this key. Without the save, the old step would be read back, the same block would
        // pass again and the calls would recurse without end.
        PlayerPrefs.SetInt("Challenge", CurrentChallenge);
        PlayerPrefs.Save();
        // Each pass in a chain starts its own copy of the coroutine.
        StartCoroutine(panelDis());

        // Thresholds compare the new step number. Car 2c unlocks on finishing step 9 (value 10),
        // 3c on step 29, 4c on step 49 and 5c on step 64.
        if(CurrentChallenge >= 10)
        {
            // Every later completion meets all lower thresholds again, so the Contains test skips
            // cars already unlocked.
            if(!carMan.Unlocked.Contains("2c"))
            {
                carMan.UnlockCar("2c");
            }
            
        }

        if(CurrentChallenge >= 30)
        {
            if(!carMan.Unlocked.Contains("3c"))
            {
                carMan.UnlockCar("3c");
            }
            
        }


        if(CurrentChallenge >= 50)
        {
            if(!carMan.Unlocked.Contains("4c"))
            {
                carMan.UnlockCar("4c");
            }
            
        }


        // Finishing step 65 (value 66) meets this and every lower threshold, so all four tests run
        // then.
        if(CurrentChallenge >= 65)
        {
            if(!carMan.Unlocked.Contains("5c"))
            {
                carMan.UnlockCar("5c");
            }
            
        }
    }

    /// <summary>
    /// Displays the completion panel and hides it six seconds of scaled game time later.
    /// </summary>
    IEnumerator panelDis()
    {
        // StartCoroutine runs this line at once, before ChallengeComplete returns. challengeText
        // still holds the goal just passed, because the block wrote it before testing and Refresh
        // has not run yet.
        challengeText2.text = challengeText.text;
        CompletePanel.SetActive(true);
        yield return new WaitForSeconds(6);
        // Each copy hides the panel on its own timer. When several steps pass in one chain, the
        // first copy to finish ends the display.
        CompletePanel.SetActive(false);
    }
}
