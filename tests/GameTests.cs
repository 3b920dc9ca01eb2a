/*
 * Plays the game end to end through Host.Run commands and checks what is left in GUIManager,
 * energymenager, GameManager, PlayerPrefs and the printed output. The engine, host and managers
 * are static, so each test, and each Begin within a test, rewrites the saved-values file and
 * restarts from scene 1. Tests must not overlap, so the assembly attribute turns parallel runs
 * off. Play captures the console to catch ad, link and share messages, and WaitUntil advances the
 * game in 0.05 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the host's commands, from no saved values.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts at a fresh main menu with
    /// only the saved values Begin writes.
    /// </summary>
    public GameTests() => Begin();

    static void Begin(string prefs = "")
    {
        // Lines of Key=value written here are read back by PlayerPrefs when first used after
        // Host.Start, since Reset drops the values held in memory.
        File.WriteAllText("PlayerPrefs.txt", prefs);
        Host.Start();
    }

    static string Play(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var command in commands) Host.Run(command);
        }
        finally
        {
            // The real console is restored even if a command throws, so later tests still print
            // normally.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static GUIManager Gui => GUIManager.Instance;
    static energymenager Energy => energymenager.Instance;
    static GameManager.MainStates State => GameManager.Instance.mainstate;
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static float FieldOfView => GameObject.FindGameObjectWithTag("Player").GetComponent<Camera>().fieldOfView;
    static Vector3 Aim => GameObject.FindGameObjectWithTag("Player").transform.forward;

    /// <summary>
    /// Lists the shown panels in this fixed order, joined by spaces, such as "mainMenuObj quitObj"
    /// when the quit dialog is over the menu.
    /// </summary>
    static string Panel() => string.Join(" ", new[] { Gui.mainMenuObj, Gui.gameHUDObj, Gui.pauseObj, Gui.gameOverObj, Gui.OptionsObj,
        Gui.quitObj, Gui.MissioncompleteObj, Gui.Weaponpanel, Gui.LevelPanel, Gui.ModePanel }.Where(p => p.activeSelf).Select(p => p.name));

    static void WaitUntil(Func<bool> done)
    {
        for (int frames = 0; !done(); frames++)
        {
            // 2000 frames of 0.05 s cap the wait at 100 s of game time.
            Assert.True(frames < 2000);
            Play("wait 0.05");
        }
    }

    /// <summary>
    /// This relies on the aim being unchanged: the first shot hits the nearer zombie's head and the
    /// second shot the farther one's.
    /// </summary>
    static void KillBoth() => Play("click onShoot", "click onShoot");

    [Fact]
    public void ScreensFollowTheGameState()
    {
        Play("wait 0.1");
        Assert.Equal("mainMenuObj", Panel());
        Play("click playClick");
        Assert.Equal("Weaponpanel", Panel());
        Play("click WeaponSelect", "click levelSelect");
        Assert.Equal("LevelPanel", Panel());
        Play("click OnOptions");
        Assert.Equal("OptionsObj", Panel());
        Play("click BackTOMenu");
        Assert.Equal((GameManager.MainStates.MENU, "mainMenuObj"), (State, Panel()));
        Play("click StartLevel");
        Assert.Equal("gameHUDObj", Panel());
        // BackTOMenu during a level leads to the pause screen, not the menu.
        Play("click OnPlayBtn", "click BackTOMenu");
        Assert.Equal((GameManager.MainStates.PAUSE, "pauseObj"), (State, Panel()));
    }

    [Fact]
    public void EscapeOpensAndClosesTheQuitDialogAndPauses()
    {
        var output = Play("key escape");
        Assert.Equal((GameManager.MainStates.QUIT, "mainMenuObj quitObj"), (State, Panel()));
        Assert.Contains("[ad shown]", output);
        Play("key escape");
        Assert.Equal((GameManager.MainStates.MENU, "mainMenuObj"), (State, Panel()));
        Play("click OnOptions", "key escape");
        Assert.Equal("mainMenuObj", Panel());
        Play("click OnPlayBtn", "key escape");
        Assert.Equal((GameManager.MainStates.PAUSE, "pauseObj"), (State, Panel()));
    }

    [Fact]
    public void WeaponPanelsStepForwardAndBack()
    {
        // Arrows 1 to 3 step from panel 1 to panel 4 (GunNumber 3); arrows 4 to 6 step back to
        // panel 1 (GunNumber 0).
        Play("click playClick", "click WepAr1", "click WepAr2", "click WepAr3");
        Assert.Equal((true, false, 3), (Gui.Wppanel4.activeSelf, Gui.Wppanel3.activeSelf, Gui.GunNumber));
        Play("click WepAr4", "click WepAr5", "click WepAr6");
        Assert.Equal((true, false, 0), (Gui.Wppanel1.activeSelf, Gui.Wppanel2.activeSelf, Gui.GunNumber));
        Play("click WeaponSelect");
        Assert.Equal("ModePanel", Panel());
        Play("click modeback", "click WeaponBack");
        Assert.Equal("mainMenuObj", Panel());
    }

    [Theory]
    [InlineData("UnlockSam47", 1500, 1)]
    [InlineData("UnlockColt15", 3000, 2)]
    [InlineData("UnlockSR70", 5000, 3)]
    public void AGunIsBoughtOnlyWithEnoughCoins(string button, int price, int gun)
    {
        // One coin short: nothing is spent or unlocked, and the no-coin message shows for under
        // 1.5 s.
        Begin("Coins=" + (price - 1));
        Play("click " + button);
        Assert.Equal((price - 1, 0, true), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("GunUnlock" + gun), Gui.Nocoin.activeSelf));
        Play("wait 1.5");
        Assert.False(Gui.Nocoin.activeSelf);

        // The exact price empties the coins to 0 and saves GunUnlockN as 1.
        Begin("Coins=" + price);
        Play("click " + button);
        Assert.Equal((0, 1, true), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("GunUnlock" + gun), Gui.Purchased.activeSelf));
        Play("wait 1.5");
        Assert.False(Gui.Purchased.activeSelf);
        Play("click OnPlayBtn", "wait 0.1");
        // Each gun has three marks in order lock, buy, select; for gun 2, Skip(3) and Take(3) give
        // Colt15's three.
        var marks = new[] { Gui.Sam47lock, Gui.Sam47buy, Gui.Sam47select, Gui.Colt15lock, Gui.Colt15buy, Gui.Colt15select, Gui.SR70lock, Gui.SR70buy, Gui.SR70select }
            .Skip(3 * (gun - 1)).Take(3).Select(m => m.activeSelf);
        Assert.Equal(new[] { false, false, true }, marks);
    }

    [Fact]
    public void LevelSelectShowsTheUnlockedLevelsAndLoadsThePanelShown()
    {
        Play("wait 0.1", "click levelSelect");
        // By default level 3 is open and level 4 is locked.
        Assert.Equal((false, true, true, false), (Gui.lock3.activeSelf, Gui.ulock3.activeSelf, Gui.lock4.activeSelf, Gui.ulock4.activeSelf));
        // Nine forward arrows reach panel 10, and seven back arrows return to panel 3, which loads
        // scene 5 (Level3).
        for (int arrow = 1; arrow <= 9; arrow++) Play("click lvlAr" + arrow);
        Assert.True(Gui.lvlpanel10.activeSelf);
        for (int arrow = 10; arrow <= 16; arrow++) Play("click lvlAr" + arrow);
        Assert.True(Gui.lvlpanel3.activeSelf);
        Play("click SelectLevel");
        Assert.Equal((5, GameManager.MainStates.GAME), (Scene, State));
    }

    [Fact]
    public void ClearingTheFurthestLevelUnlocksTheNextAndAnEarlierOneKeepsTheCount()
    {
        // Level1 is below the default furthest level of 3, so clearing it changes nothing.
        // Clearing Level3 raises the count to 4.
        Play("click OnPlayBtn", "wait 0.1");
        KillBoth();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels", 3));
        Begin();
        Play("click levelSelect", "click lvlAr1", "click lvlAr2", "click SelectLevel", "wait 0.1");
        KillBoth();
        Play("click OnQuitInGame", "wait 0.1", "click levelSelect");
        Assert.Equal((4, false, true, true), (PlayerPrefs.GetInt("UnlockedLevels"), Gui.lock4.activeSelf, Gui.ulock4.activeSelf, Gui.lock5.activeSelf));
    }

    [Fact]
    public void PlayStartsLevelOneWithTwoKits()
    {
        Play("click OnPlayBtn", "wait 0.1");
        // Scene 3 is Level1, and the two kits come from the default used when "Kits" is unsaved.
        Assert.Equal((3, GameManager.MainStates.GAME, 2), (Scene, State, Energy.HealthKits));
        Assert.True(Gui.Health1.activeSelf && Gui.Health2.activeSelf);
    }

    [Fact]
    public void SurvivalCountsDownAndEndsOnTheKillPanels()
    {
        Play("click Survival", "wait 0.5");
        // Half a second off the 120 s survival timer shows "119".
        Assert.Equal((13, "119"), (Scene, Gui.SurvivalText.text));
        Play("click onShoot");
        WaitUntil(() => State == GameManager.MainStates.GAMEOVER);
        // One kill of the nearer zombie gives ":0" and ":1", and the single kill becomes the saved
        // best.
        Assert.Equal((":0", ":1", 1), (Gui.nzomb.text, Gui.nzomb1.text, PlayerPrefs.GetInt("bestkills")));
        Assert.True(Gui.failedsur.activeSelf && Gui.Bestobj.activeSelf && Gui.bestkill.activeSelf && Gui.currentkill.activeSelf && Gui.reward.activeSelf);
        Assert.False(Gui.failed.activeSelf);

        Play("click OnRestart");
        // A restarted run with a 0.5 s timer ends on time before any damage, so energy stays 100
        // and exactly one ad is shown.
        Gui.SurvivalTime = 0.5f;
        var output = Play("wait 1.5");
        Assert.Equal((GameManager.MainStates.GAMEOVER, "0", 100), (State, Gui.SurvivalText.text, Energy.playerenergy));
        Assert.Single(output.Split('\n'), line => line == "[ad shown]");
    }

    [Fact]
    public void TiltAimsAndAShotKillsTheZombieItHits()
    {
        // Each tilt frame turns the aim by 1 × 30 × 0.05 = 1.5 degrees, and "tilt 0 0" stops it.
        // At 1.5 degrees the ray passes about 0.31 to the side at z 12, wider than the 0.2 head,
        // so the shot misses.
        Play("click OnPlayBtn", "tilt 1 0", "tilt 0 0");
        Assert.True(Aim.x > 0);
        Play("click onShoot");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        // Turning back by the same 1.5 degrees restores a straight aim, so the shot is a 50-coin
        // headshot.
        Play("tilt -1 0", "tilt 0 0", "click onShoot");
        Assert.Equal((50, true, 1), (PlayerPrefs.GetInt("Coins"), Gui.HeadShotmsg.activeSelf, Energy.currentkills));
        // A y of -1 pitches the aim down 1.5 degrees, enough to drop the ray into the farther
        // zombie's body.
        Play("tilt 0 -1", "tilt 0 0", "click onShoot");
        // +20 for the body, +300 for the mission then complete.
        Assert.Equal((370, 2), (PlayerPrefs.GetInt("Coins"), Energy.currentkills));
    }

    [Fact]
    public void TheScopeZoomsInAndOutAndGameOverZoomsOut()
    {
        // ZoomManagerOn lets zoommanager find the camera, and zooming sets the scrollbar to 1,
        // giving 60 - 50 × 1 = 10.
        Play("click OnPlayBtn", "click ZoomManagerOn", "wait 0.5", "click onZoomTog");
        Assert.Equal((true, 10f), (Gui.Zoomimg.activeSelf, FieldOfView));
        Play("click onZoomTog");
        Assert.Equal((false, 60f), (Gui.Zoomimg.activeSelf, FieldOfView));
        Play("click onZoomTog");
        WaitUntil(() => State == GameManager.MainStates.GAMEOVER);
        Play("wait 0.05");
        Assert.Equal(60f, FieldOfView);
    }

    [Fact]
    public void GunSwitchHoldsTheNextUnlockedGun()
    {
        // Single also checks that exactly one gun is held.
        string Held() => GunHanddle.instance.guns.Single(g => g.activeSelf).name;
        // With nothing unlocked, the loop steps past guns 1 to 3 and lands back on the default
        // gun.
        Play("click OnPlayBtn", "click GunSwitch");
        Assert.Equal("DefaultGun", Held());
        Begin("GunUnlock2=1");
        // With only gun 2 unlocked, the loop skips Sam47 from the default and reaches Colt15. From
        // Colt15 it skips the locked SR70 and wraps to 0.
        Play("click OnPlayBtn", "click GunSwitch");
        Assert.Equal("Colt15", Held());
        Play("click GunSwitch");
        Assert.Equal("DefaultGun", Held());
    }

    [Fact]
    public void ZombiesWalkUpAttackWithinRangeAndDieWhenShot()
    {
        // A method group, so each call below finds the zombies still alive at that moment.
        var zombie = UnityEngine.Object.FindObjectsOfType<ZomEnemy>;
        Play("click OnPlayBtn", "wait 1");
        var walker = zombie()[0];
        Assert.Equal(("walk", 100), (walker.GetComponent<Animation>().playing, Energy.playerenergy));
        Assert.True(walker.transform.position.z < 12);
        WaitUntil(() => walker.GetComponent<Animation>().playing == "attack");
        Assert.True(Vector3.Distance(walker.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < walker.minDist);
        Play("wait 0.5");
        Assert.True(Energy.playerenergy < 100 && SoundManager.Instance.s1[3].isPlaying && Gui.left.activeSelf && Gui.right.activeSelf);
        // Killing both zombies leaves none, hides the minimap icon and counts two kills.
        KillBoth();
        Assert.Equal((0, false, 2), (zombie().Length, walker.GetComponent<bl_MiniMapItem>().iconShown, Energy.currentkills));
    }

    [Fact]
    public void AHealthKitRestoresEnergyOnlyWhenNeededAndHeld()
    {
        // At full energy a kit is refused and kept, and the message shows for under 2 s.
        Play("click OnPlayBtn", "click UseHealth");
        Assert.Equal((true, 2), (Gui.HealthFullMsg.activeSelf, Energy.HealthKits));
        Play("wait 2");
        Assert.False(Gui.HealthFullMsg.activeSelf);
        WaitUntil(() => Energy.playerenergy <= 40);
        // The zombies are killed first so the energy stops falling before kits are used.
        KillBoth();
        int energy = Energy.playerenergy;
        Play("click UseHealth");
        Assert.Equal((energy + 50, 1, false, true), (Energy.playerenergy, Energy.HealthKits, Gui.Health2.activeSelf, Gui.Health1.activeSelf));
        Play("click UseHealth");
        // The second kit stops at 100 even when energy + 50 would go above it.
        Assert.Equal((100, 0, false), (Energy.playerenergy, Energy.HealthKits, Gui.Health1.activeSelf));

        Begin();
        Play("click OnPlayBtn");
        WaitUntil(() => Energy.playerenergy <= 90);
        // Zombies are still attacking here, so after two kits the third use finds none and shows
        // GetEnergyPack, with energy still under 100.
        Play("click UseHealth", "click UseHealth", "click UseHealth");
        Assert.True(Energy.HealthKits == 0 && Energy.playerenergy < 100);
        Assert.True(Gui.GetEnergyPack.activeSelf);
        Play("wait 2");
        Assert.False(Gui.GetEnergyPack.activeSelf);
    }

    [Fact]
    public void PausePausesTheMusicShowsAnAdAndResumes()
    {
        Play("click OnPlayBtn", "wait 0.1");
        // At 30 or less the heartbeat sound plays, and pausing must stop it along with the game
        // music.
        WaitUntil(() => Energy.playerenergy <= 30);
        KillBoth();
        Play("click OnResume");
        var output = Play("click OnPause");
        Assert.Equal(("pauseObj", false, false), (Panel(), SoundManager.Instance.m1[1].isPlaying, SoundManager.Instance.s1[2].isPlaying));
        Assert.DoesNotContain("[ad shown]", output);
        // The pause ad comes within 0.8 s, not with the click itself.
        Assert.Contains("[ad shown]", Play("wait 0.8"));
        Play("click OnResume");
        Assert.Equal((GameManager.MainStates.GAME, true, true), (State, SoundManager.Instance.m1[1].isPlaying, SoundManager.Instance.s1[2].isPlaying));
        Play("click OnOptions", "click BackinGame");
        Assert.Equal("gameHUDObj", Panel());
    }

    [Fact]
    public void GameOverInALevelShowsFailedAndKeepsTheBestKills()
    {
        // One kill does not beat a saved best of 5, so the best stays 5 on a normal level's game
        // over.
        Begin("bestkills=5");
        Play("click OnPlayBtn", "click onShoot");
        WaitUntil(() => State == GameManager.MainStates.GAMEOVER);
        Assert.Contains("[ad shown]", Play("wait 0.8"));
        Assert.Equal(("gameOverObj", true, false, 5), (Panel(), Gui.failed.activeSelf, Gui.failedsur.activeSelf, PlayerPrefs.GetInt("bestkills")));
    }

    [Fact]
    public void RestartQuitToMenuAndQuit()
    {
        Play("click OnPlayBtn", "wait 1", "click OnRestart");
        Assert.Equal((3, GameManager.MainStates.GAME, 100), (Scene, State, Energy.playerenergy));
        Play("click OnQuitInGame");
        Assert.Equal((1, GameManager.MainStates.MENU, true), (Scene, State, SoundManager.Instance.m1[0].isPlaying));
        // Deleting the file first shows that OnQuit writes the saved values again.
        File.Delete("PlayerPrefs.txt");
        Assert.False(Host.Run("click OnQuit"));
        Assert.True(File.Exists("PlayerPrefs.txt"));
    }

    [Fact]
    public void MissionCompleteRewardsAndLeadsToTheNextLevel()
    {
        Play("click OnPlayBtn", "wait 0.1");
        WaitUntil(() => Energy.playerenergy < 100);
        // A kit is used once energy has dropped, leaving 1 kit. Two headshots (50 each) plus the
        // 300 mission reward make 400 coins.
        Play("click UseHealth", "click onShoot");
        var output = Play("click onShoot", "wait 0.8");
        Assert.Equal((GameManager.MainStates.MISSIONCOMPLETE, 400, 1, "4"), (State, PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("Kits"), Gui.ZombieText.text));
        Assert.Contains("[ad shown]", output);
        Play("click NextMission", "wait 0.1");
        Assert.Equal((4, GameManager.MainStates.GAME, 1), (Scene, State, Energy.HealthKits));

        // Scene 12 is Level10, the last level, so NextMission shows comingSoon instead of loading
        // another level; survival does the same.
        Begin("Slot1=12");
        Play("click LoadSlot1", "wait 0.1");
        KillBoth();
        Play("click NextMission");
        Assert.Equal((12, true), (Scene, Gui.comingSoon.activeSelf));

        Play("click Survival", "wait 0.1");
        KillBoth();
        Play("click NextMission");
        Assert.Equal((13, true), (Scene, Gui.comingSoon.activeSelf));
    }

    [Fact]
    public void ASlotLoadsOnlyWhenItHoldsAScene()
    {
        // An unsaved slot leaves the game at the menu, while a slot holding 6 loads that scene and
        // plays.
        Play("click LoadSlot1");
        Assert.Equal((1, GameManager.MainStates.MENU), (Scene, State));
        Begin("Slot2=6");
        Play("click LoadSlot2");
        Assert.Equal((6, GameManager.MainStates.GAME), (Scene, State));
    }

    [Fact]
    public void TheChosenControlIsKeptAndAims()
    {
        // OnTOuch saves Controls as 1, which makes GunHanddle aim with the joystick and ignore
        // tilt.
        var output = Play("click OnOptions", "click OnTOuch", "click BackTOMenu");
        Assert.Equal((1, "mainMenuObj"), (PlayerPrefs.GetInt("Controls"), Panel()));
        Assert.Contains("[ad shown]", output);
        Play("click OnPlayBtn", "tilt 1 0");
        // Under joystick control, tilt leaves the aim exactly straight.
        Assert.Equal(0, Aim.x);
        Play("stick 1 0");
        Assert.True(Aim.x > 0);
    }

    [Fact]
    public void LinksOpenAndShare()
    {
        var output = Play("click PLoicyLINK", "click MoreApps", "click share");
        Assert.Contains("[open url] https://privacy.samplestudio.example/policy", output);
        Assert.Contains("[open url] https://play.google.com/store/apps/developer?id=Sample+Studio", output);
        Assert.Contains("[share]  Z war: Zombie Hunter  https://play.google.com/store/apps/details?id=com.samplestudio.war.zombie.hunter", output);
    }

    [Fact]
    public void InstructionsHide()
    {
        Play("click InstructionsOff");
        Assert.False(Gui.instructions.activeSelf);
    }

    [Fact]
    public void DeleteWipesEverySavedValue()
    {
        // The two lines give two saved values; Delete clears them all and the emptied set is
        // written to the file.
        Begin("Coins=900\nUnlockedLevels=5");
        Play("key delete");
        Assert.Equal("", File.ReadAllText("PlayerPrefs.txt").Trim());
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
    }
}
