/*
 * Crash ends the round and passes the current score to the challenge check.
 */
using UnityEngine;

public class PlayMenu : MonoBehaviour
{
    public bool crashed;
    public ScoreManager scoreMan;
    public ChallengeManager challengeMan;

    public void Crash()
    {
        crashed = true;
        challengeMan.scoreThisRound = scoreMan.Score;
        challengeMan.ChallengeCheck();
    }
}
