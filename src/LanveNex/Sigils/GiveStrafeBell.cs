/*
 * Registers Scuttler, usable by either side. When the combat bell rings for its owner's combat
 * phase, the card tries to move one slot in its current direction, turning around if that way is
 * blocked. The direction is kept in movingLeft between rings and shown by flipping the sigil. A
 * successful move calls PostSuccessfulMoveSequence, which subclasses can override, and only then
 * plays the trigger and learn steps.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveStrafeBell : AbilityBehaviour, IOnBellRung
        {
            /// <summary>
            /// This starts false, so the first ring tries the right-hand slot. It is kept on the
            /// instance, so the card keeps going the same way until it is blocked.
            /// </summary>
            protected bool movingLeft;

            public static Ability ability;
            public override Ability Ability => ability;

            static GiveStrafeBell()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Scuttler",
                    "At the start of battle, [creature] will move in the direction inscribed in the sigil.",
                    typeof(GiveStrafeBell), Tools.LoadTexture("ability_strafebell")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 0;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public bool RespondsToBellRung(bool playerCombatPhase)
            {
                // This fires on the owner's combat phase. An opponent card (true) responds when
                // playerCombatPhase is false.
                return base.Card != null && base.Card.OpponentCard != playerCombatPhase;
            }

            public IEnumerator OnBellRung(bool playerCombatPhase)
            {
                // The neighbours are read before the view switch and pause, then passed to
                // DoStrafe.
                CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, true);
                CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, false);

                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.25f);

                yield return DoStrafe(toLeft, toRight);
            }

            protected virtual IEnumerator DoStrafe(CardSlot toLeft, CardSlot toRight)
            {
                bool toLeftValid = toLeft != null && toLeft.Card == null;
                bool toRightValid = toRight != null && toRight.Card == null;

                // Moving left with the left blocked switches to right, and moving right with the
                // right blocked switches to left. With both blocked, the first check sets false
                // and the second sets true, so the card ends up facing left without moving.
                if (this.movingLeft && !toLeftValid)
                    this.movingLeft = false;

                if (!this.movingLeft && !toRightValid)
                    this.movingLeft = true;

                CardSlot destination = this.movingLeft ? toLeft : toRight;
                bool destinationValid = this.movingLeft ? toLeftValid : toRightValid;

                // MoveToSlot always updates the sigil and portrait flip, even when the move fails.
                yield return MoveToSlot(destination, destinationValid);

                if (destination != null && destinationValid)
                {
                    yield return PreSuccessfulTriggerSequence();
                    yield return LearnAbility(0f);
                }
            }

            protected IEnumerator MoveToSlot(CardSlot destination, bool destinationValid)
            {
                // The sigil's flipped state mirrors movingLeft. The portrait flips only when
                // moving left and the card's info sets flipPortraitForStrafe.
                this.Card.RenderInfo.SetAbilityFlipped(Ability, movingLeft);
                this.Card.RenderInfo.flippedPortrait = (movingLeft && Card.Info.flipPortraitForStrafe);
                this.Card.RenderCard();

                if (destination != null && destinationValid)
                {
                    CardSlot oldSlot = base.Card.Slot;

                    yield return Singleton<BoardManager>.Instance.AssignCardToSlot(base.Card, destination, 0.1f, null, true);

                    yield return PostSuccessfulMoveSequence(oldSlot);
                    yield return new WaitForSeconds(0.25f);
                }
                else
                {
                    // A blocked move shows a strong negation animation instead.
                    Card.Anim.StrongNegationEffect();
                    yield return new WaitForSeconds(0.15f);
                }
            }

            protected virtual IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
            {
                // A card named Snelk that leaves its old slot empty fills it with a Snelk_Neck
                // card. Other cards leave the slot empty.
                if (Card.Info.name == "Snelk" && oldSlot.Card == null)
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("Snelk_Neck"),
                        oldSlot, 0.1f, true);
            }
        }
    }
}
