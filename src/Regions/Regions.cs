/*
 * Registers two custom map regions, Magma and Infested, with the Inscryption API, along with their
 * encounter blueprints, and reports which of them the current run is in. AddAllEncounters builds
 * blueprints from base-game and mod cards and adds them to EncounterManager. AddAllRegions then
 * creates each RegionData, stores it in that class's static regionData field, and lists those
 * blueprints again by the same string names. Magma also loads its scenery prefabs from an asset
 * bundle into the ResourceBank, under paths whose last segment equals the prefab names its scenery
 * entries use. GetCurrentBittyRegionID maps the run's current region name back to an ID held on
 * Cards, with 0 for any other region.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DiskCardGame;
using System.Runtime.CompilerServices;
using InscryptionAPI.Encounters;
using InscryptionAPI.Card;
using MergeSigils;
using HarmonyLib;
using InscryptionAPI.Guid;
using BepInEx.Bootstrap;
using InscryptionAPI.Regions;

namespace LanveNex
{
    /// <summary>
    /// Static-only container for the two region classes and the helpers that dispatch to them in a
    /// fixed Magma-then-Infested order.
    /// </summary>
    internal class Regions
    {
        /// <summary>
        /// Adds Magma's blueprints, then Infested's, and logs after each. The blueprint names
        /// created here are the same strings each AddRegion later passes to
        /// EncounterHelper.GetBlueprintData.
        /// </summary>
        public static void AddAllEncounters()
        {
            Plugin.Log.LogInfo("Adding Encounters");

            Magma.AddEncounter();
            Plugin.Log.LogInfo("Magma Encounters Loaded!");
            
            Infested.AddEncounter();
            Plugin.Log.LogInfo("Infested Encounters Loaded!");
        }

        /// <summary>
        /// Builds both regions in the same order as the encounters. Each AddRegion names blueprints
        /// that its AddEncounter creates, so the strings in the two methods have to stay in step.
        /// </summary>
        public static void AddAllRegions()
        {
            Magma.AddRegion();
            Plugin.Log.LogInfo("Magma Region Loaded!");

            Infested.AddRegion();
            Plugin.Log.LogInfo("Infested Region Loaded!");
        }

        /// <summary>
        /// Magma region: three reptile blueprints, one RegionData, and scenery built from the
        /// Volcano and Rock prefab name lists, which also drive LoadGameObjects.
        /// </summary>
        public class Magma
        {
            /// <summary>
            /// Must stay const because GetCurrentBittyRegionID uses it as a switch case label. It
            /// is also the name given to RegionManager.New, so the region's name and the switch
            /// case match.
            /// </summary>
            public const string RegionName = "Magma_bitty";
            /// <summary>
            /// Filled by AddRegion and null before it runs. Its filler and scarce scenery are
            /// assigned directly after the builder chain.
            /// </summary>
            public static RegionData regionData;

            /// <summary>
            /// Bare prefab names shared by the scenery entries and LoadGameObjects. Both prepend
            /// "Magma_bitty_", so "Volcano_1" becomes "Magma_bitty_Volcano_1" in either place.
            /// </summary>
            private static List<string> Volcanos = new List<string>() { "Volcano_1", "Volcano_2", "Volcano_3", "Volcano_4" };
            private static List<string> Rocks = new List<string>() { "Rock_1", "Rock_2" };

            /// <summary>
            /// Builds three blueprints, TurtleRockJuggernaut, DragonNest and FireSalmonRun. Each
            /// gets a reptile tribe list, a filtered normal card pool, an ability list and a
            /// per-position list of boss card entries, and each is added to EncounterManager as
            /// soon as it is built.
            /// </summary>
            public static void AddEncounter()
            {
                // The local shares the enum's name, so the enum value is written with its full
                // namespace.
                List<Tribe> Tribe = new List<Tribe>() { DiskCardGame.Tribe.Reptile };
                List<CardInfo> NormalCards = new List<CardInfo>() { CardLoader.GetCardByName("Adder"), CardLoader.GetCardByName("Skink"), CardLoader.GetCardByName("Rattler"), CardLoader.GetCardByName("Bullfrog") };
                NormalCards.AddRange(Cards.GetAllMagmaCards());
                // Keeps only base-game and Magma cards whose PowerLevel is 2 or less. A card with
                // PowerLevel 3 is dropped and one with 2 stays.
                NormalCards.RemoveAll((CardInfo x) => x.PowerLevel > 2);

                // One card object receives a Split Strike mod flagged fromCardMerge. That same
                // object is named as the replacement in both the TurtleRockJuggernaut and
                // DragonNest entries.
                CardInfo SplitStrikeSalamander = CardLoader.GetCardByName("dordeBex_Salamander");
                SplitStrikeSalamander.mods.Add(new CardModificationInfo(Ability.SplitStrike) { fromCardMerge = true });

                // Each inner list is one position in the sequence handed to BuildBlueprint, and an
                // empty list puts nothing at its position. There are eight positions here, and the
                // last holds a lone Mole.
                List<List<EncounterBlueprintData.CardBlueprint>> BossCards = new List<List<EncounterBlueprintData.CardBlueprint>>()
                {
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        // Turtle Rock sets only minDifficulty 9. The Drake beside it is bounded to
                        // 0 through 8 and names the Split Strike salamander with difficultyReq 4.
                        // The Mole names MoleMan with difficultyReq 14.
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Turtle Rock"), minDifficulty = 9},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Drake"), minDifficulty = 0, maxDifficulty = 8, difficultyReplace = true,  difficultyReq = 4, replacement = SplitStrikeSalamander},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("Mole"),difficultyReq = 14, difficultyReplace = true, replacement = CardLoader.GetCardByName("MoleMan")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Drake"), minDifficulty = 9},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), maxDifficulty = 8, difficultyReplace = true,  difficultyReq = 4, replacement = SplitStrikeSalamander},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Fire Flamingo"), minDifficulty = 11, randomReplaceChance = 33},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), randomReplaceChance = 25},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), randomReplaceChance = 25},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>(){ new EncounterBlueprintData.CardBlueprint(){ card = CardLoader.GetCardByName("Mole") } },
                };
                // IncreasePower and ManyLives go to this blueprint only. DragonNest gets an empty
                // list and FireSalmonRun gets four abilities.
                List<Ability> Abilities = new List<Ability>() { Ability.IncreasePower, Ability.ManyLives };
                bool NormalMoleMan = true;

                // The name string, tribe, abilities, flag, normal pool and boss positions all go
                // straight to BuildBlueprint. The same 0 and 20 values are passed for every
                // blueprint in this file.
                var Area = EncounterHelper.BuildBlueprint("bit_TurtleRockJuggernaut", Tribe, Abilities, NormalMoleMan, 0, 20, NormalCards, BossCards);
                EncounterManager.Add(Area);

                // Every list is rebuilt rather than cleared, so no list reassigned below is an
                // instance already passed with the previous blueprint.
                Tribe = new List<Tribe>() { DiskCardGame.Tribe.Reptile };
                NormalCards = new List<CardInfo>() { CardLoader.GetCardByName("Adder"), CardLoader.GetCardByName("Skink"), CardLoader.GetCardByName("Rattler"), CardLoader.GetCardByName("Bullfrog") };
                NormalCards.AddRange(Cards.GetAllMagmaCards());
                NormalCards.RemoveAll((CardInfo x) => x.PowerLevel > 2);
                // Four positions. The first pairs an unconditional Drake with a salamander entry
                // from difficulty 8 that names the Split Strike salamander at difficultyReq 14.
                // The later positions name the plain Drake as their replacement at difficultyReq 8
                // or 14.
                BossCards = new List<List<EncounterBlueprintData.CardBlueprint>>()
                {
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Drake")},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), minDifficulty = 8, difficultyReplace = true,  difficultyReq = 14, replacement = SplitStrikeSalamander},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), randomReplaceChance = 25 , difficultyReplace = true,  difficultyReq = 8, replacement = SplitStrikeSalamander},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), randomReplaceChance = 25, minDifficulty = 4 , difficultyReplace = true,  difficultyReq = 8, replacement = CardLoader.GetCardByName("dordeBex_Drake")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Salamander"), minDifficulty = 8, difficultyReplace = true,  difficultyReq = 14, replacement = CardLoader.GetCardByName("dordeBex_Drake")},
                    },

                };
                // DragonNest passes an empty ability list, not null.
                Abilities = new List<Ability>() { };
                NormalMoleMan = true;

                Area = EncounterHelper.BuildBlueprint("bit_DragonNest", Tribe, Abilities, NormalMoleMan, 0, 20, NormalCards, BossCards);
                EncounterManager.Add(Area);

                Tribe = new List<Tribe>() { DiskCardGame.Tribe.Reptile };
                NormalCards = new List<CardInfo>() { CardLoader.GetCardByName("Adder"), CardLoader.GetCardByName("Skink"), CardLoader.GetCardByName("Rattler"), CardLoader.GetCardByName("Bullfrog") };
                NormalCards.AddRange(Cards.GetAllMagmaCards());
                NormalCards.RemoveAll((CardInfo x) => x.PowerLevel > 2);
                // Follows DragonNest's four-position shape, with Flaming Salmon first and Fire
                // Flamingo entries naming Flaming Salmon as their replacement.
                BossCards = new List<List<EncounterBlueprintData.CardBlueprint>>()
                {
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Flaming Salmon")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Fire Flamingo"), randomReplaceChance = 25, difficultyReplace = true,  difficultyReq = 8, replacement = CardLoader.GetCardByName("dordeBex_Flaming Salmon")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Fire Flamingo"), randomReplaceChance = 25, minDifficulty = 4 , difficultyReplace = true,  difficultyReq = 8, replacement = CardLoader.GetCardByName("dordeBex_Flaming Salmon")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Fire Flamingo"), minDifficulty = 8, difficultyReplace = true,  difficultyReq = 14, replacement = CardLoader.GetCardByName("dordeBex_Flaming Salmon")},
                    },
                };
                // BluntStrike, Mycology, Sharp and AllStrike are the widest ability set among the
                // Magma blueprints.
                Abilities = new List<Ability>() { Ability.BluntStrike, Ability.Mycology, Ability.Sharp, Ability.AllStrike };
                NormalMoleMan = true;

                Area = EncounterHelper.BuildBlueprint("bit_FireSalmonRun", Tribe, Abilities, NormalMoleMan, 0, 20, NormalCards, BossCards);
                EncounterManager.Add(Area);
            }

            /// <summary>
            /// Creates the Magma RegionData. It copies the card light color, map emission, emission
            /// color and fog settings from the base Forest region, and sets its own board color,
            /// map texture, ambient loop and dust particles.
            /// </summary>
            public static void AddRegion()
            {
                // Read only as a source of visual values for the builder chain.
                RegionData baseRegionData = EncounterHelper.GetRegionData("Forest");

                // New receives 2 and true here, where Infested passes 0 and false. The emission
                // cast throws InvalidCastException if Forest's emission is not a Texture2D. The
                // encounter list mixes the base-game Reptiles and Skinks blueprints with the three
                // built in AddEncounter, so those three strings must match the ones given to
                // BuildBlueprint.
                regionData = RegionManager.New(RegionName, 2, true)
                    .SetBoardColor(GameColors.Instance.brownOrange)
                    .SetCardsColor(baseRegionData.cardsLightColor)
                    .SetMapAlbedo(Tools.LoadTexture(name: "mapScroll_ember_V4"))
                    .SetMapEmission(emission: (Texture2D)baseRegionData.mapEmission)
                    .SetAmbientLoopId("campfire_loop")
                    .SetMapEmissionColor(baseRegionData.mapEmissionColor)
                    .SetFogAlpha(baseRegionData.fogAlpha)
                    .SetFogEnabled(baseRegionData.fogEnabled)
                    .SetDustParticlesEnabled(true)
                    .AddBosses(Plugin.MagmaBoss)
                    .AddDominantTribes(Tribe.Reptile)
                    .AddEncounters(EncounterHelper.GetBlueprintData("Reptiles"), EncounterHelper.GetBlueprintData("Skinks"))
                    .AddEncounters(EncounterHelper.GetBlueprintData("bit_TurtleRockJuggernaut"), EncounterHelper.GetBlueprintData("bit_FireSalmonRun"), EncounterHelper.GetBlueprintData("bit_DragonNest"))
                    .AddTerrainCards("dordeBex_Fire Tree", "dordeBex_Coal Pile", "GoldNugget")
                    .AddLikelyCards(Cards.GetNamesOfInfos(Cards.GetAllMagmaCards()))
                    ;

                // Assigned after the chain, so these lists replace whatever the fields held when
                // the builder returned.
                regionData.fillerScenery = GetFillerScenery();
                regionData.scarceScenery = GetScarceScenery();
            }

            /// <summary>
            /// Two filler entries: full-size rocks at scale 1 to 1.5 with radius 0.07, and volcanos
            /// shrunk to 0.35 to 0.5 with radius 0.03.
            /// </summary>
            private static List<FillerSceneryEntry> GetFillerScenery()
            {
                List<FillerSceneryEntry> fillerScenery = new List<FillerSceneryEntry>();
                FillerSceneryEntry rocks = new FillerSceneryEntry();
                // Each SceneryData is a fresh ScriptableObject, so setting its fields changes no
                // base-game asset.
                rocks.data = ScriptableObject.CreateInstance<SceneryData>();
                rocks.data.minScale = new Vector2(1f, 1f);
                rocks.data.maxScale = new Vector2(1.5f, 1.5f);
                // ConvertNames adds the prefix, giving names such as "Magma_bitty_Rock_1". These
                // match the resource paths LoadGameObjects registers.
                rocks.data.prefabNames = ConvertNames(Rocks);
                rocks.data.radius = 0.07f;

                FillerSceneryEntry smallVolcanos = new FillerSceneryEntry();
                smallVolcanos.data = ScriptableObject.CreateInstance<SceneryData>();
                smallVolcanos.data.minScale = new Vector2(0.35f, 0.35f);
                smallVolcanos.data.maxScale = new Vector2(0.5f, 0.5f);
                smallVolcanos.data.prefabNames = ConvertNames(Volcanos);
                smallVolcanos.data.radius = 0.03f;

                fillerScenery.Add(rocks);
                fillerScenery.Add(smallVolcanos);
                return fillerScenery;
            }

            /// <summary>
            /// Three scarce entries: small rocks, large volcanos and a tree copied from the Alpine
            /// region.
            /// </summary>
            private static List<ScarceSceneryEntry> GetScarceScenery()
            {
                List<ScarceSceneryEntry> scarceScenery = new List<ScarceSceneryEntry>();

                ScarceSceneryEntry smallRocks = new ScarceSceneryEntry();
                // Small rocks use 20 to 30 instances at minDensity 1 and reuse the Rock prefabs at
                // the small volcano scale.
                smallRocks.minInstances = 20;
                smallRocks.maxInstances = 30;
                smallRocks.minDensity = 1f;
                SceneryData smallRocksData = ScriptableObject.CreateInstance<SceneryData>();
                smallRocks.data = smallRocksData;
                smallRocks.data.minScale = new Vector2(0.35f, 0.35f);
                smallRocks.data.maxScale = new Vector2(0.5f, 0.5f);
                smallRocks.data.prefabNames = ConvertNames(Rocks);
                smallRocks.data.radius = 0.03f;

                ScarceSceneryEntry bigVolcanos = new ScarceSceneryEntry();
                bigVolcanos.minInstances = 20;
                bigVolcanos.maxInstances = 25;
                // Large volcanos use 20 to 25 instances at minDensity 10, scale 0.8 to 1.2 and
                // radius 0.06, double the small volcano radius.
                bigVolcanos.minDensity = 10f;
                SceneryData bigVolcanosData = ScriptableObject.CreateInstance<SceneryData>();
                bigVolcanos.data = bigVolcanosData;
                bigVolcanos.data.minScale = new Vector2(0.8f, 0.8f);
                bigVolcanos.data.maxScale = new Vector2(1.2f, 1.2f);
                bigVolcanos.data.prefabNames = ConvertNames(Volcanos);
                bigVolcanos.data.radius = 0.06f;

                ScarceSceneryEntry tree = new ScarceSceneryEntry();
                tree.minInstances = 10;
                tree.maxInstances = 20;
                tree.minDensity = 150f;
                // Object.Instantiate copies the data of Alpine's second scarce entry, so the
                // radius set below changes only the copy. Alpine needs at least two scarce
                // entries, or the index is out of range and throws.
                tree.data = UnityEngine.Object.Instantiate(RegionManager.BaseGameRegions.RegionByName("Alpine").scarceScenery[1].data); //tree data
                tree.data.radius = 0.1f;

                scarceScenery.Add(smallRocks);
                scarceScenery.Add(bigVolcanos);
                scarceScenery.Add(tree);
                return scarceScenery;
            }

            /// <summary>
            /// Returns a new list with "Magma_bitty_" before each name and leaves the input
            /// untouched. An empty list gives an empty list. The prefix must equal the one
            /// LoadGameObjects puts into resource paths.
            /// </summary>
            private static List<string> ConvertNames(List<string> s)
            {
                List<string> names = new List<string>(s.Count);
                foreach (var item in s)
                {
                    names.Add("Magma_bitty_" + item);
                }
                return names;
            }

            /// <summary>
            /// Loads each Volcano and Rock prefab from Plugin.lavaRegionBundle and registers it in
            /// ResourceBank under "Prefabs/Map/MapScenery/Magma_bitty_" plus its name. That path's
            /// last segment is the name the scenery entries use.
            /// </summary>
            public static void LoadGameObjects()
            {
                List<string> allPaths = new List<string>();
                allPaths.AddRange(Volcanos);
                allPaths.AddRange(Rocks);

                // Each call appends new entries, and nothing checks for entries already present.
                foreach (string path in allPaths)
                {
                    GameObject prefab = Plugin.lavaRegionBundle.LoadAsset<GameObject>(path);

                    // A name the bundle can't supply gives null and is skipped without a log, so
                    // that piece of scenery has no registered prefab.
                    if (prefab != null)
                    {
                        // MapElement is added only when it is missing, so a prefab that already
                        // has one keeps it and never gets a second.
                        if (prefab.GetComponent<MapElement>() == null)
                        {
                            prefab.AddComponent<MapElement>();
                        }
                        ResourceBank.instance.resources.Add(new ResourceBank.Resource()
                        {
                            path = "Prefabs/Map/MapScenery/Magma_bitty_" + path,
                            asset = prefab
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Infested region: two arachnid blueprints, a gray RegionData and tree-only scarce
        /// scenery.
        /// </summary>
        public class Infested
        {
            public const string RegionName = "Spiders_bitty";
            public static RegionData regionData;

            public static void AddEncounter(bool arachnids = false)
            {
                // The Arachnid tribe comes directly from the NevernamedsSigils types, unlike
                // AddRegion, which checks for that plugin before using it.
                List<Tribe> Tribe = new List<Tribe>() { NevernamedsSigils.NevernamedsTribes.Arachnid };
                List<CardInfo> NormalCards = new List<CardInfo>() { CardLoader.GetCardByName("Maggots"), CardLoader.GetCardByName("Mantis"), CardLoader.GetCardByName("Bullfrog") };
                NormalCards.AddRange(Cards.GetAllInfestedCards());
                // Same filter as Magma: only Maggots, Mantis, Bullfrog and Infested cards with
                // PowerLevel 2 or less remain.
                NormalCards.RemoveAll((CardInfo x) => x.PowerLevel > 2);

                // Same eight-position layout as TurtleRockJuggernaut, with Giant Centipede, Night
                // Mare and spiders in place of the reptiles, and the final lone Mole.
                List<List<EncounterBlueprintData.CardBlueprint>> BossCards = new List<List<EncounterBlueprintData.CardBlueprint>>()
                {
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Giant Centipede"), minDifficulty = 9},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Night Mare"), minDifficulty = 0, maxDifficulty = 8, difficultyReplace = true,  difficultyReq = 4, replacement = CardLoader.GetCardByName("dordeBex_Wolf Spider")},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("Mole"),difficultyReq = 14, difficultyReplace = true, replacement = CardLoader.GetCardByName("MoleMan")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Wolf Spider"), minDifficulty = 9},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), maxDifficulty = 8, difficultyReplace = true,  difficultyReq = 4, replacement = CardLoader.GetCardByName("dordeBex_Night Mare")},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), minDifficulty = 11, randomReplaceChance = 33},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), randomReplaceChance = 25},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), randomReplaceChance = 25},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>(),
                    new List<EncounterBlueprintData.CardBlueprint>(){ new EncounterBlueprintData.CardBlueprint(){ card = CardLoader.GetCardByName("Mole") } },
                };
                // GiantCentipedeJuggernaut and SpiderNest both use Mycology, Sharp and AllStrike.
                List<Ability> Abilities = new List<Ability>() { Ability.Mycology, Ability.Sharp, Ability.AllStrike };
                bool NormalMoleMan = true;

                var Area = EncounterHelper.BuildBlueprint("bit_GiantCentipedeJuggernaut", Tribe, Abilities, NormalMoleMan, 0, 20, NormalCards, BossCards);
                EncounterManager.Add(Area);

                Tribe = new List<Tribe>() { NevernamedsSigils.NevernamedsTribes.Arachnid };
                NormalCards = new List<CardInfo>() { CardLoader.GetCardByName("Maggots"), CardLoader.GetCardByName("Mantis"), CardLoader.GetCardByName("Bullfrog") };
                NormalCards.AddRange(Cards.GetAllInfestedCards());
                NormalCards.RemoveAll((CardInfo x) => x.PowerLevel > 2);
                BossCards = new List<List<EncounterBlueprintData.CardBlueprint>>()
                {
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        // SpiderNest opens with an unconditional Mother Spider. Its Parasitic
                        // Spider entries name Wolf Spider or Mother Spider as their replacement at
                        // difficultyReq 8 or 14.
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Mother Spider")},
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), minDifficulty = 8, difficultyReplace = true,  difficultyReq = 14, replacement = CardLoader.GetCardByName("dordeBex_Wolf Spider")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), randomReplaceChance = 25 , difficultyReplace = true,  difficultyReq = 8, replacement = CardLoader.GetCardByName("dordeBex_Wolf Spider")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), randomReplaceChance = 25, minDifficulty = 4 , difficultyReplace = true,  difficultyReq = 8, replacement = CardLoader.GetCardByName("dordeBex_Mother Spider")},
                    },
                    new List<EncounterBlueprintData.CardBlueprint>()
                    {
                        new EncounterBlueprintData.CardBlueprint(){card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"), minDifficulty = 8, difficultyReplace = true,  difficultyReq = 14, replacement = CardLoader.GetCardByName("dordeBex_Mother Spider")},
                    },

                };
                Abilities = new List<Ability>() { Ability.Mycology, Ability.Sharp, Ability.AllStrike };
                NormalMoleMan = true;

                Area = EncounterHelper.BuildBlueprint("bit_SpiderNest", Tribe, Abilities, NormalMoleMan, 0, 20, NormalCards, BossCards);
                EncounterManager.Add(Area);
            }

            /// <summary>
            /// Creates the Infested RegionData with a gray board, gray cards and a dark map
            /// texture. Only the map emission is taken from Forest, and no fog, dust or ambient
            /// loop is set.
            /// </summary>
            public static void AddRegion()
            {
                RegionData baseRegionData = EncounterHelper.GetRegionData("Forest");

                // Insect is the dominant tribe from the start. The encounters pair the base-game
                // AntSwarm with the two blueprints from AddEncounter, whose names must match.
                regionData = RegionManager.New(RegionName, 0, false)
                    .SetBoardColor(GameColors.Instance.gray)
                    .SetCardsColor(GameColors.Instance.gray)
                    .SetMapAlbedo(Tools.LoadTexture(name: "mapScroll_darkerGray"))
                    .SetMapEmission(emission: (Texture2D)baseRegionData.mapEmission)
                    .AddBosses(Plugin.SpiderBoss)
                    .AddDominantTribes(Tribe.Insect)
                    .AddEncounters(EncounterHelper.GetBlueprintData("AntSwarm"), EncounterHelper.GetBlueprintData("bit_GiantCentipedeJuggernaut"), EncounterHelper.GetBlueprintData("bit_SpiderNest"))
                    .AddTerrainCards("dordeBex_Egg Sack", "dordeBex_Pillar", "Boulder")
                    .AddLikelyCards(Cards.GetNamesOfInfos(Cards.GetAllInfestedCards()))
                    ;

                // Assigned after the chain, so the empty filler list and the single tree entry
                // replace whatever the fields held.
                regionData.fillerScenery = GetFillerScenery();
                regionData.scarceScenery = GetScarceScenery();

                //arachnid
                if (Chainloader.PluginInfos.ContainsKey("nevernamed.inscryption.sigils"))
                {
                    Plugin.Log.LogInfo("Adding Arachnid Tribe to region");
                    // Runs only when the key "nevernamed.inscryption.sigils" is in
                    // Chainloader.PluginInfos. The call passes Insect again alongside Arachnid.
                    regionData.AddDominantTribes(NevernamedsSigils.NevernamedsTribes.Arachnid, Tribe.Insect);
                }
            }

            /// <summary>
            /// Returns an empty list, so this region gets no filler scenery.
            /// </summary>
            private static List<FillerSceneryEntry> GetFillerScenery()
            {
                List<FillerSceneryEntry> fillerScenery = new List<FillerSceneryEntry>();

                return fillerScenery;
            }

            /// <summary>
            /// A single scarce entry: a tree with 10 to 20 instances at minDensity 150.
            /// </summary>
            private static List<ScarceSceneryEntry> GetScarceScenery()
            {
                List<ScarceSceneryEntry> scarceScenery = new List<ScarceSceneryEntry>();

                ScarceSceneryEntry tree = new ScarceSceneryEntry();
                tree.minInstances = 10;
                tree.maxInstances = 20;
                tree.minDensity = 150f;
                // Same Alpine copy as Magma's tree, made with Object.Instantiate so the radius
                // change stays on this copy.
                tree.data = UnityEngine.Object.Instantiate(RegionManager.BaseGameRegions.RegionByName("Alpine").scarceScenery[1].data); //tree data
                tree.data.radius = 0.1f;

                scarceScenery.Add(tree);
                return scarceScenery;
            }

            private static List<string> ConvertNames(List<string> s)
            {
                List<string> names = new List<string>(s.Count);
                foreach (var item in s)
                {
                    names.Add("Spiders_bitty_" + item);
                }
                return names;
            }
        }
        /// <summary>
        /// True only when the ID is above zero. Any region name outside the two cases maps to 0 and
        /// gives false.
        /// </summary>
        public static bool IsBittyRegion()
        {
            return GetCurrentBittyRegionID() > 0;
        }

        /// <summary>
        /// Switches on the current map region's name, which works because both RegionName fields
        /// are const. For example, a region named "Magma_bitty" returns Cards.magmaId, and any
        /// other name returns 0.
        /// </summary>
        public static int GetCurrentBittyRegionID()
        {
            switch (RunState.CurrentMapRegion.name)
            {
                case Magma.RegionName:
                    return Cards.magmaId;
                case Infested.RegionName:
                    return Cards.infestedId;
                default:
                    return 0;
            }
        }
    }
}
