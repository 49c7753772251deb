// Stand-in for the Unity engine: game objects, their components, and the placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        // Copies the original with its components (their field values) and children into the scene, active.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, copies);
            // References to the original's own parts point at the copy's, as in Unity.
            foreach (Object c in copies.Values.Where(c => c is MonoBehaviour)) {
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    Object v = f.GetValue(c) as Object;
                    if (v != null && copies.ContainsKey(v)) f.SetValue(c, copies[v]);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Always made active, where Unity's copy keeps the original's active state.
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
            // The copy keeps the original's name, where Unity adds "(Clone)" to the top object's
            // name.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform))) {
                // Shallow: array and list fields stay shared with the original and are not
                // remapped, where Unity copies serialized arrays.
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 forward {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        // Along the world's axes: Space.World is the only space the scripts use.
        public void Translate(Vector3 translation, Space relativeTo) {
            position = position + translation;
        }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

        public void SetParent(Transform p) {
            parent = p;
            // Unity also drops the object from its old parent and takes null for the root; here
            // null throws.
            p.children.Add(this);
        }

        public Transform Find(string n) { return children.FirstOrDefault(c => c.gameObject.name == n); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;

        // The camera tagged MainCamera.
        public static Camera main {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }

        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 p) {
            var local = new Vector3((p.x / Screen.width * 2 - 1) * Tan * Aspect, (p.y / Screen.height * 2 - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((local.x / local.z / Tan / Aspect + 1) / 2 * Screen.width, (local.y / local.z / Tan + 1) / 2 * Screen.height, local.z);
        }
    }

    // An axis-aligned box of 1 x 1 x 1 centred on its object.
    public class BoxCollider : Component { }

    public class Rigidbody : Component { }

    public class Halo : Behaviour { }

    // The renderer's stand-ins: nothing is drawn.
    public class Animator : Behaviour {
        public void SetBool(string name, bool value) { }
        public void Play(string stateName) { }
    }

    public class ParticleSystem : Component {
        public void Play() { }
    }

    // Keeps the line's points and colours, so the example can show the outline.
    public class LineRenderer : Component {
        public Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;

        public int numPositions {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] p) { Array.Copy(p, positions, Math.Min(p.Length, positions.Length)); }
    }

    // Placeholders: a name, no file.
    public class Texture : Object { }

    public class AudioClip : Object { }

    // The sound device's stand-in: it prints the clip's name.
    public class AudioSource : Behaviour {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
            Console.WriteLine("sound: " + clip.name);
        }
    }
}
