// The four scenes, built in code as the scene files would hold them: the game's scripts on named,
// tagged objects, wired as the code expects, with blank placeholders for art.
using System;
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Each builder is registered under the name Engine.LoadScene is given, and Host.Start asks for
    /// "TitleScene".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("TitleScene", BuildTitle);
        Engine.RegisterScene("MenuScene", BuildMenu);
        Engine.RegisterScene("DesertScene", BuildDesert);
        Engine.RegisterScene("BattleScene", BuildBattle);
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent;
    /// without one they are world coordinates.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }
    /// <summary>
    /// Unlike Obj, goes through Engine.MarkAsset and gets no tag, parent or position; such objects
    /// are handed to scripts as fields: bullets, effects and the GameInstance prefabs.
    /// </summary>
    static GameObject Prefab(string name) { var g = new GameObject(name); Engine.MarkAsset(g); return g; }
    /// <summary>
    /// A square footprint of size by size with the given height: Box(g, 2) gives 2 x 2 x 2, a store
    /// good 1 x 1 x 1, Scenery size x 4 x size.
    /// </summary>
    static BoxCollider Box(GameObject g, float size, bool trigger = false, float height = 2)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(size, height, size);
        box.isTrigger = trigger;
        return box;
    }
    static TextMesh Text(GameObject parent, string name = "txt") { return Obj(name, parent: parent).AddComponent<TextMesh>(); }
    static tk2dTextMesh Text2d(GameObject parent, string name) { return Obj(name, parent: parent).AddComponent<tk2dTextMesh>(); }
    static Texture Tex(string name) { return new Texture { name = name }; }
    static Material Mat(string name) { return new Material { name = name }; }
    static AudioClip Clip() { return new AudioClip(); }
    /// <summary>
    /// The AudioSource is added before T, so every object built through here carries one beside its
    /// script.
    /// </summary>
    static T With<T>(GameObject g) where T : Component { g.AddComponent<AudioSource>(); return g.AddComponent<T>(); }
    static GameObject Effect() { return Prefab("effect"); }
    /// <summary>
    /// A point on a horizontal circle at height 1, the angle counted from +x toward +z: Around(25,
    /// 90) gives about (0, 1, 25), Around(25, 45) about (17.7, 1, 17.7).
    /// </summary>
    static Vector3 Around(float radius, float degrees)
    {
        double a = degrees * Math.PI / 180;
        return new Vector3((float)(radius * Math.Cos(a)), 1, (float)(radius * Math.Sin(a)));
    }
    static GameObject At(string name, Vector3 p, string tag = "Untagged") { return Obj(name, p.x, p.y, p.z, tag: tag); }

    static Camera MainCamera()
    {
        // Tagged MainCamera so Camera.main, used by Host.Tap, finds it; height 30 matches the
        // follow offset.
        var cam = Obj("Main Camera", 0, 30, 0, tag: "MainCamera");
        return cam.AddComponent<Camera>();
    }

    static void BuildTitle()
    {
        MainCamera();
        var title = Obj("Title").AddComponent<Title>();
        title.myFont = new Font();
        title.text = Text(title.gameObject);
    }

    /// <summary>A hero of the menu or a zone: tag Player, a character controller and a BodyLight.</summary>
    static GameObject Hero(string name)
    {
        // Starts one unit up at the origin; the BodyLight child sits two units above the hero and
        // moves with it.
        var hero = Obj(name, 0, 1, 0, tag: "Player");
        hero.AddComponent<CharacterController>();
        hero.AddComponent<AudioSource>();
        Obj("BodyLight", 0, 2, 0, hero).AddComponent<Light>();
        return hero;
    }
    static void Follow(Camera cam, GameObject hunter, GameObject gumtusa)
    {
        // CNCameraFollow.ChangeCharacter, run from its Start, leaves only one of the two heroes
        // active, so both are built and wired alike.
        var follow = cam.gameObject.AddComponent<CNCameraFollow>();
        follow.hunter = hunter;
        follow.gumtusa = gumtusa;
        follow.offset = new Vector3(0, 30, 0);
    }

    /// <summary>AndroidManager and the popups that it and the other scripts look up by name.</summary>
    static GameObject Popups(GameObject ui)
    {
        Obj("AndroidManager").AddComponent<AndroidManager>();
        var messagepap = Obj("messagepap", parent: ui);
        messagepap.AddComponent<CtrMessagepop>().txt = Text(messagepap);
        // Each yes popup keeps its text on a child named "inner", found again by that name and
        // hidden while the popup root stays active; a child of another name makes FindChild find
        // nothing.
        var yes = Obj("YesPopup", parent: ui);
        yes.AddComponent<CtrYesPop>().txt = Text(Obj("inner", parent: yes));
        yes.transform.FindChild("inner").gameObject.SetActive(false);
        var yesNo = Obj("YesNoPopup", parent: ui).AddComponent<CtrYesNoPop>();
        yesNo.txt = Text(Obj("inner", parent: yesNo.gameObject));
        yesNo.transform.FindChild("inner").gameObject.SetActive(false);
        // Returned so each caller can hide it after building, as BuildMenu and BuildBattle do.
        yesNo.Messagepop = messagepap;
        return messagepap;
    }

    static void BuildMenu()
    {
        var cam = MainCamera();
        // Menu on this object shows the held items and opens ExitPop, hidden below, while Escape
        // is held, which Host's back command sends.
        var ui = Obj("UIContainer", tag: "menu_manager");
        var menu = ui.AddComponent<Menu>();
        ui.AddComponent<UpcomingText>().myFont = new Font();
        menu.LightItem = Obj("LightItem", parent: ui);
        menu.GokkangItem = Obj("GokkangItem", parent: ui);
        menu.PillItem = Obj("PillItem", parent: ui);
        var exit = Obj("ExitPopup", parent: ui);
        exit.AddComponent<CtrExit>();
        exit.SetActive(false);
        menu.ExitPop = exit;
        var messagepap = Popups(ui);
        messagepap.SetActive(false);
        // One popup, shared by both heroes, every sign, the store button, the boss board and the
        // boss.
        var popup = Obj("popup", parent: ui);
        popup.AddComponent<CtrPopup>().txt = Text(popup);
        popup.SetActive(false);

        var hunter = Hero("hunter");
        var gumtusa = Hero("gumtusa");
        foreach (var hero in new[] { hunter, gumtusa })
        {
            var me = hero.AddComponent<MenuMe>();
            me.audioClipPowerUp = Clip();
            me.effectEnergyUp = Effect();
            me.popup = popup;
        }
        Follow(cam, hunter, gumtusa);

        // The places lie on a ring of 25 around the hero's start, each sign beside its place.
        string[] gates = { "chowon", "gwangsan", "bomul", "dungeon", "battle", "store", "", "heartbottle" };
        // boards runs parallel to gates; index 6 is empty in both and skipped, leaving seven
        // places, each gate at i * 45 degrees and its sign 9 degrees further on: gwangsan, i = 1,
        // stands at about (17.7, 1, 17.7).
        Type[] boards = { typeof(BoardChowon), typeof(BoardGwangsan), typeof(BoardEvent), typeof(BoardDungeon), typeof(BoardBattle), typeof(BoardStore), null, typeof(BoardCharge) };
        for (int i = 0; i < gates.Length; i++)
        {
            if (gates[i] == "") continue;
            // Each gate is named and tagged with its own name and has a solid 2 x 2 x 2 box; its
            // sign has a trigger box instead.
            Box(At(gates[i], Around(25, i * 45), gates[i]), 2);
            var sign = At(boards[i].Name, Around(25.3f, i * 45 + 9));
            // The board scripts are different types, so popup is set through dynamic; each board
            // type needs a public popup field for the assignment to bind.
            Box(sign, 2, true);
            ((dynamic)sign.AddComponent(boards[i])).popup = popup;
        }
        // Finds the store gate by name, so this must follow the loop that made it.
        Store(GameObject.Find("store"), popup, cam, ui);

        // The prison: the door stands between the hero and the boss.
        var door = Obj("BossDoor", 0, 1, -20, tag: "bossdoor");
        // The door, 8 wide and 1 deep at z = -20, lies between the hero's start at the origin and
        // the boss at z = -34; BoardBoss stands on the hero's side at z = -17.
        door.AddComponent<BoxCollider>().size = new Vector3(8, 2, 1);
        menu.BossDoor = door;
        var boardBoss = Obj("BoardBoss", 4, 1, -17);
        Box(boardBoss, 2, true);
        boardBoss.AddComponent<BoardBoss>().popup = popup;
        var boss = Obj("Boss", 0, 1, -34);
        // The boss has only a trigger sphere of radius 1, so nothing walking into it is blocked;
        // its spPoint child sits 1.5 ahead on its local z axis.
        var bossCollider = boss.AddComponent<SphereCollider>();
        bossCollider.radius = 1;
        bossCollider.isTrigger = true;
        boss.AddComponent<Animation>().AddClip("attack_elf", 0.5f);
        var bossScript = boss.AddComponent<Boss>();
        bossScript.popup = popup;
        bossScript.spPoint = Obj("spPoint", 0, 0, 1.5f, boss);
        bossScript.bullet = BulletPrefab();

        // Alice, her blinking marker and her story popup.
        var alice = At("Alice", Around(25, 112.5f));
        Box(alice, 2, true);
        var elf = alice.AddComponent<ElfIntroduce>();
        elf.A = Obj("A", 0, 2, 0, alice);
        elf.A.AddComponent<CtrA>();
        elf.AlicePop = Obj("AlicePop", parent: ui);
        elf.AlicePop.AddComponent<CtrAlicePop>().txt = Text(elf.AlicePop);
        elf.AlicePop.SetActive(false);

        Obj("ChargeManager").AddComponent<ChargeManager>().Messagepop = messagepap;
    }

    static void Store(GameObject store, GameObject popup, Camera cam, GameObject ui)
    {
        var shop = store.AddComponent<CtrStore>();
        // Places a good on the store gate at x = slot * 1.5 - 6, slot 0 at -6 and slot 6 at 3;
        // only tagged goods get a solid box, so the untagged prices sharing slots 2 and 3 have
        // none.
        Func<string, string, int, GameObject> good = (name, tag, slot) =>
        {
            var g = Obj(name, slot * 1.5f - 6, 2.5f, 0, store, tag);
            if (tag != "Untagged") Box(g, 1, false, 1);
            return g;
        };
        shop.PriceLight = good("PriceLight", "torchitem", 0);
        shop.PriceGokkang = good("PriceGokkang", "gokkangitem", 1);
        shop.GumtusaItem = good("GumtusaItem", "gumtusaitem", 2);
        shop.PriceGumtusa = good("PriceGumtusa", "Untagged", 2);
        shop.HPItem = good("HPItem", "betteryitem", 3);
        shop.PriceHP = good("PriceHP", "Untagged", 3);
        shop.PriceGod = good("PriceGod", "pillitem", 4);
        shop.PriceRubi = good("PriceRubi", "rubiitem", 5);
        shop.PriceBomb = good("PriceBomb", "bombitem", 6);
        var button = With<StoreButton>(Obj("StoreButton", parent: ui));
        button.MC = cam;
        button.popup = popup;
        button.audioClipBtn = Clip();
    }

    /// <summary>
    /// Each call makes a separate prefab, a radius 0.3 sphere with a mass 2 body and no gravity, so
    /// the boss and the turret each get their own.
    /// </summary>
    static GameObject BulletPrefab()
    {
        var bullet = Prefab("Bullet");
        bullet.AddComponent<SphereCollider>().radius = 0.3f;
        var body = bullet.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.mass = 2;
        bullet.AddComponent<Bullet>();
        return bullet;
    }

    /// <summary>A zone object: a renderer, a solid collider and its health bar.</summary>
    static GameObject Scenery(string name, float size = 1)
    {
        // size is 2 for pBigTower and RockC and 1 elsewhere; the box is 4 high in every case.
        var g = Prefab(name);
        g.AddComponent<Renderer>();
        Box(g, size, false, 4);
        var bar = g.AddComponent<DesertObject>();
        bar.EnergyBarTexture = Tex("EnergyBar");
        bar.EnergyBlankTexture = Tex("EnergyBlank");
        bar.effect01 = Effect();
        return g;
    }

    static GameObject Monster<T>(string name, string eventClip, string eventMethod, params string[] clips) where T : MonoBehaviour
    {
        // Built on Scenery, so each monster also has the health bar and the solid box.
        var g = Scenery(name);
        g.AddComponent<Rigidbody>().useGravity = false;
        var animation = g.AddComponent<Animation>();
        foreach (var clip in clips) animation.AddClip(clip, 1);
        // effect02 is a field of each monster class, not of MonoBehaviour, so it is set through
        // dynamic.
        animation.AddClip(eventClip, 1, WrapMode.Default, eventMethod, 0.5f);
        ((dynamic)g.AddComponent<T>()).effect02 = Effect();
        return g;
    }

    static void BuildDesert()
    {
        var cam = MainCamera();
        // The ground box is 1 high and centred at y = -0.5, so its top lies at y = 0, one unit
        // below the heroes' start.
        var ground = Obj("ground", 0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(300, 1, 300);
        ground.AddComponent<Renderer>();
        var sun = Obj("Sun", 0, 50, 0).AddComponent<Light>();

        var hunter = Hero("hunter");
        var gumtusa = Hero("gumtusa");
        // Both heroes raise OnAttackAnimationEvent, the hunter through an Animator event on
        // punchChk, gumtusa through its attack_D clip.
        var animator = hunter.AddComponent<Animator>();
        animator.AddEvent("punchChk", "OnAttackAnimationEvent", 0.5f);
        gumtusa.AddComponent<Animation>().AddClip("attack_D", 0.6f, WrapMode.Default, "OnAttackAnimationEvent", 0.3f);
        foreach (var hero in new[] { hunter, gumtusa })
        {
            var me = hero.AddComponent<Me>();
            me.effectDestroy = Effect();
            // The chained assignment gives all three sound fields the same clip.
            me.audioClipGain = me.audioClipPunch = me.audioClipGum = Clip();
            // A child of each hero, so the radius 25 trigger moves with it.
            var near = Obj("RenderCheck", 0, 0, 0, hero).AddComponent<SphereCollider>();
            near.radius = 25;
            near.isTrigger = true;
            near.gameObject.AddComponent<RenderCheck>();
        }
        Follow(cam, hunter, gumtusa);

        // Here messagepap stands alone at the root: the desert has no UIContainer, AndroidManager
        // or yes popups.
        var messagepap = Obj("messagepap");
        messagepap.AddComponent<CtrMessagepop>().txt = Text(messagepap);

        var container = Obj("GameContainer");
        container.AddComponent<UpcomingScore>().myFont = new Font();
        var game = container.AddComponent<GameInstance>();
        game.TargetPoint = Obj("TargetPoint");
        game.targetObjectGirl = hunter;
        game.targetObjectGumtusa = gumtusa;
        game.TreePref = Scenery("pTrees");
        game.BigTreePref = Scenery("pBigtrees");
        game.MonsterPref = Monster<Spider>("Spider", "Attack_Left", "OnAttackSpiderAnimationEvent", "Run");
        game.TowerPref = Scenery("pTower");
        // The tower prefab gets a child "a" with its own Renderer; the rock below gets one two
        // levels down, at a/b.
        Obj("a", 0, 1, 0, game.TowerPref).AddComponent<Renderer>();
        game.BigTowerPref = Scenery("pBigTower", 2);
        game.HighMonsterPref01 = Monster<Goblin>("Goblin", "Attack_Punch", "OnAttackGoblinAnimationEvent", "Walk");
        game.HighMonsterPref02 = Monster<Zombie>("Zombie", "atack_event", "OnAttackZombieAnimationEvent", "idle_event", "walk_event");
        game.DMonsterPref01 = Monster<ThinGoblin>("ThinGoblin", "attack_thin_goblin", "OnAttackThinGoblinAnimationEvent", "run_thin_goblin");
        game.DMonsterPref02 = Monster<Tyrant>("Tyrant", "attack_tyrant", "OnAttackTyrantAnimationEvent", "walk_tyrant");
        game.DRockPref = Scenery("RockC", 2);
        Obj("b", 0, 0, 0, Obj("a", 0, 1, 0, game.DRockPref)).AddComponent<Renderer>();

        var key = Prefab("Key");
        Box(key, 1, true);
        With<Key>(key).audioClipGain = Clip();
        game.DKeyPref = key;
        // The star's Rigidbody keeps its useGravity unchanged, unlike the bullets and the
        // monsters.
        var star = Prefab("DropStar");
        star.AddComponent<SphereCollider>().radius = 1.5f;
        star.AddComponent<Rigidbody>();
        var drop = With<DropStar>(star);
        drop.effectDestroy = Effect();
        drop.audioClipDestroy = Clip();
        game.DStarPref = star;

        // Like the boss, the turret has an spPoint ahead of it and a bullet prefab of its own,
        // plus a solid box and Body and Head renderers.
        var turret = Prefab("mTurret01");
        Box(turret, 1);
        turret.AddComponent<Animation>().AddClip("Shoot_Turret", 0.5f);
        Obj("Body", 0, 0.5f, 0, turret).AddComponent<Renderer>();
        Obj("Head", 0, 1.5f, 0, turret).AddComponent<Renderer>();
        var shooter = turret.AddComponent<Turrets>();
        shooter.spPoint = Obj("spPoint", 0, 1, 1.5f, turret);
        shooter.bullet = BulletPrefab();
        game.BTurretPref = turret;
        var box = Prefab("Bomul");
        Box(box, 1, true);
        box.AddComponent<Animation>().AddClip("Bomul_open", 1);
        With<Bomul>(box).audioClipGain = Clip();
        game.BBomulPref = box;

        // TouchManager follows the hunter's transform, holds both heroes and one material per
        // zone, and gets five tk2d text children named like its fields.
        var touch = With<TouchManager>(Obj("TouchManager"));
        touch.targetObject = hunter.transform;
        touch.targetObjectGirl = hunter;
        touch.targetObjectGumtusa = gumtusa;
        touch.ChowonMeterial = Mat("Chowon");
        touch.GwangsanMeterial = Mat("Gwangsan");
        touch.DungeonMeterial = Mat("Dungeon");
        touch.BomulMeterial = Mat("Bomul");
        touch.ground = ground;
        touch.SunLight = sun;
        touch.effectDestroy = touch.effectUpgrade = touch.effectBomb = Effect();
        touch.audioClipBtn = touch.audioClipBomb = Clip();
        touch.bomb_txt = Text2d(touch.gameObject, "bomb_txt");
        touch.p_price_txt = Text2d(touch.gameObject, "p_price_txt");
        touch.s_price_txt = Text2d(touch.gameObject, "s_price_txt");
        touch.p_level_txt = Text2d(touch.gameObject, "p_level_txt");
        touch.s_level_txt = Text2d(touch.gameObject, "s_level_txt");

        var hud = Obj("GameUI").AddComponent<GameUI>();
        hud.money = Text2d(hud.gameObject, "money");
        hud.bosuk = Text2d(hud.gameObject, "bosuk");
        hud.hp = Text2d(hud.gameObject, "hp");
    }

    static GameObject Fighter(string name, float x)
    {
        // Both clips loop; only attack_D names OnAttackAnimationEvent.
        var g = Obj(name, x, 0, 0);
        g.AddComponent<AudioSource>();
        var animation = g.AddComponent<Animation>();
        animation.AddClip("attack_D", 1, WrapMode.Loop, "OnAttackAnimationEvent", 0.5f);
        animation.AddClip("idle_D", 1, WrapMode.Loop);
        return g;
    }

    static void BuildBattle()
    {
        MainCamera();
        var ui = Obj("UIContainer", tag: "menu_manager");
        // Only the popups of the menu's UI are built here, and messagepap is hidden at once.
        Popups(ui).SetActive(false);
        var mine = Fighter("MyCharacter", -2);
        var other = Fighter("OtherCharacter", 2);
        var my = mine.AddComponent<MyCharac>();
        var theirs = other.AddComponent<OtherCharac>();
        // Each fighter holds the other: MyCharacter stands at x = -2 and OtherCharacter at x = 2.
        my.OtherCharacter = other;
        theirs.MyCharacter = mine;
        // One effect prefab fills all four effect fields, and one punch clip serves both fighters.
        my.effectDestroy = my.effect01 = theirs.effectDestroy = theirs.effect01 = Effect();
        my.audioClipPunch = theirs.audioClipPunch = Clip();

        var battle = With<Battle>(Obj("Battle"));
        battle.MyCharacter = mine;
        battle.OtherCharacter = other;
        battle.Ready = Obj("Ready", 3.7f, 5, 0);
        battle.effectBomb = Effect();
        battle.audioClipBomb = Clip();
        battle.myFont = new Font();
        battle.PunchButton = Tex("PunchButton");
        battle.EnergyBarTexture = Tex("EnergyBar");
        battle.EnergyOtherBarTexture = Tex("EnergyOtherBar");
        battle.EnergyBlankTexture = Tex("EnergyBlank");
        battle.EnergyBackTexture = Tex("EnergyBack");
        battle.bomb_txt = Text2d(battle.gameObject, "bomb_txt");
        battle.txt = Text(battle.gameObject);
        battle.myinfo_txt = Text(battle.gameObject, "myinfo_txt");
        battle.otherinfo_txt = Text(battle.gameObject, "otherinfo_txt");
    }

}
