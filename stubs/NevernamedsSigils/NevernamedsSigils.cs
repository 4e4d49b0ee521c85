// Replacement for Nevernamed's Sigils (nevernamed.inscryption.sigils): its plugin and the Arachnid tribe it adds.
using BepInEx;
using DiskCardGame;
using InscryptionAPI.Guid;

namespace NevernamedsSigils
{
    [BepInPlugin("nevernamed.inscryption.sigils", "Nevernamed's Sigils", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class NevernamedsSigilsPlugin : BaseUnityPlugin
    {
    }

    public static class NevernamedsTribes
    {
        public static readonly Tribe Arachnid = GuidManager.GetEnumValue<Tribe>("nevernamed.inscryption.sigils", "Arachnid");
    }
}
