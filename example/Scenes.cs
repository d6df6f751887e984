/*
 * Builds the game's scenes in code. Register stores one builder per scene name, and SceneManager
 * runs it on each load, so every load creates fresh objects that share the single GameData passed
 * in. BuildMain makes the cart with its seat and levers, the player and camera, the landslide, the
 * cave with a live start section and a hidden prefab, the manager and the HUD, filling the public
 * fields the scripts read. The helpers stack up: Make creates and places an object, Box adds a
 * sized collider, and Selectable, Detector, Sound and Child build on them.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scenes that the Unity editor would hold, built from the game's classes with plain placeholder data.
// The cave runs along z; sizes are in metres.
public static class Scenes
{
    public static void Register(GameData gameData)
    {
        SceneManager.scenes["Main"] = () => BuildMain(gameData);
        SceneManager.scenes["GameOver"] = () => BuildGameOver(gameData);
    }

    public static void BuildMain(GameData gameData)
    {
        // the first cart, with its seat and its two levers side by side
        GameObject cart = Box("Cart", null, V(0, 0, 0), V(2, 2, 3), typeof(CartComponent), typeof(TrainComponent));
        cart.tag = "Cart";
        cart.GetComponent<CartComponent>().isFirstCart = true;
        TrainComponent train = cart.GetComponent<TrainComponent>();
        train.gameData = gameData;
        // The detector's 20 m box is centred 11 m ahead of the cart on z, so it covers the track
        // in front of the cart.
        train.waypointDetector = Detector(cart.transform, V(0, 0, 11));
        EnterCartComponent seat = Selectable<EnterCartComponent>("Seat", cart.transform, V(0, 1, 0), V(1, 1.5f, 1));
        seat.playerPoint = Make("PlayerPoint", seat.transform, V(0, 0, 0)).transform;
        SpeedControler speedLever = Selectable<SpeedControler>("SpeedLever", cart.transform, V(0, 1.6f, 1.5f), V(0.5f, 0.5f, 0.5f));
        speedLever.train = train;
        // Level 0 stands still, and SpeedControler starts at level 0, so the train stays put until
        // the lever is first raised. Levels 1 and 2 move at 4 and 8 m/s, with consumption 6 and
        // 12.
        speedLever.speedLevels = new List<SpeedLevelData> { Speed(0, 0), Speed(4, 6), Speed(8, 12) };
        LeaveCartComponent leaveLever = Selectable<LeaveCartComponent>("LeaveLever", cart.transform, V(0, 1.6f, -1.5f), V(0.5f, 0.5f, 0.5f));
        leaveLever.exitPoint = Make("ExitPoint", cart.transform, V(2.5f, 1, 0)).transform;

        // the player, beside the cart and facing the right wall
        GameObject player = Make("Player", null, V(2.5f, 1, 5), typeof(CharacterController), typeof(PlayerMovement), typeof(PlayerInCartComponent), typeof(PlayerAction));
        player.tag = "Player";
        // A 90 degree turn about y maps forward (0, 0, 1) onto (1, 0, 0), so the player looks
        // along +x toward the right-hand wall.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        player.GetComponent<CharacterController>().size = V(1, 2, 1);
        player.GetComponent<PlayerInCartComponent>().enterCartSoundPlayer = Sound("EnterCartSound", player.transform);
        player.GetComponent<PlayerInCartComponent>().exitCartSoundPlayer = Sound("ExitCartSound", player.transform);
        player.GetComponent<PlayerAction>().pickaxeSoundPlayer = Sound("PickaxeSound", player.transform);
        GameObject camera = Make("Camera", player.transform, V(0, 0.6f, 0), typeof(MouseLook), typeof(MouseRaycast));
        camera.GetComponent<MouseLook>().playerBody = player.transform;
        // Layer 9 gives the mask 1 << 9 = 512, matching the layer that Selectable puts every
        // usable object on.
        camera.GetComponent<MouseRaycast>().raycastLayer = 1 << (int)UnityLayerMask.SELECTABLE;

        // the landslide behind the cart, running along its right
        GameObject landslide = Box("Landslide", null, V(0, 0, -5), V(10, 6, 2), typeof(LandslideComponent));
        landslide.tag = "LandSlide";
        // Turning -90 degrees about y maps local +x onto world +z. The detector placed 11 m along
        // local x therefore lands at world z 6, between the landslide at z -5 and the cart.
        landslide.transform.rotation = Quaternion.Euler(0, -90, 0);
        LandslideComponent slide = landslide.GetComponent<LandslideComponent>();
        slide.waypointDetector = Detector(landslide.transform, V(11, 0, 0));
        slide.boulderPrefabs = new List<GameObject> { new GameObject("Boulder") };
        // The template boulder is inactive, so FindObjectsOfType and Frame skip it; copies made by
        // Instantiate are set active.
        slide.boulderPrefabs[0].SetActive(false);
        slide.initialSpeed = ScriptableObject.CreateInstance<FloatVariable>();
        slide.initialSpeed.SetValue(5f);
        slide.speedIncreasePerMinute = ScriptableObject.CreateInstance<FloatVariable>();
        slide.speedIncreasePerMinute.SetValue(1f);
        slide.gameData = gameData;

        // the cave: an authored start section, then copies of the prefab
        ResourceData[] resources = { Data(ResourceType.COAL, 5), Data(ResourceType.GOLD, 10), Data(ResourceType.DIAMOND, 50) };
        CaveGenComponent cave = new GameObject("Cave", typeof(CaveGenComponent)).GetComponent<CaveGenComponent>();
        SectionComponent prefab = Section(null, resources);
        // The prefab is deactivated so it takes no part in the scene. Only the start section built
        // below is live, placed under the cave.
        prefab.gameObject.SetActive(false);
        cave.caveSectionPrefabs.Add(prefab);
        SectionComponent start = Section(cave.transform, resources);
        start.gameObject.AddComponent<LeaveStart>();
        cave.caveSectionInstances.Add(start);

        GameManager manager = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        manager.gameData = gameData;
        manager.trainComponent = train;

        GameObject hud = new GameObject("Hud", typeof(HudComponent), typeof(HudInfosComponent));
        HudComponent icons = hud.GetComponent<HudComponent>();
        icons.pickaxe = Child<Image>("Pickaxe", hud);
        icons.getIn = Child<Image>("GetIn", hud);
        icons.getOut = Child<Image>("GetOut", hud);
        icons.speed = Child<Image>("Speed", hud);
        icons.pointer = Child<Image>("Pointer", hud);
        icons.coalMissing = Make("CoalMissing", hud.transform, V(0, 0, 0));
        icons.progressBar = Child<RectTransform>("ProgressBar", hud);
        icons.progressBar.rect.width = 400;
        icons.landslideIcon = Child<RectTransform>("LandslideIcon", hud);
        icons.landslideIcon.gameObject.AddComponent<WobbleComponent>();
        icons.playerIcon = Child<RectTransform>("PlayerIcon", hud);
        icons.cartIcon = Child<RectTransform>("CartIcon", hud);
        HudInfosComponent infos = hud.GetComponent<HudInfosComponent>();
        infos.gameData = gameData;
        infos.coalTxt = Child<TextMeshProUGUI>("Coal", hud);
        infos.scoreTxt = Child<TextMeshProUGUI>("Score", hud);
    }

    public static void BuildGameOver(GameData gameData)
    {
        GameObject screen = new GameObject("GameOver", typeof(GameOver));
        screen.GetComponent<GameOver>().gameData = gameData;
        // Main's GameData is passed in here too, so values gathered in Main are still there when
        // this scene is built.
        screen.GetComponent<GameOver>().scoreTxt = Child<TextMeshProUGUI>("Score", screen);
    }

    // A straight 20 m section: its ends, two waypoints on the rails and a coal, gold and diamond on the walls.
    static SectionComponent Section(Transform parent, ResourceData[] resources)
    {
        // The section box is 10 m wide and high and 20 m long, centred on its origin, so Start at
        // z -10 and End at z +10 mark its two ends.
        SectionComponent section = Box("Section", parent, V(0, 0, 0), V(10, 10, 20), typeof(SectionComponent)).GetComponent<SectionComponent>();
        section.startTransform = Make("Start", section.transform, V(0, 0, -10)).transform;
        section.endTransform = Make("End", section.transform, V(0, 0, 10)).transform;
        Box("Waypoint", section.transform, V(0, 0, -5), V(1, 1, 1)).tag = "Waypoint";
        Box("Waypoint", section.transform, V(0, 0, 5), V(1, 1, 1)).tag = "Waypoint";
        // There is one place per resource. x 4.5 is half a metre inside the right wall at x 5, and
        // -4.5 is inside the left wall. At most three resources fit; a fourth would run places[i]
        // out of range.
        Vector3[] places = { V(4.5f, 1.5f, -5), V(4.5f, 1.5f, 0), V(-4.5f, 1.5f, 0) };
        for (int i = 0; i < resources.Length; i++)
        {
            Resource resource = Selectable<Resource>(resources[i].name, section.transform, places[i], V(1, 1, 1));
            resource.resourceData = resources[i];
            resource.GetComponent<Selectionnable>().pickaxeAction = true;
        }
        return section;
    }

    static WaypointDetectorComponent Detector(Transform parent, Vector3 position) =>
        Box("WaypointDetector", parent, position, V(4, 4, 20), typeof(WaypointDetectorComponent)).GetComponent<WaypointDetectorComponent>();

    static T Selectable<T>(string name, Transform parent, Vector3 position, Vector3 size) where T : Usable
    {
        GameObject selectable = Box(name, parent, position, size, typeof(MeshRenderer), typeof(Selectionnable), typeof(T));
        selectable.layer = (int)UnityLayerMask.SELECTABLE;
        return selectable.GetComponent<T>();
    }

    static SoundPlayerComponent Sound(string name, Transform parent) =>
        Make(name, parent, V(0, 0, 0), typeof(AudioSource), typeof(SoundPlayerComponent)).GetComponent<SoundPlayerComponent>();

    /// <summary>
    /// For T = RectTransform, the GameObject constructor uses it as the object's transform instead
    /// of adding a second one, so GetComponent returns the transform itself.
    /// </summary>
    static T Child<T>(string name, GameObject parent) => Make(name, parent.transform, V(0, 0, 0), typeof(T)).GetComponent<T>();

    static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size, params Type[] components)
    {
        GameObject box = Make(name, parent, position, components);
        box.AddComponent<Collider>().size = size;
        return box;
    }

    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        var gameObject = new GameObject(name, components);
        // The parent is set before localPosition, so the position is taken relative to the parent;
        // with a null parent it is a world position.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = position;
        gameObject.transform.localRotation = Quaternion.identity;
        return gameObject;
    }

    static SpeedLevelData Speed(float maxSpeed, float consumption)
    {
        SpeedLevelData level = ScriptableObject.CreateInstance<SpeedLevelData>();
        level.maxSpeed = maxSpeed;
        level.consumption = consumption;
        // Every level turns at rate 3. TrainComponent turns by angle × 0.02 × 3 per physics step,
        // so a 30 degree gap closes by 1.8 degrees in one step.
        level.rotation = 3;
        return level;
    }

    static ResourceData Data(ResourceType resourceType, int value)
    {
        ResourceData data = ScriptableObject.CreateInstance<ResourceData>();
        // The enum's text, such as COAL, becomes the object name given in Section.
        data.name = resourceType.ToString();
        data.resourceType = resourceType;
        data.value = value;
        return data;
    }

    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
}
