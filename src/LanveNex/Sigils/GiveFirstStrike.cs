/*
 * Registers First Strike. When its card resolves, it plays a strong negation animation, waits, and
 * deals 1 damage to the opposing card if there is one, naming itself as the source.
 * flipYIfOpponent flips the icon on opponent cards.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;
using static DiskCardGame.CardModificationInfo;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveFirstStrike : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveFirstStrike()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "First Strike",
                    "When [creature] is played, deal a single damage point to the opposing card.",
                    typeof(GiveFirstStrike), Tools.LoadTexture("ability_firststrike")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 2;
                info.flipYIfOpponent = true;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }

            public override IEnumerator OnResolveOnBoard()
            {
                yield return base.PreSuccessfulTriggerSequence();

                // The animation and pause play even when no card is opposite, so the trigger looks
                // the same either way.
                Card.Anim.StrongNegationEffect();
                yield return new WaitForSeconds(0.55f);

                PlayableCard opposing = Card.OpposingCard();

                // Because this card is the source, damage triggers on the target that require a
                // source, such as Inflamed, do respond.
                if (opposing != null)
                    yield return opposing.TakeDamage(1, Card);

                yield return base.LearnAbility(0.4f);
            }
        }
    }
}
