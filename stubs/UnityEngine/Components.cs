// Stand-in for the Unity engine (not rebuilt here): time, input, logging, cameras, animators,
// sounds, collisions and coroutine waits, with only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Input
    {
        // The device's tilt, set by the host.
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Gizmos
    {
        public static void DrawRay(Vector3 from, Vector3 direction) { Console.WriteLine("Gizmo ray from " + from + " along " + direction); }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        // The active camera tagged "MainCamera".
        public static Camera main
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(camera => camera.gameObject.tag == "MainCamera"); }
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { flags[name] = value; }
        public bool GetBool(string name) { return flags.TryGetValue(name, out bool value) && value; }

        public override string ToString()
        {
            return string.Join(" ", flags.Select(flag => flag.Key + "=" + flag.Value));
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { Console.WriteLine("Sound: " + name + " plays"); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject other) { gameObject = other; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate
    {
    }

    public class Coroutine
    {
    }
}
