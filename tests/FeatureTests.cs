/*
 * Tests each game feature from the outside. Every test builds a fresh scene, drives it with
 * placements, steering, timed frames and clicks, then reads the managers' fields, the texts they
 * show and PlayerPrefs. Values meant to be read at start are seeded before NewScene. Effects such
 * as a coin vanishing or a charge are checked only after a short wait.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test for each of the game's features.
public class FeatureTests : SceneTest
{
    [Fact]
    public void CameraFollowsTheCar()
    {
        Scene scene = NewScene();
        Place(scene, 2, 10);
        // Before IsCam is set, the camera holder keeps x at 0 and sits 15 up and 25 behind the
        // car; once it is set, the next frame also takes the car's x of 2.
        Assert.Equal(new Vector3(0, 15, scene.car.transform.position.z - 25), scene.carFollow.transform.position);
        scene.carFollow.IsCam = true;
        scene.Step();
        Assert.Equal(new Vector3(2, 15, scene.car.transform.position.z - 25), scene.carFollow.transform.position);
    }

    [Fact]
    public void TheCarSpeedsUpToItsTopSpeedSteersAndStopsOnceCrashed()
    {
        Scene scene = NewScene();
        // One second of driving gives a speed near 500, and six seconds reach the cap of 2400.
        scene.Run(1);
        Assert.InRange(scene.carController.speed, 480, 520);
        scene.Run(5);
        Assert.Equal(2400, scene.carController.speed);
        Vector3 before = scene.car.transform.position;
        // At that speed, half a second of full left steer moves the car about 2 left and about 12
        // forward.
        Input.SetAxis("Horizontal", -1);
        scene.Run(0.5f);
        Assert.InRange(scene.car.transform.position.x - before.x, -2.1f, -1.9f);
        Assert.InRange(scene.car.transform.position.z - before.z, 11.9f, 12.1f);
        scene.playMenu.Crash();
        before = scene.car.transform.position;
        scene.Run(0.5f);
        Assert.Equal(before, scene.car.transform.position);
    }

    [Fact]
    public void CoinsAreAddedRemovedShownAndKept()
    {
        Scene scene = NewScene();
        scene.coinMan.AddCoins(5);
        scene.coinMan.RemoveCoins(2);
        Assert.Equal("3", scene.coinMan.CoinsText.text);
        // A second scene reads the saved coins back from PlayerPrefs and shows them at start.
        scene = NewScene();
        Assert.Equal(3, scene.coinMan.Coins);
        Assert.Equal("3", scene.coinMan.CoinsText.text);
    }

    [Fact]
    public void ReachingACoinGivesOneAndTheCoinVanishes()
    {
        Scene scene = NewScene();
        GameObject coin = GameObject.FindGameObjectsWithTag("Coin")[0];
        Place(scene, coin.transform.position.x, coin.transform.position.z);
        // The contact counts the coin at once, in the wallet and in the round's tally, but the
        // coin object stays until a later frame.
        Assert.Equal(1, scene.coinMan.Coins);
        Assert.Equal(1, scene.challengeMan.coinsThisRound);
        Assert.Contains(coin, GameObject.FindGameObjectsWithTag("Coin"));
        scene.Run(0.1f);
        Assert.DoesNotContain(coin, GameObject.FindGameObjectsWithTag("Coin"));
    }

    [Fact]
    public void NewRoadAppearsAheadAndThePassedOneGoes()
    {
        Scene scene = NewScene();
        for (int piece = 0; piece < 2; piece++)
        {
            GameObject passed = Assert.Single(GameObject.FindGameObjectsWithTag("Road"));
            float z = passed.transform.position.z;
            // Reaching 60 into a piece spawns the next piece 100 further on; by 90 the passed
            // piece is removed and three coins remain. The loop repeats this for the new piece.
            Place(scene, 0, z + 60);
            Assert.Contains(GameObject.FindGameObjectsWithTag("Road"), road => road.transform.position.z == z + 100);
            Place(scene, 0, z + 80);
            Place(scene, 0, z + 90);
            Assert.DoesNotContain(passed, GameObject.FindGameObjectsWithTag("Road"));
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("Coin").Length);
        }
    }

    [Theory]
    [InlineData("AICar")]
    [InlineData("Border")]
    public void HittingAnAICarOrABorderEndsTheRound(string tag)
    {
        Scene scene = NewScene();
        // The frame after setting Bonus lets the score take the 25; the round that the hit ends
        // completes the first challenge, so CurrentChallenge moves on to 2.
        scene.scoreMan.Bonus = 25;
        scene.Step();
        Vector3 body = GameObject.FindGameObjectsWithTag(tag)[0].transform.position;
        Place(scene, body.x, body.z);
        Assert.True(scene.playMenu.crashed);
        Assert.Equal(25, scene.challengeMan.scoreThisRound);
        Assert.Equal(2, scene.challengeMan.CurrentChallenge);
    }

    [Fact]
    public void ScoreIsTheDistanceAndTheDriftBonuses()
    {
        Scene scene = NewScene();
        // 100 units of road add 10 to the score, and the Bonus of 2 makes 12.
        scene.scoreMan.Bonus = 2;
        Place(scene, 0, scene.car.transform.position.z + 100);
        Assert.Equal(12, scene.scoreMan.Score);
        Assert.Equal("12", scene.scoreMan.ScoreText.text);
    }

    [Fact]
    public void DriftingLongEnoughGivesADriftBonus()
    {
        Scene scene = NewScene();
        // Six tenths of a second of full steer earns one drift bonus: one coin, one bonus point,
        // one round tally, the notice and the drift sound.
        Input.SetAxis("Horizontal", 1);
        scene.Run(0.6f);
        Assert.Equal(1, scene.coinMan.Coins);
        Assert.Equal(1, scene.scoreMan.Bonus);
        Assert.Equal(1, scene.challengeMan.driftThisRound);
        Assert.True(scene.drift.DriftBonusNotify.activeSelf);
        Assert.True(scene.drift.audioSource.enabled);
    }

    [Fact]
    public void PassingANearMissZoneCountsOne()
    {
        Scene scene = NewScene();
        Vector3 aiCar = GameObject.FindGameObjectsWithTag("AICar")[0].transform.position;
        Place(scene, aiCar.x - 3, aiCar.z);
        Place(scene, aiCar.x - 3, aiCar.z + 10);
        Assert.Equal(1, scene.challengeMan.nearmissesThisRound);
        Assert.False(scene.playMenu.crashed);
    }

    [Fact]
    public void ARoundThatMeetsTheChallengeCompletesIt()
    {
        Scene scene = NewScene();
        // Completing the first challenge pays 25 coins, saves challenge 2 and opens the panel,
        // which closes again within 6.1 seconds.
        scene.scoreMan.Bonus = 22;
        scene.Step();
        scene.playMenu.Crash();
        Assert.Equal(25, scene.coinMan.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("Challenge"));
        Assert.Equal("Score 30 or higher", scene.challengeMan.challengeText.text);
        Assert.Equal("Score 20 or higher", scene.challengeMan.challengeText2.text);
        Assert.Equal("Current: 2/65", scene.challengeMan.challengeNumber.text);
        Assert.True(scene.challengeMan.CompletePanel.activeSelf);
        scene.Run(6.1f);
        Assert.False(scene.challengeMan.CompletePanel.activeSelf);
    }

    [Fact]
    public void SelectingAnUnlockedCarShowsItAndSetsItsPower()
    {
        // With "1b" saved, button 4 is selectable and button 5 is not; car 4 shows only its own
        // mesh and brings power 800 and top speed 3000.
        PlayerPrefs.SetString("unlockedCars", "1b");
        Scene scene = NewScene();
        Assert.True(scene.carMan.buttons[4].interactable);
        Assert.False(scene.carMan.buttons[5].interactable);
        Host.Click(scene.carMan.buttons[4]);
        Assert.Equal(4, Array.FindIndex(scene.carMan.CarMeshes, mesh => mesh.activeSelf));
        Assert.Single(scene.carMan.CarMeshes, mesh => mesh.activeSelf);
        Assert.Equal(800, scene.carController.power);
        Assert.Equal(3000, scene.carController.MaxSpeed);
    }

    [Fact]
    public void OpeningACaseUnlocksALockedCar()
    {
        // Of 300 coins the case takes 250 and hides its button while the rotator spins. After
        // about 1.1 seconds, state is 0 and one of the 12 possible codes is saved, with its sprite
        // shown. Two seconds later the button returns and the image is cleared.
        PlayerPrefs.SetInt("Coins", 300);
        Scene scene = NewScene();
        UnlockRotator rotator = scene.caseMan.unlockMan;
        Host.Click(scene.openCaseButton);
        Assert.Equal(50, scene.coinMan.Coins);
        Assert.False(scene.caseMan.OpenButton.activeSelf);
        Vector3 angle = rotator.transform.eulerAngles;
        scene.Run(0.5f);
        Assert.NotEqual(angle, rotator.transform.eulerAngles);
        scene.Run(0.6f);
        Assert.Equal(0, rotator.state);
        string won = PlayerPrefs.GetString("unlockedCars");
        int index = Array.IndexOf(scene.caseMan.PossibleUnlocks, won);
        Assert.InRange(index, 0, 11);
        Assert.Same(scene.caseMan.winningSprites[index], scene.caseMan.WonImage.sprite);
        Assert.NotEqual("", scene.caseMan.WonText.text);
        scene.Run(2);
        Assert.True(scene.caseMan.OpenButton.activeSelf);
        Assert.Same(scene.caseMan.emptyIMG, scene.caseMan.WonImage.sprite);
    }

    [Fact]
    public void BuyingAColourPaintsTheCarAndPays()
    {
        // Red, colour 1, costs 100 of the 150 coins; the index and red channel are saved, the
        // bought button is disabled and button 0 stays usable.
        PlayerPrefs.SetInt("Coins", 150);
        Scene scene = NewScene();
        Host.Click(scene.colorMan.buttons[1]);
        Assert.Equal(new Color(1, 0, 0, 1), scene.colorMan.mat.color);
        Assert.Equal(1, PlayerPrefs.GetInt("Col"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("c1"));
        Assert.False(scene.colorMan.buttons[1].interactable);
        Assert.True(scene.colorMan.buttons[0].interactable);
        scene.Run(0.2f);
        Assert.Equal(50, scene.coinMan.Coins);
    }

    [Fact]
    public void WatchingTheOfferedAdAddsItsCoins()
    {
        // The amount is 25, 35 or 50, each with its own image colour; the ad adds exactly that
        // amount to a wallet that starts at zero.
        Scene scene = NewScene();
        int amount = scene.rewAds.amount;
        Color colour = amount == 50 ? new Color(1, 1, 0, 0.7f) : amount == 35 ? new Color(0, 1, 1, 0.7f) : new Color(0.8f, 0, 0, 0.7f);
        Assert.Contains(amount, new[] { 25, 35, 50 });
        Assert.Equal(colour, scene.freeCoins.img.color);
        Assert.Equal(amount.ToString(), scene.rewAds.amountText.text);
        Host.Click(scene.freeCoinsButton);
        Assert.Equal(amount, scene.coinMan.Coins);
    }
}
