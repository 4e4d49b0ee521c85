/*
 * Registers Flip Attack, usable by either side. After each attack by its card ends, it calls the
 * SigilEffectsBase helper SwapStats on that card, between the trigger sequence and the learn step.
 */
using BittysSigils.Sigils;
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveFlipAttack : SigilEffectsBase
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveFlipAttack()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Flip Attack",
                    "When [creature] attacks, swap its Power and Health.",
                    typeof(GiveFlipAttack), Tools.LoadTexture("ability_flipAttack")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToAttackEnded()
            {
                // There is no check on whether the attack hit or whom it hit, so every attack end
                // runs the helper.
                return true;
            }

            public override IEnumerator OnAttackEnded()
            {
                yield return PreSuccessfulTriggerSequence();
                yield return SwapStats(Card);
                yield return LearnAbility();
            }
        }
    }
}
