/*
 * Checks the two added map regions and their encounter blueprints against fixed expectations. For
 * each region it checks tier, pool membership, colours, scenery, encounters, terrain and likely
 * cards, then the blueprint lines and the turn plans they build. Part finds a registered region
 * wrapper by name, and R fetches region data through the sigils library's helper. AlpineTree takes
 * the Alpine region's second scarce scenery, so that both regions can be compared to it. The last
 * fact walks region entry and completion under Ascension and restores the static state in finally.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Regions;
using NevernamedsSigils;
using UnityEngine;
using Xunit;

namespace LanveNex.Tests
{
    public class RegionTests
    {
        /// <summary>
        /// List.Find returns null for an unknown name, so a misspelt region fails at .Region with
        /// an exception rather than at an assert.
        /// </summary>
        private static RegionManager.Part1RegionData Part(string name) => RegionManager.NewRegions.Find(x => x.Region.name == name);

        private static RegionData R(string name) => EncounterHelper.GetRegionData(name);

        /// <summary>
        /// Object here is UnityEngine.Object, whose name is compared for encounters, cards and
        /// scenery alike.
        /// </summary>
        private static string[] Names(IEnumerable<Object> items) => items.Select(x => x.name).ToArray();

        private static SceneryData AlpineTree => R("Alpine").scarceScenery[1].data;

        [Fact]
        public void LavaFlowIsATierTwoRegionWithItsLines()
        {
            TestHost.NewBattle();
            RegionManager.Part1RegionData part = Part("Magma_bitty");
            RegionData magma = part.Region, forest = R("Forest");
            Assert.Equal((2, true), (part.Tier, part.AddToPool));
            // The lava flow reuses the forest's card light and map emission, so those are compared
            // to the forest's values.
            Assert.Equal((GameColors.Instance.brownOrange, forest.cardsLightColor, "mapScroll_ember_V4", forest.mapEmission), (magma.boardLightColor, magma.cardsLightColor, magma.mapAlbedo.name, magma.mapEmission));
            Assert.Equal((forest.mapEmissionColor, forest.fogAlpha, forest.fogEnabled, true, "campfire_loop"), (magma.mapEmissionColor, magma.fogAlpha, magma.fogEnabled, magma.dustParticlesEnabled, magma.ambientLoopId));
            Assert.Equal((Plugin.MagmaBoss, Tribe.Reptile), (Assert.Single(magma.bosses), Assert.Single(magma.dominantTribes)));
            Assert.Equal(new[] { "Reptiles", "Skinks", "bit_TurtleRockJuggernaut", "bit_FireSalmonRun", "bit_DragonNest" }, Names(magma.encounters));
            Assert.Equal(new[] { "dordeBex_Fire Tree", "dordeBex_Coal Pile", "GoldNugget" }, Names(magma.terrainCards));
            // likelyCards must hold every magma card, in the order GetAllMagmaCards returns them.
            Assert.Equal(Names(Cards.GetAllMagmaCards()), Names(magma.likelyCards));
            Assert.Equal(new[] { "Magma_bitty_Rock_1", "Magma_bitty_Rock_2" }, magma.fillerScenery[0].data.prefabNames);
            // Range(1, 4) yields the suffixes 1 to 4, giving four volcano prefab names.
            Assert.Equal(Enumerable.Range(1, 4).Select(x => "Magma_bitty_Volcano_" + x), magma.scarceScenery[1].data.prefabNames);
            Assert.Equal(AlpineTree.prefabNames, magma.scarceScenery[2].data.prefabNames);
        }

        [Fact]
        public void WakingResourceBankAddsTheLavaFlowScenery()
        {
            TestHost.NewBattle();
            // Adding a ResourceBank to a new GameObject runs its wake-up, after which the region's
            // scenery prefabs are expected to load.
            new GameObject().AddComponent<ResourceBank>();
            RegionData magma = Part("Magma_bitty").Region;
            // Gathers every filler and scarce prefab name that starts with the region's prefix.
            // Twelve names are expected, and each must load as a prefab that carries a MapElement.
            string[] asked = magma.fillerScenery.Select(x => x.data).Concat(magma.scarceScenery.Select(x => x.data)).SelectMany(x => x.prefabNames).Where(x => x.StartsWith("Magma_bitty_")).ToArray();
            Assert.Equal(12, asked.Length);
            Assert.All(asked, x => Assert.NotNull(ResourceBank.Get<GameObject>("Prefabs/Map/MapScenery/" + x).GetComponent<MapElement>()));
        }

        [Fact]
        public void InfestedCavesIsATierZeroRegionOutOfThePool()
        {
            TestHost.NewBattle();
            RegionManager.Part1RegionData part = Part("Spiders_bitty");
            RegionData caves = part.Region;
            Assert.Equal((0, false), (part.Tier, part.AddToPool));
            Color gray = GameColors.Instance.gray;
            Assert.Equal((gray, gray, "mapScroll_darkerGray", R("Forest").mapEmission), (caves.boardLightColor, caves.cardsLightColor, caves.mapAlbedo.name, caves.mapEmission));
            Assert.Equal(Plugin.SpiderBoss, Assert.Single(caves.bosses));
            // Distinct lets the tribe list repeat entries. Only Insect then Arachnid, in order of
            // first appearance, is fixed.
            Assert.Equal(new[] { Tribe.Insect, NevernamedsTribes.Arachnid }, caves.dominantTribes.Distinct());
            Assert.Equal(new[] { "AntSwarm", "bit_GiantCentipedeJuggernaut", "bit_SpiderNest" }, Names(caves.encounters));
            Assert.Equal(new[] { "dordeBex_Egg Sack", "dordeBex_Pillar", "Boulder" }, Names(caves.terrainCards));
            Assert.Equal(Names(Cards.GetAllInfestedCards()), Names(caves.likelyCards));
            Assert.Empty(caves.fillerScenery);
            Assert.Equal(AlpineTree.prefabNames, Assert.Single(caves.scarceScenery).data.prefabNames);
        }

        [Fact]
        public void RegionBlueprintsFollowTheirLinesAndBuildTurnPlans()
        {
            TestHost.NewBattle();
            // Both spider blueprints share one redundant-ability line, and the loop compares
            // against this exact string to pick Arachnid over Reptile.
            string spiders = "AllStrike,Mycology,Sharp";
            var redundant = new Dictionary<string, string>
            {
                ["bit_TurtleRockJuggernaut"] = "IncreasePower,ManyLives", ["bit_DragonNest"] = "",
                ["bit_FireSalmonRun"] = "AllStrike,BluntStrike,Mycology,Sharp",
                ["bit_GiantCentipedeJuggernaut"] = spiders, ["bit_SpiderNest"] = spiders,
            };
            foreach (var pair in redundant)
            {
                EncounterBlueprintData blueprint = EncounterHelper.GetBlueprintData(pair.Key);
                // Abilities are joined as sorted names, so their order inside the blueprint does
                // not affect the compare.
                Assert.Equal(pair.Value, string.Join(",", blueprint.redundantAbilities.Select(x => x.ToString()).OrderBy(x => x)));
                Assert.Equal(pair.Value == spiders ? NevernamedsTribes.Arachnid : Tribe.Reptile, Assert.Single(blueprint.dominantTribes));
                Assert.Equal((true, 0, 20), (blueprint.regionSpecific, blueprint.minDifficulty, blueprint.maxDifficulty));
                Assert.NotEmpty(blueprint.randomReplacementCards);
                Assert.All(blueprint.randomReplacementCards, x => Assert.True(x.PowerLevel <= 2));
                // Every turn entry needs a card, and has a replacement exactly when
                // difficultyReplace is set.
                Assert.All(blueprint.turns.SelectMany(x => x), x => Assert.True(x.card != null && (x.replacement != null) == x.difficultyReplace));
            }

            EncounterBlueprintData turtle = EncounterHelper.GetBlueprintData("bit_TurtleRockJuggernaut");
            // The first turn's second entry is replaced by a Salamander carrying Split Strike from
            // a merge mod.
            CardInfo salamander = turtle.turns[0][1].replacement;
            Assert.Equal("dordeBex_Salamander", salamander.name);
            Assert.Contains(salamander.mods, x => x.abilities.Contains(Ability.SplitStrike) && x.fromCardMerge);
            // encounters[2] is the turtle juggernaut blueprint. At difficulty 1 its first turn
            // stays Drake and Mole, while at 15 the replacements Turtle Rock and MoleMan appear.
            TestHost.Run(TurnManager.Instance.SetupBattle(new CardBattleNodeData { blueprint = R("Magma_bitty").encounters[2], difficulty = 1 }));
            Assert.Equal(new[] { "dordeBex_Drake", "Mole" }, Names(TurnManager.Instance.Opponent.TurnPlan[0]));
            List<List<CardInfo>> hard = EncounterBuilder.BuildOpponentTurnPlan(turtle, 15);
            Assert.Equal(new[] { "dordeBex_Turtle Rock", "MoleMan" }, Names(hard[0]));
        }

        [Fact]
        public void EnteringABittyRegionPlaysItsNameAndAscensionReactsOnce()
        {
            TestHost.NewBattle();
            PaperGameMap map = PaperGameMap.Instance;
            List<string> played = TextDisplayer.Instance.PlayedEvents;
            try
            {
                // IsAscension and the current region are static. Finally resets both, so a failing
                // assert does not carry them into other tests.
                SaveFile.IsAscension = true;
                TestHost.Run(map.EnterRegionSequence(R("Forest")));
                // Forest is a base region, so no bitty region is current, and completing it plays
                // no NewMaps line.
                Assert.False(Regions.IsBittyRegion());
                TestHost.Run(map.CompleteRegionSequence());
                Assert.DoesNotContain("NewMaps_bitty", played);

                TestHost.Run(map.EnterRegionSequence(R("Spiders_bitty")));
                // Entering a bitty region plays "Region" followed by its name and sets the
                // matching region id.
                Assert.Equal(("RegionSpiders_bitty", Cards.infestedId), (played.Last(), Regions.GetCurrentBittyRegionID()));
                TestHost.Run(map.EnterRegionSequence(R("Magma_bitty")));
                Assert.Equal(("RegionMagma_bitty", Cards.magmaId), (played.Last(), Regions.GetCurrentBittyRegionID()));

                SaveFile.IsAscension = false;
                // Completing a region outside Ascension plays nothing.
                TestHost.Run(map.CompleteRegionSequence());
                Assert.DoesNotContain("NewMaps_bitty", played);

                SaveFile.IsAscension = true;
                TestHost.Run(map.CompleteRegionSequence());
                TestHost.Run(map.CompleteRegionSequence());
                // Two completions under Ascension still play NewMaps_bitty only once.
                Assert.Single(played, "NewMaps_bitty");
            }
            finally
            {
                SaveFile.IsAscension = false;
                RunState.CurrentMapRegion = null;
            }
        }
    }
}
