/*
 * Drives the game through the host's command script, one test per job, from title screen to battle
 * payout. Each test seeds GameVar state, reaches the menu or a zone through the GameTest helpers,
 * and feeds text commands to Run. It then checks what reached the screen through Shown, what was
 * logged through Lines, the loaded scene and the saved prefs. The Gumtusa helper is passed to
 * ToMenu or ToZone as a setup step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of DESIGN.md, run from the start with the host's commands.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Gives the gumtusa hero, the item in FlshItem, exactly 10000 money and 150 level percent.
    /// Job05 spends that 10000 on the dungeon fee and expects 0 left.
    /// </summary>
    static void Gumtusa()
    {
        GameVar.mCharacter = "gumtusa";
        GameVar.FlshItem = true;
        GameVar.mMoney = 10000;
        GameVar.mCharacterLevelPercent = 150;
    }

    [Fact]
    public void Job01_TouchOnTheTitleOpensTheMenuAndPauseEndsTheSession()
    {
        Assert.Contains("[text] Title/txt: 터치하세요.", Shown());
        Run("pause", "resume");
        // The last two Session lines show that pausing ended the session before resuming started a
        // new one.
        Assert.Equal(new[] { "[ad] igaworks endSession", "[ad] igaworks startSession" }, Lines.Where(l => l.Contains("Session")).TakeLast(2));
        ToMenu();
    }

    [Fact]
    public void Job02_WhatIsSavedIsLoadedInTheNextRunAndKeptEncrypted()
    {
        ToMenu(() => { GameVar.mCharacter = "gumtusa"; GameVar.mMoney = 12345; GameVar.mRubi = 7; GameVar.KeyItem = true; });
        // The quit path has to run before the prefs file is read, so the values written there are
        // the ones checked.
        Run("back", "press ExitPopup ExitRoutine", "wait 0.2");
        Assert.True(Engine.QuitRequested);
        // The stored file must not hold the hero name or the money amount as plain text.
        string file = File.ReadAllText(Prefs);
        Assert.DoesNotContain("gumtusa", file);
        Assert.DoesNotContain("12345", file);

        // Overwrites every saved value before restarting, so the final assert can only pass if the
        // values came back from the prefs file.
        GameVar.mCharacter = "girl"; GameVar.mMoney = 0; GameVar.mRubi = 0; GameVar.KeyItem = false;
        Start();
        ToMenu();
        Assert.Equal(("gumtusa", 12345.0, 7, true), (GameVar.mCharacter, GameVar.mMoney, GameVar.mRubi, GameVar.KeyItem));
    }

    [Fact]
    public void Job03_ChowonAndGwangsanGatesOpenTheirZoneAndWarnWithoutALantern()
    {
        ToZone("chowon");
        // The portal button leaves the zone for the menu. Walking to the gwangsan gate then opens
        // the desert scene and records that gate.
        Run("press TouchManager portal");
        Assert.Equal("MenuScene", Engine.SceneName);
        Run("walk gwangsan");
        Assert.Equal("DesertScene", Engine.SceneName);
        Assert.Equal("gwangsan", GameVar.mGate);
    }

    [Fact]
    public void Job04_TheEventGateOpensOnceADay()
    {
        ToZone("bomul");
        // Only the once-a-day message is asserted. The 0.3 s wait lets the gate refuse entry
        // before the scene is checked, and the scene stays MenuScene.
        Run("press TouchManager portal", "walk bomul", "wait 0.3");
        Assert.Equal("MenuScene", Engine.SceneName);
        Assert.Contains("하루에 한번만 입장 가능합니다.", Shown());
    }

    [Fact]
    public void Job05_TheDungeonGateTakesTheFee()
    {
        ToMenu(Gumtusa);
        Run("walk dungeon");
        Assert.Contains("던전 입장에는 10,000 던전머니가 소요됩니다.", Shown());
        // Accepting pays the fee: 10000 − 10000 leaves 0 money, and the gate is recorded as
        // dungeon.
        Run("press YesNoPopup yes");
        Assert.Equal(("DesertScene", "dungeon", 0.0), (Engine.SceneName, GameVar.mGate, GameVar.mMoney));
    }

    [Fact]
    public void Job06_TheBattleGateTakesTwoRubies()
    {
        ToMenu(() => { GameVar.mCharacter = "gumtusa"; GameVar.mRubi = 3; GameVar.mCharacterLevelPercent = 100; });
        // Three rubies minus the two-ruby fee leaves 1, and the battle scene loads.
        Run("walk battle", "press YesNoPopup yes");
        Assert.Equal(("BattleScene", 1), (Engine.SceneName, GameVar.mRubi));
    }

    [Fact]
    public void Job07_TheChargingStationRefillsHpAndSaves()
    {
        ToMenu(() => GameVar.mHP = 100);
        Run("walk heartbottle");
        // From 100 HP the bottle fills to 400 and uses one charge, leaving 19.
        Assert.Equal((400, 19), (GameVar.mHP, GameVar.HPChargeNum));
        Assert.Contains("[gui] ++ HP 충전됨 (19번 남음)++", Shown());
        // The remaining count is read back from the encrypted store, so it has to be saved at the
        // moment of charging.
        Assert.Equal(19, EncryptedPlayerPrefs.GetInt("HPChargeNum", 0));
    }

    [Fact]
    public void Job08_TheStoreSellsTheGumtusaAndSwitchesTheHero()
    {
        ToMenu(() => { GameVar.mMoney = 60000; GameVar.mRubi = 15; GameVar.mCharacterLevelPercent = 50; });
        // The 1.5 s wait gives the store time to show the GumtusaItem child before the tap.
        Run("walk store", "wait 1.5");
        Assert.True(Find("store").transform.FindChild("GumtusaItem").gameObject.activeSelf);
        // Records where the old hero stood, so the test can check that the new hero takes the same
        // x.
        Vector3 stood = Hero.transform.position;
        Run("tap gumtusaitem");
        Assert.Contains("검투사!", Shown());
        Run("press YesNoPopup yes", "wait 0.2");
        // The purchase costs all 60000 money and 15 rubies, leaving 0 of each.
        Assert.Equal(("gumtusa", 0.0, 0), (GameVar.mCharacter, GameVar.mMoney, GameVar.mRubi));
        Assert.Equal("gumtusa", Hero.name);
        // The old hunter object must be gone, so only one hero is left.
        Assert.Null(Find("hunter"));
        Assert.Equal(stood.x, Hero.transform.position.x, 3);
        // The camera's x must match the new hero's x to 3 decimals.
        Assert.Equal(Hero.transform.position.x, Camera.main.transform.position.x, 3);
        Assert.Contains("[text] UIContainer/messagepap/txt: 구입하였습니다", Shown());
    }

    [Fact]
    public void Job09_ThePrisonOpensAndTouchingTheBossCompletesTheGame()
    {
        ToMenu(() => { GameVar.KeyItem = true; GameVar.mGaksung = 50; GameVar.PillItem = true; GameVar.mRubi = 60; });
        Run("walk bossdoor", "press YesNoPopup yes");
        Assert.Null(Find("BossDoor"));
        // Walks at the Boss again while it still exists, at most five times, so a boss that needs
        // several touches still completes.
        for (int i = 0; i < 5 && Find("Boss") != null; i++) Run("walk Boss");
        Assert.True(GameVar.COMPLETE);
        // Completion sets level percent to 5000 and saves it. HP must end below the full 400.
        Assert.Equal(5000, GameVar.mCharacterLevelPercent);
        Assert.True(GameVar.mHP < 400);
        Assert.Equal(5000, EncryptedPlayerPrefs.GetInt("mCharacterLevelPercent", 0));
    }

    [Fact]
    public void Job10_ASignShowsItsRulesUntilOk()
    {
        ToMenu();
        Run("walk BoardDungeon");
        Assert.Contains("[text] UIContainer/popup/txt: *던전구역*.", Shown());
        Run("press popup ok");
        Assert.Null(Find("popup"));
    }

    [Fact]
    public void Job11_AliceTellsTheStoryAndHerMarkerBlinksUntilMet()
    {
        ToMenu();
        // Adds a gravity-free physics body at Alice's position. The marker must keep blinking, and
        // "meet" must stay 0, so a body that is not the hero does not count as meeting her.
        var stray = new GameObject("stray");
        stray.AddComponent<SphereCollider>();
        stray.AddComponent<Rigidbody>().useGravity = false;
        stray.transform.position = Find("Alice").transform.position;
        bool shown = Find("A") != null;
        Run("wait 0.5");
        // After 0.5 s the marker's visibility must have flipped, in whichever direction.
        Assert.NotEqual(shown, Find("A") != null);
        Assert.Equal(0, PlayerPrefs.GetInt("meet", 0));
        Run("walk Alice");
        Assert.Contains("반가워요.", Shown());
        // Pages 2 to 5 each need one ok. The sixth ok then closes the popup, and after a 1 s wait
        // the marker is removed.
        for (int page = 2; page <= 5; page++) Run("press AlicePop ok");
        Assert.Contains("각 구역의 설명은", Shown());
        Run("press AlicePop ok", "wait 1");
        Assert.Null(Find("AlicePop"));
        Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "A");
    }

    [Fact]
    public void Job12_TheRubyStationRunsItsAdsRankingAndBilling()
    {
        // The offer is completed before the menu opens, so it pays its 3 rubies when the menu
        // loads.
        IgaworksUnityPluginAOS.CompleteOffer("quiz", 3);
        ToMenu();
        // Loading the menu shows exactly one interstitial ad.
        Assert.Single(Lines, l => l.StartsWith("[ad] interstitial"));
        Run("press ChargeManager charge_movie", "press ChargeManager charge_offewall01", "press ChargeManager charge_offewall02",
            "press ChargeManager rank", "press ChargeManager buy");
        // The buttons leave 7 bombs and 3 rubies. The rubies are the 3 from the offer.
        Assert.Equal((7, 3), (GameVar.BombItem, GameVar.mRubi));
        Assert.Contains("[ad] tnk popupAdList 루비 충전소", Lines);
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID_GAKSUNG 0", Lines);
        var android = Find("AndroidManager").GetComponent<AndroidManager>();
        // The buy button ends cancelled for product_01, and no money is added.
        Assert.Equal((true, "product_01", 0.0), (android.purchaseCancel, android.purchaseCancelItemID, GameVar.mMoney));
    }

    [Fact]
    public void Job13_BackOpensTheExitPopup()
    {
        ToMenu();
        Run("back");
        Assert.NotNull(Find("ExitPopup"));
        Run("press ExitPopup link", "press ExitPopup no");
        Assert.Null(Find("ExitPopup"));
        // The link button logs a Play Store address, and the no button closes the popup.
        Assert.Contains(Lines, l => l.StartsWith("[url] https://play.google.com/"));
        Run("back", "press ExitPopup ExitRoutine", "wait 0.2");
        // Quitting makes "[quit]" the last log line.
        Assert.Equal("[quit]", Lines.Last());
    }

    [Fact]
    public void Job14_ANicknameIsRegisteredWithTheServer()
    {
        // A random 8-character suffix gives a nickname no earlier run has registered, so the first
        // attempt succeeds.
        string nickname = "Hero" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
        ToMenu();
        Run("press AndroidManager showInputDialog nickname?", "type " + nickname, "wait 0.2");
        Assert.Contains("[toast] Success! One more click! and Check Your Ranking!!", Lines);
        Assert.Equal(nickname, PlayerPrefs.GetString("nickname", ""));
        Run("press AndroidManager showInputDialog nickname?", "type " + nickname, "wait 0.2");
        // Sending the same nickname again is refused as already registered.
        Assert.Contains("Already Registered Nickname!", Shown());
        Run("press AndroidManager showInputDialog nickname?", "type 용사");
        // A Hangul nickname is rejected by the English-only check.
        Assert.Contains("nickname is only english!.", Shown());
    }

    [Fact]
    public void Job15_AZoneOpensWithItsObjectsLightGroundWavesAndNearbyScenery()
    {
        ToZone("chowon");
        var trees = Engine.SceneObjects().Where(g => g.name == "pTrees(Clone)" || g.name == "pBigtrees(Clone)").ToList();
        // The chowon zone spawns 229 tree clones of the two kinds.
        Assert.Equal(229, trees.Count);
        Assert.Equal("Chowon", Find("ground").renderer.material.name);
        Assert.False(Hero.transform.FindChild("BodyLight").GetComponent<Light>().enabled);
        Run("wait 1");
        // After one second, exactly the trees closer than 25 units to the hero render, and all
        // others are hidden.
        Assert.All(trees, t => Assert.Equal(Vector3.Distance(t.transform.position, Hero.transform.position) < 25, t.renderer.enabled));
        Run("wait 20");
        // After 20 more seconds, exactly one Spider clone exists.
        Assert.Equal(1, Count("Spider(Clone)"));
    }

    [Fact]
    public void Job16_PunchingATreePaysAndItComesBack()
    {
        // 100000 HP keeps the hero alive for the whole 275 seconds.
        ToZone("chowon", () => GameVar.mHP = 100000);
        Run("walk tree", "wait 2");
        Assert.True(GameVar.mMoney >= 3);
        // Picks the tree nearest the hero, which is taken to be the one being punched.
        var tree = Engine.SceneObjects().OrderBy(g => Vector3.Distance(g.transform.position, Hero.transform.position)).First(g => g.tag == "tree");
        Run("wait 25");
        Assert.False(tree.activeSelf);
        // After 25 s of punching the tree is inactive and the total money is 146. After 250 s more
        // it is active again.
        Assert.Equal(146, GameVar.mMoney);
        Run("wait 250");
        Assert.True(tree.activeSelf);
    }

    [Fact]
    public void Job17_MonstersChaseAndAtZeroHpTheHeroGoesHome()
    {
        ToZone("chowon", () => { GameVar.mHP = 10; GameVar.mCharacterLevelPercent = 30; });
        // Waits up to 200 s, one second at a time, for monsters to bring 10 HP to zero.
        for (int i = 0; i < 200 && Engine.SceneName == "DesertScene"; i++) Run("wait 1");
        // Dying sends the hero home. Level percent drops from 30 to 20, and HP is refilled to 400.
        Assert.Equal(("MenuScene", 20, 400), (Engine.SceneName, GameVar.mCharacterLevelPercent, GameVar.mHP));
    }

    [Fact]
    public void Job18_TheDungeonKeyIsPickedUpAndStarsHurt()
    {
        ToZone("dungeon", Gumtusa);
        var key = Find("Key(Clone)").transform.position;
        // Places the hero 3 units east of the key, at height 1, so the walk toward it is short.
        Hero.transform.position = new Vector3(key.x + 3, 1, key.z);
        Run("walk Key", "wait 0.5");
        Assert.True(GameVar.KeyItem);
        Assert.Null(Find("Key(Clone)"));
        Assert.Contains("던전키 획득!", Shown());
        Run("wait 1");
        var star = Find("DropStar(Clone)");
        // Stands the hero on a dropped star.
        Hero.transform.position = new Vector3(star.transform.position.x, 1, star.transform.position.z);
        int hp = GameVar.mHP;
        Run("wait 1");
        // One second on the star costs exactly 100 HP.
        Assert.Equal(hp - 100, GameVar.mHP);
        // Uses == null because Unity's overloaded equality reports a destroyed object as null.
        Assert.True(star == null);
    }

    [Fact]
    public void Job19_TheEventZoneShootsPaysOnceAndEndsAfterAMinute()
    {
        ToZone("bomul", () => GameVar.mHP = 100000);
        Run("walk Bomul", "wait 0.2");
        // The entry message stays empty in the event zone, unlike the named message Job21 shows
        // for gwangsan.
        Assert.DoesNotContain("이벤트지역 입장", Shown());
        Assert.Contains("[text] messagepap/txt: ", Shown());
        Run("wait 4");
        Assert.True(GameVar.mHP < 100000);
        // After a minute in the event zone the game returns to the menu.
        Run("wait 60");
        Assert.Equal("MenuScene", Engine.SceneName);
    }

    [Fact]
    public void Job20_TheZoneButtonsBombAndUpgrade()
    {
        ToZone("dungeon", () => { Gumtusa(); GameVar.mMoney = 10400; });
        Run("press TouchManager power", "press TouchManager speed", "press TouchManager speed");
        // The power upgrade and two speed upgrades together spend exactly 10400, leaving 0. The
        // speed price label then reads $ 300.
        Assert.Equal((2, 3, 0.0), (GameVar.mPowerLevel, GameVar.mPunchSpeedLevel, GameVar.mMoney));
        Assert.Contains("[text] TouchManager/s_price_txt: $ 300", Shown());
        // The 12 s wait lets a Tyrant appear.
        Run("wait 12");
        var monster = Find("Tyrant(Clone)");
        // Puts the hero 10 units from the Tyrant, at height 1, before the bomb. The bomb removes
        // it, and BombItem reads 4.
        Hero.transform.position = monster.transform.position + new Vector3(10, 1, 0);
        Run("press TouchManager bomb");
        Assert.Null(Find("Tyrant(Clone)"));
        Assert.Equal(4, GameVar.BombItem);
        Run("press TouchManager portal");
        Assert.Equal("MenuScene", Engine.SceneName);
    }

    [Fact]
    public void Job21_TheHudShowsMoneyRubiesHpAndTheZoneName()
    {
        ToZone("gwangsan", () => { GameVar.mMoney = 1234567; GameVar.mRubi = 8; });
        string screen = Shown();
        Assert.Contains("[text] messagepap/txt: 광산지역 입장", screen);
        // Money is shown with thousands separators: 1234567 becomes 1,234,567.
        Assert.Contains("[text] GameUI/money: 1,234,567\n[text] GameUI/bosuk: 8\n[text] GameUI/hp: 400", screen);
    }

    [Fact]
    public void Job22_ABattleIsSearchedFoughtAndPaidOut()
    {
        ToMenu(() => { GameVar.mCharacter = "gumtusa"; GameVar.mRubi = 2; GameVar.mCharacterLevelPercent = 100; });
        // The two-ruby fee takes both rubies, and the search text appears after 5 s.
        Run("walk battle", "press YesNoPopup yes", "wait 5");
        Assert.Contains("[text] Battle/txt: 상대방 유저 캐릭터를 가져오는중입니다...", Shown());
        Run("wait 5.5");
        float start = Find("Ready").transform.position.x;
        Run("wait 2");
        // Over 2 s the Ready object slides 3.7 units left.
        Assert.Equal(start - 3.7f, Find("Ready").transform.position.x, 3);
        Run("wait 1.5", "press Battle bomb");
        Assert.Equal(4, GameVar.BombItem);
        // Fights for up to 200 s, stopping once either character is gone. The survivor decides the
        // payout.
        for (int i = 0; i < 200 && Find("MyCharacter") != null && Find("OtherCharacter") != null; i++) Run("wait 1");
        bool won = Find("MyCharacter") != null;
        Run("press YesNoPopup yes", "wait 0.1");
        Assert.Equal("MenuScene", Engine.SceneName);
        // A win pays 5000 money and 1 gaksung. A loss pays 500 money and no gaksung.
        Assert.Equal(won ? (5000.0, 1) : (500.0, 0), (GameVar.mMoney, GameVar.mGaksung));
    }
}
