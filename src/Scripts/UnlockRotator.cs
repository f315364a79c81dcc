/*
 * While state is 1, spins one full turn a second.
 */
using UnityEngine;

public class UnlockRotator : MonoBehaviour
{
    public int state;

    void Update()
    {
        if(state == 1)
        {
            transform.Rotate(0f, 0f, 360f * Time.deltaTime);
        }
    }
}
