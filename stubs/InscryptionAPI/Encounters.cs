// Replacement for InscryptionAPI's encounters, opponents, special sequencers and regions: registries that keep
// what is added beside the game's own and hand out ids.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Guid;
using UnityEngine;

namespace InscryptionAPI.Encounters
{
    public static class EncounterManager
    {
        public static List<EncounterBlueprintData> NewEncounters { get; } = new List<EncounterBlueprintData>();
        public static List<EncounterBlueprintData> AllEncountersCopy => ScriptableObjectLoader<EncounterBlueprintData>.AllData.Concat(NewEncounters).ToList();

        public static void Add(EncounterBlueprintData blueprint)
        {
            NewEncounters.Add(blueprint);
        }
    }

    public static class OpponentManager
    {
        public class FullOpponent
        {
            public Opponent.Type Id;
            public Type Opponent;
        }

        public static List<FullOpponent> AllOpponents { get; } = new List<FullOpponent>();

        public static FullOpponent Add(string guid, string opponentName, string sequencerId, Type opponent)
        {
            return Add(guid, opponentName, sequencerId, opponent, new List<Texture2D>());
        }

        public static FullOpponent Add(string guid, string opponentName, string sequencerId, Type opponent, List<Texture2D> nodeAnimation)
        {
            // The sequencerId and nodeAnimation arguments are dropped in this stub, unlike
            // InscryptionAPI, which keeps the special sequencer id and node animation frames with
            // the opponent it registers.
            FullOpponent full = new FullOpponent { Id = GuidManager.GetEnumValue<Opponent.Type>(guid, opponentName), Opponent = opponent };
            AllOpponents.Add(full);
            return full;
        }
    }

    public static class SpecialSequenceManager
    {
        public class FullSpecialSequencer
        {
            public string Id;
            public Type SpecialSequencer;
        }

        public static List<FullSpecialSequencer> AllSpecialSequences { get; } = new List<FullSpecialSequencer>();

        public static FullSpecialSequencer Add(string guid, string name, Type sequencer)
        {
            FullSpecialSequencer full = new FullSpecialSequencer { Id = guid + "_" + name, SpecialSequencer = sequencer };
            AllSpecialSequences.Add(full);
            return full;
        }
    }
}

namespace InscryptionAPI.Regions
{
    public static class RegionManager
    {
        public class Part1RegionData
        {
            public RegionData Region;
            public int Tier;
            public bool AddToPool;
        }

        public static List<Part1RegionData> NewRegions { get; } = new List<Part1RegionData>();
        public static IReadOnlyList<RegionData> BaseGameRegions => ScriptableObjectLoader<RegionData>.AllData;
        public static List<RegionData> AllRegionsCopy => BaseGameRegions.Concat(NewRegions.Select(x => x.Region)).ToList();

        public static RegionData New(string name, int tier, bool addToPool)
        {
            RegionData region = ScriptableObject.CreateInstance<RegionData>();
            region.name = name;
            NewRegions.Add(new Part1RegionData { Region = region, Tier = tier, AddToPool = addToPool });
            return region;
        }

        public static RegionData RegionByName(this IEnumerable<RegionData> regions, string name)
        {
            return regions.FirstOrDefault(x => x.name == name);
        }
    }

    public static class RegionExtensions
    {
        public static RegionData SetBoardColor(this RegionData region, Color color)
        {
            region.boardLightColor = color;
            return region;
        }

        public static RegionData SetCardsColor(this RegionData region, Color color)
        {
            region.cardsLightColor = color;
            return region;
        }

        public static RegionData SetMapAlbedo(this RegionData region, Texture2D albedo)
        {
            region.mapAlbedo = albedo;
            return region;
        }

        public static RegionData SetMapEmission(this RegionData region, Texture2D emission)
        {
            region.mapEmission = emission;
            return region;
        }

        public static RegionData SetMapEmissionColor(this RegionData region, Color color)
        {
            region.mapEmissionColor = color;
            return region;
        }

        public static RegionData SetAmbientLoopId(this RegionData region, string loopId)
        {
            region.ambientLoopId = loopId;
            return region;
        }

        public static RegionData SetFogAlpha(this RegionData region, float alpha)
        {
            region.fogAlpha = alpha;
            return region;
        }

        public static RegionData SetFogEnabled(this RegionData region, bool enabled)
        {
            region.fogEnabled = enabled;
            return region;
        }

        public static RegionData SetDustParticlesEnabled(this RegionData region, bool enabled)
        {
            region.dustParticlesEnabled = enabled;
            return region;
        }

        public static RegionData AddBosses(this RegionData region, params Opponent.Type[] bosses)
        {
            region.bosses.AddRange(bosses);
            return region;
        }

        public static RegionData AddDominantTribes(this RegionData region, params Tribe[] tribes)
        {
            region.dominantTribes.AddRange(tribes);
            return region;
        }

        public static RegionData AddEncounters(this RegionData region, params EncounterBlueprintData[] encounters)
        {
            region.encounters.AddRange(encounters);
            return region;
        }

        public static RegionData AddTerrainCards(this RegionData region, params string[] cards)
        {
            region.terrainCards.AddRange(cards.Select(CardLoader.GetCardByName));
            return region;
        }

        public static RegionData AddLikelyCards(this RegionData region, params string[] cards)
        {
            region.likelyCards.AddRange(cards.Select(CardLoader.GetCardByName));
            return region;
        }
    }
}
