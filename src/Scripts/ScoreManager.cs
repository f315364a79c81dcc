/*
 * Score is a tenth of the distance driven since Start, truncated, plus Bonus: 255 forward with
 * Bonus 3 gives 28.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public GameObject Car;
    public Text ScoreText;
    public int Score;
    public int Bonus;
    float startZ;

    void Start()
    {
        startZ = Car.transform.position.z;
    }

    void Update()
    {
        Score = (int)((Car.transform.position.z - startZ) / 10) + Bonus;
        ScoreText.text = Score.ToString();
    }
}
