// Stand-in for the Unity engine (not rebuilt here): scene objects and their hierarchy.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // As in Unity, an object activated after the scene loaded is woken at once.
        public void SetActive(bool value)
        {
            active = value;
            if (value && Engine.loaded) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour) Engine.behaviours.Add(component as MonoBehaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T) return (T)(object)component;
            }
            return default(T);
        }

        // Calls the method on every behaviour of this object that has it, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = Engine.Method(component.GetType(), methodName);
                if (method == null) continue;
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class Transform : Component
    {
        Vector3 _position;
        Quaternion _rotation = Quaternion.identity;
        Transform _parent;
        List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Positions are world positions; children are carried along when their parent moves or turns.
        public Vector3 position
        {
            get { return _position; }
            set
            {
                Vector3 shift = value - _position;
                _position = value;
                foreach (Transform child in children) child.position = child.position + shift;
            }
        }

        public Quaternion rotation
        {
            get { return _rotation; }
            set
            {
                Quaternion turn = value * _rotation.inverse;
                _rotation = value;
                foreach (Transform child in children)
                {
                    child.position = _position + turn * (child.position - _position);
                    child.rotation = turn * child.rotation;
                }
            }
        }

        public Vector3 forward
        {
            get { return _rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return _rotation * Vector3.right; }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public void LookAt(Vector3 target)
        {
            LookAt(target, Vector3.up);
        }

        public void LookAt(Vector3 target, Vector3 worldUp)
        {
            rotation = Quaternion.Look(target - position, worldUp);
        }
    }
}
