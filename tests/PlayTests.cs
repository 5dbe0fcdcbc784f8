/*
 * Plays the example game through the same text commands a user types and checks the console
 * output, the live game objects and the saved data. Each test begins with Start, which gives a new
 * save folder and fresh static state, and usually reaches a screen through ToMenu or ToLevel
 * before pressing buttons by name. Do runs commands in order, and "wait" lets scaled time pass, so
 * a test can check state between two commands. A test that calls Quit and then Start again reads
 * back what the first run saved in the same folder.
 */
using System.Collections.Generic;
using GARRETRA;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, played through the example's scenes and commands.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// The assertions pin the ad loads to one second after start: no load callback has come by 0.9
    /// s and all four have by 1.0 s. TapToContinue shows up only after the further second of
    /// waiting.
    /// </summary>
    [Fact]
    public void SplashLoadsTheSaveInitializesAdsAndOpensTheMenu()
    {
        Assert.Contains("Initializing Ads", Start());
        Assert.Equal(500, GameManager_Game.Instance.Coins);
        Assert.DoesNotContain("HandleAdLoaded", Do("wait 0.9"));
        string loads = Do("wait 0.1");
        Assert.Contains("HandleAdLoaded", loads);
        Assert.Contains("HandleBannerLoaded", loads);
        Assert.Contains("Facebook Interstatial loaded", loads);
        Assert.Contains("Facebook Native Ad loaded", loads);
        Assert.DoesNotContain("TapToContinue", Do("look"));
        Assert.Contains("TapToContinue", Do("wait 1", "look"));
        Do("press TapToContinue");
        Assert.NotNull(Object.FindObjectOfType<GARRETRAMainMenu>());
    }

    [Fact]
    public void MainMenuOpensWithTheRateUsPopUpOnTheThirdLaunch()
    {
        // Each pass is a new launch over the same save, so the launch count carries on from one
        // pass to the next; only the third of the four launches shows the pop-up.
        for (int launch = 1; launch <= 4; launch++)
        {
            string output = Start() + Do("wait 2");
            // The time scale is set to zero before the press so that the later check for 1 shows
            // the menu putting it back.
            Time.timeScale = 0;
            output += Do("press TapToContinue", "look");
            Assert.Equal(1, Time.timeScale);
            Assert.Contains("Showing Admob Banner", output);
            Assert.Contains("FreeCoins", output);
            Assert.Contains("MenuPanel", output);
            Assert.Equal(launch == 3, output.Contains("RateUsPopUp"));
        }
    }

    [Fact]
    public void MenuLinksOpenTheAddressesOfThePublishingType()
    {
        Start();
        ToMenu();
        string output = Do("press RateUs", "press Facebook", "press Youtube", "press MoreApps");
        Assert.Contains("Opening http://play.google.com/store/apps/details?id=com.example.zombieshooter", output);
        Assert.Contains("Opening https://www.facebook.com/", output);
        Assert.Contains("Opening https://www.youtube.com/", output);
        Assert.Contains("Opening https://play.google.com/store/apps/developer?id=Example", output);
        // Splitting on the marker gives one more piece than it occurs, so the four presses must
        // give exactly four button sounds.
        Assert.Equal(4, output.Split("Sound: ButtonSound").Length - 1);
        // The same presses give store addresses once the publishing type is switched to Amazon.
        GameScenes.Set(AdsManager.Instance, "Type", PublishingType.Amazon);
        output = Do("press RateUs", "press MoreApps");
        Assert.Contains("Opening http://www.amazon.com/gp/mas/dl/android?p=com.example.zombieshooter", output);
        Assert.Contains("Opening https://www.amazon.com/s?i=mobile-apps&k=Example", output);
    }

    [Fact]
    public void SurvivalShowsOnlyTheSurvivalSetup()
    {
        Start();
        ToMenu();
        // Set to true first, so the later false can only come from pressing Survival.
        GameManager_Game.Instance.LevelBased = true;
        string output = Do("press Survival", "look");
        Assert.False(GameManager_Game.Instance.LevelBased);
        Assert.Contains("  Survival", output);
        Assert.DoesNotContain("Level1", output);
    }

    [Fact]
    public void RemoveAdsStopsAdsAtOnceAndHoldsAfterARestart()
    {
        Start();
        ToMenu();
        string output = Do("press RemoveAds", "press ShowInterstatial", "press ShowBanner");
        Assert.DoesNotContain("Showing", output);
        // Quit and the new Start use the same save folder, so the second run reads the removed-ads
        // flag saved by the first.
        Quit();
        output = Start() + ToMenu();
        Assert.True(GameManager_Game.Instance.RemoveAds);
        Assert.DoesNotContain("Showing Admob Banner", output);
        Assert.Contains("RemoveAds True", Do("look"));
    }

    [Fact]
    public void LevelSelectionLocksLevelsAndOpensTheAmmoPanel()
    {
        Start();
        ToMenu();
        // With 2 levels unlocked, level 3 is shown locked and level 2 is not.
        GameManager_Game.Instance.UnlockedLevel = 2;
        string output = Do("press Play", "look");
        Assert.Contains("Label \"Level 1\"", output);
        Assert.Contains("Level3 (locked)", output);
        Assert.DoesNotContain("Level2 (locked)", output);
        Assert.Contains("Level 3 is locked", Do("press Level 3"));
        Do("press Back");
        Assert.NotNull(Object.FindObjectOfType<GARRETRAMainMenu>());
        output = Do("press Play", "press Level 2", "look");
        // Pressing "Level 2" gives CurrentLevel 1, so the stored level number counts from zero.
        Assert.Equal(1, GameManager_Game.Instance.CurrentLevel);
        Assert.True(GameManager_Game.Instance.LevelBased);
        Assert.Contains("AmmoPurchase", output);
        Assert.DoesNotContain("LevelUI", output);
        Do("press Start");
        Assert.NotNull(Object.FindObjectOfType<GARRETRAGamePlay>());
    }

    [Fact]
    public void PlayingALevelToTheEndRewardsUnlocksAndSaves()
    {
        Start();
        string output = ToLevel(1) + Do("look");
        Assert.Contains("Instruction \"Clear the gas station\"", output);
        Assert.Contains("Objective1", output);
        Assert.DoesNotContain("Objective2", output);
        Assert.DoesNotContain("Level2", output);
        Assert.DoesNotContain("Timer", output);
        Assert.Equal(new Vector3(10, 0, 0), Object.FindObjectOfType<FPSPlayer>().transform.position);
        List<bool> ends = new List<bool>();
        // LevelEndEvent is a static event whose backing field is put back by the next Start, so
        // this handler does not carry into other tests.
        GARRETRAGamePlay.LevelEndEvent += completed => ends.Add(completed);
        // The first TaskComplete only moves on to the second objective and raises no level end;
        // the second completes the level.
        Assert.Contains("Instruction \"Reach the safe house\"", Do("press TaskComplete", "look"));
        Assert.Empty(ends);
        output = Do("press TaskComplete", "look");
        Assert.Equal(new[] { true }, ends);
        Assert.Contains("Sound: LevelCompleteSound", output);
        Assert.Contains("LevelComplete", output);
        Assert.Equal(0, Time.timeScale);
        // Level 1 adds 100 coins to the starting 500 and unlocks level 2, and the saved GameData
        // holds the new total.
        Assert.Contains("Coins 600, UnlockedLevel 2", output);
        Assert.Contains("\"Coins\":600", PlayerPrefs.GetString("GameData"));
    }

    [Fact]
    public void OtherRewardsAreLoggedReplaysUnlockNothingAndTheLastLevelIsReplayed()
    {
        Start();
        // ToLevel(3) unlocks 3 levels first; finishing the last one raises the unlocked count to 4
        // but logs another reward instead of adding coins, so the 500 coins stay.
        ToLevel(3);
        string output = Do("press TaskComplete");
        Assert.Contains("Give Other Reward", output);
        Assert.Equal(500, GameManager_Game.Instance.Coins);
        Assert.Equal(4, GameManager_Game.Instance.UnlockedLevel);
        Assert.Contains("Instruction \"Rescue the survivors\"", Do("press NextLevel", "look"));
        // CurrentLevel stays 2 after NextLevel, so the last level is played again instead of
        // moving past it.
        Assert.Equal(2, GameManager_Game.Instance.CurrentLevel);
        Do("press TaskFailed", "press MainMenu", "press Level 1", "press Start", "press TaskComplete", "press TaskComplete");
        // Finishing level 1 again leaves the unlocked count at 4 rather than lowering it to 2.
        Assert.Equal(4, GameManager_Game.Instance.UnlockedLevel);
    }

    [Fact]
    public void TimedLevelCountsDownTurnsRedTicksAndFailsAtZero()
    {
        Start();
        ToLevel(2);
        // The timer starts at 64 seconds; after 6 seconds it reads 58 and is red, and after 59
        // more, 65 in all, it has run out, shown as 00:00 with the level failed and time stopped.
        Assert.Contains("Time \"01:04\"\n", Do("look"));
        string output = Do("wait 6", "look");
        Assert.Contains("Time \"00:58\" Color { r = 1, g = 0, b = 0, a = 1 }", output);
        Assert.Contains("Sound: TickSound", output);
        output = Do("wait 59", "look");
        Assert.Contains("Sound: LevelFailedSound", output);
        Assert.Contains("Time \"00:00\"", output);
        Assert.Contains("LevelFailed", output);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TaskFailedEndsTheLevelAsFailed()
    {
        Start();
        ToLevel(1);
        List<bool> ends = new List<bool>();
        GARRETRAGamePlay.LevelEndEvent += completed => ends.Add(completed);
        string output = Do("press TaskFailed", "look");
        Assert.Equal(new[] { false }, ends);
        Assert.Contains("Sound: LevelFailedSound", output);
        Assert.Contains("LevelFailed", output);
    }

    [Fact]
    public void PauseFreezesAndShowsAnInterstitialResumeUndoesIt()
    {
        Start();
        ToLevel(1);
        string output = Do("press Pause", "look");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Paused", output);
        Assert.Contains("Showing Admob Interstatial", output);
        // Resume hides the pause screen and puts the time scale back to 1.
        Assert.DoesNotContain("Paused", Do("press Resume", "look"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AfterALevelNextLevelRetryAndMainMenuLoadTheirScenes()
    {
        Start();
        ToLevel(1);
        // After the finished level, NextLevel shows an interstitial and starts the timed second
        // level with time running again.
        string output = Do("press TaskComplete", "press TaskComplete", "press NextLevel", "look");
        Assert.Contains("Showing Admob Interstatial", output);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Instruction \"Hold the bridge\"", output);
        Assert.Contains("Time \"01:04\"", output);
        Assert.Contains("Instruction \"Hold the bridge\"", Do("press TaskFailed", "press Retry", "look"));
        Do("press TaskFailed", "press MainMenu");
        Assert.NotNull(Object.FindObjectOfType<GARRETRALevelSelection>());
    }

    [Fact]
    public void ProgressIsSavedWhenQuittingDuringPlayAndLoadedOnTheNextStart()
    {
        Start();
        ToLevel(1);
        GameManager_Game game = GameManager_Game.Instance;
        game.Coins = 900;
        game.Diamond = 7;
        game.Ruby = 11;
        game.Stats.Add(new GameData.GunsStats { ID = 3, LockedState = true });
        Quit();
        Start();
        game = GameManager_Game.Instance;
        // The values set during play come back after the restart; unlocked level 1 and the 2
        // barrels and 2 ammo were not changed in between.
        Assert.Equal(new[] { 900, 1, 7, 11, 2, 2 }, new[] { game.Coins, game.UnlockedLevel, game.Diamond, game.Ruby, game.Barrels, game.Ammo });
        Assert.Equal(new[] { new GameData.GunsStats { ID = 3, LockedState = true } }, game.Stats);
    }

    [Fact]
    public void InterstitialsFollowTheSequenceThenTheFailoverAndAreRequestedAgain()
    {
        Start();
        ToMenu();
        string output = Do("press ShowInterstatial");
        Assert.Contains("Showing Admob Interstatial", output);
        Assert.DoesNotContain("Showing Facebook Interstatial", output);
        // Clearing one network's id and initializing again moves showing down the order: AdMob,
        // then Facebook, then Unity Ads, and with all three cleared nothing shows and loads of all
        // three are asked for again.
        GameScenes.Set(AdsManager.Instance, "AdmobInterstatialId", "");
        AdsManager.Instance.Initialize();
        output = Do("wait 1", "press ShowInterstatial");
        Assert.Contains("Showing Facebook Interstatial", output);
        Assert.DoesNotContain("Showing Admob Interstatial", output);
        GameScenes.Set(AdsManager.Instance, "FbInterstatialID", "");
        AdsManager.Instance.Initialize();
        Assert.Contains("Showing Unity Ads Interstatial", Do("wait 1", "press ShowInterstatial"));
        GameScenes.Set(AdsManager.Instance, "UnityAdsId", "");
        AdsManager.Instance.Initialize();
        output = Do("wait 1", "press ShowInterstatial");
        Assert.Contains("We Couldn't Show Any Interstatial Ad", output);
        Assert.Contains("Loading Admob Interstatial", output);
        Assert.Contains("Loading Facebook Interstatial", output);
        Assert.Contains("Loading Unity Ads Interstatial", output);
    }

    [Fact]
    public void WithNoNetworkNoAdIsLoadedOrShownUntilTheNetworkComesBack()
    {
        // Started offline, no ad loads or shows and the free-coins button stays hidden; once
        // reachability is set back, ads load and show on request without an exception.
        string output = Start("--offline") + ToMenu() + Do("press ShowInterstatial", "press ShowBanner", "press ShowFacebookNativeAd", "look");
        Assert.Contains("Failed to Initialize Ads Manager because there is not internet access", output);
        Assert.DoesNotContain("loaded", output);
        Assert.DoesNotContain("Showing", output);
        Assert.DoesNotContain("FreeCoins", output);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        output = Do("press ShowBanner", "press LoadInterstatial", "press ShowInterstatial");
        Assert.DoesNotContain("Exception", output);
        Assert.Contains("Showing Admob Interstatial", output);
    }

    [Fact]
    public void BannerLoadsShowsAndHidesOnTheConfiguredNetwork()
    {
        Start();
        ToMenu();
        string output = Do("press LoadBanner", "press ShowBanner", "press HideBanner");
        Assert.Contains("Loading Admob Banner", output);
        Assert.Contains("AdMob: showing banner", output);
        Assert.Contains("Hiding Admob Banner", output);
        // Replacing the banner sequence with Facebook sends load, show and hide to that network
        // alone, with no AdMob output.
        GameScenes.Set(AdsManager.Instance, "Banner", new BannerSequence { Sequence = BannerNetwork.FaceBook });
        output = Do("press LoadBanner", "press ShowBanner", "press HideBanner");
        Assert.Contains("Loading Facebook Banner", output);
        Assert.Contains("Audience Network: showing banner", output);
        Assert.Contains("Hiding Facebook Banner", output);
        Assert.DoesNotContain("Admob", output);
    }

    [Fact]
    public void NativeAdsAreShownOnceLoadedAndHiddenWithAdsRemoved()
    {
        Start();
        ToMenu();
        // A null entry in the list of native ads must not make showing throw.
        AdsManager.Instance.NativeAds.Add(null);
        // The newline makes the match hold only for a line that ends with NativeAd.
        Assert.DoesNotContain("  NativeAd\n", Do("look"));
        string output = Do("press LoadNativeAds", "press ShowFacebookNativeAd", "look");
        Assert.Contains("  NativeAd\n", output);
        Assert.DoesNotContain("Exception", output);
        // Removing ads hides a native ad that is already showing.
        output = Do("press RemoveAds", "press ShowFacebookNativeAd", "look");
        Assert.DoesNotContain("  NativeAd\n", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void RewardedVideoGivesCoinsInStepsOfThirtyAndLoadsTheNextVideo()
    {
        Start();
        ToMenu();
        // The coins are not given at the press; the free-coins button is hidden until the next
        // video has loaded a second later.
        Assert.DoesNotContain("FreeCoins", Do("press FreeCoins", "look"));
        string output = Do("wait 1", "look");
        int added = GameManager_Game.Instance.Coins - 500;
        // The reward is a whole number of 30-coin steps from 120 to 510, that is 4 to 17 steps,
        // and the new total is already saved.
        Assert.True(added % 30 == 0 && added >= 120 && added <= 510, "added " + added);
        Assert.Contains("FreeCoins", output);
        Assert.Contains("\"Coins\":" + (500 + added), PlayerPrefs.GetString("GameData"));
    }

    [Fact]
    public void ResetClearsOnlyTheRunCounters()
    {
        // Built directly, with no scene loaded, so Reset runs on this object alone.
        GameManager_Game game = new GameManager_Game { HeadShot = 1, Killed = 2, Spawned = 3, Coins = 4, UnlockedLevel = 5 };
        game.Reset();
        // The head shots, kills and spawns go to zero, while coins and the unlocked level keep
        // their values.
        Assert.Equal(new[] { 0, 0, 0, 4, 5 }, new[] { game.HeadShot, game.Killed, game.Spawned, game.Coins, game.UnlockedLevel });
    }
}
