using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: builds the scene, runs the engine's frame loop and turns typed lines into the
/// player's touches, tilts and contacts.
/// </summary>
public static class Program
{
    static readonly string[] buttons = { "NextCar", "PreviousCar", "Pause", "Resume", "Restart", "MainMenu",
        "DisplayBuyMenu", "HideBuyMenu", "BuyUnlockAllCars", "Buy3CrashProtections", "BuyUnlimitedCrashProtections",
        "HideBuyCrashProtections", "RestorePurchases", "FreeGames", "ShowRewardAds" };

    public static void Main()
    {
        Scene.Build();
        Engine.Run(0.02f);
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        GameObject bike = GameManager.instance.bike;
        try
        {
            switch (words[0])
            {
                case "": break;
                case "play": GameManager.instance.StartGame(); break;
                case "click":
                    if (Array.IndexOf(buttons, arg) < 0) Console.WriteLine(arg + " is no button");
                    else typeof(GUIController).GetMethod(arg).Invoke(GUIController.instance, null);
                    break;
                case "camera":
                    PlayerCamera.CameraModes mode;
                    if (!Enum.TryParse(arg, out mode)) Console.WriteLine(arg + " is no camera mode");
                    else if (bike == null) Console.WriteLine("no race");
                    else PlayerCamera.instance.ChangeMode(mode);
                    break;
                case "press":
                case "release":
                    bool down = words[0] == "press";
                    if (arg == "accelerate") PlayerInput.instance.accelerate = down;
                    else if (arg == "brake") PlayerInput.instance.brake = down;
                    else if (arg == "wheele") PlayerInput.instance.wheele = down;
                    else Console.WriteLine(arg + " is no control");
                    break;
                case "tilt":
                    string[] xyz = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Input.acceleration = new Vector3(Number(xyz[0]), Number(xyz[1]), Number(xyz[2]));
                    break;
                case "hit": Hit(bike, arg); break;
                case "answer":
                    if (IOSDialog.current == null) Console.WriteLine("no popup on screen");
                    else if (arg == "yes" || arg == "no") IOSDialog.current.Answer(arg == "yes" ? IOSDialogResult.YES : IOSDialogResult.NO);
                    else Console.WriteLine(arg + " is no answer");
                    break;
                case "wait": Engine.Run(Number(arg)); break;
                case "show": Show(bike); break;
                case "gizmos":
                    foreach (GameObject gameObject in Engine.objects.ToArray())
                        if (gameObject.activeInHierarchy) gameObject.SendMessage("OnDrawGizmos");
                    break;
                default: Console.WriteLine(words[0] + " is no command"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad numbers: " + line);
        }
    }

    // The vehicle touches the object: OnTriggerEnter for a trigger, else OnCollisionEnter, both ways.
    static void Hit(GameObject bike, string name)
    {
        GameObject other;
        if (!Scene.objects.TryGetValue(name, out other)) Console.WriteLine("no object " + name);
        else if (bike == null) Console.WriteLine("no race");
        else if (other.GetComponent<Collider>() != null && other.GetComponent<Collider>().isTrigger)
        {
            other.SendMessage("OnTriggerEnter", bike.GetComponent<Collider>());
            bike.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        }
        else
        {
            other.SendMessage("OnCollisionEnter", new Collision(bike));
            bike.SendMessage("OnCollisionEnter", new Collision(other));
        }
    }

    static void Show(GameObject bike)
    {
        ShowUI(GUIController.instance.transform, "");
        if (bike == null) Console.WriteLine("vehicle: none");
        else Console.WriteLine("vehicle: " + bike.name + " at " + bike.transform.position + " speed " + GameManager.instance.bikeBehaviour.speed.ToString("0.0") + " dead " + GameManager.instance.bikeBehaviour.dead);
        Console.WriteLine("main camera: " + Camera.main.transform.position + " field of view " + Camera.main.fieldOfView.ToString("0.0"));
        Console.WriteLine("gui camera size: " + GUIController.instance.guiCamera.orthographicSize.ToString("0.00"));
        Minimap minimap = (Minimap)UnityEngine.Object.FindObjectOfType(typeof(Minimap));
        Console.WriteLine("minimap token: " + minimap.playerToken.position + " camera " + minimap.minimapCamera.transform.position);
        foreach (GameObject gameObject in Engine.objects)
        {
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null) Console.WriteLine("animator " + gameObject.name + ": " + animator);
        }
    }

    // The active UI objects, with their texts where a label shows.
    static void ShowUI(Transform parent, string path)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject child = parent.GetChild(i).gameObject;
            UILabel label = child.GetComponent<UILabel>();
            if (!child.activeSelf || (label != null && !label.enabled)) continue;
            Console.WriteLine("ui " + path + child.name + (label != null ? ": " + label.text : ""));
            ShowUI(child.transform, path + child.name + "/");
        }
    }
}
