// Stand-in for the game's cards: card data, modifications, ability data, and the card in play (PlayableCard),
// which holds real state: stats are base plus mods less damage, abilities are the info's plus the mods' less the negated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using InscryptionAPI.Card;
using UnityEngine;

namespace DiskCardGame
{
    public class CardInfo : ScriptableObject
    {
        public class EvolveParams
        {
            public CardInfo evolution;
            public int turnsToEvolve;
        }

        public class IceCubeParams
        {
            public CardInfo creatureWithin;
        }

        public class TailParams
        {
            public CardInfo tail;
        }

        public string displayedName;
        public string description;
        public int baseAttack;
        public int baseHealth;
        public int cost;
        public int bonesCost;
        public List<Ability> abilities = new List<Ability>();
        public List<SpecialTriggeredAbility> specialAbilities = new List<SpecialTriggeredAbility>();
        public SpecialStatIcon specialStatIcon;
        public List<Tribe> tribes = new List<Tribe>();
        public List<Trait> traits = new List<Trait>();
        public List<CardMetaCategory> metaCategories = new List<CardMetaCategory>();
        public List<CardAppearanceBehaviour.Appearance> appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>();
        public CardTemple temple;
        public List<CardModificationInfo> mods = new List<CardModificationInfo>();
        public GameObject animatedPortrait;
        public bool onePerDeck;
        public string defaultEvolutionName;
        public EvolveParams evolveParams;
        public IceCubeParams iceCubeParams;
        public TailParams tailParams;
        public bool flipPortraitForStrafe;
        public Texture portraitTex;
        public Texture emissionTex;
        public Sprite pixelPortrait;
        // InscryptionAPI keeps extended properties beside the card; here they ride on it, so clones keep them.
        public Dictionary<string, string> extendedProperties = new Dictionary<string, string>();

        public List<CardModificationInfo> Mods => mods;
        public int Attack => baseAttack + mods.Sum(x => x.attackAdjustment);
        public int Health => baseHealth + mods.Sum(x => x.healthAdjustment);
        public int CostTier => cost + (bonesCost + 2) / 3;

        public List<Ability> Abilities
        {
            get
            {
                List<Ability> negated = mods.SelectMany(x => x.negateAbilities).ToList();
                return abilities.Concat(mods.SelectMany(x => x.abilities)).Where(x => !negated.Contains(x)).ToList();
            }
        }

        // A plain rating: stats and sigils against cost.
        public int PowerLevel => Attack + Health + Abilities.Sum(x => AbilitiesUtil.GetInfo(x)?.powerLevel ?? 0) - 2 * CostTier;

        public bool HasAbility(Ability ability)
        {
            return Abilities.Contains(ability);
        }

        public bool HasTrait(Trait trait)
        {
            return traits.Contains(trait);
        }

        public bool IsOfTribe(Tribe tribe)
        {
            return tribes.Contains(tribe);
        }

        public object Clone()
        {
            CardInfo clone = (CardInfo)MemberwiseClone();
            clone.abilities = new List<Ability>(abilities);
            clone.specialAbilities = new List<SpecialTriggeredAbility>(specialAbilities);
            clone.tribes = new List<Tribe>(tribes);
            clone.traits = new List<Trait>(traits);
            clone.metaCategories = new List<CardMetaCategory>(metaCategories);
            clone.appearanceBehaviour = new List<CardAppearanceBehaviour.Appearance>(appearanceBehaviour);
            clone.mods = mods.Select(x => x.Clone()).ToList();
            clone.extendedProperties = new Dictionary<string, string>(extendedProperties);
            return clone;
        }
    }

    public class CardModificationInfo
    {
        public int attackAdjustment;
        public int healthAdjustment;
        public List<Ability> abilities = new List<Ability>();
        public List<Ability> negateAbilities = new List<Ability>();
        public bool fromCardMerge;
        public string singletonId;

        public CardModificationInfo()
        {
        }

        public CardModificationInfo(int attackAdjustment, int healthAdjustment)
        {
            this.attackAdjustment = attackAdjustment;
            this.healthAdjustment = healthAdjustment;
        }

        public CardModificationInfo(Ability ability)
        {
            abilities.Add(ability);
        }

        public CardModificationInfo Clone()
        {
            CardModificationInfo clone = (CardModificationInfo)MemberwiseClone();
            clone.abilities = new List<Ability>(abilities);
            clone.negateAbilities = new List<Ability>(negateAbilities);
            return clone;
        }
    }

    public class AbilityInfo : ScriptableObject
    {
        public Ability ability;
        public string rulebookName;
        public string rulebookDescription;
        public int powerLevel;
        public bool opponentUsable;
        public bool flipYIfOpponent;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
        public Texture2D pixelIcon;
    }

    public class StatIconInfo : ScriptableObject
    {
        public SpecialStatIcon iconType;
        public string rulebookName;
        public string rulebookDescription;
        public Texture iconGraphic;
        public bool appliesToAttack;
        public bool appliesToHealth;
        public List<AbilityMetaCategory> metaCategories = new List<AbilityMetaCategory>();
    }

