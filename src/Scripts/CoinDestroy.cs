/*
 * Spins a coin each physics step and destroys it 0.05 seconds after a Player-tagged object
 * collides with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinDestroy : MonoBehaviour
{
    void FixedUpdate()
    {
        // Turns 2 degrees per fixed step about the Y axis, so spin speed follows the physics rate,
        // not the frame rate.
        transform.Rotate(0f, 2f, 0f);
    }

    void OnCollisionEnter (Collision col)
    {
        if(col.gameObject.tag == "Player")
        {
            StartCoroutine(destroy());
        }
        
    }

    IEnumerator destroy()
    {
        yield return new WaitForSeconds(0.05f);
        Destroy(this.gameObject);
    }
}
