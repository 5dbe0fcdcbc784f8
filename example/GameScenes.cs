// The four scenes, built in code as the editor's scene files would build them: the real scripts on
// their objects, with their fields set (private [SerializeField] ones by reflection).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using GARRETRA;

/// <summary>
/// Each public builder creates one scene's objects as new root objects with children beneath them;
/// a load destroys the earlier roots before one of these runs.
/// </summary>
public static class GameScenes
{
    public static void SplashScreen()
    {
        AdsManager ads = New("AdsManager").AddComponent<AdsManager>();
        // Set matches fields by exact name, so these strings must stay equal to the AdsManager
        // field names as they stand, including "Interstatial".
        Set(ads, "Type", PublishingType.Google);
        Set(ads, "BundleIdentifier", "com.example.zombieshooter");
        Set(ads, "Banner", new BannerSequence { Sequence = BannerNetwork.Admob });
        // Interstitials are tried from Admob, then FaceBook, with Unity as the failover when
        // neither has one ready.
        Set(ads, "Interstatial", new AdSequence { Sequence = new[] { AdsNetwork.Admob, AdsNetwork.FaceBook }, FailOver = AdsNetwork.Unity });
        Set(ads, "AdmobAppID", "ca-app-pub-3940256099942544~3347511713");
        Set(ads, "BannerPosition", GoogleMobileAds.Api.AdPosition.Bottom);
        Set(ads, "URL_Facebook", "https://www.facebook.com/");
        Set(ads, "URL_Youtube", "https://www.youtube.com/");
        Set(ads, "URL_MoreApps_Google", "https://play.google.com/store/apps/developer?id=Example");
        Set(ads, "URL_MoreApps_Amazon", "https://www.amazon.com/s?i=mobile-apps&k=Example");
        // The native ad object is an inactive child of the ads manager, since FacebookNativeAds
        // activates its own object only once an ad has loaded.
        ads.NativeAds = new List<FacebookNativeAds> { New("NativeAd", ads.gameObject, false).AddComponent<FacebookNativeAds>() };

        GARRETRASplashScreen splash = New("Splash").AddComponent<GARRETRASplashScreen>();
        splash.NextScene = Scenes.MainMenu;
        splash.delay = 2;
        splash.TapToContinue = AddButton("TapToContinue", splash.gameObject, splash.Play).gameObject;
    }

