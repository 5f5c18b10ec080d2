// Stand-in for the Unity engine (not rebuilt here): the base of every scene object, with only
// the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal int scene = Engine.scene;

        // As in Unity, an object of a scene that is no longer loaded compares equal to null.
        static bool Gone(Object o)
        {
            return (object)o == null || o.scene != Engine.scene;
        }

        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Placeholder prefabs carry no behaviours: the copy is a plain object at that place.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The cast throws for any original that is not a GameObject, whereas Unity also clones
            // a Component through its GameObject and returns the copied component.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            // Only components are collected, so asking for the GameObject type finds nothing here,
            // whereas Unity returns the active GameObjects.
            foreach (GameObject gameObject in Engine.objects)
            {
                if (!gameObject.activeInHierarchy) continue;
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component)) found.Add(component);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(call => call.owner == this && call.method == methodName);
        }
    }
}
