/*
 * Registers Recursive. When a player-owned card with it is about to play its death animation, or
 * when the card is discarded, a copy of its CardInfo is added to the deck through the
 * SigilEffectsBase helper CreateCardInDeck. A light negation animation follows.
 */
using BittysSigils.Sigils;
using BittysSigils.Triggers;
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveRecursive : SigilEffectsBase, IOnDiscard
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveRecursive()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Recursive",
                    "When [creature] perishes or is discarded, a copy of it is created in your deck.",
                    typeof(GiveRecursive), Tools.LoadTexture("ability_recursive")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 2;
                ability = info.ability;
            }

            public override bool RespondsToPreDeathAnimation(bool wasSacrifice)
            {
                // Opponent cards never respond at death, while the discard path below has no owner
                // check.
                return Card.IsPlayerCard();
            }

            public override IEnumerator OnPreDeathAnimation(bool wasSacrifice)
            {
                yield return base.PreSuccessfulTriggerSequence();

                // Card.Info is passed as it stands, and the false argument goes to the helper
                // unchanged.
                CreateCardInDeck(Card.Info, false);
                Card.Anim.LightNegationEffect();

                yield return base.LearnAbility(0f);
            }

            public bool RespondsToThisDiscard(PlayableCard card)
            {
                // Any discard of this card triggers the copy.
                return true;
            }

            public IEnumerator OnThisDiscard(PlayableCard card)
            {
                yield return base.PreSuccessfulTriggerSequence();

                CreateCardInDeck(Card.Info, false);
                Card.Anim.LightNegationEffect();

                yield return base.LearnAbility(0f);
            }
        }
    }
}
