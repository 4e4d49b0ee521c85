// Stand-in for the game starting: its own data (the cards, abilities, regions, blueprints and dialogue that the
// mod names, with just what the mod reads of them) and its managers. A host (the example, a test) calls Start,
// loads the plugins, then LoadScene, which wakes the ResourceBank as the game's scene does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public static class Game
    {
        private static bool dataLoaded;

        public static void Start()
        {
            if (!dataLoaded)
            {
                dataLoaded = true;
                LoadData();
            }
            NewBattle();
        }

        // Fresh managers: an empty board, hand, decks, resources and scales.
        public static void NewBattle()
        {
            GameObject game = new GameObject("Game");
            foreach (Type type in new[] { typeof(GameColors), typeof(BoardManager), typeof(PlayerHand), typeof(CardSpawner), typeof(CardDrawPiles3D), typeof(ResourcesManager), typeof(LifeManager), typeof(Scales), typeof(ViewManager), typeof(TurnManager), typeof(CombatPhaseManager), typeof(TextDisplayer), typeof(AudioController), typeof(LeshyAnimationController), typeof(OpponentAnimationController), typeof(ExplorableAreaManager), typeof(TableVisualEffectsManager), typeof(PaperGameMap), typeof(SpecialNodeHandler) })
            {
                game.AddComponent(type);
            }
        }

        public static void LoadScene()
        {
            new GameObject("ResourceBank").AddComponent<ResourceBank>();
        }

        private static CardInfo Card(string name, int attack, int health, int blood, int bones, Tribe tribe, params Trait[] traits)
        {
            CardInfo card = ScriptableObject.CreateInstance<CardInfo>();
            card.name = name;
            card.displayedName = name;
            card.baseAttack = attack;
            card.baseHealth = health;
            card.cost = blood;
            card.bonesCost = bones;
            if (tribe != Tribe.None)
            {
                card.tribes.Add(tribe);
            }
            card.traits.AddRange(traits);
            ScriptableObjectLoader<CardInfo>.AllData.Add(card);
            return card;
        }

        private static EncounterBlueprintData Blueprint(string name, Tribe tribe, params CardInfo[] turns)
        {
            EncounterBlueprintData blueprint = ScriptableObject.CreateInstance<EncounterBlueprintData>();
            blueprint.name = name;
            blueprint.dominantTribes.Add(tribe);
            foreach (CardInfo card in turns)
            {
                blueprint.turns.Add(new List<EncounterBlueprintData.CardBlueprint> { new EncounterBlueprintData.CardBlueprint { card = card } });
            }
            ScriptableObjectLoader<EncounterBlueprintData>.AllData.Add(blueprint);
            return blueprint;
        }

        private static RegionData Region(string name)
        {
            RegionData region = ScriptableObject.CreateInstance<RegionData>();
            region.name = name;
            region.cardsLightColor = new Color(1f, 0.9f, 0.7f);
            region.mapAlbedo = new Texture2D(4, 4) { name = name + "_albedo" };
            region.mapEmission = new Texture2D(4, 4) { name = name + "_emission" };
            region.mapEmissionColor = new Color(0.8f, 0.6f, 0.3f);
            region.fogAlpha = 0.4f;
            region.fogEnabled = true;
            for (int i = 0; i < 2; i++)
            {
                SceneryData data = ScriptableObject.CreateInstance<SceneryData>();
                data.prefabNames.Add(name + "_Tree_" + i);
                data.radius = 0.05f;
                region.scarceScenery.Add(new ScarceSceneryEntry { minInstances = 5, maxInstances = 10, data = data });
            }
            ScriptableObjectLoader<RegionData>.AllData.Add(region);
            return region;
        }

        private static void LoadData()
        {
            foreach (Ability ability in Enum.GetValues(typeof(Ability)))
            {
                AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
                info.name = info.rulebookName = ability.ToString();
                info.ability = ability;
                // Every ability gets power level 1 here, whereas the game's abilities each have
                // their own level, so a card's PowerLevel counts one per sigil.
                info.powerLevel = 1;
                info.opponentUsable = true;
                ScriptableObjectLoader<AbilityInfo>.AllData.Add(info);
            }

            Card("Squirrel", 0, 1, 0, 0, Tribe.Squirrel);
            Card("AquaSquirrel", 0, 1, 0, 0, Tribe.Squirrel).abilities.Add(Ability.Submerge);
            CardInfo adder = Card("Adder", 1, 1, 2, 0, Tribe.Reptile);
            // Skink, Mole, MoleMan and Maggots are given no sigils here, though the game's
            // versions carry them (Skink its Loose Tail, for one).
            CardInfo skink = Card("Skink", 1, 2, 1, 0, Tribe.Reptile);
            CardInfo rattler = Card("Rattler", 3, 1, 0, 6, Tribe.Reptile);
            CardInfo bullfrog = Card("Bullfrog", 1, 2, 1, 0, Tribe.Reptile);
            bullfrog.abilities.Add(Ability.Reach);
            CardInfo mole = Card("Mole", 0, 4, 1, 0, Tribe.Rodent);
            Card("MoleMan", 0, 6, 1, 0, Tribe.None).metaCategories.Add(CardMetaCategory.Rare);
            CardInfo maggots = Card("Maggots", 1, 2, 0, 5, Tribe.Insect);
            CardInfo mantis = Card("Mantis", 1, 1, 1, 0, Tribe.Insect);
            mantis.abilities.Add(Ability.SplitStrike);
            Card("Trap", 0, 1, 0, 0, Tribe.None, Trait.Terrain);
            Card("TrapFrog", 1, 2, 1, 0, Tribe.Reptile).abilities.Add(Ability.Reach);
            Card("SquidCards", 1, 1, 0, 0, Tribe.None);
            Card("Tail_Insect", 0, 2, 0, 0, Tribe.Insect);
            Card("DefaultTail", 0, 2, 0, 0, Tribe.None);
            Card("Tail_Bird", 0, 2, 0, 0, Tribe.Bird);
            Card("Tail_Furry", 0, 2, 0, 0, Tribe.None);
            Card("GoldNugget", 0, 2, 0, 0, Tribe.None, Trait.Terrain);
            Card("Boulder", 0, 5, 0, 0, Tribe.None, Trait.Terrain);
            foreach (CardInfo card in new[] { adder, skink, rattler, bullfrog, mole, maggots, mantis })
            {
                card.metaCategories.Add(CardMetaCategory.ChoiceNode);
            }

            Blueprint("Reptiles", Tribe.Reptile, adder, skink, rattler);
            Blueprint("Skinks", Tribe.Reptile, skink, skink, bullfrog);
            Blueprint("AntSwarm", Tribe.Insect, mantis, maggots, mantis);

            Region("Forest");
            Region("Alpine");

            DialogueEvent template = new DialogueEvent { id = "NewRunDealtDeckDefault", maxRepeatsBehaviour = DialogueEvent.MaxRepeatsBehaviour.Loop };
            template.speakers.Add(DialogueEvent.Speaker.Single);
            template.speakers.Add(DialogueEvent.Speaker.Leshy);
            template.mainLines.lines.Add(new DialogueEvent.Line { text = "Here are your cards.", speakerIndex = DialogueEvent.Speaker.Leshy });
            DialogueDataUtil.Data.events.Add(template);
        }
    }
}
