/*
 * Registers one builder per scene name with Engine and puts shared prefabs into Resources.
 * Engine.Load runs a builder after killing the old scene, then wakes every object still in the
 * scene, so each field set here is in place before Awake. Builders make objects through Make and
 * Add and wire buttons through Press. Engine.Prefab takes a template's whole tree out of the
 * scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes the scripts load from blank placeholders: only what the scripts find by path or tag, are
/// handed in fields, or what the user presses, with the buttons wired as the scenes wire them.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // Both arena names share the Game builder, so the single and team modes start from the
        // same objects.
        Engine.scenes["SampleScene_1"] = Menu;
        Engine.scenes["Loading"] = Loading;
        Engine.scenes["Avoid the barrage"] = Game;
        Engine.scenes["Avoid the barrage team"] = Game;
        // Register runs outside any build, so these objects would sit in Engine.scene and be
        // killed by the next scene load; Prefab takes them out first.
        Resources.assets["bujipin0"] = Engine.Prefab(Make("bujipin0", null, "HP"));
        Resources.assets["bujipin1"] = Engine.Prefab(Make("bujipin1", null, "Score"));
        GameObject gameOver = Make("GameOverUI");
        // The no button is a child, so Prefab removes it together with its parent.
        Make("no", gameOver.transform).AddComponent<Button>();
        Resources.assets["UI/GameOverUI"] = Engine.Prefab(gameOver);
    }

    /// <summary>
    /// The menu: nickname login, the leaderboard list, scene buttons, banners and interstitials.
    /// </summary>
    static void Menu()
    {
        Switch_Scene menu = Add<Switch_Scene>("Switch_Scene");
        menu.userName = Add<Text>("Text", Make("NameInput").transform);
        menu.tips = Add<Text>("tips");
        menu.loading1 = Make("LoadingPanel 1", Make("Loading").transform);
        ListView list = Add<ListView>("Content", Make("Rank").transform);
        // Made directly with a RectTransform rather than through Make; Copy rebuilds each clone
        // with the same transform type.
        ListCell cell = new GameObject("ListCell", typeof(RectTransform)).AddComponent<ListCell>();
        cell.timeText = Add<Text>("Name", cell.transform);
        cell.scoreText = Add<Text>("Score", cell.transform);
        // timeText and scoreText point inside the cell, so Engine.Copy points each clone's fields
        // at the clone's own children.
        list.listCellPrefab = Engine.Prefab(cell.gameObject);
        // Press makes a new object with a Button whose click calls the given method.
        Press("Single", menu.OpenSingleScene);
        Press("Team", menu.OpenTeamScene);
        Press("Switch", menu.Switch);
        Press("Refresh", list.RefreshButton);
        Press("DestoryCell", list.DestoryCell);
        Add<MyBanner>("MyBanner");
        Add<MyBannerTop>("MyBannerTop");
        Press("Interstitial", Add<MyInsertAd>("MyInsertAd").ShowInterstitial);
        Press("Interstitial1", Add<MyInsertAd1>("MyInsertAd1").ShowInterstitial);
    }

    static void Loading()
    {
        GameObject panel = Make("LoadingPanel");
        RandomColor loading = Add<RandomColor>("Text", panel.transform);
        loading._text = loading.gameObject.AddComponent<Text>();
        loading.cd = 0.5f;
        loading.loadingUI = panel;
        Press("LoadGame", loading.LoadGame);
    }

    /// <summary>
    /// The arena, for both the single and the team mode.
    /// </summary>
    static void Game()
    {
        GameManager manager = Add<GameManager>("GameManager");
        manager.gameObject.AddComponent<ButtonClick>().openMusic = true;
        manager.coin = Add<Text>("Text", Make("Coin").transform);
        Add<Text>("Text", Make("Score").transform);
        Add<Text>("Text", Make("Time").transform);
        Add<Slider>("lifeBar");
        Add<Text>("Life");

        GameObject camera = Make("Main Camera");
        // Euler(50, 0, 0) turns forward (0, 0, 1) into about (0, -0.77, 0.64), so from (0, 10, -8)
        // the view meets y = 0 near z = 0.39, close to the origin.
        camera.transform.position = new Vector3(0, 10, -8);
        camera.transform.rotation = Quaternion.Euler(50, 0, 0);
        GameObject player = Make("Player", null, "Player");
        PlayerCtrl control = player.AddComponent<PlayerCtrl>();
        control.speed = 5;
        PlayerHP health = player.AddComponent<PlayerHP>();
        health.asr = player.AddComponent<AudioSource>();
        health.curHealth = 100;
        Text label = Add<Text>("Text", Make("Canvas", player.transform).transform);
        label.gameObject.AddComponent<RotFollow>().cam = camera;
        control.defendUI = Make("DefendUI");
        Add<Text>("Defend", control.defendUI.transform);
        // Press returns the Button, so a second listener, which hides the panel, is added after
        // DestoryWuDi.
        Press("Close", control.DestoryWuDi, control.defendUI.transform).onClick.AddListener(() => control.defendUI.SetActive(false));

        GameObject bullet = Make("Bullet", null, "Bullet");
        bullet.AddComponent<BulletCtrl>().speed = 120;
        PaoTaCtrl turret = Add<PaoTaCtrl>("PaoTa");
        turret.gameObject.tag = "Enemy";
        turret.turnSpeed = 2;
        // Prefab removes the bullet from the scene, so the template itself never gets Update; only
        // copies made from bulletPrefab move.
        turret.bulletPrefab = Engine.Prefab(bullet);
        turret.firePoint = Make("FirePoint", turret.transform).transform;
        turret.firePoint.localPosition = new Vector3(0, 0.5f, 1);
        // The turret becomes a prefab, tree and all; firePoint points inside it and is remapped in
        // each copy, while bulletPrefab lies outside and stays shared.
        Add<PaoTa_Creat>("PaoTa_Creat").paoTaPrefab = Engine.Prefab(turret.gameObject);

        JiNengCD shield = Skill("Skill1");
        // This Press overload puts the Button on the existing skill object instead of making a new
        // one.
        Press(shield.gameObject, shield.OnClik1);
        JiNengCD slowDown = Skill("Skill2");
        Press(slowDown.gameObject, slowDown.OnClik2);
        Press("Replay", Add<Switch_Scene>("Switch_Scene").RePlay);
        Press("Reward", Add<MyReward>("MyReward").ShowRewardAd);

        PlaneCtrl planes = Add<PlaneCtrl>("PlaneCtrl");
        planes.cd = 1;
        planes.plane = new[] { Add<MeshRenderer>("Plane", planes.transform).gameObject, Add<MeshRenderer>("Plane (1)", planes.transform).gameObject };
        GatlingGun gun = Add<GatlingGun>("GatlingGun");
        gun.go_barrel = Make("Barrel", gun.transform).transform;
        gun.currentRotationSpeed = 360;
    }

    /// <summary>
    /// A skill button with its fill, mask and cooldown text.
    /// </summary>
    static JiNengCD Skill(string name)
    {
        JiNengCD skill = Add<JiNengCD>(name);
        skill.gameObject.AddComponent<Image>();
        skill.skill = Add<Image>("Fill", skill.transform);
        skill.BtnMask = Add<Image>("Mask", skill.transform);
        skill.cdTime = Add<Text>("CD", skill.transform);
        return skill;
    }

    /// <summary>
    /// A null parent leaves the object at the root; the tag defaults to Untagged.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button Press(string name, UnityAction call, Transform parent = null)
    {
        return Press(Make(name, parent), call);
    }

    static Button Press(GameObject go, UnityAction call)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }
}
