/*
 * Checks that one battle setup loads the plugin through the BepInEx chainloader, and that its
 * Drake card, a sigil named Bone Stock, the Magma region, the magma boss and a volcano scenery
 * prefab can all be found afterwards.
 */
using BepInEx.Bootstrap;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Encounters;
using InscryptionAPI.Regions;
using Xunit;

namespace LanveNex.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void PluginLoadsThroughTheLoaderAndRegistersItsContent()
        {
            TestHost.NewBattle();

            Assert.True(Chainloader.PluginInfos.ContainsKey("calnerio.inscryption.regions"));
            Assert.NotNull(CardLoader.GetCardByName("dordeBex_Drake"));
            Assert.Contains(AbilityManager.AllAbilities, x => x.Info.rulebookName == "Bone Stock");
            Assert.Contains(RegionManager.NewRegions, x => x.Region.name == "Magma_bitty");
            Assert.Contains(OpponentManager.AllOpponents, x => x.Id == Plugin.MagmaBoss);
            Assert.NotNull(ResourceBank.Get<UnityEngine.GameObject>("Prefabs/Map/MapScenery/Magma_bitty_Volcano_1"));
        }
    }
}
