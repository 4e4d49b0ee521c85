// Stand-in for the game's board, hand, draw piles, resources, scales, turns and combat: real counts and slots,
// and the triggers the game raises at the same calls. Turn phases are started by whoever plays the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using InscryptionAPI.Encounters;
using InscryptionAPI.Triggers;
using UnityEngine;

namespace DiskCardGame
{
    public class CardSlot : ManagedBehaviour
    {
        public CardSlot opposingSlot;

        public PlayableCard Card { get; set; }
        public int Index { get; set; }
        public bool IsPlayerSlot { get; set; }
    }

    public class BoardManager : Singleton<BoardManager>
    {
        private readonly List<CardSlot> playerSlots = new List<CardSlot>();
        private readonly List<CardSlot> opponentSlots = new List<CardSlot>();

        public List<CardSlot> PlayerSlotsCopy => new List<CardSlot>(playerSlots);
        public List<CardSlot> OpponentSlotsCopy => new List<CardSlot>(opponentSlots);
        public List<CardSlot> AllSlotsCopy => playerSlots.Concat(opponentSlots).ToList();
        public List<PlayableCard> CardsOnBoard => AllSlotsCopy.Where(x => x.Card != null).Select(x => x.Card).ToList();

        private void Awake()
        {
            for (int i = 0; i < 4; i++)
            {
                playerSlots.Add(NewSlot(i, true));
                opponentSlots.Add(NewSlot(i, false));
                playerSlots[i].opposingSlot = opponentSlots[i];
                opponentSlots[i].opposingSlot = playerSlots[i];
            }
        }

        private static CardSlot NewSlot(int index, bool playerSlot)
        {
            CardSlot slot = new GameObject((playerSlot ? "PlayerSlot" : "OpponentSlot") + index).AddComponent<CardSlot>();
            slot.Index = index;
            slot.IsPlayerSlot = playerSlot;
            slot.transform.position = new Vector3(index * 1.4f, 0f, playerSlot ? 0f : 2f);
            return slot;
        }

        public List<PlayableCard> GetPlayerCards()
        {
            return playerSlots.Where(x => x.Card != null).Select(x => x.Card).ToList();
        }

        public List<PlayableCard> GetOpponentCards()
        {
            return opponentSlots.Where(x => x.Card != null).Select(x => x.Card).ToList();
        }

        public List<CardSlot> GetOpponentOpenSlots(List<CardSlot> slotsToIgnore = null)
        {
            return opponentSlots.FindAll(x => x.Card == null && (slotsToIgnore == null || !slotsToIgnore.Contains(x)));
        }

        public CardSlot GetAdjacent(CardSlot slot, bool adjacentOnLeft)
        {
            List<CardSlot> row = slot.IsPlayerSlot ? playerSlots : opponentSlots;
            int index = slot.Index + (adjacentOnLeft ? -1 : 1);
            return index >= 0 && index < row.Count ? row[index] : null;
        }

        public List<CardSlot> GetAdjacentSlots(CardSlot slot)
        {
            return new[] { GetAdjacent(slot, true), GetAdjacent(slot, false) }.Where(x => x != null).ToList();
        }

        public IEnumerator CreateCardInSlot(CardInfo info, CardSlot slot, float transitionLength = 0.1f, bool resolveTriggers = true)
        {
            PlayableCard card = CardSpawner.SpawnPlayableCard(info);
            card.SetIsOpponentCard(!slot.IsPlayerSlot);
            yield return AssignCardToSlot(card, slot, transitionLength);
            if (resolveTriggers)
            {
                yield return ResolveCardOnBoard(card, slot);
            }
        }

        public IEnumerator AssignCardToSlot(PlayableCard card, CardSlot slot, float transitionDuration = 0.1f, Action tweenCompleteCallback = null, bool resolveTriggers = true)
        {
            if (card.slot != null && card.slot.Card == card)
            {
                card.slot.Card = null;
            }
            card.slot = slot;
            slot.Card = card;
            // transitionDuration is ignored here, so the card jumps to the slot and the callback
            // runs at once. The game tweens the card over that time and calls the callback when
            // the tween ends.
            card.transform.position = slot.transform.position;
            tweenCompleteCallback?.Invoke();
            yield break;
        }

        public IEnumerator ResolveCardOnBoard(PlayableCard card, CardSlot slot, float tweenLength = 0.1f, Action landOnBoardCallback = null, bool resolveTriggers = true)
        {
            if (card.Slot != slot)
            {
                yield return AssignCardToSlot(card, slot, tweenLength);
            }
            landOnBoardCallback?.Invoke();
            if (resolveTriggers)
            {
                yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { card }, x => x.RespondsToResolveOnBoard(), x => x.OnResolveOnBoard());
            }
        }

