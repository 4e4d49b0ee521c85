/*
 * Registers a BepInEx plugin that adds new map regions, cards, bosses, dialogue and sounds to
 * Inscryption. Awake loads three embedded asset bundles, then calls the card, sigil, dialogue,
 * encounter, node and boss setup helpers, and finally applies every Harmony patch in the assembly.
 * Start runs after all plugins have finished Awake, so it can check which other plugins are
 * present; it then adds the optional pack and arachnid content and registers the regions last. The
 * nested patch classes add the mod's audio clips to the AudioController, let a marked card make
 * room for a play, load Magma region objects once the ResourceBank wakes, and play a one-time
 * remark after a region sequence ends. The static fields hold the bundles, the logger and the boss
 * data that these steps and other classes share.
 */
using BepInEx;
using HarmonyLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using InscryptionAPI.Sound;
using DiskCardGame;
using System.Collections;
using BepInEx.Bootstrap;
using InscryptionAPI.Helpers;
using LanveNex;
using BepInEx.Logging;
using Infiniscryption.PackManagement;
using System.IO;
using System.Reflection;

namespace LanveNex;

/// <summary>
/// BepInEx will not load this plugin unless the four hard dependencies are present. The soft
/// dependency on the pack manager only orders loading after it when it exists.
/// </summary>
[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
[BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
[BepInDependency("spapi.inscryption.mergesigils", BepInDependency.DependencyFlags.HardDependency)]
[BepInDependency("calnerio.inscryption.sigils", BepInDependency.DependencyFlags.HardDependency)]
[BepInDependency("nevernamed.inscryption.sigils", BepInDependency.DependencyFlags.HardDependency)]
[BepInDependency("zorro.inscryption.infiniscryption.packmanager", BepInDependency.DependencyFlags.SoftDependency)]
public class Plugin : BaseUnityPlugin
{
    /// <summary>
    /// The GUID also names the Harmony instance and is the key that SoundManager uses to find the
    /// two audio clips below.
    /// </summary>
    internal const string PluginGuid = "calnerio.inscryption.regions";
    internal const string PluginName = "Bitty's Regions";
    internal const string PluginVersion = "1.1.0";
    public static AssetBundle assetBundle;
    public static AssetBundle talkingCardsBundle;
    public static AssetBundle lavaRegionBundle;
    public static AssetBundle regionMasksBundle;
    /// <summary>
    /// Log is set at the start of Awake. Harmony patches are applied only at the end of Awake, so
    /// the static patch classes that log always find Log already set.
    /// </summary>
    internal static ManualLogSource Log;
    // Lava Boss
    public static BossBattleNodeData magmaBossNode;
    public static string MagmaBossBattleSequencer;
    public static Opponent.Type MagmaBoss;
    public static StoryEvent MagmaDefeated;
    // Spider Boss
    public static BossBattleNodeData spiderBossNode;
    public static string SpiderBossBattleSequencer;
    public static Opponent.Type SpiderBoss;
    public static StoryEvent SpiderDefeated;

    void Awake()
    {
        // Log is assigned first so that the setup helpers called below, and the patches, can write
        // to it.
        Log = Logger;
        // Asset Bundle
        talkingCardsBundle = LoadBundle("LanveNex/Resources/regiontalkingcards");
        lavaRegionBundle = LoadBundle("LanveNex/Resources/volcanicregion");
        regionMasksBundle = LoadBundle("LanveNex/Resources/regionmasks");
        // Talking Cards
        TalkingCardCoal.Init();
        TalkingCardKnight.Init();
        // Add Cards
        Cards.AddCards();
        // RunClassConstructor makes these two sigil classes run their static initialisers now,
        // during Awake, instead of waiting for their first use somewhere later in the game.
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Sigils.GiveDevour).TypeHandle);
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Sigils.InsectPower).TypeHandle);
        // Add Dialogue
        AddDialogue();
        // Encounters
        Regions.AddAllEncounters();
        // Nodes
        Nodes.AddNodes();
        // Bosses
        Bosses.AddBossBlueprints(false);
        Bosses.AddBossNodes();
        Bosses.MagmaBossMask.Setup();
        // PatchAll finds every [HarmonyPatch] class in this assembly, including the nested classes
        // below. None of the patched methods are intercepted until this line runs.
        new Harmony(PluginGuid).PatchAll();
        Logger.LogInfo($"Plugin {PluginName} is loaded!");
    }

    /// <summary>
    /// Turns a slash-separated path into a manifest resource name by replacing slashes and
    /// backslashes with dots. For example, "LanveNex/Resources/volcanicregion" becomes
    /// "LanveNex.Resources.volcanicregion".
    /// </summary>
    public static AssetBundle LoadBundle(string path)
    {
        var assembly = Assembly.GetExecutingAssembly();
        using (Stream stream = assembly.GetManifestResourceStream(path.Replace("\\", ".").Replace("/", ".")))
        {
            return AssetBundle.LoadFromStream(stream);
        }
    }
    /// <summary>
    /// Start runs after every plugin's Awake, so Chainloader.PluginInfos lists all loaded plugins
    /// by now. CreatePack uses pack manager types, so it is called only when that plugin is
    /// present.
    /// </summary>
    void Start()
    {
        // Load Pack
        if (Chainloader.PluginInfos.ContainsKey("zorro.inscryption.infiniscryption.packmanager"))
        {
            Log.LogInfo("Creating Bitty Pack");
            CreatePack();
        }
        // Load Arachnids and arachnid encounters
        if (Chainloader.PluginInfos.ContainsKey("nevernamed.inscryption.sigils"))
        {
            Log.LogInfo("Adding Arachnid Tribe to cards");
            Cards.AddArachnidTribeToCards();
            Log.LogInfo("Adding Arachnid tribe to encounters");
            // Passing true here pairs with the arachnid tribe additions in this block, as the log
            // line above states.
            Regions.Infested.AddEncounter(true);
            Log.LogInfo("Adding Arachnid tribe to boss blueprints");
            Bosses.AddBossBlueprints(true);
        }
        // Regions are registered after both optional blocks have run, so anything those blocks add
        // is already in place.
        Regions.AddAllRegions();
        Logger.LogInfo("Loaded Regions");
    }

    /// <summary>
    /// This list is built when the Plugin type is initialised. Each of the three audio prefixes
    /// reads the same two clips and adds them to the SFX list or the Loops list.
    /// </summary>
    public static List<AudioClip> addedSfx = new List<AudioClip>
    {
        SoundManager.LoadAudioClip(PluginGuid, "forgeboss_loop.ogg"),
        SoundManager.LoadAudioClip(PluginGuid, "spiderboss_loop.ogg"),
    };

    [HarmonyPatch(typeof(AudioController))]
    public class AudioPatches
    {
        [HarmonyPrefix]
        [HarmonyPatch(nameof(AudioController.GetAudioClip))]
        public static void AddAudiosClips(AudioController __instance, string soundId)
        {
            // Runs before GetAudioClip searches SFX, so the mod's clips can be found by that
            // search. The Contains filter keeps the list free of copies: the first call adds both
            // clips, and every later call adds none.
            __instance.SFX.AddRange(addedSfx.Where(x => !__instance.SFX.Contains(x)));
        }
        [HarmonyPrefix]
        [HarmonyPatch(nameof(AudioController.GetLoopClip))]
        public static void AddLoopClips(AudioController __instance, string loopId)
        {
            // Works the same way as the SFX prefix, but fills Loops before GetLoopClip searches
            // it.
            __instance.Loops.AddRange(addedSfx.Where(x => !__instance.Loops.Contains(x)));
        }
        [HarmonyPrefix]
        [HarmonyPatch(nameof(AudioController.GetLoop))]
        public static void AddLoops(AudioController __instance, string loopName)
        {
            // GetLoop also reads Loops, so it needs the same prefix as GetLoopClip.
            __instance.Loops.AddRange(addedSfx.Where(x => !__instance.Loops.Contains(x)));
        }
    }

    [HarmonyPatch(typeof(BoardManager), nameof(BoardManager.SacrificesCreateRoomForCard))]
    public class CardMergePatch
    {
        /// <summary>
        /// Sets the result to true if any player slot holds a card with a temporary mod whose
        /// singletonId is "bitty_mergeSigil". Otherwise the original value is kept. For example, if
        /// the original returns false and one board card has that mod, the final result is true.
        /// This postfix never changes true to false.
        /// </summary>
        public static void Postfix(ref bool __result)
        {
            foreach(CardSlot slot in BoardManager.Instance.PlayerSlotsCopy)
            {
                if(slot.Card != null)
                {
                    // Find returns null when no temporary mod has this singletonId, and the check
                    // below skips those cards.
                    CardModificationInfo card = slot.Card.TemporaryMods.Find(x => x.singletonId == "bitty_mergeSigil");
                    if(card != null)
                    {
                        __result = true;
                    }
                }
            }
        }
    }

    [HarmonyPatch(typeof(ResourceBank), "Awake", new Type[0])]
    public class ResourceBank_Awake
    {
        /// <summary>
        /// Runs after ResourceBank.Awake completes, and each time it does, loading the Magma
        /// region's game objects.
        /// </summary>
        public static void Postfix()
        {
            Log.LogInfo("Load Region Game Objects");
            Regions.Magma.LoadGameObjects();
        }
    }

    [HarmonyPatch(typeof(PaperGameMap), nameof(PaperGameMap.CompleteRegionSequence))]
    public class ModdedMapReaction
    {
        /// <summary>
        /// Yielding the original enumerator first makes the whole region sequence finish before the
        /// extra dialogue runs. The dialogue plays only in an Ascension run, only in one of this
        /// mod's regions, and only while EventIsPlayed still reports it as unplayed.
        /// </summary>
        public static IEnumerator Postfix(IEnumerator __result)
        {
            yield return __result;
            if (SaveFile.IsAscension && 
                !DialogueEventsData.EventIsPlayed("NewMaps_bitty") &&
                 Regions.IsBittyRegion())
            {
                yield return new WaitForSeconds(1f);
                yield return Singleton<TextDisplayer>.Instance.PlayDialogueEvent("NewMaps_bitty");
            }
        }
    }

    /// <summary>
    /// Looks up the pack by the card prefix and sets its title, texture and description. It then
    /// adds the Leshy card pool to the pack's ValidFor categories.
    /// </summary>
    public static void CreatePack()
    {
        PackInfo info = PackManager.GetPackInfo(Cards.CardPrefixPack);

        info.Title = PluginName;
        info.SetTexture(Tools.LoadTexture("pack_hydra"));
        info.Description = "This card pack adds [count] new cards that are found in every region. (There are more cards that are region specific!)";
        info.ValidFor.Add(PackInfo.PackMetacategory.LeshyCardPool);
    }

    /// <summary>
    /// Each AddDialogue call takes the main list of lines and then a list of alternative line sets.
    /// The region events each offer three alternatives, the last of which repeats the main lines.
    /// </summary>
    public static void AddDialogue()
    {
        Log.LogInfo("Adding Dialogue");
        DialogueHelper.AddDialogue("RegionSpiders_bitty", new List<string>
        {
            "The cool air of the caverns greeted your face...",
            "As you crept below...",
            "Into [c:bG]The Infested Caves.[c:]",
        }, new List<List<string>>
        {
            new List<string>
            {
                "The damp air of the underground...",
                "And water dripping down stalagmites...",
                "You entered... [c:bG]The Infested Caves.[c:]"
            },
            new List<string>
            {
                "Webs line the walls...",
                "The skittering of many legs echo throughout the caverns...",
                "With trepidation, you enter... [c:bG]The Infested Caves.[c:]"
            },
            new List<string>
            {
                "The cool air of the caverns greeted your face...",
                "As you crept below...",
                "Into [c:bG]The Infested Caves.[c:]"
            }
        });
        DialogueHelper.AddDialogue("RegionMagma_bitty", new List<string>
        {
            "The smell of sulfur...",
            "And falling ash...",
            "You reach... [c:bG]The Lava Flow.[c:]",
        }, new List<List<string>>
        {
            new List<string>
            {
                "You see the land glowing in the distance...",
                "Molten rock, flowing in rivers...",
                "You have reached... [c:bG]The Lava Flow.[c:]"
            },
            new List<string>
            {
                "The landscape is dark with ash...",
                "The trees are burning...",
                "You tread through... [c:bG]The Lava Flow.[c:]"
            },
            new List<string>
            {
                "The smell of sulfur...",
                "And falling ash...",
                "You reach... [c:bG]The Lava Flow.[c:]",
            }
        });
        // This event has only two lines. The three nulls are passed for parameters that this event
        // does not set.
        DialogueHelper.AddOrModifySimpleDialogEvent("RegionCardPick_bitty", new string[]
        {
            "This time you will choose a region specific card.",
            "Choose wisely."
        }, null, null, null, "NewRunDealtDeckDefault");
        // Magma Boss
        DialogueHelper.AddDialogue("MagmaBossPreIntro_bitty", new List<string>
        {
            "You approach a great stone forge.",
            "It seems that you aren't alone.",
        }, new List<List<string>>
        {
            new List<string>
            {
                "You approach a great stone forge.",
                "It seems that you aren't alone.",
            },
            new List<string>
            {
                "The clanging of metal reverberates around you.",
                "Sparks spill from the forge.",
            },
            new List<string>
            {
                "You run into a nearby cave to escape the smell of sulfur.",
                "However, this cave is inhabited.",
            },
        });
        DialogueHelper.AddDialogue("MagmaBossIntro_bitty", new List<string>
        {
            "I am the blacksmith, [c:bG]Martel.[c:]",
            "The old man has given me the opportunity to face you properly...",
            "Let us begin.",
        }, new List<List<string>>
        {
            new List<string>
            {
                "I am the blacksmith.",
                "Let's forge you into a fine creation.",
            },
            new List<string>
            {
                "I am the blacksmith.",
                "And you... are the iron."
            },
            new List<string>
            {
                "It is time, challenger.",
                "Time for you to see the true meaning of... PERFECTION."
            },
            new List<string>
            {
                "I am the blacksmith, [c:bG]Martel.[c:]",
                "Let us begin.",
            },
        });
        // The spider boss events each have one alternative set, while the magma boss intro has
        // four.
        DialogueHelper.AddDialogue("SpiderBossPreIntro_bitty", new List<string>
        {
            "You approach the deepest part of the cave.",
            "Long legs creep out of the shadows, as many smaller spiders skitter around.",
            "A light hearted voice calls out to you.",
        }, new List<List<string>>
        {
            new List<string>
            {
                "You approach the deepest part of the cave.",
                "Long legs creep out of the shadows, as many smaller spiders skitter around.",
                "A light hearted voice calls out to you.",
            }
        });
        DialogueHelper.AddDialogue("SpiderBossIntro_bitty", new List<string>
        {
            "<color=#32CD32>Ahuhuhu~</color>",
            "<color=#32CD32>My, who do we have here?</color>",
            "<color=#32CD32>It's been so long since I've seen a Challenger...</color>",
            "<color=#32CD32>Let's have some fun...</color>"
        }, new List<List<string>>
        {
            new List<string>
            {
                "<color=#32CD32>I am the queen of the spiders,</color>",
                "<color=#32CD32>And You're LUNCH!</color>",
            }
        });
        // Reacting to the new maps
        DialogueHelper.AddDialogue("NewMaps_bitty", new List<string>
        {
            "Oh?",
            "Is this...",
            "A new map?",
            "I don't know who stands at the end of this path...",
        }, new List<List<string>>
        {
            new List<string>
            {
                "You're not meant to see this dialogue.",
                "Something has gone wrong.",
            }
        }, new List<string>
        {
            "Curious",
            "Curious",
            "Curious",
            "Curious",
        }, new List<List<string>>
        {
            new List<string>
            {
                "Anger",
                "Anger",
            }
        }, new List<string>
        {
            "",
            "",
            "",
            ""
        }, new List<List<string>>
        {
            new List<string>
            {
                "",
                "y",
            }
        });
        Log.LogInfo("Dialogue Added");
    }
}
