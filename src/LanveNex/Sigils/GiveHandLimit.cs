/*
 * Registers Hand Limit, which trims the player's hand at the end of the player's turn. It works
 * whether its card is in the hand (through IOnTurnEndInHand) or on the board (through the normal
 * turn-end trigger). Both paths run ApplyHandLimit, which discards the oldest card, at index 0,
 * until four or fewer remain or a stop condition holds.
 */
using BittysSigils.Sigils;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveHandLimit : SigilEffectsBase, IOnTurnEndInHand
        {
            public static Ability ability;
            public override Ability Ability => ability;

            /// <summary>
            /// This bounds the loop below. The counter starts at 0 and the test is &lt;=, so at
            /// most five cards are discarded per call.
            /// </summary>
            private readonly int MAX_REPEATS = 4;
            /// <summary>
            /// This is a per-call counter, reset to 0 at the end of ApplyHandLimit so the next turn
            /// starts fresh.
            /// </summary>
            private int discardRepeats = 0;

            static GiveHandLimit()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Hand Limit",
                    "At the end of each turn [creature] is in your hand or on the board, discard your oldest card until you have 4 or less cards in your hand, or the oldest card has this sigil.",
                    typeof(GiveHandLimit), Tools.LoadTexture("ability_handlimit")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = -2;
                ability = info.ability;
            }

            public bool RespondsToTurnEndInHand(bool playerTurn)
            {
                // Only the player's turn end counts. Opponent turn ends are ignored on both paths.
                return playerTurn;
            }

            public IEnumerator OnTurnEndInHand(bool playerTurn)
            {
                yield return ApplyHandLimit();
            }

            public override bool RespondsToTurnEnd(bool playerTurn)
            {
                return playerTurn;
            }

            public override IEnumerator OnTurnEnd(bool playerTurnEnd)
            {
                yield return ApplyHandLimit();
            }

            public IEnumerator ApplyHandLimit()
            {
                yield return base.PreSuccessfulTriggerSequence();

                // Example: with seven cards, none carrying this sigil, and no Discard Shield on
                // the board, three discards happen and four cards remain.
                while (Singleton<PlayerHand>.Instance.CardsInHand.Count > 4 && discardRepeats <= MAX_REPEATS)
                {
                    // The loop stops if the oldest card carries Hand Limit itself, or if any card
                    // on the board, on either side, has Discard Shield.
                    if (Singleton<PlayerHand>.Instance.cardsInHand != null && Singleton<PlayerHand>.Instance.cardsInHand[0] != null
                        && !Singleton<PlayerHand>.Instance.CardsInHand[0].HasAbility(ability)
                        && !Singleton<BoardManager>.Instance.CardsOnBoard.Where(x => x.HasAbility(GiveDiscardShield.ability)).Any())
                    {
                        discardRepeats++;
                        // Index 0 is read again on each pass, so after a discard the next oldest
                        // card is the one tested.
                        yield return base.DiscardCard(Singleton<PlayerHand>.Instance.CardsInHand[0]);
                        yield return new WaitForSeconds(0.25f);
                    }
                    else
                        break;
                }

                discardRepeats = 0;
                yield return base.LearnAbility(0.5f);
            }
        }
    }
}
