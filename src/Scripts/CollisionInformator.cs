/*
 * Routes physics events of the object it sits on. Leaving a Road trigger spawns the next piece,
 * leaving a DestroyerDet trigger removes the current one, and leaving a NearMiss trigger counts a
 * near miss. Hitting an AICar or Border calls PlayMenu.Crash. Hitting a Coin adds one coin and
 * counts it for challenges.
 */
using UnityEngine;

public class CollisionInformator : MonoBehaviour
{
    public PlayMenu playM;
    public CoinsManager coinMan;
    public ChallengeManager challengeMan;

    void OnTriggerExit(Collider col)
    {
        if(col.tag == "Road")
        {
            col.gameObject.GetComponent<SpawnNext>().Spawn();
        }

        if(col.tag == "DestroyerDet")
        {
            col.gameObject.GetComponent<DestroyCurrent>().Destroy();
        }

        // Counted on exit, so each full pass through the trigger adds one.
        if(col.tag == "NearMiss")
        {
            challengeMan.nearmissesThisRound++;
        }
        
    }
    public void OnCollisionEnter (Collision col)
    {

        if(col.gameObject.tag == "AICar")
        {
            playM.Crash();
        }

        if (col.gameObject.tag == "Border")
        {
            playM.Crash();
        }

        if(col.gameObject.tag == "Coin")
        {
            coinMan.AddCoins(1);
            challengeMan.coinsThisRound++;
        }
        
    }

}
