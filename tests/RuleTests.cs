/*
 * Tests single game rules directly: reward tables, HP changes, zone lists, store codes, gate and
 * door checks, hit counts, battle bombs, server errors and paid purchases. Most tests call
 * GameVar, Const or the managers directly, then read the results from GameVar, Shown, Lines or the
 * scene. A table of store codes and their bought-checks is shared by two tests: one gives enough
 * money, the other too little.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void RewardsPayMoneyForScenery_ExperienceForMonsters_AndNothingForUnknownTags()
    {
        // Scenery rewards add money: 1 + 5000 + 5 gives 5006.
        Assert.Equal("1$", GameVar.OneShotGainReward("tree", "oneshot"));
        Assert.Equal("5000$", GameVar.OneShotGainReward("bigtower", "destroy"));
        Assert.Equal("5$", GameVar.OneShotGainReward("dungeonrock", "oneshot"));
        Assert.Equal(5006.0, GameVar.mMoney);
        // A spider and a star earn nothing here.
        Assert.Equal("", GameVar.OneShotGainReward("spider", "oneshot"));
        Assert.Equal("20경험치", GameVar.OneShotGainReward("thingoblin", "destroy"));
        Assert.Equal("3경험치", GameVar.OneShotGainReward("goblin", "destroy"));
        Assert.Equal("", GameVar.OneShotGainReward("star", "destroy"));
        // Monster rewards add experience: 20 + 3 gives 23, and money stays 5006.
        Assert.Equal((5006.0, 23), (GameVar.mMoney, GameVar.mCharacterLevelPercent));
    }

    [Fact]
    public void HpDropsByCause_RefillsAtTheBottle_AndAtZeroTheHeroDiesHome()
    {
        ToZone("chowon");
        GameVar.UpdateMyHP("Tyrant");
        GameVar.UpdateMyHP("Bomb");
        // A Tyrant hit and a Bomb together take 100 HP, from 400 down to 300.
        Assert.Equal(300, GameVar.mHP);
        GameVar.UpdateMyHP("HeartBottle");
        Assert.Equal(400, GameVar.mHP);
        GameVar.mHP = 30;
        GameVar.mCharacterLevelPercent = 5;
        // 30 HP cannot survive a Goblin hit. After 0.1 s the hero is marked dead, HP is refilled
        // to 400, and the menu is loaded. Level percent stays 5.
        GameVar.UpdateMyHP("Goblin");
        Run("wait 0.1");
        Assert.Equal((true, 5, 400, "MenuScene"), (GameVar.JUST_DIE, GameVar.mCharacterLevelPercent, GameVar.mHP, Engine.SceneName));
    }

    [Fact]
    public void ZoneListsNameWhatCanBeHitThereAndWhatIsAlive()
    {
        Assert.True(Const.CheckLocationObject("spider", "chowon"));
        Assert.False(Const.CheckLocationObject("tower", "chowon"));
        Assert.True(Const.CheckLocationObject("zombie", "gwangsan"));
        Assert.True(Const.CheckLocationObject("goblin", "dungeon"));
        Assert.False(Const.CheckLocationObject("tree", "bomul"));
        Assert.True(Const.isLive("tyrant"));
        Assert.False(Const.isLive("dungeonrock"));
    }

    /// <summary>
    /// Each store code paired with a check that is true only once that code's item has been bought.
    /// </summary>
    static readonly (string code, System.Func<bool> bought)[] purchases =
    {
        ("1", () => GameVar.FlshItem), ("2", () => GameVar.GokkangItem), ("4", () => GameVar.HPChargeNum == 40),
        ("5", () => GameVar.PillItem), ("6", () => GameVar.mRubi == 1), ("7", () => GameVar.BombItem == 15),
    };

    /// <summary>
    /// Opens the store dialog for a code and accepts it, the same way a tap in the store does.
    /// </summary>
    void Choose(string code)
    {
        AndroidManager.Instance.showChoiceDialog("?", code);
        Run("press YesNoPopup yes");
    }

    [Fact]
    public void StoreCodesBuyWithEnoughAndRefreshTheItemsHeld()
    {
        ToMenu();
        foreach (var (code, bought) in purchases)
        {
            // Funds are refilled before each code, so every purchase is tested alone.
            GameVar.mMoney = 100000; GameVar.mRubi = 15;
            // Code 6 starts from 0 rubies, so its check, rubies == 1, can only hold once the
            // purchase adds one.
            if (code == "6") GameVar.mRubi = 0;
            Choose(code);
            Assert.True(bought(), code);
            Assert.Contains("[text] UIContainer/messagepap/txt: 구입하였습니다", Shown());
        }
        // The lantern and pill purchases also place their objects in the menu, and the pill is
        // saved.
        Assert.NotNull(Find("LightItem"));
        Assert.NotNull(Find("PillItem"));
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("PillItem", 0));
    }

    [Fact]
    public void CodesWithTooLittleSayWhatIsShortAndChangeNothing()
    {
        // With 4999 money, 59 rubies and 149 level percent, none of the six codes may buy.
        ToMenu(() => { GameVar.mMoney = 4999; GameVar.mRubi = 59; GameVar.mCharacterLevelPercent = 149; });
        foreach (var (code, bought) in purchases)
        {
            Choose(code);
            Assert.False(bought(), code);
        }
        Assert.Contains("[text] UIContainer/messagepap/txt: 자본이 부족합니다.", Shown());
        // Codes 3, 8 and 10 each report their own shortage.
        Choose("3");
        Assert.Contains("자본 또는 경험치가 부족합니다.", Shown());
        Choose("8");
        Assert.Contains("던전머니가 또는 경험치가 부족합니다.", Shown());
        Choose("10");
        Assert.Contains("루비가 부족합니다.", Shown());
        // Nothing changed: still the girl hero, the same money and rubies, the same scene, and the
        // prison door is still there.
        Assert.Equal(("girl", 4999.0, 59, "MenuScene"), (GameVar.mCharacter, GameVar.mMoney, GameVar.mRubi, Engine.SceneName));
        Assert.NotNull(Find("BossDoor"));
        Assert.Null(Find("LightItem"));
    }

    [Fact]
    public void GatesRefuseTheGirlAndAMissingLanternOnceEveryThreeSeconds()
    {
        ToMenu();
        Run("walk dungeon");
        Assert.Contains("검투사만 입장가능합니다.", Shown());
        // Walking again right after closing the popup shows no new message, because the gate
        // repeats at most every three seconds.
        Run("press YesPopup yes", "walk dungeon");
        Assert.DoesNotContain("검투사만", Shown());
        GameVar.mCharacter = "gumtusa";
        // After 3 s the gumtusa passes the hero check and is stopped by the lantern check.
        Run("wait 3", "walk dungeon");
        Assert.Contains("랜턴은 필수입니다.", Shown());
    }

    [Fact]
    public void ThePrisonDoorShowsTheFirstUnmetCheck()
    {
        ToMenu();
        // The door checks its conditions in order and shows only the first unmet one. With 59
        // rubies the message stays the same, and 60 brings up the fee prompt.
        string[] expected = { "던전 키를 소지해야", "각성단계가 50이상인", "치료약이 없으면", "60루비이상을 지불할수", "60루비이상을 지불할수", "최종미션 입장에는 60루비가" };
        System.Action[] meet = { () => GameVar.KeyItem = true, () => GameVar.mGaksung = 50, () => GameVar.PillItem = true, () => GameVar.mRubi = 59, () => GameVar.mRubi = 60, () => { } };
        for (int i = 0; i < expected.Length; i++)
        {
            Run("walk bossdoor");
            Assert.Contains(expected[i], Shown());
            meet[i]();
            // Waiting 3.1 s gets past the three-second repeat, so the next walk shows a fresh
            // message.
            Run("wait 3.1");
        }
    }

    [Fact]
    public void TheEventGateNeedsAutomaticPhoneTime()
    {
        ToMenu();
        // With automatic network time off, the event gate refuses entry.
        PhoneActivity.NetworkTimeAuto = "0";
        Run("walk bomul", "wait 0.3");
        Assert.Equal("MenuScene", Engine.SceneName);
        Assert.Contains("시간자동설정이 체크되어야 입장할수 있습니다.", Shown());
    }

    static int Hits(GameObject target, int times)
    {
        // Sends one "Attacked" message per hit, stopping early once the target deactivates. Then
        // it returns the money total.
        for (int i = 0; i < times && target.activeSelf; i++) target.SendMessage("Attacked", 0.01f);
        return (int)GameVar.mMoney;
    }

    [Fact]
    public void TheGirlDealsATenthInTheMineWhileTheGumtusaFellsATowerIn30Hits()
    {
        ToZone("gwangsan", () => GameVar.mCharacter = "gumtusa");
        var tower = Engine.SceneObjects().First(g => g.tag == "tower");
        // Each gumtusa hit pays 10, so 29 hits give 290. The 30th fells the tower and raises the
        // total to 800.
        Assert.Equal(290, Hits(tower, 29));
        Assert.True(tower.activeSelf);
        Assert.Equal(800, Hits(tower, 1));
        Assert.False(tower.activeSelf);

        GameVar.mCharacter = "girl";
        GameVar.mMoney = 0;
        Run("press TouchManager portal", "walk gwangsan", "wait 0.1");
        tower = Engine.SceneObjects().First(g => g.tag == "tower");
        // 300 hits by the girl pay 3000, and the tower still stands.
        Assert.Equal(3000, Hits(tower, 300));
        Assert.True(tower.activeSelf);
    }

    [Fact]
    public void RocksPayOnlyWithThePickaxe()
    {
        ToZone("dungeon", () => { GameVar.mCharacter = "gumtusa"; GameVar.FlshItem = true; GameVar.mMoney = 10000; GameVar.mCharacterLevelPercent = 150; });
        Run("walk dungeonrock", "wait 3");
        // Without the pickaxe, 3 s at a rock leaves money at 0. With GokkangItem it pays at least
        // 20.
        Assert.Equal(0.0, GameVar.mMoney);
        GameVar.GokkangItem = true;
        Run("wait 3");
        Assert.True(GameVar.mMoney >= 20);
    }

    [Fact]
    public void BombsWaitForTheFightAndWinningPaysAnAwakening()
    {
        ToMenu(() => { GameVar.mCharacter = "gumtusa"; GameVar.mRubi = 2; GameVar.mCharacterLevelPercent = 100; GameVar.BombItem = 10; });
        Run("walk battle", "press YesNoPopup yes", "press Battle bomb");
        // A bomb pressed before the fight starts is not spent.
        Assert.Equal(10, GameVar.BombItem);
        Run("wait 14");
        for (int i = 0; i < 9; i++) Run("press Battle bomb");
        Assert.Null(Find("OtherCharacter"));
        Assert.Contains("전투에서 승리하였습니다.", Shown());
        Run("press YesNoPopup yes");
        // Nine bombs leave 1 of 10 and remove the opponent. The win pays 5000 money and 1 gaksung.
        Assert.Equal((1, 5000.0, 1, "MenuScene"), (GameVar.BombItem, GameVar.mMoney, GameVar.mGaksung, Engine.SceneName));
    }

    [Fact]
    public void AnUnreachableServerIsReportedAfterThreeSeconds()
    {
        ToMenu();
        string nickname = "Hero" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
        Run("press AndroidManager showInputDialog nickname?", "type " + nickname, "wait 3");
        Assert.DoesNotContain("network unstable", Shown());
        // Binds port 0 to get a free local port, then stops the listener, so requests to that
        // address find nothing listening.
        var closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        closed.Start();
        GameVar.server_url = "http://127.0.0.1:" + ((System.Net.IPEndPoint)closed.LocalEndpoint).Port + "/";
        closed.Stop();
        Run("press AndroidManager showInputDialog nickname?", "type Hero", "wait 3");
        Assert.Contains("network unstable. try again later.", Shown());
        // The failed request leaves the nickname saved earlier in place.
        Assert.Equal(nickname, PlayerPrefs.GetString("nickname", ""));
    }

    [Fact]
    public void APaidPurchaseAddsMoneyOrRubies_AndAFailedSignInIsShown()
    {
        ToMenu();
        PhoneActivity.PayNextPurchase();
        Run("press ChargeManager buy");
        PhoneActivity.PayNextPurchase();
        Run("press ChargeManager buy01");
        // Each paid purchase is armed before its button, giving 50000 money and 50 rubies.
        Assert.Equal((50000.0, 50), (GameVar.mMoney, GameVar.mRubi));
        Assert.Contains("[toast] 루비 50개 구매완료", Lines);
        GooglePlayGames.PlayGamesPlatform.SignInFails = true;
        Run("press ChargeManager rank");
        Assert.Contains("failed to login..", Shown());
        // A failed sign-in is shown, and nothing is sent to the leaderboard.
        Assert.DoesNotContain(Lines, l => l.StartsWith("[leaderboard]"));
    }
}
