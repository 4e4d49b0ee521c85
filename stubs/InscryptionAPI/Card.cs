// Replacement for InscryptionAPI's cards, abilities, special abilities, stat icons and appearances:
// registries that hand out ids and keep the behaviour types, and the card extensions that set the fields they name.
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Guid;
using InscryptionAPI.Helpers;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static class CardManager
    {
        public static List<CardInfo> AllCardsCopy => ScriptableObjectLoader<CardInfo>.AllData.ConvertAll(CardLoader.Clone);

        /// <summary>
        /// This stub only creates the card and does not register it, so a caller still has to pass
        /// it to Add before it appears in AllCardsCopy. InscryptionAPI's New also adds the new card
        /// to the card list.
        /// </summary>
        public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health, string description = null)
        {
            CardInfo card = ScriptableObject.CreateInstance<CardInfo>();
            card.name = modPrefix + "_" + name;
            card.displayedName = displayName;
            card.baseAttack = attack;
            card.baseHealth = health;
            card.description = description;
            return card;
        }

        public static void Add(string modPrefix, CardInfo card)
        {
            if (!card.name.StartsWith(modPrefix + "_"))
            {
                card.name = modPrefix + "_" + card.name;
            }
            if (!ScriptableObjectLoader<CardInfo>.AllData.Contains(card))
            {
                ScriptableObjectLoader<CardInfo>.AllData.Add(card);
            }
        }
    }

    public static class AbilityManager
    {
        public class FullAbility
        {
            public Ability Id;
            public AbilityInfo Info;
            public Type AbilityBehavior;
        }

        public static List<FullAbility> AllAbilities { get; } = new List<FullAbility>();

        /// <summary>
        /// The texture argument is ignored in this stub. InscryptionAPI keeps it with the
        /// registered ability and uses it as the sigil's icon.
        /// </summary>
        public static AbilityInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior, Texture2D texture)
        {
            AbilityInfo info = ScriptableObject.CreateInstance<AbilityInfo>();
            info.ability = GuidManager.GetEnumValue<Ability>(guid, rulebookName);
            info.name = guid + "_" + rulebookName;
            info.rulebookName = rulebookName;
            info.rulebookDescription = rulebookDescription;
            ScriptableObjectLoader<AbilityInfo>.AllData.Add(info);
            AllAbilities.Add(new FullAbility { Id = info.ability, Info = info, AbilityBehavior = behavior });
            return info;
        }

        public static AbilityInfo AddMetaCategories(this AbilityInfo info, params AbilityMetaCategory[] categories)
        {
            info.metaCategories.AddRange(categories.Except(info.metaCategories));
            return info;
        }

        public static AbilityInfo SetPixelAbilityIcon(this AbilityInfo info, Texture2D icon)
        {
            info.pixelIcon = icon;
            return info;
        }
    }

    public static class StatIconManager
    {
        public class FullStatIcon
        {
            public StatIconInfo Info;
            public Type VariableStatBehavior;
        }

        public static List<FullStatIcon> AllStatIcons { get; } = new List<FullStatIcon>();

        public static StatIconInfo New(string guid, string rulebookName, string rulebookDescription, Type behavior)
        {
            StatIconInfo info = ScriptableObject.CreateInstance<StatIconInfo>();
            info.iconType = GuidManager.GetEnumValue<SpecialStatIcon>(guid, rulebookName);
            info.name = guid + "_" + rulebookName;
            info.rulebookName = rulebookName;
            info.rulebookDescription = rulebookDescription;
            AllStatIcons.Add(new FullStatIcon { Info = info, VariableStatBehavior = behavior });
            return info;
        }

        public static StatIconInfo AddMetaCategories(this StatIconInfo info, params AbilityMetaCategory[] categories)
        {
            info.metaCategories.AddRange(categories.Except(info.metaCategories));
            return info;
        }
    }

    public static class SpecialTriggeredAbilityManager
    {
        public class FullSpecialTriggeredAbility
        {
            public SpecialTriggeredAbility Id;
            public Type AbilityBehaviour;
        }

        public static List<FullSpecialTriggeredAbility> AllSpecialTriggers { get; } = new List<FullSpecialTriggeredAbility>();

        public static FullSpecialTriggeredAbility Add(string guid, string name, Type behavior)
        {
            FullSpecialTriggeredAbility full = new FullSpecialTriggeredAbility { Id = GuidManager.GetEnumValue<SpecialTriggeredAbility>(guid, name), AbilityBehaviour = behavior };
            AllSpecialTriggers.Add(full);
            return full;
        }
    }

    public static class CardAppearanceBehaviourManager
    {
        public class FullCardAppearanceBehaviour
        {
            public CardAppearanceBehaviour.Appearance Id;
            public Type AppearanceBehaviour;
        }

        public static List<FullCardAppearanceBehaviour> AllAppearances { get; } = new List<FullCardAppearanceBehaviour>();

        public static FullCardAppearanceBehaviour Add(string guid, string name, Type behavior)
        {
            FullCardAppearanceBehaviour full = new FullCardAppearanceBehaviour { Id = GuidManager.GetEnumValue<CardAppearanceBehaviour.Appearance>(guid, name), AppearanceBehaviour = behavior };
            AllAppearances.Add(full);
            return full;
        }
    }

    public static class CardExtensions
    {
        public static CardInfo SetCost(this CardInfo card, int? blood = null, int? bone = null)
        {
            card.cost = blood ?? card.cost;
            card.bonesCost = bone ?? card.bonesCost;
            return card;
        }

        public static CardInfo SetBloodCost(this CardInfo card, int blood)
        {
            return card.SetCost(blood: blood);
        }

        public static CardInfo SetBonesCost(this CardInfo card, int bones)
        {
            return card.SetCost(bone: bones);
        }

        public static CardInfo AddAbilities(this CardInfo card, params Ability[] abilities)
        {
            card.abilities.AddRange(abilities);
            return card;
        }

        public static CardInfo AddTribes(this CardInfo card, params Tribe[] tribes)
        {
            card.tribes.AddRange(tribes.Except(card.tribes));
            return card;
        }

        public static CardInfo SetTribes(this CardInfo card, params Tribe[] tribes)
        {
            card.tribes = tribes.ToList();
            return card;
        }

        public static CardInfo AddTraits(this CardInfo card, params Trait[] traits)
        {
            card.traits.AddRange(traits.Except(card.traits));
            return card;
        }

        public static CardInfo SetTraits(this CardInfo card, params Trait[] traits)
        {
            card.traits = traits.ToList();
            return card;
        }

        public static CardInfo AddMetaCategories(this CardInfo card, params CardMetaCategory[] categories)
        {
            card.metaCategories.AddRange(categories.Except(card.metaCategories));
            return card;
        }

        public static CardInfo AddAppearances(this CardInfo card, params CardAppearanceBehaviour.Appearance[] appearances)
        {
            card.appearanceBehaviour.AddRange(appearances.Except(card.appearanceBehaviour));
            return card;
        }

        public static CardInfo AddSpecialAbilities(this CardInfo card, params SpecialTriggeredAbility[] abilities)
        {
            card.specialAbilities.AddRange(abilities);
            return card;
        }

        public static CardInfo SetStatIcon(this CardInfo card, SpecialStatIcon statIcon)
        {
            card.specialStatIcon = statIcon;
            return card;
        }

        public static CardInfo SetPortraitAndEmission(this CardInfo card, Texture2D portrait, Texture2D emission)
        {
            card.portraitTex = portrait;
            card.emissionTex = emission;
            return card;
        }

        public static CardInfo SetPixelPortrait(this CardInfo card, Sprite portrait)
        {
            card.pixelPortrait = portrait;
            return card;
        }

        public static CardInfo SetPixelPortrait(this CardInfo card, Texture2D portrait)
        {
            return card.SetPixelPortrait(TextureHelper.ConvertTexture(portrait, new Vector2(0.5f, 0.5f)));
        }

        /// <summary>
        /// Only the Terrain trait is added in this stub. InscryptionAPI's SetTerrain also gives the
        /// card the terrain background and terrain layout appearances.
        /// </summary>
        public static CardInfo SetTerrain(this CardInfo card)
        {
            return card.AddTraits(Trait.Terrain);
        }

        public static CardInfo SetEvolve(this CardInfo card, CardInfo evolution, int turnsToEvolve)
        {
            card.evolveParams = new CardInfo.EvolveParams { evolution = evolution, turnsToEvolve = turnsToEvolve };
            return card;
        }

        public static CardInfo SetIceCube(this CardInfo card, CardInfo creatureWithin)
        {
            card.iceCubeParams = new CardInfo.IceCubeParams { creatureWithin = creatureWithin };
            return card;
        }

        public static CardInfo SetExtendedProperty(this CardInfo card, string propertyName, object value)
        {
            card.extendedProperties[propertyName] = value?.ToString();
            return card;
        }

        public static int? GetExtendedPropertyAsInt(this CardInfo card, string propertyName)
        {
            return card.extendedProperties.TryGetValue(propertyName, out string value) && int.TryParse(value, out int result) ? result : null;
        }

        public static bool? GetExtendedPropertyAsBool(this CardInfo card, string propertyName)
        {
            return card.extendedProperties.TryGetValue(propertyName, out string value) && bool.TryParse(value, out bool result) ? result : null;
        }

        public static bool HasTrait(this PlayableCard card, Trait trait)
        {
            return card.Info.HasTrait(trait);
        }

        public static bool IsPlayerCard(this PlayableCard card)
        {
            return !card.OpponentCard;
        }

        public static PlayableCard OpposingCard(this PlayableCard card)
        {
            return card.Slot?.opposingSlot?.Card;
        }
    }
}
