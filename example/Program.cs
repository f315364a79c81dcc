// The game's start: does Unity's part for the scene, plays one round and a visit to the garage, and prints
// what the screens show. Progress stays in PlayerPrefs, so the next start goes on from this one.
using System;
using UnityEngine;
using UnityEngine.UI;

Scene scene = new Scene();
scene.Step();

// The round, two minutes at the most: from the second road piece on, the player drifts left and right early
// on each piece, passes its coins and AI car, and after a few pieces steers into the nearest AI car ahead.
for (int frame = 0; !scene.playMenu.crashed && frame < 120 / Scene.FrameTime; frame++)
{
    Vector3 car = scene.car.transform.position;
    float onPiece = car.z - MathF.Round(car.z / 100) * 100;
    float steer = car.z < 50 ? 0 : onPiece > -45 && onPiece < -26 ? -1 : onPiece >= -26 && onPiece < -7 ? 1 : 0;
    float aiCarZ = float.MaxValue;
    foreach (GameObject aiCar in GameObject.FindGameObjectsWithTag("AICar"))
    {
        if (car.z > 620 && aiCar.transform.position.z > car.z && aiCar.transform.position.z < aiCarZ)
        {
            aiCarZ = aiCar.transform.position.z;
            steer = MathF.Sign(aiCar.transform.position.x - car.x);
        }
    }
    Input.SetAxis("Horizontal", steer);
    scene.Step();
}
Input.SetAxis("Horizontal", 0);
ChallengeManager challenges = scene.challengeMan;
Console.WriteLine("Crashed. Score: " + scene.scoreMan.ScoreText.text + ", coins: " + scene.coinMan.CoinsText.text);
Console.WriteLine("This round: " + challenges.coinsThisRound + " coins, " + challenges.driftThisRound + " drift bonuses, "
    + challenges.nearmissesThisRound + " near misses");
Console.WriteLine("Challenge: " + challenges.challengeText.text + " (" + challenges.challengeNumber.text + ")");

// The garage: the last unlocked car, the next paint colour, a case and the free coins.
Button[] carButtons = scene.carMan.buttons;
Host.Click(Array.FindLast(carButtons, button => button.interactable));
Console.WriteLine("Selected car " + scene.carMan.SelectedCar + ": power " + scene.carController.power + ", top speed "
    + scene.carController.MaxSpeed);

int colour = (scene.colorMan.Col + 1) % scene.colorMan.buttons.Length;
Host.Click(scene.colorMan.buttons[colour]);
scene.Run(0.5f);
Console.WriteLine((scene.colorMan.Col == colour ? "Bought" : "Could not buy") + " paint colour " + colour + ", coins: "
    + scene.coinMan.CoinsText.text);

Host.Click(scene.openCaseButton);
scene.Run(1.5f);
Console.WriteLine(scene.caseMan.FailText.activeSelf ? "Case: every car is unlocked already"
    : scene.caseMan.WonText.text != "" ? "Case: won the " + scene.caseMan.WonText.text + ", coins: " + scene.coinMan.CoinsText.text
    : "Case: more than " + scene.caseMan.price + " coins needed");
scene.Run(2);

if (scene.freeCoins.gameObject.activeSelf)
{
    Console.WriteLine("Free coins offer: " + scene.rewAds.amountText.text);
    Host.Click(scene.freeCoinsButton);
    Console.WriteLine("Watched the ad, coins: " + scene.coinMan.CoinsText.text);
}
else
{
    Console.WriteLine("No free coins offer: no ad is ready");
}
