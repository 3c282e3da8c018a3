// Stand-in for the Unity engine's scene objects (UnityEngine): only the members that the game's
// scripts and the start call. A plain stand-in: no renderer, no real physics, no sound output.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones a GameObject with all its components, the scripts' fields copied as for a
        /// prefab, at the place given, and adds the clone to the scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)");
            copy.components.Clear();
            foreach (var component in source.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Add(copy);
            return copy;
        }

        /// <summary>Removes the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public AudioSource audio => gameObject.GetComponent<AudioSource>();

        /// <summary>A component's name is its GameObject's name.</summary>
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>This stand-in has no Invoke, so no call is ever pending to cancel.</summary>
        public void CancelInvoke()
        {
        }
    }

    public class Renderer : Component
    {
        Material shared;
        Renderer owner;

        /// <summary>
        /// The first read gives this renderer its own copy of the material, so changing it
        /// leaves the material that others share, clones of this object among them, alone.
        /// </summary>
        public Material material
        {
            get
            {
                if (owner != this && shared != null)
                {
                    shared = new Material(shared);
                    owner = this;
                }
                return shared;
            }
            set
            {
                shared = value;
                owner = null;
            }
        }

        public Material sharedMaterial => shared;
    }

    /// <summary>A box centred on its object's position, its localScale the box's size.</summary>
    public class Collider : Component
    {
    }

    public class Collision
    {
        internal Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }
    }

    public class Material : Object
    {
        public Color color;
        public Texture mainTexture;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public void SetColor(string property, Color value)
        {
            if (property == "_Color")
            {
                color = value;
            }
        }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>The clips played, in order; there is no sound output.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }
}