        // A sacrifice makes room when a player slot is empty or is one of those sacrificed.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SacrificesCreateRoomForCard(PlayableCard card, List<CardSlot> sacrifices)
        {
            return playerSlots.Exists(x => x.Card == null || sacrifices.Contains(x));
        }
    }

    public class PlayerHand : Singleton<PlayerHand>
    {
        public List<PlayableCard> cardsInHand = new List<PlayableCard>();

        public List<PlayableCard> CardsInHand => cardsInHand;
        public bool PlayingLocked { get; set; }

        // A card that comes to the hand is drawn: it hears Drawn, the cards on the board hear OtherCardDrawn.
        public IEnumerator AddCardToHand(PlayableCard card)
        {
            cardsInHand.Add(card);
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { card }, x => x.RespondsToDrawn(), x => x.OnDrawn());
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(BoardManager.Instance.CardsOnBoard, x => x.RespondsToOtherCardDrawn(card), x => x.OnOtherCardDrawn(card));
        }

        public void RemoveCardFromHand(PlayableCard card)
        {
            cardsInHand.Remove(card);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator PlayCardOnSlot(PlayableCard card, CardSlot slot)
        {
            RemoveCardFromHand(card);
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { card }, x => x.RespondsToPlayFromHand(), x => x.OnPlayFromHand());
            yield return BoardManager.Instance.ResolveCardOnBoard(card, slot);
        }
    }

    public class CardSpawner : Singleton<CardSpawner>
    {
        public static PlayableCard SpawnPlayableCard(CardInfo info)
        {
            PlayableCard card = new GameObject("PlayableCard").AddComponent<PlayableCard>();
            card.SetInfo(info);
            return card;
        }

        public static PlayableCard SpawnPlayableCardWithCopiedMods(CardInfo info, PlayableCard copyFrom, Ability excludedAbility)
        {
            PlayableCard card = SpawnPlayableCard(info);
            foreach (CardModificationInfo mod in copyFrom.TemporaryMods.Where(x => !x.abilities.Contains(excludedAbility)))
            {
                card.AddTemporaryMod(mod.Clone());
            }
            card.SetIsOpponentCard(copyFrom.OpponentCard);
            return card;
        }

        public IEnumerator SpawnCardToHand(CardInfo info, List<CardModificationInfo> temporaryMods = null, float onDrawnTriggerDelay = 0f, Action<PlayableCard> cardSpawnedCallback = null)
        {
            PlayableCard card = SpawnPlayableCard(info);
            temporaryMods?.ForEach(card.AddTemporaryMod);
            cardSpawnedCallback?.Invoke(card);
            yield return PlayerHand.Instance.AddCardToHand(card);
        }
    }

    public class Deck
    {
        public List<CardInfo> Cards { get; } = new List<CardInfo>();
        public int CardsInDeck => Cards.Count;

        public void AddCard(CardInfo card)
        {
            Cards.Add(card);
        }

        public CardInfo Draw()
        {
            CardInfo card = Cards[0];
            Cards.RemoveAt(0);
            return card;
        }
    }

    // The pile of cards on the table: drawing from it only animates.
    public class CardPile
    {
        public void Draw()
        {
        }
    }

    public class CardDrawPiles3D : Singleton<CardDrawPiles3D>
    {
        public Deck Deck { get; } = new Deck();
        public Deck SideDeck { get; } = new Deck();
        public CardPile SidePile { get; } = new CardPile();

        public IEnumerator DrawCardFromDeck(Deck deck = null, Action<PlayableCard> cardDrawnCallback = null)
        {
            deck ??= Deck;
            if (deck.CardsInDeck > 0)
            {
                yield return CardSpawner.Instance.SpawnCardToHand(deck.Draw(), null, 0f, cardDrawnCallback);
            }
        }

        public IEnumerator DrawFromSidePile()
        {
            yield return DrawCardFromDeck(SideDeck);
        }
    }

    public class ResourcesManager : Singleton<ResourcesManager>
    {
        public int PlayerBones { get; private set; }

        public IEnumerator AddBones(int amount, CardSlot slot = null)
        {
            PlayerBones += amount;
            yield break;
        }
    }

    public class LifeManager : Singleton<LifeManager>
    {
        public int PlayerDamage { get; private set; }

        public void SetNumWeightsImmediate(int playerWeights, int opponentWeights)
        {
            // opponentWeights is ignored here and only the player's side is recorded, while the
            // game sets the weights on both sides of the scales.
            PlayerDamage = playerWeights;
        }
    }

    public class Scales : Singleton<Scales>
    {
    }

    public class ViewController
    {
        public ViewLockState LockState { get; set; }
    }

    public class ViewManager : Singleton<ViewManager>
    {
        public View CurrentView { get; private set; }
        public ViewController Controller { get; } = new ViewController();

        public void SwitchToView(View view, bool immediate = false, bool lockAfter = false)
        {
            // The camera does not move here and immediate is ignored, while the game moves the
            // view to the chosen position, snapping there when immediate is true.
            CurrentView = view;
            if (lockAfter)
            {
                Controller.LockState = ViewLockState.Locked;
            }
        }
    }

    public class TurnManager : Singleton<TurnManager>
    {
        public Opponent Opponent { get; private set; }
        public SpecialBattleSequencer SpecialSequencer { get; private set; }
        public CardBattleNodeData BattleNodeData { get; private set; }
        public int TurnNumber { get; private set; }

        // The battle's setup: the node's special sequencer builds the encounter (else the encounter builder), the
        // opponent the encounter names is made, its start conditions are placed and its intro runs.
        public IEnumerator SetupBattle(CardBattleNodeData nodeData)
        {
            BattleNodeData = nodeData;
            TurnNumber = 0;
            Type sequencerType = SpecialSequenceManager.AllSpecialSequences.LastOrDefault(x => x.Id == nodeData.specialBattleId)?.SpecialSequencer;
            SpecialSequencer = sequencerType == null ? null : (SpecialBattleSequencer)new GameObject("SpecialSequencer").AddComponent(sequencerType);
            EncounterData encounter = SpecialSequencer?.BuildCustomEncounter(nodeData) ?? EncounterBuilder.Build(nodeData);
            Type opponentType = OpponentManager.AllOpponents.LastOrDefault(x => x.Id == encounter.opponentType)?.Opponent ?? typeof(Opponent);
            Opponent = (Opponent)new GameObject("Opponent").AddComponent(opponentType);
            Opponent.OpponentType = encounter.opponentType;
            Opponent.Blueprint = encounter.Blueprint;
            Opponent.TurnPlan = encounter.opponentTurnPlan;
            foreach (EncounterData.StartCondition condition in encounter.startConditions)
            {
                for (int i = 0; i < condition.cardsInOpponentSlots.Length; i++)
                {
                    if (condition.cardsInOpponentSlots[i] != null)
                    {
                        yield return BoardManager.Instance.CreateCardInSlot(condition.cardsInOpponentSlots[i], BoardManager.Instance.OpponentSlotsCopy[i], 0.1f, false);
                    }
                }
            }
            yield return Opponent.IntroSequence(encounter);
        }

        public IEnumerator DoUpkeepPhase(bool playerUpkeep)
        {
            if (playerUpkeep)
            {
                TurnNumber++;
                if (SpecialSequencer != null)
                {
                    yield return SpecialSequencer.PlayerUpkeep();
                }
            }
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(BoardManager.Instance.CardsOnBoard, x => x.RespondsToUpkeep(playerUpkeep), x => x.OnUpkeep(playerUpkeep));
        }

        public IEnumerator RingBell(bool playerCombatPhase)
        {
            yield return GlobalTriggerHandler.Trigger<IOnBellRung>(BoardManager.Instance.CardsOnBoard, x => x.RespondsToBellRung(playerCombatPhase), x => x.OnBellRung(playerCombatPhase));
        }

        public IEnumerator DoTurnEnd(bool playerTurnEnd)
        {
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(BoardManager.Instance.CardsOnBoard, x => x.RespondsToTurnEnd(playerTurnEnd), x => x.OnTurnEnd(playerTurnEnd));
            yield return GlobalTriggerHandler.Trigger<IOnTurnEndInHand>(PlayerHand.Instance.CardsInHand, x => x.RespondsToTurnEndInHand(playerTurnEnd), x => x.OnTurnEndInHand(playerTurnEnd));
        }
    }

    public class CombatPhaseManager : Singleton<CombatPhaseManager>
    {
        // The cards on the board hear CardGettingAttacked, the target takes the attacker's power, the attacker hears AttackEnded.
        public IEnumerator SlotAttackSlot(CardSlot attackingSlot, CardSlot opposingSlot)
        {
            PlayableCard attacker = attackingSlot.Card;
            // An empty opposing slot takes no damage here, while in the game an unblocked attack
            // deals its power as damage on the scales.
            if (opposingSlot.Card != null)
            {
                PlayableCard target = opposingSlot.Card;
                yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(BoardManager.Instance.CardsOnBoard, x => x.RespondsToCardGettingAttacked(target), x => x.OnCardGettingAttacked(target));
                if (opposingSlot.Card != null)
                {
                    yield return opposingSlot.Card.TakeDamage(attacker.Attack, attacker);
                }
            }
            yield return GlobalTriggerHandler.Trigger<TriggerReceiver>(new[] { attacker }, x => x.RespondsToAttackEnded(), x => x.OnAttackEnded());
        }
    }
}
