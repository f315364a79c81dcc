/*
 * Pins down the edge cases behind the features: exact and minimum scores, combined conditions,
 * unlock thresholds, locked cars, prices, ad readiness and drift after a crash or with sound off.
 * Tests seed PlayerPrefs or the ad flag before NewScene, or set round tallies directly and call
 * the method.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The rules and branches that the features rest on.
public class RuleTests : SceneTest
{
    [Theory]
    [InlineData(18, 31, 0, 0, 18)] // "Score exacly 30": more is not enough
    [InlineData(18, 30, 0, 0, 19)]
    [InlineData(17, 70, 0, 0, 18)] // "Score 65 or higher": more is enough
    [InlineData(32, 0, 5, 1, 32)] // "atleast 5 coins and 2 near misses": both are needed
    [InlineData(32, 0, 5, 2, 33)]
    public void AChallengeIsCompletedOnlyWhenItsConditionsHold(int challenge, int score, int coins, int nearMisses, int next)
    {
        // The saved challenge moves on by one only when the row's conditions hold.
        PlayerPrefs.SetInt("Challenge", challenge);
        Scene scene = NewScene();
        scene.challengeMan.scoreThisRound = score;
        scene.challengeMan.coinsThisRound = coins;
        scene.challengeMan.nearmissesThisRound = nearMisses;
        scene.challengeMan.ChallengeCheck();
        Assert.Equal(next, PlayerPrefs.GetInt("Challenge"));
    }

    [Theory]
    [InlineData(9, "")]
    [InlineData(10, "2c")]
    [InlineData(30, "2c3c")]
    [InlineData(50, "2c3c4c")]
    [InlineData(65, "2c3c4c5c")]
    public void ChallengesUnlockCarsAt10_30_50And65(int reached, string unlocked)
    {
        // Every threshold up to the reached challenge adds its code in order: 30 gives those of 10
        // and 30, while 9 gives none.
        Scene scene = NewScene();
        scene.challengeMan.CurrentChallenge = reached;
        scene.challengeMan.ChallengeComplete();
        Assert.Equal(unlocked, PlayerPrefs.GetString("unlockedCars"));
    }

    [Fact]
    public void ALockedCarCannotBeSelectedAndClearUnlockedResetsTheGarage()
    {
        PlayerPrefs.SetString("unlockedCars", "1b");
        Scene scene = NewScene();
        // With car 5 locked, the select is ignored and car 0 stays with power 500; ClearUnlocked
        // returns everything to car 0 and locks button 4 again.
        scene.carMan.CarSelect(5);
        Assert.True(scene.carMan.CarMeshes[0].activeSelf);
        Assert.False(scene.carMan.CarMeshes[5].activeSelf);
        Assert.Equal(500, scene.carController.power);
        scene.carMan.CarSelect(4);
        scene.carMan.ClearUnlocked();
        Assert.Equal(0, scene.carMan.SelectedCar);
        Assert.False(scene.carMan.buttons[4].interactable);
        Assert.True(scene.carMan.CarMeshes[0].activeSelf);
        Assert.False(scene.carMan.CarMeshes[4].activeSelf);
        Assert.Equal(500, scene.carController.power);
    }

    [Theory]
    [InlineData(250, "", false)] // the price itself is not enough
    [InlineData(300, "1b2b3b4b5b6b7b8b9b1c6c7c", true)] // every car it holds is unlocked
    public void TheCaseOpensOnlyForMoreCoinsThanItsPriceAndALockedCar(int coins, string unlocked, bool fails)
    {
        // In neither row do coins or unlocks change.
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetString("unlockedCars", unlocked);
        Scene scene = NewScene();
        Host.Click(scene.openCaseButton);
        scene.Run(1.1f);
        Assert.Equal(coins, scene.coinMan.Coins);
        Assert.Equal(unlocked, PlayerPrefs.GetString("unlockedCars"));
        Assert.Equal(fails, scene.caseMan.FailText.activeSelf);
    }

    [Fact]
    public void EachCaseOpeningRerollsAnew()
    {
        // Opening every car of the case one after another rolls more than 30 duplicates in all with this seed.
        PlayerPrefs.SetInt("Coins", 3251);
        Scene scene = NewScene();
        // Seeding after the first frame fixes the rolls. The 3.1-second gaps let each opening
        // finish, and 24 characters are twelve two-character codes, one new car per opening.
        Random.InitState(7);
        for (int opened = 0; opened < 12; opened++)
        {
            Host.Click(scene.openCaseButton);
            scene.Run(3.1f);
        }
        Assert.False(scene.caseMan.FailText.activeSelf);
        Assert.Equal(24, PlayerPrefs.GetString("unlockedCars").Length);
    }

    [Fact]
    public void PaintCannotBeBoughtWithoutTheCoins()
    {
        // 50 coins are below the price, so the car stays black and nothing is charged.
        PlayerPrefs.SetInt("Coins", 50);
        Scene scene = NewScene();
        Host.Click(scene.colorMan.buttons[1]);
        scene.Run(0.2f);
        Assert.Equal(new Color(0, 0, 0, 1), scene.colorMan.mat.color);
        Assert.Equal(0, PlayerPrefs.GetInt("Col"));
        Assert.Equal(50, scene.coinMan.Coins);
    }

    [Fact]
    public void NoAdReadyHidesTheOffer()
    {
        Advertisement.noAdReady = true;
        Scene scene = NewScene();
        Assert.False(scene.freeCoins.gameObject.activeSelf);
    }

    [Fact]
    public void NoDriftBonusOnceCrashed()
    {
        Scene scene = NewScene();
        Input.SetAxis("Horizontal", 1);
        // A crash after a frame of steering stops any bonus and keeps the drift sound off.
        scene.Step();
        scene.playMenu.Crash();
        scene.Run(1);
        Assert.Equal(0, scene.scoreMan.Bonus);
        Assert.False(scene.drift.audioSource.enabled);
    }

    [Fact]
    public void NoDriftSoundWithSoundsOff()
    {
        // With Sounds set to 1, the bonus still comes but the drift sound is not enabled.
        PlayerPrefs.SetInt("Sounds", 1);
        Scene scene = NewScene();
        Input.SetAxis("Horizontal", 1);
        scene.Run(0.6f);
        Assert.Equal(1, scene.scoreMan.Bonus);
        Assert.False(scene.drift.audioSource.enabled);
    }
}
