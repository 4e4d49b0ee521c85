/*
 * Registers Discard Shield. When its card resolves, each card in the hand gets a temporary
 * modification that negates Fleeting from BittysSigils, and each other card drawn afterwards gets
 * the same modification. Hand Limit also looks for this ability on the board and stops discarding
 * while it is present.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveDiscardShield : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveDiscardShield()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Discard Shield",
                    "When [creature] is played, all cards in your hand have Fleeting removed from them. When a card is drawn, Fleeting is removed from it.",
                    typeof(GiveDiscardShield), Tools.LoadTexture("ability_discardshield")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 1;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }

            public override IEnumerator OnResolveOnBoard()
            {
                yield return base.PreSuccessfulTriggerSequence();

                foreach (PlayableCard handCard in Singleton<PlayerHand>.Instance.CardsInHand)
                {
                    // A fresh CardModificationInfo is made for each card, so no two cards share
                    // one modification object.
                    handCard.AddTemporaryMod(new CardModificationInfo()
                    {
                        negateAbilities = new System.Collections.Generic.List<Ability>() { BittysSigils.Sigils.GiveFleeting.ability }
                    });

                    // RenderCard refreshes the card face so it shows the new modification.
                    handCard.RenderCard();
                }

                yield return base.LearnAbility(0.5f);
            }

            public override bool RespondsToOtherCardDrawn(PlayableCard card)
            {
                // This responds to every draw without checking the drawn card, so each draw
                // replays the trigger sequence and learn pause.
                return true;
            }

            public override IEnumerator OnOtherCardDrawn(PlayableCard card)
            {
                yield return base.PreSuccessfulTriggerSequence();

                card.AddTemporaryMod(new CardModificationInfo()
                {
                    negateAbilities = new System.Collections.Generic.List<Ability>() { BittysSigils.Sigils.GiveFleeting.ability }
                });

                card.RenderCard();

                yield return base.LearnAbility(0.5f);
            }
        }
    }
}
