// Replacement for Bitty's Sigils (calnerio.inscryption.sigils), written from this mod's calls: the sigil base
// with its draw, discard, stat-swap and deck helpers, the discard triggers, and the sigils whose ids the mod uses.
using System.Collections;
using System.Linq;
using BepInEx;
using BittysSigils.Triggers;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;

namespace BittysSigils
{
    [BepInPlugin("calnerio.inscryption.sigils", "Bitty's Sigils", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class BittysSigilsPlugin : BaseUnityPlugin
    {
    }
}

namespace BittysSigils.Triggers
{
    public interface IOnDiscard
    {
        bool RespondsToThisDiscard(PlayableCard card);
        IEnumerator OnThisDiscard(PlayableCard card);
    }

    public interface IOnOtherDiscard
    {
        bool RespondsToOtherDiscard(PlayableCard card);
        IEnumerator OnOtherDiscard(PlayableCard card);
    }
}

namespace BittysSigils.Sigils
{
    public abstract class SigilEffectsBase : AbilityBehaviour
    {
        private bool drawArmed;

        // The ability a card drawn by this sigil's trigger gains (none by default).
        protected virtual Ability DrawAbility => Ability.None;

        public override IEnumerator PreSuccessfulTriggerSequence()
        {
            drawArmed = DrawAbility != Ability.None;
            yield return base.PreSuccessfulTriggerSequence();
        }

        public override bool RespondsToOtherCardDrawn(PlayableCard card)
        {
            return drawArmed;
        }

        public override IEnumerator OnOtherCardDrawn(PlayableCard card)
        {
            drawArmed = false;
            card.AddTemporaryMod(new CardModificationInfo(DrawAbility));
            yield break;
        }

        public IEnumerator DrawCard(bool withDrawAbility)
        {
            drawArmed = withDrawAbility && DrawAbility != Ability.None;
            yield return CardDrawPiles3D.Instance.DrawCardFromDeck();
            drawArmed = false;
        }

        // The card leaves the hand: it hears its own discard, then the cards on the board and in hand hear it.
        public IEnumerator DiscardCard(PlayableCard card)
        {
            PlayerHand.Instance.RemoveCardFromHand(card);
            yield return GlobalTriggerHandler.Trigger<IOnDiscard>(new[] { card }, x => x.RespondsToThisDiscard(card), x => x.OnThisDiscard(card));
            yield return GlobalTriggerHandler.Trigger<IOnOtherDiscard>(BoardManager.Instance.CardsOnBoard.Concat(PlayerHand.Instance.CardsInHand), x => x.RespondsToOtherDiscard(card), x => x.OnOtherDiscard(card));
        }

        // Power and health trade places, and stay so; a card left with no health dies.
        public IEnumerator SwapStats(PlayableCard card)
        {
            int attack = card.Attack;
            int health = card.Health;
            card.AddTemporaryMod(new CardModificationInfo(health - attack, attack - health));
            if (card.Health <= 0)
            {
                yield return card.Die(false);
            }
        }

        public void CreateCardInDeck(CardInfo info, bool toRunDeck)
        {
            CardDrawPiles3D.Instance.Deck.AddCard(CardLoader.Clone(info));
            if (toRunDeck)
            {
                SaveManager.SaveFile.CurrentDeck.Add(CardLoader.Clone(info));
            }
        }
    }

    public class GiveFleeting : SigilEffectsBase, IOnTurnEndInHand
    {
        public static Ability ability;
        public override Ability Ability => ability;

        static GiveFleeting()
        {
            ability = AbilityManager.New("calnerio.inscryption.sigils", "Fleeting", "When [creature] is in your hand at the end of your turn, it is discarded.", typeof(GiveFleeting), null).ability;
        }

        public bool RespondsToTurnEndInHand(bool playerTurn)
        {
            return playerTurn && PlayerHand.Instance.CardsInHand.Contains(Card);
        }

        public IEnumerator OnTurnEndInHand(bool playerTurn)
        {
            yield return DiscardCard(Card);
        }
    }

    public class GiveFleetingDraw : SigilEffectsBase
    {
        public static Ability ability;
        public override Ability Ability => ability;

        protected override Ability DrawAbility => GiveFleeting.ability;

        static GiveFleetingDraw()
        {
            ability = AbilityManager.New("calnerio.inscryption.sigils", "Fleeting Draw", "When [creature] is played, draw a card with Fleeting.", typeof(GiveFleetingDraw), null).ability;
        }

        public override bool RespondsToResolveOnBoard()
        {
            return !Card.OpponentCard;
        }

        public override IEnumerator OnResolveOnBoard()
        {
            yield return DrawCard(true);
        }
    }

    // The game's strafe (its turn-end trigger and its turning back), moving to the nearest open space over the cards in the way.
    public class GiveStrafeJump : Strafe
    {
        public static Ability ability;
        public override Ability Ability => ability;

        static GiveStrafeJump()
        {
            ability = AbilityManager.New("calnerio.inscryption.sigils", "Strafe Jump", "At the end of the owner's turn, [creature] will jump in the direction inscribed in the sigil.", typeof(GiveStrafeJump), null).ability;
        }

        public override IEnumerator OnTurnEnd(bool playerTurnEnd)
        {
            yield return DoStrafe(NearestOpenSlot(true), NearestOpenSlot(false));
        }

        private CardSlot NearestOpenSlot(bool left)
        {
            CardSlot slot = BoardManager.Instance.GetAdjacent(Card.Slot, left);
            while (slot != null && slot.Card != null)
            {
                slot = BoardManager.Instance.GetAdjacent(slot, left);
            }
            return slot;
        }
    }
}
