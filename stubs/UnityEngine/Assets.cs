// Stand-in for UnityEngine's assets: textures, sprites, sounds, materials, renderers and asset bundles.
// An asset bundle here is a plain text placeholder: one line per object path with the components it carries,
// e.g. "CoalPortrait/Anim/Body: SpriteRenderer".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped in this stub, unlike Unity, which makes a texture of that
        /// size.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }

        // The image isn't decoded here.
        public bool LoadImage(byte[] data)
        {
            return true;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string property, Color color)
        {
            colors[property] = color;
        }

        public Color GetColor(string property)
        {
            return colors.TryGetValue(property, out Color color) ? color : default;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Animator : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Texture cookie;
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, List<string>> components = new Dictionary<string, List<string>>();
        private readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            AssetBundle bundle = new AssetBundle();
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    string[] parts = line.Split(':');
                    bundle.components[parts[0].Trim()] = parts.Length > 1
                        ? parts[1].Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList()
                        : new List<string>();
                }
            }
            return bundle;
        }

        /// <summary>
        /// Every asset in this stub is a GameObject built from the listed paths, so asking for any
        /// other type, such as a Texture2D, gives null, unlike Unity, which also loads the
        /// textures, sprites and other assets a bundle stores.
        /// </summary>
        public T LoadAsset<T>(string assetName) where T : Object
        {
            if (!components.ContainsKey(assetName))
            {
                return null;
            }
            if (!loaded.TryGetValue(assetName, out GameObject root))
            {
                root = Build(assetName);
                loaded[assetName] = root;
            }
            return root as T;
        }

        private GameObject Build(string path)
        {
            GameObject gameObject = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            foreach (string component in components[path])
            {
                gameObject.AddComponent(FindComponentType(component));
            }
            foreach (string child in components.Keys.Where(x => x.StartsWith(path + "/") && x.IndexOf('/', path.Length + 1) < 0))
            {
                Build(child).transform.SetParent(gameObject.transform);
            }
            return gameObject;
        }

        private static Type FindComponentType(string typeName)
        {
            return typeof(AssetBundle).Assembly.GetTypes().First(x => x.Name == typeName && typeof(Component).IsAssignableFrom(x));
        }
    }
}
