/*
 * Creates encounter blueprint assets from given fields and finds blueprints and regions by name in
 * the API's registries. BuildBlueprint stores the lists it is given by reference, so later changes
 * to those lists show in the blueprint.
 */
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Encounters;
using InscryptionAPI.Regions;
using UnityEngine;

namespace LanveNex
{
    public static class EncounterHelper
    {
        public static EncounterBlueprintData BuildBlueprint(string name, List<Tribe> tribes, List<Ability> redundantAbilities, bool regionSpecific, int minDifficulty, int maxDifficulty, List<CardInfo> randomReplacementCards, List<List<EncounterBlueprintData.CardBlueprint>> turns)
        {
            // The blueprint is a ScriptableObject, so it is made with CreateInstance and is
            // returned without being registered with the encounter manager.
            EncounterBlueprintData blueprint = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            blueprint.name = name;
            blueprint.dominantTribes = tribes;
            blueprint.redundantAbilities = redundantAbilities;
            blueprint.regionSpecific = regionSpecific;
            blueprint.minDifficulty = minDifficulty;
            blueprint.maxDifficulty = maxDifficulty;
            blueprint.randomReplacementCards = randomReplacementCards;
            blueprint.turns = turns;
            return blueprint;
        }

        // The latest blueprint or region of that name, the game's or a mod's.
        public static EncounterBlueprintData GetBlueprintData(string name)
        {
            // When no name matches, FindLast gives null.
            return EncounterManager.AllEncountersCopy.FindLast(x => x.name == name);
        }

        public static RegionData GetRegionData(string name)
        {
            return RegionManager.AllRegionsCopy.FindLast(x => x.name == name);
        }
    }
}
