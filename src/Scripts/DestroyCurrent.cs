/*
 * Destroys the road piece referenced in ThisRoad when CollisionInformator reports leaving this
 * object's trigger.
 */
using UnityEngine;

public class DestroyCurrent : MonoBehaviour
{
    public GameObject ThisRoad;

    public void Destroy()
    {
        Destroy(ThisRoad);
    }
}
