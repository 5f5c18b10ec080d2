using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code what Unity's scene file would hold: the objects, their components and their
/// Inspector values.
/// </summary>
public static class Scene
{
    public static Dictionary<string, GameObject> objects;   // The scene's objects by name, first of a name

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        if (parent != null) gameObject.transform.parent = parent.transform;
        objects.TryAdd(name, gameObject);
        return gameObject;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<UILabel>();
    }

    public static void Build()
    {
        Engine.NewScene();
        objects = new Dictionary<string, GameObject>();

        // The menus and the HUD
        GameObject root = Make("UI Root");
        GUIController gui = root.AddComponent<GUIController>();
        gui.guiCamera = Make("GUI Camera", root).AddComponent<Camera>();
        gui.guiCamera.orthographicSize = 1;
        gui.panelMenu = Make("Menu", root);
        gui.panelBuyMenu = Make("BuyMenu", root);
        gui.panelBuyMenu.SetActive(false);
        gui.panelBuyCrashProtections = Make("BuyCrashProtections", root);
        gui.panelBuyCrashProtections.SetActive(false);
        gui.panelGame = Make("Game", root);
        gui.panelPause = Make("Pause", root);
        gui.panelSummary = Make("Summary", root);
        gui.summaryScore = Label("Summary Score", gui.panelSummary);
        gui.summaryTime = Label("Summary Time", gui.panelSummary);
        gui.summaryKm = Label("Summary Km", gui.panelSummary);
        gui.summaryTopSpeed = Label("Summary Top Speed", gui.panelSummary);

        gui.ButtonLstCar = Make("ButtonLstCar", gui.panelMenu);
        Make("Button - Unlock", gui.ButtonLstCar);
        gui.LoadingLstCar = Make("LoadingLstCar", gui.panelMenu);
        gui.animators = new GUIController.GUIBike[3];

        // The vehicles and the race
        GameManager manager = Make("GameManager").AddComponent<GameManager>();
        manager.unlockedCars = new bool[] { true, false, false };
        manager.CrashProtections = 1;
        manager.spawnPoint = Make("Spawn Point").transform;
        manager.spawnPoint.gameObject.AddComponent<Vis>();
        manager.bikes = new GameObject[3];

        for (int i = 0; i < 3; i++)
        {
            GameObject menuBike = Make("Bike " + i, gui.LoadingLstCar);
            Label("Label", menuBike).text = "Locked";
            gui.animators[i] = new GUIController.GUIBike { animator = menuBike.AddComponent<Animator>() };
            GameObject select = Make("select " + i, gui.LoadingLstCar);
            menuBike.SetActive(i == 0);
            select.SetActive(i == 0);

            GameObject vehicle = Make("Vehicle " + i);
            vehicle.tag = "Player";
            vehicle.AddComponent<Collider>();
            BikeBehaviour bike = vehicle.AddComponent<BikeBehaviour>();
            bike.animator = vehicle.AddComponent<Animator>();
            bike.frontCamera = Make("FrontCamera", vehicle, 0, 1.2f, 0.5f).transform;
            vehicle.SetActive(false);
            manager.bikes[i] = vehicle;
        }

        PlayerStats stats = Make("PlayerStats").AddComponent<PlayerStats>();
        stats.scoreLabel = Label("Score", gui.panelGame);
        stats.checkpointTimeLabel = Label("Checkpoint Time", gui.panelGame);
        stats.plusTimeLabel = Label("Plus Time", gui.panelGame);
        stats.plusTimeLabel.transform.localScale = new Vector3(3, 3, 1);
        stats.crashProtectionsLabel = Label("Crash Protections", gui.panelGame);
        stats.speedLabel = Label("Speed", gui.panelGame);
        stats.rpmPivot = Make("Rpm Pivot", gui.panelGame).transform;

        GameObject mainCamera = Make("Main Camera", null, 0, 2.5f, -3.5f);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>().fieldOfView = 60;
        mainCamera.AddComponent<PlayerCamera>();
        Make("PlayerInput").AddComponent<PlayerInput>();
        Make("AdsManager").AddComponent<AdsManager>();

        Minimap minimap = Make("Minimap").AddComponent<Minimap>();
        minimap.minimapCamera = Make("Minimap Camera", null, 0, 190, 0).AddComponent<Camera>();
        minimap.playerToken = Make("Player Token", null, 0, 90, 0).transform;
        minimap.checkpointPrefab = Make("Checkpoint Marker");
        minimap.checkpointPrefab.SetActive(false);

        // The track
        float[] seconds = { 10, 15, 20 };
        for (int i = 0; i < 3; i++)
        {
            GameObject checkpoint = Make("CP" + (i + 1), null, 0, 0, 100 * (i + 1));
            checkpoint.AddComponent<Checkpoint>().baseSeconds = seconds[i];
            checkpoint.AddComponent<Collider>().isTrigger = true;
        }

        GameObject bomb = Make("Bomb", null, 0, 0, 50);
        bomb.AddComponent<Collider>();
        ObectBomb obectBomb = bomb.AddComponent<ObectBomb>();
        obectBomb.particlePrefab = Make("Explosion");
        obectBomb.particlePrefab.SetActive(false);
        obectBomb.bombsound = bomb.AddComponent<AudioSource>();
        Make("Bomb Part 1", bomb, 0, 0, 50);
        Make("Bomb Part 2", bomb, 0, 1, 50);

        GameObject wall = Make("Wall", null, 0, 0, 400);
        wall.tag = "Obstacle";
        wall.AddComponent<Collider>();
    }
}
