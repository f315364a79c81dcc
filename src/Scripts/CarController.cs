/*
 * Until PlayMenu reports a crash, each Update raises speed by power a second up to MaxSpeed, moves
 * the car sideways with the axis and forward by speed/100 a second, and sets both drift flags
 * while steering.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public float power;
    public float MaxSpeed;
    public float speed;
    public float SteerSpeed = 4;
    public PlayMenu playMan;
    public DriftBonus drift;

    void Update()
    {
        if(playMan.crashed)
        {
            return;
        }

        speed += power * Time.deltaTime;
        if(speed > MaxSpeed)
        {
            speed = MaxSpeed;
        }

        float steer = Input.GetAxis("Horizontal");
        transform.position = transform.position + new Vector3(steer * SteerSpeed * Time.deltaTime, 0, speed / 100 * Time.deltaTime);

        drift.OneIsDrifting = steer != 0;
        drift.TwoIsDrifting = steer != 0;
    }
}
