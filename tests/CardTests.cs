/*
 * Checks the mod's card data as the game's loader sees it: the stats, sigils, tribes, traits and
 * region numbers of sample cards; the per-region card lists and their match with
 * GetAllXRegionCards; the pack built for the pack manager; the plugin loading with that manager
 * turned off; and the spider tagging of cards and encounter blueprints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI.Card;
using NevernamedsSigils;
using Xunit;

namespace LanveNex.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Turns a card list into an ordered array of names, so whole lists can be compared in
        /// order.
        /// </summary>
        private static string[] Names(System.Collections.Generic.IEnumerable<CardInfo> cards) => cards.Select(x => x.name).ToArray();

        /// <summary>
        /// Adds the dordeBex_ prefix the region cards here carry, e.g. "Drake" becomes
        /// "dordeBex_Drake".
        /// </summary>
        private static string[] Bex(params string[] names) => names.Select(x => "dordeBex_" + x).ToArray();

        [Fact]
        public void CardsAreInThePoolWithTheirLinesAndRegions()
        {
            TestHost.NewBattle();
            CardInfo salamander = CardLoader.GetCardByName("dordeBex_Salamander"), eggSack = CardLoader.GetCardByName("dordeBex_Egg Sack");
            // Each tuple checks several fields in one assertion. In the next two lines,
            // Assert.Single also fails when a list holds more than one entry, so each list must
            // hold exactly the named value.
            Assert.Equal((1, 2, 1, 0, 1, "dordeBex_Drake"), (salamander.baseAttack, salamander.baseHealth, salamander.cost, salamander.bonesCost, salamander.GetExtendedPropertyAsInt("bitty_region"), salamander.evolveParams.evolution.name));
            Assert.Equal((BittysSigils.Sigils.GiveFleetingDraw.ability, Tribe.Reptile, Cards.MagmaAppearance), (Assert.Single(salamander.abilities), Assert.Single(salamander.tribes), Assert.Single(salamander.appearanceBehaviour)));
            Assert.Equal((Trait.Terrain, "dordeBex_Spiderling"), (Assert.Single(eggSack.traits), eggSack.iceCubeParams.creatureWithin.name));
            Assert.True(CardLoader.GetCardByName("dordeBex_TalkingCoal").onePerDeck);
            Assert.True(CardLoader.GetCardByName("dordeBex_Wolf Spider").GetExtendedPropertyAsBool("bitty_spider"));

            Assert.Equal(Bex("Turtle Rock", "Phoenix", "Fire Flamingo", "Drake", "Salamander", "Flaming Salmon", "Hellhound", "Fire Ant", "TalkingCoal"), Names(Cards.GetAllMagmaCards()));
            Assert.Equal(Bex("Mother Spider", "Spiderling", "Parasitic Spider", "Daddy Long Legs", "Wolf Spider", "Night Mare", "Giant Centipede"), Names(Cards.GetAllInfestedCards()));
            Assert.Equal(Bex("Elk Mage", "Mus-Elk Mage", "Glowing Buck", "Wisp"), Names(Cards.GetAllTowerCards()));
            // The magma list must equal the magma query exactly. The infested query gives the
            // infested list with the TalkingCoal added at its end, although that card sits in the
            // magma list. Region 0 gives the game's unlocked Nature choice-node cards.
            Assert.Equal(Names(Cards.GetAllMagmaCards()), Names(Cards.GetAllXRegionCards(Cards.magmaId, true)));
            Assert.Equal(Names(Cards.GetAllInfestedCards()).Append("dordeBex_TalkingCoal"), Names(Cards.GetAllXRegionCards(Cards.infestedId, true)));
            Assert.Equal(Names(CardLoader.GetUnlockedCards(CardMetaCategory.ChoiceNode, CardTemple.Nature)), Names(Cards.GetAllXRegionCards(0)));
        }

        [Fact]
        public void CreatePackFillsThePackOfThePackCards()
        {
            TestHost.NewBattle();
            PackInfo pack = PackManager.GetPackInfo(Cards.CardPrefixPack);
            // The pack cards use the dordeBexPack_ prefix, not the dordeBex_ prefix of the region
            // cards.
            Assert.Equal(new[] { "Hyena", "Chihuahua", "Woodpecker", "Squirrel Ball", "Hawk", "Seagull", "Hermit Crab" }.Select(x => "dordeBexPack_" + x), Names(pack.Cards));
            Assert.Equal("Bitty's Regions", pack.Title);
            Assert.Equal("pack_hydra", pack.Texture.name);
            // The 7 in the description matches the seven cards listed above.
            Assert.StartsWith("This card pack adds 7 new cards", pack.FormattedDescription);
            Assert.Contains(PackInfo.PackMetacategory.LeshyCardPool, pack.ValidFor);
        }

        [Fact]
        public void WithoutThePackManagerNoPackCardsAndThePluginStillLoads()
        {
            // Runs the example program in its own process with --no-packmanager, so the plugin
            // loads where the pack manager is off. Both output streams are captured so the log
            // lines can be searched.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" --no-packmanager") { RedirectStandardOutput = true, RedirectStandardError = true };
            using Process example = Process.Start(start);
            // Both streams are read to their end before WaitForExit. The test then expects exit
            // code 0, the Loaded Regions line, and neither of the two pack log lines.
            string output = example.StandardOutput.ReadToEnd() + example.StandardError.ReadToEnd();
            example.WaitForExit();
            Assert.Equal(0, example.ExitCode);
            Assert.DoesNotContain("Creating Bitty Pack", output);
            Assert.DoesNotContain("Card Pack Cards Loaded!", output);
            Assert.Contains("Loaded Regions", output);
        }

        [Fact]
        public void SpidersTheirEncountersAndBossesAreArachnids()
        {
            TestHost.NewBattle();
            // Comparing with == true leaves out any card whose property does not read as true.
            // Exactly five cards must carry it.
            var spiders = CardManager.AllCardsCopy.FindAll(x => x.GetExtendedPropertyAsBool("bitty_spider") == true);
            Assert.Equal(5, spiders.Count);
            // Among the Arachnid and Insect tribes, each spider must have Arachnid alone; other
            // tribes are not filtered out, which is why the Wolf Spider can also be Canine.
            Assert.All(spiders, x => Assert.Equal(NevernamedsTribes.Arachnid, Assert.Single(x.tribes, t => t == NevernamedsTribes.Arachnid || t == Tribe.Insect)));
            Assert.Contains(Tribe.Canine, CardLoader.GetCardByName("dordeBex_Wolf Spider").tribes);
            // The spider encounters and both spider boss phases must have Arachnid as their only
            // dominant tribe.
            foreach (string name in new[] { "bit_GiantCentipedeJuggernaut", "bit_SpiderNest", "bit_SpiderP1", "bit_SpiderP2" })
            {
                Assert.Equal(new[] { NevernamedsTribes.Arachnid }, EncounterHelper.GetBlueprintData(name).dominantTribes);
            }
        }
    }
}
