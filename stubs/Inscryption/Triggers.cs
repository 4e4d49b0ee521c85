// Stand-in for the game's trigger receivers (the base of every sigil and special ability) and the game's own
// strafe sigils, which the mod's Squirrel Swarm builds on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DiskCardGame
{
    public abstract class TriggerReceiver : ManagedBehaviour
    {
        public virtual bool RespondsToResolveOnBoard() => false;
        public virtual IEnumerator OnResolveOnBoard()
        {
            yield break;
        }

        public virtual bool RespondsToPlayFromHand() => false;
        public virtual IEnumerator OnPlayFromHand()
        {
            yield break;
        }

        public virtual bool RespondsToDrawn() => false;
        public virtual IEnumerator OnDrawn()
        {
            yield break;
        }

        public virtual bool RespondsToOtherCardDrawn(PlayableCard card) => false;
        public virtual IEnumerator OnOtherCardDrawn(PlayableCard card)
        {
            yield break;
        }

        public virtual bool RespondsToPreDeathAnimation(bool wasSacrifice) => false;
        public virtual IEnumerator OnPreDeathAnimation(bool wasSacrifice)
        {
            yield break;
        }

        public virtual bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => false;
        public virtual IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
        {
            yield break;
        }

        public virtual bool RespondsToTakeDamage(PlayableCard source) => false;
        public virtual IEnumerator OnTakeDamage(PlayableCard source)
        {
            yield break;
        }

        public virtual bool RespondsToDealDamage(int amount, PlayableCard target) => false;
        public virtual IEnumerator OnDealDamage(int amount, PlayableCard target)
        {
            yield break;
        }

        public virtual bool RespondsToCardGettingAttacked(PlayableCard card) => false;
        public virtual IEnumerator OnCardGettingAttacked(PlayableCard card)
        {
            yield break;
        }

        public virtual bool RespondsToAttackEnded() => false;
        public virtual IEnumerator OnAttackEnded()
        {
            yield break;
        }

        public virtual bool RespondsToUpkeep(bool playerUpkeep) => false;
        public virtual IEnumerator OnUpkeep(bool playerUpkeep)
        {
            yield break;
        }

        public virtual bool RespondsToTurnEnd(bool playerTurnEnd) => false;
        public virtual IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            yield break;
        }
    }

    public static class GlobalTriggerHandler
    {
        // Raises a trigger on every receiver of type T that the cards carry and that responds.
        public static IEnumerator Trigger<T>(IEnumerable<PlayableCard> cards, Func<T, bool> respondsTo, Func<T, IEnumerator> trigger)
        {
            foreach (PlayableCard card in cards.ToList())
            {
                foreach (T receiver in card.gameObject.GetComponents<T>())
                {
                    if (respondsTo(receiver))
                    {
                        yield return trigger(receiver);
                    }
                }
            }
        }
    }

    public abstract class AbilityBehaviour : TriggerReceiver
    {
        public abstract Ability Ability { get; }
        public PlayableCard Card => GetComponent<PlayableCard>();

        public virtual IEnumerator PreSuccessfulTriggerSequence()
        {
            yield break;
        }

        /// <summary>
        /// The body is empty in this stub, so a sigil is never recorded as learned. In the game,
        /// LearnAbility marks the ability as learned in the player's progression data the first
        /// time it triggers.
        /// </summary>
        public IEnumerator LearnAbility(float delay = 0f)
        {
            yield break;
        }

        public int GetRandomSeed()
        {
            return SaveManager.SaveFile.GetCurrentRandomSeed() + TurnManager.Instance.TurnNumber;
        }
    }

    public class SpecialCardBehaviour : TriggerReceiver
    {
        public PlayableCard PlayableCard => GetComponent<PlayableCard>();
    }

    public abstract class VariableStatBehaviour : SpecialCardBehaviour
    {
        public abstract SpecialStatIcon IconType { get; }

        public abstract int[] GetStatValues();
    }

    public abstract class DrawCreatedCard : AbilityBehaviour
    {
        public abstract CardInfo CardToDraw { get; }

        public IEnumerator CreateDrawnCard()
        {
            yield return CardSpawner.Instance.SpawnCardToHand(CardToDraw);
        }
    }

    public class Strafe : AbilityBehaviour
    {
        protected bool movingLeft;

        public override Ability Ability => Ability.Strafe;

        public override bool RespondsToTurnEnd(bool playerTurnEnd)
        {
            return Card.OpponentCard != playerTurnEnd;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            yield return DoStrafe(BoardManager.Instance.GetAdjacent(Card.Slot, true), BoardManager.Instance.GetAdjacent(Card.Slot, false));
        }

        protected virtual bool CanMoveTo(CardSlot slot)
        {
            return slot != null && slot.Card == null;
        }

        protected virtual IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
        {
            if (movingLeft && !CanMoveTo(toLeft))
            {
                movingLeft = false;
            }
            if (!movingLeft && !CanMoveTo(toRight))
            {
                movingLeft = true;
            }
            CardSlot destination = movingLeft ? toLeft : toRight;
            if (CanMoveTo(destination))
            {
                CardSlot oldSlot = Card.Slot;
                yield return MakeRoom(destination);
                yield return BoardManager.Instance.AssignCardToSlot(Card, destination);
                yield return PostSuccessfulMoveSequence(oldSlot);
                yield return LearnAbility();
            }
        }

        protected virtual IEnumerator MakeRoom(CardSlot destination)
        {
            yield break;
        }

        public virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
        {
            yield break;
        }
    }

    // Strafe that pushes the cards in the way along, when there is room at the end of the row.
    public class StrafePush : Strafe
    {
        public override Ability Ability => Ability.StrafePush;

        private List<CardSlot> Row(CardSlot from)
        {
            List<CardSlot> row = new List<CardSlot>();
            bool left = from.Index < Card.Slot.Index;
            for (CardSlot slot = from; slot != null; slot = BoardManager.Instance.GetAdjacent(slot, left))
            {
                row.Add(slot);
                if (slot.Card == null)
                {
                    return row;
                }
            }
            return null;
        }

        protected override bool CanMoveTo(CardSlot slot)
        {
            return slot != null && Row(slot) != null;
        }

        protected override IEnumerator MakeRoom(CardSlot destination)
        {
            List<CardSlot> row = Row(destination);
            for (int i = row.Count - 1; i > 0; i--)
            {
                yield return BoardManager.Instance.AssignCardToSlot(row[i - 1].Card, row[i]);
            }
        }

        public IEnumerable<CardModificationInfo> GetNonDefaultModsFromSelf(Ability excluded)
        {
            return Card.TemporaryMods.Where(x => x.abilities.Count > 0 && !x.abilities.Contains(excluded)).Select(x => x.Clone());
        }
    }
}