    public static class AbilitiesUtil
    {
        public static AbilityInfo GetInfo(Ability ability)
        {
            return ScriptableObjectLoader<AbilityInfo>.AllData.Find(x => x.ability == ability);
        }
    }

    public static class CardLoader
    {
        public static List<CardInfo> LearnedCards => ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => ConceptProgressionTree.Tree.CardUnlocked(x));

        public static CardInfo GetCardByName(string name)
        {
            CardInfo card = ScriptableObjectLoader<CardInfo>.AllData.Find(x => x.name == name);
            return card == null ? null : Clone(card);
        }

        public static CardInfo Clone(CardInfo card)
        {
            return (CardInfo)card.Clone();
        }

        public static List<CardInfo> GetUnlockedCards(CardMetaCategory category, CardTemple temple)
        {
            return ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.metaCategories.Contains(category) && x.temple == temple && ConceptProgressionTree.Tree.CardUnlocked(x));
        }
    }

    public class CardRenderInfo
    {
        public bool forceEmissivePortrait;
        public Texture baseTextureOverride;
        public bool flippedPortrait;
        public GameObject animatedPortrait;
        public Dictionary<Ability, Texture2D> overriddenAbilityIcons = new Dictionary<Ability, Texture2D>();
        public List<Ability> flippedAbilityIcons = new List<Ability>();

        public void OverrideAbilityIcon(Ability ability, Texture2D icon)
        {
            overriddenAbilityIcons[ability] = icon;
        }

        public void SetAbilityFlipped(Ability ability, bool flipped)
        {
            flippedAbilityIcons.Remove(ability);
            if (flipped)
            {
                flippedAbilityIcons.Add(ability);
            }
        }
    }

    public class RenderStatsLayer
    {
        public Material Material { get; } = new Material();
        public Color EmissionColor { get; private set; }

        public void SetEmissionColor(Color color)
        {
            EmissionColor = color;
        }
    }

    // Animations do nothing here.
    public class CardAnimationController
    {
        public void PlayTransformAnimation()
        {
        }

        public void StrongNegationEffect()
        {
        }

        public void LightNegationEffect()
        {
        }
    }

    public class PlayableCardStatus
    {
        public int damageTaken;
        public bool anglerHooked;
    }

    public static class CardDisplayer3D
    {
        public static bool EmissionEnabledForCard(CardRenderInfo renderInfo, PlayableCard card)
        {
            return renderInfo.forceEmissivePortrait || card.Info.emissionTex != null;
        }
    }

    public abstract class CardAppearanceBehaviour : ManagedBehaviour
    {
        public enum Appearance
        {
            None,
            DynamicPortrait
        }

        public Card Card => GetComponent<Card>();

        public abstract void ApplyAppearance();

        public virtual void ResetAppearance()
        {
        }
    }

    public class DynamicPortrait : CardAppearanceBehaviour
    {
        public override void ApplyAppearance()
        {
            Card.RenderInfo.animatedPortrait = Card.Info.animatedPortrait;
        }
    }

    public abstract class Card : ManagedBehaviour
    {
        public CardRenderInfo renderInfo = new CardRenderInfo();

        public CardInfo Info { get; protected set; }
        public CardRenderInfo RenderInfo => renderInfo;
        public RenderStatsLayer StatsLayer { get; } = new RenderStatsLayer();
        public CardAnimationController Anim { get; } = new CardAnimationController();

        // Rendering does nothing here.
        public void RenderCard()
        {
        }
    }

    public class PlayableCard : Card
    {
        public CardSlot slot;

        public CardSlot Slot => slot;
        public List<CardModificationInfo> TemporaryMods { get; } = new List<CardModificationInfo>();
        public bool OpponentCard { get; private set; }
        public bool Dead { get; private set; }
        public bool OnBoard => slot != null && !Dead;
        public PlayableCardStatus Status { get; } = new PlayableCardStatus();

        public List<Ability> Abilities
        {
            get
            {
                List<Ability> negated = TemporaryMods.SelectMany(x => x.negateAbilities).ToList();
                return Info.Abilities.Concat(TemporaryMods.SelectMany(x => x.abilities)).Where(x => !negated.Contains(x)).Distinct().ToList();
            }
        }

        public int Attack
        {
            get
            {
                VariableStatBehaviour variableStat = GetComponent<VariableStatBehaviour>();
                int attack = variableStat != null && slot != null && StatIconManager.AllStatIcons.Exists(x => x.Info.iconType == variableStat.IconType && x.Info.appliesToAttack)
                    ? variableStat.GetStatValues()[0] : Info.Attack;
                // No passive buffs from other cards are added here, unlike the game's Attack,
                // which also counts them (a neighbour's Leader sigil, for one), so an attack read
                // here can be lower than the same card would show in play.
                return Math.Max(0, attack + TemporaryMods.Sum(x => x.attackAdjustment));
            }
        }

        /// <summary>
        /// Likewise, passive health buffs from other cards are not counted here, unlike the game's
        /// Health.
        /// </summary>
        public int Health => Info.Health + TemporaryMods.Sum(x => x.healthAdjustment) - Status.damageTaken;

        public void SetInfo(CardInfo info)
        {
            Info = info;
            foreach (SpecialTriggeredAbility special in info.specialAbilities)
            {
                AddBehaviour(SpecialTriggeredAbilityManager.AllSpecialTriggers.LastOrDefault(x => x.Id == special)?.AbilityBehaviour ?? GameType(special.ToString(), typeof(SpecialCardBehaviour)));
            }
            AddBehaviour(StatIconManager.AllStatIcons.LastOrDefault(x => x.Info.iconType == info.specialStatIcon)?.VariableStatBehavior);
            UpdateAbilityBehaviours();
            foreach (CardAppearanceBehaviour.Appearance appearance in info.appearanceBehaviour)
            {
                Type type = CardAppearanceBehaviourManager.AllAppearances.LastOrDefault(x => x.Id == appearance)?.AppearanceBehaviour ?? GameType(appearance.ToString(), typeof(CardAppearanceBehaviour));
                if (type != null)
                {
                    ((CardAppearanceBehaviour)gameObject.AddComponent(type)).ApplyAppearance();
                }
            }
        }

        // The game finds a behaviour class by the ability's name; InscryptionAPI adds the types registered with it.
        private static Type GameType(string name, Type baseType)
        {
            Type type = typeof(Card).Assembly.GetType("DiskCardGame." + name);
            return type != null && baseType.IsAssignableFrom(type) && !type.IsAbstract ? type : null;
        }

        private void AddBehaviour(Type type)
        {
            if (type != null)
            {
                ((MonoBehaviour)gameObject.AddComponent(type)).CallStart();
            }
        }

        private void UpdateAbilityBehaviours()
        {
            List<Ability> abilities = Abilities;
            foreach (AbilityBehaviour behaviour in GetComponents<AbilityBehaviour>())
            {
                if (!abilities.Contains(behaviour.Ability))
                {
                    gameObject.RemoveComponent(behaviour);
                }
            }
            foreach (Ability ability in abilities)
            {
                if (!GetComponents<AbilityBehaviour>().Any(x => x.Ability == ability))
                {
                    AddBehaviour(AbilityManager.AllAbilities.LastOrDefault(x => x.Id == ability)?.AbilityBehavior ?? GameType(ability.ToString(), typeof(AbilityBehaviour)));
                }
            }
        }

        public void SetIsOpponentCard(bool opponentCard = true)
        {
            OpponentCard = opponentCard;
        }

        public bool HasAbility(Ability ability)
        {
            return Abilities.Contains(ability);
        }

        public void AddTemporaryMod(CardModificationInfo mod)
        {
            TemporaryMods.Add(mod);
            OnStatsChanged();
        }

        public void OnStatsChanged()
        {
            UpdateAbilityBehaviours();
            RenderCard();
        }

        public IEnumerator TransformIntoCard(CardInfo evolvedInfo, Action preTransformCallback = null, Action onTransformedCallback = null)
        {
            preTransformCallback?.Invoke();
            foreach (Component component in GetComponents<TriggerReceiver>().Cast<Component>().Concat(GetComponents<CardAppearanceBehaviour>()))
            {
                gameObject.RemoveComponent(component);
                (component as CardAppearanceBehaviour)?.ResetAppearance();
            }
            SetInfo(evolvedInfo);
            RenderCard();
            onTransformedCallback?.Invoke();
            yield break;
        }

        public IEnumerator TakeDamage(int damage, PlayableCard attacker)
        {
            // No shield is checked here. In the game, a card with a death shield (Armored) loses
            // the shield and takes no damage.
            Status.damageTaken += damage;
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { this }, x => x.RespondsToTakeDamage(attacker), x => x.OnTakeDamage(attacker));
            if (Health <= 0)
            {
                yield return Die(false, attacker);
            }
            if (attacker != null)
            {
                yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { attacker }, x => x.RespondsToDealDamage(damage, this), x => x.OnDealDamage(damage, this));
            }
        }

        // The card is dead at once (it can't die twice), then PreDeathAnimation, Die, and it leaves its slot.
        public IEnumerator Die(bool wasSacrifice, PlayableCard killer = null, bool playSound = true)
        {
            if (Dead)
            {
                yield break;
            }
            Dead = true;
            // Only this card's own triggers run here. The game's Die also plays the death
            // animation and lets the other cards respond to the death through their other-card
            // triggers.
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { this }, x => x.RespondsToPreDeathAnimation(wasSacrifice), x => x.OnPreDeathAnimation(wasSacrifice));
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { this }, x => x.RespondsToDie(wasSacrifice, killer), x => x.OnDie(wasSacrifice, killer));
            if (slot != null && slot.Card == this)
            {
                slot.Card = null;
            }
        }
    }
}
