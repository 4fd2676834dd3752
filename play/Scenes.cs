// The start's scene builder: it does the part of Unity's scene files. Each scene is built from
// the game's real classes; every inspector field is filled with an object named after the field.
// Content the scene files would hold (track and mode names, car-class texts, promo names, clips,
// sprites, car models) is blank placeholder data made here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register hands the two builders to SceneManager.builders under their scene names. Each builder
/// makes GameObjects, adds the game's components and lets Fill give every unset public field an
/// object named after it, so a scene's objects and the fields that point at them always agree.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Array lengths, by field name, as far as the code indexes them.
    /// </summary>
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        { "btnSigns", 7 }, { "Geteds", 7 }, { "imgBonus", 7 }, { "stars", 3 }, { "carLevel", 5 },
        { "ConisOrDia", 5 }, { "btnColors", 6 }, { "icons", 3 }, { "xcs", 3 }, { "specials", 3 },
        { "specialDes", 3 }, { "sceneSprite", 3 },
    };

    /// <summary>
    /// New looks up every Dropdown it makes here by the field name it is making. A Dropdown field
    /// needs an entry, or the indexer throws.
    /// </summary>
    static readonly Dictionary<string, string[]> options = new Dictionary<string, string[]>
    {
        { "dropCamera", new[] { "TPS", "FPS", "WHEEL" } },
        { "dropControl", new[] { "Buttons", "Gravity", "Wheel" } },
    };

    /// <summary>
    /// Common turns these into blank clips in this order and then picks the music clip by name. A
    /// music name not listed here leaves the music source's clip null.
    /// </summary>
    static readonly string[] clipNames =
    {
        "BGM0", "BGM1", "menu_play", "click", "TapOK", "TapLightly", "TapList", "CarUnlock", "UpSucced", "Painting",
    };

    /// <summary>
    /// Built during the first scene build and handed to every later GameContext, so all scenes
    /// share the same model objects.
    /// </summary>
    static GameObject[] carModels;
    /// <summary>
    /// The map card, made once like carModels and reused by every Garage build.
    /// </summary>
    static GameObject selectMap;

    public static void Register()
    {
        SceneManager.builders["Garage"] = Garage;
        // Every map's sceneId gives a "Race" + id scene name, and all of them use the one Race
        // builder. Maps that share a sceneId just set the same key again.
        for (int i = 0; i < GameData.maps.Length; i++)
            SceneManager.builders["Race" + GameData.maps[i].sceneId] = Race;
    }

    static void Garage()
    {
        // Common runs before any panel is built, so the shared objects it makes already exist.
        // BGM0 must be one of clipNames.
        Common("BGM0");
        Transform canvas = Canvas();
        // Built before the panels so that MenuView's preset can be handed it. With an empty
        // layout, its fields go straight under its own object.
        MessageWindow messageWindow = Build<MessageWindow>(canvas, "");

        // CarPos is the shown car's spot, and Pos1 and Pos2 lie 10 units to either side. CarsView
        // gets all three, MapView gets the container and ShopView gets the CarPos object.
        GameObject carContainer = new GameObject("carContatiner");
        Transform carPos = Child(carContainer.transform, "CarPos").transform;
        Transform pos1 = Child(carContainer.transform, "Pos1").transform;
        Transform pos2 = Child(carContainer.transform, "Pos2").transform;
        pos1.position = new Vector3(-10, 0, 0);
        pos2.position = new Vector3(10, 0, 0);

        // Each group names a parent, so txtCarName ends up at
        // CarsView/UIGameObject/imgCarInfo/txtCarName. imgCarInfo is placed by no group, so it
        // falls to UIGameObject. Fields in no group, such as btnBack, go straight under
        // UIGameObject.
        CarsView cars = Panel<CarsView>(canvas, c => { c.CarPos = carPos; c.Pos1 = pos1; c.Pos2 = pos2; },
            "imgCarInfo: txtCarName txtCarCoin txtMaxSpeed txtAcc txtBrake txtMaxFuel imgSpeed imgBrake imgFuel imgAcc imgLevel;" +
            "objLock: btnBuyCar; objUnLocked: btnUp btnColor;" +
            "imgUp: btnUpSpeed btnUpBrake btnUpFuel btnUpAcc txtLevelAcc txtCurrentAcc txtNextAcc txtAccUpCoins txtLevelFuel txtNextFuel" +
            " txtCurrentFuel txtFuelUpCoins txtLevelBrake txtCurrentBrake txtNextBrake txtBrakeUpCoins txtCurrentSpeed txtNextSpeed txtLevelSpeed txtSpeedUpCoins;" +
            "imgColor: btnColors btnApplyColor; imgBonus: btnBonusStart");
        // Index i paints btnColors i, so btnColors2 shows yellow and btnColors5 pure blue.
        Color[] paints = { Color.red, Color.green, Color.yellow, Color.black, Color.gray, new Color(0, 0, 1) };
        for (int i = 0; i < cars.btnColors.Length; i++)
            cars.btnColors[i].image.color = paints[i];

        // Bonus sits on CarsView's imgBonus object. Its two buttons are set before Fill, so Fill
        // keeps them instead of making new ones under the wheel.
        Bonus bonus = cars.imgBonus.gameObject.AddComponent<Bonus>();
        bonus.btnBack = cars.btnBack;
        bonus.btnStart = cars.btnBonusStart;
        // ac falls from 1 to 0.6 by time 0.6 and to 0 by time 1. ac2 climbs from 0.5 to 1 by 0.25
        // and returns to 0.5 by 1. Fill skips curve fields, so both are set here.
        bonus.ac = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.6f, 0.6f), new Keyframe(1, 0));
        bonus.ac2 = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.25f, 1), new Keyframe(1, 0.5f));
        // With no layout, the seven imgBonus images and the other wheel widgets go straight under
        // the bonus object.
        Fill(bonus, bonus.transform, null);
        for (int i = 0; i < bonus.imgBonus.Length; i++)
        {
            bonus.imgBonus[i].rectTransform.sizeDelta = new Vector2(159, 159);
            // Slots 159 wide sit side by side at x = -318 + 159i: slot 0 at -318, slot 2 at 0 and
            // slot 6 at 636.
            bonus.imgBonus[i].rectTransform.localPosition = new Vector3(-318 + 159 * i, 0, 0);
        }

        // Sign goes on CarsView's imgSign object, and Fill then puts btnSigns0 to btnSigns6 and
        // Geteds0 to Geteds6 under it.
        Sign sign = cars.imgSign.gameObject.AddComponent<Sign>();
        Fill(sign, sign.transform, null);

        // MapView gets the car container and the shared card as presets. The last string lists
        // widgets that start hidden. Each one must exist under the panel, since Panel calls
        // SetActive on whatever Find returns.
        MapView map = Panel<MapView>(canvas, m => { m.carContatiner = carContainer; m.selectMap = SelectMap(); },
            "imgSelectGameLevel: btnAmateur btnUnLockedAmateur btnUrban btnUnLockedUrban btnClub btnUnLockedClub btnProfessional btnUnLockedProfe" +
            " btnClassic btnUnLockedClassic txtstarAmateur txtUnLockedAmateur txtstarUrban txtUnLockedUrban txtstarClub txtUnLockedClub" +
            " txtstarProfessional txtUnLockedProfe txtstarClassic txtUnLockedClassic;" +
            "imgSelectGameMap: mapContainer imgCurrentMap txtLimitCar txtBestTime txtMapDes btnPlay imgBtnPlayFrom;" +
            "imgShowAdGetNos: btnOk btnCancel btnClose", "imgSelectGameMap imgShowAdGetNos Load imgMask");
        map.txtLimitCar.gameObject.AddComponent<ColorAni>();
        map.sceneName = new[] { "Track A", "Track B", "Track C" };
        // These are placeholder texts, in enum order. modedes pairs each GameMode name with "
        // race", and cardes reads "Class B car" for B and "Any car" for AnyCar.
        map.modename = Enum.GetNames(typeof(GameMode));
        map.modedes = Array.ConvertAll(map.modename, n => n + " race");
        map.cardes = Array.ConvertAll(Enum.GetNames(typeof(CarLevel)), n => n == "AnyCar" ? "Any car" : "Class " + n + " car");

        // ShopView takes the CarPos object itself, not its Transform.
        Panel<ShopView>(canvas, s => s.CarPos = carPos.gameObject,
            "imgNomal: btnShowGift btnShowDiamond imgShopGift imgShopDiamond;" +
            "imgShopDiamond: btnShopItem0 btnShopItem1 btnShopItem2 btnShopItem3 btnShopItem4 btnShopItem5 btnShopItem6 btnShopItem7 btnShopItem8 btnShopItem9;" +
            "imgShopGift: btnGift0 btnGift1 btnGift2 imgGift0 imgGift1 imgGift2;" +
            "imgSpecial: btnSpecial0 btnSpecial1 btnSpecial2 imgSpecialItem imgDes txtPrice btnBuy btnCloseShop;" +
            "imgNos: btnNos0 btnNos1 btnNos2 btnGetFreeNos");
        // dropCamera and dropControl get their entries from the options table when New makes them.
        Panel<SetView>(canvas, null, "imgSet: btnSound btnBlur btnClose txtSound txtBlur imgSound imgBlur dropCamera dropControl musicSlider soundSlider");
        Panel<ShareView>(canvas, null, "");
        // tgNane is set after Build because Fill leaves string arrays unset.
        PopularizeView popularize = Panel<PopularizeView>(canvas, null, "");
        popularize.tgNane = new[] { "Promo 1", "Promo 2", "Promo 3" };

        // The title menu comes last, so the panels it may open have started before it.
        Panel<MenuView>(canvas, m => { m.messageWindow = messageWindow; m.sign = sign; }, "").txtTapToPlay.text = "Tap to play";
    }

    static void Race()
    {
        // These are the same shared objects as the garage, with BGM1 as the music.
        Common("BGM1");
        Transform canvas = Canvas();
        MessageWindow messageWindow = Build<MessageWindow>(canvas, "");

        // InputSystem is built first so that the three control groups can be handed to it as soon
        // as GameView exists.
        InputSystem input = new GameObject("InputSystem").AddComponent<InputSystem>();
        GameView game = Panel<GameView>(canvas, null,
            "Buttons: btnSteerLeft btnSteerRight btnBrakeA1 btnBrakeA2 btnFullA1 btnFullA2; Gravity: btnBrakeG btnFullG; Wheel: btnBrakeW btnFullW");
        // Buttons, Gravity and Wheel are group objects made from the layout. Their order matches
        // the dropControl options, so option i names controllers[i].
        input.controllers = new[] { Find(game, "Buttons"), Find(game, "Gravity"), Find(game, "Wheel") };

        // The in-race info panel is shown at once, unlike the other panels, while its star texts
        // and imgNixing start hidden.
        Panel<GameInfoView>(canvas, null, "", "txtThreeStar txtTwoStar txtOneStar imgNixing").UIGameObject.SetActive(true);
        Panel<PauseView>(canvas, null,
            "imgPause: btnResume btnMenu btnShowSet btnRestart btnGame1 btnGame2 btnGetFreeCoins btnGetFreeNos;" +
            "imgSet: btnSound btnCloseSet btnBlur imgSound imgBlur txtSound txtBlur dropCamera dropControl musicSlider soundSlider;" +
            "imgNos: btnNos0 btnNos1 btnNos2 btnNosResume btnGetFreeNosP", "Load");
        OverView over = Panel<OverView>(canvas, o => o.messageWindow = messageWindow,
            "imgOverSettle: txtRank txtTime txtFlyTime txtFlyCoins txtNitroTime txtNitroCoins txtSafeTime txtSafeCoins txtCoins stars;" +
            "imgRate: btnRate2 btnClose; imgUP: btnGarageGift btnGarageNextCar btnGarageUpCar btnCloseUp");
        // The three result stars made from lengths start grey.
        foreach (Image star in over.stars)
            star.color = Color.gray;
        Panel<GuideView>(canvas, null, "");

        new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
        GameObject finishLine = new GameObject("FinishLine");
        // The finish line's trigger Collider carries GameControll, which is stored in
        // GameMgr.Instance. Instance already exists because Common set it at the top of Race.
        finishLine.AddComponent<Collider>().isTrigger = true;
        GameMgr.Instance.gameControll = finishLine.AddComponent<GameControll>();
    }

    /// <summary>
    /// What both scenes hold: sound, the UI animation, the game manager, the car models and the
    /// real-time clock.
    /// </summary>
    static void Common(string music)
    {
        // SoundManager is built at the scene root. Fill has made musicAudioCSource by the time the
        // music clip is set on it.
        SoundManager sound = Build<SoundManager>(null, "");
        sound.clips = Array.ConvertAll(clipNames, n => new AudioClip { name = n });
        sound.musicAudioCSource.clip = Array.Find(sound.clips, c => c.name == music);
        new GameObject("UIAnimation").AddComponent<UIAnimation>();
        // Instance is set as soon as the object exists, so later builder steps such as Race's
        // finish line can use it.
        GameMgr.Instance = new GameObject("GameMgr").AddComponent<GameMgr>();
        // Every scene's GameContext gets the same cached models.
        new GameObject("GameContext").AddComponent<GameContext>().prefabs = CarModels();
        new GameObject("TimeWJ").AddComponent<TimeWJ>();
    }

    /// <summary>
    /// One blank model per car id: paint materials, the AI and player controllers and a body.
    /// </summary>
    static GameObject[] CarModels()
    {
        if (carModels != null)
            return carModels;
        // There is one model per GameData.cars entry, named Car0, Car1 and so on. Each has named
        // paint materials on PlayShare and both car controllers.
        carModels = new GameObject[GameData.cars.Length];
        for (int i = 0; i < carModels.Length; i++)
        {
            GameObject model = GameObject.Prefab("Car" + i);
            PlayShare share = model.AddComponent<PlayShare>();
            share.bodyMaterial = new Material { name = "body" };
            share.spoilerMaterial = new Material { name = "spoiler" };
            model.AddComponent<RCC_AICarController>();
            model.AddComponent<RCC_CarControllerV3>();
            model.AddComponent<Rigidbody>();
            model.AddComponent<Collider>();
            carModels[i] = model;
        }
        return carModels;
    }

    /// <summary>
    /// MapView's track card.
    /// </summary>
    static GameObject SelectMap()
    {
        if (selectMap != null)
            return selectMap;
        selectMap = GameObject.Prefab("selectMap");
        selectMap.AddComponent<Image>();
        selectMap.AddComponent<Button>();
        ((RectTransform)selectMap.transform).sizeDelta = new Vector2(285, 140);
        MapSelelct card = selectMap.AddComponent<MapSelelct>();
        // The layout puts txtNeedStar under a NeedStar object. The next line hides that object,
        // along with UnLocked, and the stars start grey.
        Fill(card, selectMap.transform, Layout("NeedStar: txtNeedStar"));
        card.txtNeedStar.transform.parent.gameObject.SetActive(false);
        card.UnLocked.SetActive(false);
        foreach (Image star in card.stars)
            star.color = Color.gray;
        return selectMap;
    }

    /// <summary>
    /// Only a CanvasScaler is added; panels become children of the returned Transform.
    /// </summary>
    static Transform Canvas()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>();
        return canvas.transform;
    }

    /// <summary>
    /// A panel: its component on an object named after the class, with the UIGameObject child that
    /// holds every widget, hidden until the game shows it. layout places widgets ("parent: child
    /// child; ..."), hidden lists the widgets that start hidden.
    /// </summary>
    static T Panel<T>(Transform canvas, Action<T> preset, string layout, string hidden = "") where T : MonoBehaviour
    {
        T panel = Build(canvas, layout, typeof(T).Name, preset);
        // T must declare a public UIGameObject field. Build has filled it, and hiding it hides
        // every widget Build placed under it.
        FieldInfo ui = typeof(T).GetField("UIGameObject");
        ((GameObject)ui.GetValue(panel)).SetActive(false);
        foreach (string name in hidden.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            Find(panel, name).SetActive(false);
        return panel;
    }

    static T Build<T>(Transform parent, string layout, string name = null, Action<T> preset = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.transform.SetParent(parent, false);
        T component = go.AddComponent<T>();
        // The preset runs before Fill, so any field it sets is kept as it is and never replaced.
        if (preset != null)
            preset(component);
        Dictionary<string, string> parents = Layout(layout);
        // For a panel, every public field and every group name not placed by the layout goes under
        // UIGameObject. UIGameObject itself is left out so it stays under the panel object;
        // mapping it to itself would make Fill's parent lookup call itself without end.
        if (typeof(T).GetField("UIGameObject") != null)
        {
            List<string> names = new List<string>(parents.Values);
            foreach (FieldInfo f in typeof(T).GetFields())
                names.Add(f.Name);
            foreach (string n in names)
                if (!parents.ContainsKey(n) && n != "UIGameObject")
                    parents[n] = "UIGameObject";
        }
        Fill(component, go.transform, parents);
        return component;
    }

    static Dictionary<string, string> Layout(string layout)
    {
        Dictionary<string, string> parents = new Dictionary<string, string>();
        // For "imgColor: btnColors btnApplyColor", both buttons map to imgColor. A later group
        // naming the same child wins, a group without a colon throws on sides[1], and an empty
        // string gives an empty map.
        foreach (string group in layout.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] sides = group.Split(':');
            foreach (string child in sides[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
                parents[child] = sides[0].Trim();
        }
        return parents;
    }

    /// <summary>
    /// Gives every unset public field of an engine or game type an object named after the field,
    /// under the parent that parents names (a field, or a plain group object), else under root.
    /// Game components are filled the same way under their own object.
    /// </summary>
    static void Fill(Component component, Transform root, Dictionary<string, string> parents)
    {
        // made keeps each field's or group's Transform by name, so nothing is made twice when
        // several widgets share a parent.
        Dictionary<string, Transform> made = new Dictionary<string, Transform>();
        // parentOf and make call each other, so both are declared before either lambda is
        // assigned.
        Func<string, Transform> parentOf = null;
        Func<FieldInfo, Transform> make = null;
        parentOf = field =>
        {
            string name;
            // A name with no layout entry, or any name when there is no layout, goes under root.
            if (parents == null || !parents.TryGetValue(field, out name))
                return root;
            Transform t;
            if (made.TryGetValue(name, out t))
                return t;
            FieldInfo f = component.GetType().GetField(name);
            // A parent named by a field is made as that field. Any other name becomes a plain
            // object under its own parent, found the same way, so chains such as UIGameObject then
            // imgCarInfo are built top down on demand.
            made[name] = t = f != null ? make(f) : Child(parentOf(name), name).transform;
            return t;
        };
        make = f =>
        {
            Transform t;
            if (made.TryGetValue(f.Name, out t))
                return t;
            object value = f.GetValue(component);
            Type type = f.FieldType;
            // Values that are already set are kept, but an empty array counts as unset. The
            // returned Transform is null for values that are neither Components nor GameObjects,
            // such as a Sprite.
            if (value != null && !(value is Array a && a.Length == 0))
                return (value as Component)?.transform ?? (value as GameObject)?.transform;
            // Listed arrays get elements named after the field plus an index, such as stars0 to
            // stars2, under the field's parent. The array itself gets no object, so null is
            // returned.
            if (type.IsArray && lengths.ContainsKey(f.Name))
            {
                Array items = Array.CreateInstance(type.GetElementType(), lengths[f.Name]);
                Transform parent = parentOf(f.Name);
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(New(type.GetElementType(), f.Name + i, parent), i);
                f.SetValue(component, items);
                return null;
            }
            // Other arrays, statics and values that are not a Component, GameObject or Sprite,
            // such as strings, numbers and curves, stay unset.
            if (type.IsArray || f.IsStatic || !(typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Sprite)))
                return null;
            object made1 = New(type, f.Name, parentOf(f.Name));
            f.SetValue(component, made1);
            return made[f.Name] = (made1 as Component)?.transform ?? (made1 as GameObject)?.transform;
        };
        // Field order does not matter, because parents are made on demand the first time a child
        // asks for one.
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            make(f);
    }

    static object New(Type type, string name, Transform parent)
    {
        // A Sprite gets no GameObject.
        if (type == typeof(Sprite))
            return new Sprite { name = name };
        GameObject go = Child(parent, name);
        if (type == typeof(GameObject))
            return go;
        // Transform fields get the new child's own Transform rather than a new component.
        if (type == typeof(Transform) || type == typeof(RectTransform))
            return go.transform;
        // Selectables get an Image on the same object before their own component is added.
        if (typeof(Selectable).IsAssignableFrom(type))
            go.AddComponent<Image>();
        Component c = go.AddComponent(type);
        if (c is Dropdown d)
            foreach (string option in options[name])
                d.options.Add(new Dropdown.OptionData(option));
        // Only the game's own MonoBehaviours, those in GameMgr's assembly, get their fields filled
        // in turn, under their own object and with no layout. Engine components are left as they
        // were added.
        if (c is MonoBehaviour && type.Assembly == typeof(GameMgr).Assembly)
            Fill(c, go.transform, null);
        return c;
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The panel's descendant of that name.
    /// </summary>
    static GameObject Find(Component root, string name)
    {
        // Searches depth-first over the children in order and returns the first match. The root
        // itself is never compared, and null comes back when no descendant has the name.
        foreach (Transform child in root.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = Find(child, name);
            if (found != null)
                return found;
        }
        return null;
    }
}
