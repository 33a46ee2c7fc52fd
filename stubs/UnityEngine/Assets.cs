// Stand-in for UnityEngine (the engine): a plain engine, not Unity. Resources, TextAsset, Sprite, SpriteRenderer, Animator and Camera.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Only TextAsset loads in this stub, and any other T gives null, whereas Unity also
            // loads sprites, prefabs and other assets.
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            return (T)(Object)LoadText(path);
        }

        private static TextAsset LoadText(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string file in new[] { basePath + ".json", basePath + ".txt", basePath })
            {
                if (File.Exists(file))
                {
                    var asset = new TextAsset(File.ReadAllText(file));
                    asset.name = Path.GetFileNameWithoutExtension(path);
                    return asset;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }

    // A blank placeholder: no pixels, just a name.
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] private Sprite m_sprite;
        [SerializeField] private Color m_color = Color.white;

        public Sprite sprite
        {
            set { m_sprite = value; }
        }

        public Color color
        {
            set { m_color = value; }
        }
    }

    public class Animator : Behaviour
    {
        public string CurrentState { get; private set; }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField] private Color m_backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);

        public Color backgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }

        public static Camera main
        {
            get
            {
                // Unity's Camera.main needs the MainCamera tag, but this stub takes the first
                // enabled camera on any active object.
                foreach (GameObject go in Engine.AllObjects)
                {
                    if (go.IsDestroyed || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    foreach (Component c in go.Components)
                    {
                        if (c is Camera cam && !cam.IsDestroyed && cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }
    }
}
