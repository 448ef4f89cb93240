// Builds the game's scene as Unity would load it: its objects, their components and inspector values.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Velnotia.Admob;

/// <summary>
/// Build can be rerun: Engine.Reset drops all objects, pending Start calls and coroutines, but
/// prefs saved to file survive, which lets tests check restored settings.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        Engine.Reset();
        PhotonNetwork.connected = true;

        // Wire must come first, since the panels and controls set below exist only once it has
        // created them.
        Wire(Add<GameLogin>("GameLogin")).registration.SetActive(false);

        GUIMaster gui = Wire(Add<GUIMaster>("GUIMaster"));
        gui.pauseMenu.SetActive(false);
        gui.graphicsMenu.SetActive(false);
        gui.bloomEffectsToggle.isOn = gui.colorEffectsToggle.isOn = gui.fogToggle.isOn = gui.grassToggle.isOn = true;
        gui.qualityLevelSlider.value = 3;
        gui.sensitivitySlider.value = 5;
        gui.drawDistanceSlider.value = 500;
        // The prefab object gets an Image and a child Text named ItemText, which
        // Object.Instantiate copies along with it.
        gui.gatheringUIPrefab.gameObject.AddComponent<Image>();
        Add<Text>("ItemText", gui.gatheringUIPrefab.gameObject);

        GameObject player = new GameObject("Player");
        // View id 1001 is what PhotonView.Find looks up, and Photon RPCs sent through this view
        // reach this object's components.
        player.AddComponent<PhotonView>().viewID = 1001;
        PlayerController playerController = player.AddComponent<PlayerController>();
        playerController.animator = player.AddComponent<Animator>();
        CameraController cameraController = playerController.cameraController = Wire(player.AddComponent<CameraController>());
        foreach (Camera camera in new[] { cameraController.tpsCamera, cameraController.fpsCamera })
        {
            camera.gameObject.AddComponent<FxPro>();
            camera.gameObject.AddComponent<AmplifyColorEffect>();
        }
        // These transforms are the camera controller's own camera objects, so the effects just
        // added sit on them.
        playerController.tpsCameraTransform = cameraController.tpsCamera.transform;
        playerController.fpsCameraTransform = cameraController.fpsCamera.transform;

        Add<Terrain>("Terrain");
        Inventory inventory = Wire(Add<Inventory>("Inventory"));
        inventory.inventoryWindow.SetActive(false);
        inventory.capacity = 4;
        Add<ItemDatabase>("ItemDatabase").items.AddRange(new[]
        {
            new Item { id = 1, name = "Wood" },
            new Item { id = 2, name = "Stone" },
            new Item { id = 3, name = "Berries" }
        });

        GameObject network = new GameObject("NetworkMaster");
        network.AddComponent<PhotonView>().viewID = 1;
        network.AddComponent<NetworkMaster>();

        // Tree and Rock become children 0 and 1 of Gathering in creation order, the sibling index
        // that NetworkMaster.DestroyGathering takes; Boulder has no parent and is reached through
        // DestroyObject by its view id 2001.
        GameObject gathering = new GameObject("Gathering");
        GameObject effect = new GameObject("GatherEffect");
        Node("Tree", gathering, effect, 10f, "Axe", new GatheringItemOption { itemID = 1, itemWeight = 3, itemAmount = 2 },
            new GatheringItemOption { itemID = 3, itemWeight = 1, itemAmount = 1 });
        Node("Rock", gathering, effect, 20f, "Pickaxe", new GatheringItemOption { itemID = 1, itemWeight = 0, itemAmount = 1 },
            new GatheringItemOption { itemID = 2, itemWeight = 1, itemAmount = 1 });
        Node("Boulder", null, effect, 30f, "Pickaxe", new GatheringItemOption { itemID = 2, itemWeight = 1, itemAmount = 3 })
            .gameObject.AddComponent<PhotonView>().viewID = 2001;

        Add<Dropdown>("GestureDropdown");
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<AdmobManager>();
        ads.AddComponent<AdmobControllerGame>();

        // Awake already ran inside each AddComponent, before Wire filled any fields; this
        // zero-length wait runs every queued Start and any coroutine due at time 0, with all
        // fields set.
        Engine.Wait(0f);
    }

    /// <summary>
    /// Awake of T runs here, before the caller can set any of its fields.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component =>
        new GameObject(name, parent?.transform).AddComponent<T>();

    // Gives each control, panel or camera field that the inspector would link an object of its own, named after the field.
    static T Wire<T>(T owner) where T : Component
    {
        // Every public GameObject or Component field is replaced with a new child named after it,
        // so Find by that name gives the first such object created; fields of other types keep
        // their values.
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(owner, new GameObject(field.Name, owner.transform));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(owner, new GameObject(field.Name, owner.transform).AddComponent(field.FieldType));
        }
        return owner;
    }

    /// <summary>
    /// x places each node along one row at z 5; for example, Tree stands at (10, 0, 5).
    /// </summary>
    static GatheringItem Node(string name, GameObject parent, GameObject effect, float x, string weaponName, params GatheringItemOption[] items)
    {
        GatheringItem node = Add<GatheringItem>(name, parent);
        node.transform.position = new Vector3(x, 0f, 5f);
        node.particleEffect = effect;
        node.items = items;
        node.weapons = new[]
        {
            new GatheringWeapon { weaponName = weaponName, weaponMultiplyer = 2 },
            new GatheringWeapon { weaponName = "Hand", weaponMultiplyer = 1 }
        };
        node.gatheringTimes = 3;
        return node;
    }
}
