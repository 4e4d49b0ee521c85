// Replacement for Infiniscryption's Pack Manager (zorro.inscryption.infiniscryption.packmanager): packs kept by
// card prefix; a pack's cards are the cards added under that prefix.
using System.Collections.Generic;
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace Infiniscryption.PackManagement
{
    [BepInPlugin("zorro.inscryption.infiniscryption.packmanager", "Pack Manager", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class PackManagerPlugin : BaseUnityPlugin
    {
    }

    public class PackInfo
    {
        public enum PackMetacategory
        {
            LeshyCardPool
        }

        public string ModPrefix { get; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Texture2D Texture { get; private set; }
        public List<PackMetacategory> ValidFor { get; } = new List<PackMetacategory>();
        public List<CardInfo> Cards => CardManager.AllCardsCopy.FindAll(x => x.name.StartsWith(ModPrefix + "_"));
        public string FormattedDescription => Description.Replace("[count]", Cards.Count.ToString());

        public PackInfo(string modPrefix)
        {
            ModPrefix = modPrefix;
        }

        public void SetTexture(Texture2D texture)
        {
            Texture = texture;
        }
    }

    public static class PackManager
    {
        private static readonly Dictionary<string, PackInfo> packs = new Dictionary<string, PackInfo>();

        public static PackInfo GetPackInfo(string modPrefix)
        {
            if (!packs.TryGetValue(modPrefix, out PackInfo pack))
            {
                pack = new PackInfo(modPrefix);
                packs[modPrefix] = pack;
            }
            return pack;
        }
    }
}
