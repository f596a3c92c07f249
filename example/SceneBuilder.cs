// The engine's part: builds one level's scene in code as the Unity editor would have saved it
// (objects, components, the references set in the inspector, blank placeholders for art), then
// lets the engine start it. The example and the tests use it.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class SceneBuilder
{
    public GameObject root, level, ui;
    public MyBear hero;
    public MyPet pet;
    public BearCameraController cam;
    public GameingUIController gameUI;
    public TouchController touch;

    // Array lengths the UI code indexes (the rest get 3).
    static readonly Dictionary<string, int> s_lengths = new Dictionary<string, int> {
        { "m_blackMaskImage", 2 }, { "succeedDesc", 5 }, { "SucceedImage", 4 }, { "TypeSprites", 5 },
        { "m_hearts", 8 }, { "petSkillSprite", 5 } };

    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    // A level item with its box collider (a trigger unless said otherwise).
    public static GameObject Item(GameObject parent, string name, float x, float y, float w, float h, bool trigger = true)
    {
        GameObject go = Obj(name, parent, x, y, 0);
        Box(go, w, h, trigger);
        return go;
    }

    // A floor switch (Lock1Control) with its top plate, as the level designer places one.
    public static Lock1Control FloorSwitch(GameObject parent, float x)
    {
        GameObject sw = Item(parent, "Switch", x, 0.1f, 1, 0.4f);
        Lock1Control l = Add<Lock1Control>(sw);
        l.item = Obj("Top", sw, x, 0.2f).transform;
        return l;
    }

    public static BoxCollider Box(GameObject go, float w, float h, bool trigger)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, 2);
        b.isTrigger = trigger;
        return b;
    }

    // Fills every unset public UI reference of c with a blank placeholder, as the editor's
    // inspector would hold one: objects, images and texts (each with a child text), sprites, clips.
    public static void Fill(Component c)
    {
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                object v = f.GetValue(c);
                if (!IsPlaceholder(e) || (v != null && !(v is Array a0 && a0.Length == 0))) continue;
                if (!f.FieldType.IsArray) { f.SetValue(c, Make(e, f.Name, c.gameObject)); continue; }
                int n; if (!s_lengths.TryGetValue(f.Name, out n)) n = 3;
                Array a = Array.CreateInstance(e, n);
                for (int i = 0; i < n; i++) a.SetValue(Make(e, f.Name + i, c.gameObject), i);
                f.SetValue(c, a);
            }
    }

    static bool IsPlaceholder(Type e)
    {
        return e == typeof(GameObject) || e == typeof(Image) || e == typeof(Text) || e == typeof(Sprite)
            || e == typeof(AudioClip) || e == typeof(Button) || e == typeof(SkeletonAnimation);
    }

    static object Make(Type e, string name, GameObject parent)
    {
        if (e == typeof(Sprite)) return new Sprite { name = name };
        if (e == typeof(AudioClip)) return new AudioClip { name = name };
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        // Panels and the boss mask are saved hidden; their controllers open them.
        if ((name.ToLower().EndsWith("panel") && name != "m_infoPanel") || name == "m_BossMaskImage") go.SetActive(false);
        if (e != typeof(Text)) Add<Text>(new GameObject("Text", typeof(RectTransform))).transform.SetParent(go.transform);
        if (e == typeof(GameObject)) return go;
        if (e == typeof(Button)) Add<Image>(go);
        return go.AddComponent(e);
    }

    // The whole scene: root with the main controller and its sub-controllers, hero, pet, camera,
    // the UI, the pool's prefabs and the level template. addLevelItems puts the level's own items
    // (traps, switches, coins...) into the template before the engine starts the scene.
    public static SceneBuilder Build(Action<SceneBuilder> addLevelItems = null)
    {
        SceneBuilder s = new SceneBuilder();
        s.root = Obj("BearMain", null);
        s.root.SetActive(false);
        GameObject r = s.root;
        BearMainController main = Add<BearMainController>(r);
        GameingController gc = Add<GameingController>(r);
        Add<GameingCacheController>(r); Add<ConstantValueController>(r); Add<GameDataController>(r);
        Add<MarketingController>(r); Add<UIActivity>(r); Add<MyEffect>(r);
        Fill(Add<PromptOptionInfomationController>(r));
        Fill(Add<AudioController>(r));
        Fill(Add<RwardTypeSpritControl>(r));
        foreach (Component c in new Component[] { Add<LoadingUiController>(r), Add<GetGoldControl>(r), Add<LuckyDrawUiController>(r), Add<Shop>(r) }) Fill(c);

        // Hero, pet, camera
        GameObject h = Obj("Bear", r, 0, 1.01f, 0);
        h.tag = "Player"; h.layer = TagLayerManager.Layer_Player;
        CharacterController hc = Add<CharacterController>(h);
        hc.height = 2; hc.radius = 0.5f;
        Add<Animation>(h);
        s.hero = Add<MyBear>(h);
        s.hero.oPointPlayer = Obj("oPointPlayer", h, 0, 2).transform;
        s.hero.jiangluosan2 = Obj("jiangluosan2", h, 0, 2);
        GameObject p = Obj("Penguin", r, -2, 1, 0);
        p.tag = "Pet"; p.layer = TagLayerManager.Layer_Pet;
        s.pet = Add<MyPet>(p);
        s.pet.m_character = Add<CharacterController>(p);
        s.pet.m_character.height = 1; s.pet.m_character.radius = 0.4f;
        s.pet.m_animation = Add<Animation>(p);
        // The pet follows a point at the hero's feet (its model's pivot)
        s.pet.target = Obj("petTarget", h, 0, 0.01f).transform; s.pet.point = p.transform; s.pet.mPlayer_character = hc;
        s.pet.flyItem = Obj("flyItem", p);
        s.cam = Add<BearCameraController>(Obj("Camera", r, 0, 3, -25.5f));
        gc.m_player = s.hero; gc.m_pet = s.pet; gc.m_camera = s.cam;
        gc.m_combatUI = (RectTransform)new GameObject("CombatUI", typeof(RectTransform)).transform;
        gc.m_combatUI.SetParent(r.transform);

        // UI
        s.ui = new GameObject("GameingUI", typeof(RectTransform));
        s.ui.transform.SetParent(r.transform);
        s.gameUI = Add<GameingUIController>(s.ui);
        s.touch = Add<TouchController>(s.ui);
        Add<HitCollectItemShowUIController>(s.ui);
        main.m_gameingUIController = s.gameUI;
        s.touch.m_joystick = Add<ETCJoystick>(Obj("Joystick", s.ui));
        s.touch.protbtnList = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject b = Obj("prop" + i, s.ui);
            PropButton pb = Add<PropButton>(b);
            pb.m_image = Add<Image>(b);
            Fill(pb);
            s.touch.protbtnList[i] = b;
        }
        CombatShop shop = Add<CombatShop>(s.ui);
        shop.propBtn = s.touch.protbtnList;
        Fill(shop);
        GameObject petBtn = Obj("petSkillBtn", s.ui);
        Add<PetButton>(petBtn).m_image = Add<Image>(petBtn);
        s.touch.petSkillBtn = petBtn;
        Fill(s.touch);
        GameObject hp = Obj("bearHp", s.ui);
        Fill(Add<BearHpUIController>(hp));
        s.gameUI.bearHpObj = hp;
        GameObject tip = Obj("TiaozhanTipPanel", s.ui);
        Add<TiaozhanTipPanel>(tip);
        s.gameUI.TiaozhanTipPanelGameObject = tip;
        s.gameUI.tianzhanTitlStarSkeAnim = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject star = Obj("tianzhanStar" + i, s.ui);
            Add<SkeletonAnimation>(star).skeletonDataAsset = new SkeletonDataAsset();
            Add<MeshRenderer>(star);
            Add<TianzhanStarShowItem>(star);
            s.gameUI.tianzhanTitlStarSkeAnim[i] = star;
        }
        s.gameUI.m_shoutDownWarningtime = 10;
        s.gameUI.m_shoutDownOriginColor = Color.yellow;
        s.gameUI.m_shoutDownWarningColor = Color.red;
        Fill(s.gameUI);
        foreach (SkeletonAnimation sk in s.ui.GetComponentsInChildren<SkeletonAnimation>(true)) sk.skeletonDataAsset = new SkeletonDataAsset();

        // Pool prefabs, effects the pool spawns by name
        SpawnPoolManagerController pool = Add<SpawnPoolManagerController>(r);
        pool.m_prefabs = new GameObject[] { Coin(), EngineHost.Prefab(new GameObject("chijingbi2")), EngineHost.Prefab(new GameObject("Scence_daojv_baozha_M")) };

        // Level template: ground, the item scene and whatever the caller adds
        s.level = EngineHost.Prefab(new GameObject("Level"));
        ItemSceneController isc = Add<ItemSceneController>(s.level);
        isc.birthOfPlace = Obj("birthOfPlace", s.level, 0, 1.01f, 0);
        GameObject ground = Obj("Ground", s.level, 50, -0.5f, 0);
        ground.tag = "Map"; ground.layer = TagLayerManager.Layer_Map;
        Box(ground, 200, 1, false);
        main.m_levelPrefab = s.level;
        if (addLevelItems != null) addLevelItems(s);
        return s;
    }

    // A pooled coin (GoldAI2), as the pool's "Gold" prefab: GoldAI2 does its own falling.
    static GameObject Coin()
    {
        GameObject g = EngineHost.Prefab(new GameObject("Gold"));
        g.tag = "Scene_AddScore";
        Add<Rigidbody>(g).isKinematic = true;
        Box(g, 0.6f, 0.6f, true);
        Add<GoldAI2>(g);
        return g;
    }

    // Starts the scene as the engine loads it: everything wakes, then the first frame starts it.
    public SceneBuilder Start()
    {
        root.SetActive(true);
        Run(0.1f);
        return this;
    }

    public static void Run(float seconds, float dt = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += dt) EngineHost.Step(dt);
    }

    // Runs until the hero has left the opening CG and plays.
    public SceneBuilder Play()
    {
        for (int i = 0; i < 500 && hero.state == MyBear.ActionState.CG; i++) EngineHost.Step(0.02f);
        Run(0.1f);
        return this;
    }

    // The live copy of a level item by name.
    public static GameObject Find(string name)
    {
        foreach (Transform t in BearMainController.s_bearMainController.InitObjParent.GetComponentsInChildren<Transform>(true))
            if (t.gameObject.name == name || t.gameObject.name == name + "(Clone)") return t.gameObject;
        return null;
    }
}
