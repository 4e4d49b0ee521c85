// Stand-in for the game's opponents, boss sequencers, encounters and the table's characters and effects:
// they keep state (lives, queue, turn plan, mask, colours) and do nothing visual.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DiskCardGame
{
    public class NodeData
    {
        public Vector2 position;
    }

    public class CardBattleNodeData : NodeData
    {
        public int difficulty;
        public string specialBattleId;
        public EncounterBlueprintData blueprint;
    }

    public class BossBattleNodeData : CardBattleNodeData
    {
        public Opponent.Type bossType;
    }

    public class EncounterBlueprintData : ScriptableObject
    {
        public class CardBlueprint
        {
            public CardInfo card;
            public CardInfo replacement;
            public bool difficultyReplace;
            public int difficultyReq;
            public int minDifficulty = 1;
            public int maxDifficulty = 20;
            public int randomReplaceChance;
        }

        public List<Tribe> dominantTribes = new List<Tribe>();
        public List<Ability> redundantAbilities = new List<Ability>();
        public bool regionSpecific;
        public int minDifficulty;
        public int maxDifficulty;
        public List<CardInfo> randomReplacementCards = new List<CardInfo>();
        public List<List<CardBlueprint>> turns = new List<List<CardBlueprint>>();
    }

    public class EncounterData
    {
        public class StartCondition
        {
            public CardInfo[] cardsInOpponentSlots = new CardInfo[4];
        }

        public Opponent.Type opponentType;
        public EncounterBlueprintData Blueprint { get; set; }
        public List<List<CardInfo>> opponentTurnPlan = new List<List<CardInfo>>();
        public List<StartCondition> startConditions = new List<StartCondition>();
    }

    public static class EncounterBuilder
    {
        // A battle without a special sequencer: the boss node's opponent, and the turn plan of the node's blueprint.
        public static EncounterData Build(CardBattleNodeData nodeData)
        {
            EncounterData encounter = new EncounterData { opponentType = nodeData is BossBattleNodeData boss ? boss.bossType : Opponent.Type.Default, Blueprint = nodeData.blueprint };
            if (nodeData.blueprint != null)
            {
                encounter.opponentTurnPlan = BuildOpponentTurnPlan(nodeData.blueprint, nodeData.difficulty);
            }
            return encounter;
        }

        // Each turn keeps the blueprints within their difficulty range; a difficulty replacement applies from its
        // required difficulty, else a random replacement from the blueprint's pool may apply, by the run's seed.
        public static List<List<CardInfo>> BuildOpponentTurnPlan(EncounterBlueprintData blueprint, int difficulty, bool removeLockedCards = true)
        {
            int seed = SaveManager.SaveFile.GetCurrentRandomSeed();
            List<List<CardInfo>> plan = new List<List<CardInfo>>();
            foreach (List<EncounterBlueprintData.CardBlueprint> turn in blueprint.turns)
            {
                List<CardInfo> cards = new List<CardInfo>();
                foreach (EncounterBlueprintData.CardBlueprint cardBlueprint in turn.Where(x => difficulty >= x.minDifficulty && difficulty <= x.maxDifficulty))
                {
                    CardInfo card = cardBlueprint.card;
                    if (cardBlueprint.difficultyReplace && difficulty >= cardBlueprint.difficultyReq && cardBlueprint.replacement != null)
                    {
                        card = cardBlueprint.replacement;
                    }
                    else if (blueprint.randomReplacementCards.Count > 0 && SeededRandom.Range(0, 100, seed++) < cardBlueprint.randomReplaceChance)
                    {
                        card = blueprint.randomReplacementCards[SeededRandom.Range(0, blueprint.randomReplacementCards.Count, seed++)];
                    }
                    if (card != null && (!removeLockedCards || ConceptProgressionTree.Tree.CardUnlocked(card)))
                    {
                        cards.Add(card);
                    }
                }
                plan.Add(cards);
            }
            return plan;
        }
    }

    public class Opponent : ManagedBehaviour
    {
        public enum Type
        {
            Default,
            ProspectorBoss,
            AnglerBoss,
            TrapperTraderBoss,
            LeshyBoss,
            RoyalBoss
        }

        public Type OpponentType { get; set; }
        public int NumLives { get; set; } = 1;
        public EncounterBlueprintData Blueprint { get; set; }
        public List<List<CardInfo>> TurnPlan { get; set; } = new List<List<CardInfo>>();
        public List<PlayableCard> Queue { get; } = new List<PlayableCard>();

        public virtual string DefeatedPlayerDialogue => "";
        public virtual bool GiveCurrencyOnDefeat => false;
        public virtual Color InteractablesGlowColor => GameColors.Instance.orange;

        public virtual IEnumerator IntroSequence(EncounterData encounter)
        {
            yield break;
        }

        public virtual IEnumerator StartNewPhaseSequence()
        {
            yield break;
        }

        public virtual void SetSceneEffectsShown(bool showEffects)
        {
        }

        // A life lost: with lives left, the next phase starts; the last one hides the scene effects.
        public IEnumerator LoseLife()
        {
            NumLives--;
            if (NumLives > 0)
            {
                yield return StartNewPhaseSequence();
            }
            else
            {
                SetSceneEffectsShown(false);
            }
        }

        public IEnumerator ReturnCardToQueue(PlayableCard card, float tweenLength)
        {
            // tweenLength is ignored and the card gets no queue slot here, while the game moves
            // the card back into the opponent's queue row.
            if (card.slot != null && card.slot.Card == card)
            {
                card.slot.Card = null;
            }
            card.slot = null;
            Queue.Add(card);
            yield break;
        }

        // The turns still to come are replaced by the new plan.
        public void ReplaceAndAppendTurnPlan(List<List<CardInfo>> plan)
        {
            int turn = System.Math.Min(TurnManager.Instance.TurnNumber, TurnPlan.Count);
            TurnPlan.RemoveRange(turn, TurnPlan.Count - turn);
            TurnPlan.AddRange(plan);
        }

        public IEnumerator QueueNewCards(bool doTween = true, bool changeView = true)
        {
            // doTween and changeView are ignored here, and queued cards only join Queue, while the
            // game animates them into its queue row.
            int turn = TurnManager.Instance.TurnNumber;
            if (turn < TurnPlan.Count)
            {
                foreach (CardInfo info in TurnPlan[turn])
                {
                    PlayableCard card = CardSpawner.SpawnPlayableCard(info);
                    card.SetIsOpponentCard(true);
                    Queue.Add(card);
                }
            }
            yield break;
        }
    }

    public class Part1Opponent : Opponent
    {
    }

    public class Part1BossOpponent : Part1Opponent
    {
        public Part1BossOpponent()
        {
            NumLives = 2;
        }

        // The boss's intro shows its scene effects.
        public override IEnumerator IntroSequence(EncounterData encounter)
        {
            SetSceneEffectsShown(true);
            yield break;
        }

        public bool HasGrizzlyGlitchPhase(int phaseIndex)
        {
            return false;
        }

        public IEnumerator GrizzlyGlitchSequence()
        {
            yield break;
        }

        public IEnumerator FaceZoomSequence()
        {
            yield break;
        }

        public T InstantiateBossBehaviour<T>() where T : BossBehaviour
        {
            T behaviour = gameObject.AddComponent<T>();
            CoroutineRunner.Run(behaviour.Initialize());
            return behaviour;
        }
    }

    public class BossBehaviour : ManagedBehaviour
    {
        public virtual IEnumerator Initialize()
        {
            yield break;
        }

        public virtual IEnumerator CleanUp()
        {
            yield break;
        }
    }

    public class SpecialBattleSequencer : ManagedBehaviour
    {
        public virtual EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
        {
            return new EncounterData();
        }

        public virtual IEnumerator PlayerUpkeep()
        {
            yield break;
        }

        public virtual IEnumerator OpponentCombatEnd()
        {
            yield break;
        }

        public virtual IEnumerator OpponentLifeLost()
        {
            yield break;
        }
    }

    public abstract class BossBattleSequencer : SpecialBattleSequencer
    {
        public abstract Opponent.Type BossType { get; }
        public abstract StoryEvent DefeatedStoryEvent { get; }

        public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
        {
            EncounterData encounter = base.BuildCustomEncounter(nodeData);
            encounter.opponentType = BossType;
            return encounter;
        }
    }

    public class MaskBehaviour : ManagedBehaviour
    {
    }

    // The arm's animations do nothing here.
    public class LeshyArm
    {
        public void PlayAnimation(string animation)
        {
        }

        public void SetTrigger(string trigger)
        {
        }

        public void OffsetPosition(Vector3 offset, float duration)
        {
        }

        public void ResetPosition(float duration, bool immediate)
        {
        }
    }

    public class LeshyAnimationController : Singleton<LeshyAnimationController>
    {
        public enum Mask
        {
            None
        }

        public Mask CurrentMask { get; private set; }
        public LeshyArm RightArm { get; } = new LeshyArm();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PutOnMask(Mask mask, bool immediate)
        {
            // Only the mask is recorded here, and immediate is ignored, while the game shows Leshy
            // putting the mask on.
            CurrentMask = mask;
        }

        public void SetEyesAnimated(bool animated)
        {
        }

        public void SetHairColor(Color color)
        {
        }

        public void ResetHairColor()
        {
        }
    }

    public class OpponentAnimationController : Singleton<OpponentAnimationController>
    {
        public void SetHeadTilt(float tilt, float speed, float delay)
        {
        }

        public void ResetHeadTilt(float speed)
        {
        }
    }

    public class ExplorableAreaManager : Singleton<ExplorableAreaManager>
    {
        public const float DefaultLightIntensity = 1f;

        public Light HangingLight { get; private set; }

        private void Awake()
        {
            HangingLight = new GameObject("HangingLight").AddComponent<Light>();
        }

        public void SetHangingLightIntensity(float intensity)
        {
            HangingLight.intensity = intensity;
        }

        public void ResetHangingLightIntensity()
        {
            HangingLight.intensity = DefaultLightIntensity;
        }

        public void SetHangingLightCookie(Texture cookie)
        {
            HangingLight.cookie = cookie;
        }

        public void ClearHangingLightCookie()
        {
            HangingLight.cookie = null;
        }
    }

    public class TableVisualEffectsManager : Singleton<TableVisualEffectsManager>
    {
        // Table, light, glow, fog and slot colours as last set; null once reset.
        public Color[] TableColors { get; private set; }

        public void ChangeTableColors(Color mainColor, Color cardLightColor, Color interactablesColor, Color fogColor, Color slotDefaultColor, Color slotInteractableColor, Color slotHighlightColor, Color queueSlotDefaultColor, Color queueSlotInteractableColor)
        {
            TableColors = new[] { mainColor, cardLightColor, interactablesColor, fogColor, slotDefaultColor, slotInteractableColor, slotHighlightColor, queueSlotDefaultColor, queueSlotInteractableColor };
        }

        public void ResetTableColors()
        {
            // The game restores its default table colours at this call, while this stub only
            // clears the record.
            TableColors = null;
        }
    }
}
