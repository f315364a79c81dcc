/*
 * Spawn copies a randomly chosen road one roadLength (100) ahead of this piece.
 */
using UnityEngine;

public class SpawnNext : MonoBehaviour
{
    public GameObject[] roads;
    public float roadLength = 100;

    public void Spawn()
    {
        GameObject next = Instantiate(roads[Random.Range(0, roads.Length)]);
        next.transform.position = transform.position + new Vector3(0, 0, roadLength);
    }
}
