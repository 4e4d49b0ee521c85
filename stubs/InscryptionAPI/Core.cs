// Replacement for InscryptionAPI (cyantist.inscryption.api): its plugin, the id registry, and its small helpers
// (sound, textures, resource lookups, masks, custom triggers), written from the mod's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Items;
using InscryptionAPI.Masks;
using UnityEngine;

namespace InscryptionAPI
{
    [BepInPlugin("cyantist.inscryption.api", "InscryptionAPI", "2.0.0")]
    public class InscryptionAPIPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            new Harmony("cyantist.inscryption.api").CreateClassProcessor(typeof(PutOnMaskPatch)).Patch();
        }
    }

    // A custom mask put on brings its registered model onto Leshy.
    [HarmonyPatch(typeof(LeshyAnimationController), nameof(LeshyAnimationController.PutOnMask))]
    internal static class PutOnMaskPatch
    {
        private static void Postfix(LeshyAnimationController __instance, LeshyAnimationController.Mask mask)
        {
            CustomMask custom = MaskManager.CustomMasks.Find(x => x.ID == mask);
            if (custom != null && MaskManager.Models.TryGetValue(custom.Model, out ResourceLookup model))
            {
                model.Get<GameObject>().transform.SetParent(__instance.transform);
            }
        }
    }
}

namespace InscryptionAPI.Guid
{
    public static class GuidManager
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly Dictionary<Type, int> nextId = new Dictionary<Type, int>();

        // Hands out one new value of an enum per guid and name, after the game's own values.
        public static T GetEnumValue<T>(string guid, string name) where T : Enum
        {
            string key = typeof(T).FullName + "|" + guid + "_" + name;
            if (!ids.TryGetValue(key, out int id))
            {
                if (!nextId.TryGetValue(typeof(T), out id))
                {
                    id = Enum.GetValues(typeof(T)).Cast<object>().Max(Convert.ToInt32) + 1;
                }
                nextId[typeof(T)] = id + 1;
                ids[key] = id;
            }
            return (T)Enum.ToObject(typeof(T), id);
        }
    }
}

namespace InscryptionAPI.Sound
{
    public static class SoundManager
    {
        // Finds the file among the plugins and names the clip "<guid>_<file name>".
        public static AudioClip LoadAudioClip(string guid, string fileName)
        {
            string path = Directory.GetFiles(Paths.PluginPath, fileName, SearchOption.AllDirectories).FirstOrDefault();
            // The clip carries only a name and no sound data, unlike InscryptionAPI, which loads
            // the audio from the file it finds; a file found nowhere under the plugin folder gives
            // null here.
            return path == null ? null : new AudioClip { name = guid + "_" + fileName };
        }
    }
}

namespace InscryptionAPI.Helpers
{
    public static class TextureHelper
    {
        public static Sprite ConvertTexture(Texture2D texture, Vector2 pivot)
        {
            // Only the texture's name is carried over and the pivot goes unused in this stub,
            // unlike InscryptionAPI, which builds the sprite from the texture with that pivot
            // through Sprite.Create.
            return new Sprite { name = texture.name };
        }
    }
}

namespace InscryptionAPI.Items
{
    public class ResourceLookup
    {
        public AssetBundle Bundle { get; private set; }
        public string AssetName { get; private set; }

        public void FromAssetBundle(AssetBundle bundle, string assetName)
        {
            Bundle = bundle;
            AssetName = assetName;
        }

        public T Get<T>() where T : UnityEngine.Object
        {
            return Bundle.LoadAsset<T>(AssetName) ?? throw new InvalidOperationException("The asset bundle holds no " + AssetName);
        }
    }
}

namespace InscryptionAPI.Masks
{
    public class CustomMask
    {
        public enum ModelType
        {
            Prospector
        }

        public string Name { get; set; }
        public LeshyAnimationController.Mask ID { get; set; }
        public ModelType Model { get; private set; }

        public void SetModelType(ModelType model)
        {
            Model = model;
        }
    }

    public static class MaskManager
    {
        public static Dictionary<CustomMask.ModelType, ResourceLookup> Models { get; } = new Dictionary<CustomMask.ModelType, ResourceLookup>();
        public static List<CustomMask> CustomMasks { get; } = new List<CustomMask>();

        public static CustomMask.ModelType RegisterPrefab(string guid, string name, ResourceLookup resource)
        {
            CustomMask.ModelType model = Guid.GuidManager.GetEnumValue<CustomMask.ModelType>(guid, name);
            Models[model] = resource;
            return model;
        }

        public static CustomMask Add(string guid, string name)
        {
            CustomMask mask = new CustomMask { Name = name, ID = Guid.GuidManager.GetEnumValue<LeshyAnimationController.Mask>(guid, name) };
            CustomMasks.Add(mask);
            return mask;
        }
    }
}

namespace InscryptionAPI.Triggers
{
    public interface IOnBellRung
    {
        bool RespondsToBellRung(bool playerCombatPhase);
        IEnumerator OnBellRung(bool playerCombatPhase);
    }

    public interface IOnTurnEndInHand
    {
        bool RespondsToTurnEndInHand(bool playerTurn);
        IEnumerator OnTurnEndInHand(bool playerTurn);
    }
}