    public static void MainMenu()
    {
        GARRETRAMainMenu menu = New("Menu").AddComponent<GARRETRAMainMenu>();
        menu.NextScene = Scenes.LevelSelection;
        menu.ButtonFX = AddAudio("ButtonSound", menu.gameObject);
        GameObject panel = New("MenuPanel", menu.gameObject), popup = New("RateUsPopUp", menu.gameObject);
        menu.Panels = new[] { panel, popup };
        AddButton("Play", panel, menu.Play);
        AddButton("RateUs", panel, menu.RateUs);
        AddButton("Facebook", panel, menu.Facebook);
        AddButton("Youtube", panel, menu.Youtube);
        AddButton("MoreApps", panel, menu.MoreApps);
        // AddButton adds the listeners in the order given, so Sirvival is added before
        // LoadGameplay.
        AddButton("Survival", panel, menu.Sirvival, menu.LoadGameplay);
        AddButton("RemoveAds", panel, menu.RemoveAds);
        AddButton("RateNow", popup, menu.RateUs);
        // The second listener sets MenuPanel active again after AllPanelClose.
        AddButton("AllPanelClose", popup, menu.AllPanelClose, () => panel.SetActive(true));

        RewardedVideo video = New("RewardedVideo", menu.gameObject).AddComponent<RewardedVideo>();
        video.Button = AddButton("FreeCoins", video.gameObject, video.ShowRewardedVideo).gameObject;
        // The free-coins button starts inactive, and the host's press finds only buttons active in
        // the hierarchy, so it can't be tapped until something activates it.
        video.Button.SetActive(false);

        TestAds test = New("TestAds", menu.gameObject).AddComponent<TestAds>();
        // One button is made per public instance method declared on TestAds itself, since
        // DeclaredOnly leaves out inherited ones, and each is named after its method;
        // CreateDelegate throws unless every such method takes no parameters and returns void.
        foreach (MethodInfo method in typeof(TestAds).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            AddButton(method.Name, test.gameObject, method.CreateDelegate<UnityAction>(test));
    }

    public static void LevelSelection()
    {
        GARRETRALevelSelection selection = New("LevelSelection").AddComponent<GARRETRALevelSelection>();
        selection.NextScene = Scenes.GamePlay;
        selection.PreviousScene = Scenes.MainMenu;
        selection.ButtonFX = AddAudio("ButtonSound", selection.gameObject);
        selection.Clip = new AudioClip("Click");
        selection.LevelUI = New("LevelUI", selection.gameObject);
        selection.ButtonContainer = New("ButtonContainer", selection.LevelUI);
        // The level buttons get no listeners; each has a Label child with an empty Text, and
        // because that is the button's first child, the host's press can find the button by that
        // text once it is set.
        for (int i = 1; i <= 3; i++)
            New("Label", AddButton("Level" + i, selection.ButtonContainer).gameObject).AddComponent<Text>();
        AddButton("Back", selection.LevelUI, selection.Back);
        // The ammo panel is built inactive, so its Start button can't be pressed until the panel
        // is shown.
        selection.AmmoPurchase = New("AmmoPurchase", selection.gameObject, false);
        AddButton("Start", selection.AmmoPurchase, selection.LoadNextScene);
    }

    public static void GamePlay()
    {
        GARRETRAGamePlay gamePlay = New("GamePlay").AddComponent<GARRETRAGamePlay>();
        gamePlay.PreviousScene = Scenes.LevelSelection;
        GameObject hud = New("HUD", gamePlay.gameObject);
        // The three result panels start inactive while Timer and Instruction are visible; the same
        // object is stored in both gamePlay.UIElement and ui.
        UIGamePlay ui = gamePlay.UIElement = new UIGamePlay
        {
            Timer = New("Timer", hud),
            Instruction = New("Instruction", hud).AddComponent<Text>(),
            LessTimeColor = new Color(1, 0, 0, 1),
            Paused = New("Paused", hud, false),
            LevelComplete = New("LevelComplete", hud, false),
            LevelFailed = New("LevelFailed", hud, false),
        };
        ui.Time = New("Time", ui.Timer).AddComponent<Text>();
        gamePlay.AudioElement = new AudioGamePlay
        {
            TickSound = AddAudio("TickSound", gamePlay.gameObject),
            LevelComplete = AddAudio("LevelCompleteSound", gamePlay.gameObject),
            LevelFailed = AddAudio("LevelFailedSound", gamePlay.gameObject),
        };
        GameObject player = New("Player").AddComponent<FPSPlayer>().gameObject;
        // Level 1 has no time limit, since 0+0 is not above 0, and gives 100 coins; level 2 is
        // timed at 1 minute 5 seconds and has no reward, because null turns GiveReward off; level
        // 3 gives a reward of type Other whose Amount stays 0.
        gamePlay.Levels = new[]
        {
            NewLevel(1, player, 0, 0, new Reward { Type = RewardType.Coins, Amount = 100 }, "Clear the gas station", "Reach the safe house"),
            NewLevel(2, player, 1, 5, null, "Hold the bridge"),
            NewLevel(3, player, 2, 0, new Reward { Type = RewardType.Other }, "Rescue the survivors"),
        };
        gamePlay.Sirvival = New("Survival", gamePlay.gameObject);
        // The spawner holds three zombie objects as its children, and DestroyAllZombies removes
        // these from the last child back.
        GameObject spawner = New("WaveSpawner").AddComponent<WaveSpawner>().gameObject;
        for (int i = 1; i <= 3; i++)
            New("Zombie" + i, spawner);

        Demo demo = New("Demo", hud).AddComponent<Demo>();
        AddButton("TaskComplete", demo.gameObject, demo.TaskComplete);
        AddButton("TaskFailed", demo.gameObject, demo.TaskFailed);
        AddButton("Pause", hud, gamePlay.PauseGame);
        AddButton("Resume", ui.Paused, gamePlay.ResumeGame);
        // The foreach variable is fresh on each pass, so each Retry lambda passes its own panel
        // and not the last one.
        foreach (GameObject panel in new[] { ui.LevelComplete, ui.LevelFailed })
        {
            AddButton("MainMenu", panel, gamePlay.MainMenu);
            AddButton("Retry", panel, () => gamePlay.RetryLevel(panel));
        }
        AddButton("NextLevel", ui.LevelComplete, () => gamePlay.NextLevel(ui.LevelComplete));
    }

    /// <summary>A level object with its spawn point and one objective object for each instruction.</summary>
    private static Level NewLevel(int number, GameObject player, int minutes, int seconds, Reward reward, params string[] instructions)
    {
        GameObject level = New("Level" + number);
        Transform spawn = New("SpawnPoint", level).transform;
        // The spawn x is 10 times the level number, so level 3's player starts at (30, 0, 0).
        spawn.position = new Vector3(10 * number, 0, 0);
        // Objectives keep the instructions' order and are numbered from 1, so level 1 gets
        // Objective1 and Objective2; with no instructions the array is empty.
        return new Level
        {
            LevelObject = level,
            IsTimeBased = minutes + seconds > 0,
            Minutes = minutes,
            Seconds = seconds,
            Objectives = instructions.Select((instruction, i) => new Objective { ObjectivePrefab = New("Objective" + (i + 1), level), Instruction = instruction }).ToArray(),
            Player = new PlayerSpawn { Player = player, SpawnPosition = spawn },
            GiveReward = reward != null,
            LevelReward = reward,
        };
    }

    /// <summary>
    /// A null parent makes a root object, and passing false builds it hidden, as the result panels
    /// and the native ad are.
    /// </summary>
    private static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Button AddButton(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = New(name, parent).AddComponent<Button>();
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    private static AudioSource AddAudio(string name, GameObject parent)
    {
        return New(name, parent).AddComponent<AudioSource>();
    }

    /// <summary>Sets a field as the scene file does, private [SerializeField] ones included.</summary>
    public static void Set(object target, string field, object value)
    {
        // GetField looks up the target's runtime type, so private fields declared only on a base
        // class are not found. A name that matches no field gives null and the call throws, and a
        // value of the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
