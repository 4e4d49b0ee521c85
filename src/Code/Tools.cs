/*
 * Loads PNG images embedded in this assembly under LanveNex.Resources as textures, and as sprites
 * pivoted at their centre.
 */
using System.IO;
using System.Reflection;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace LanveNex
{
    public static class Tools
    {
        public static Texture2D LoadTexture(string name)
        {
            // A missing resource gives a null stream, and CopyTo then throws.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LanveNex.Resources." + name + ".png"))
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                // The starting size does not matter, because LoadImage resizes the texture to the
                // PNG.
                Texture2D texture = new Texture2D(2, 2);
                texture.LoadImage(memory.ToArray());
                texture.name = name;
                return texture;
            }
        }

        public static Sprite LoadSprite(string name)
        {
            return TextureHelper.ConvertTexture(LoadTexture(name), new Vector2(0.5f, 0.5f));
        }
    }
}
