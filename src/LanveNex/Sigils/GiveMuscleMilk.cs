/*
 * Registers Muscle Milk on the PlaceAboveKillSelf base from InscryptionMod.Abilities. When the
 * base reports a placement on another card, the card passed as mergeCard gets a temporary +1
 * power, -1 health modification. The base's pre-death step for the placement is replaced with one
 * that does nothing.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionMod.Abilities;
using static DiskCardGame.CardModificationInfo;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveMuscleMilk : PlaceAboveKillSelf
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveMuscleMilk()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Muscle Milk",
                    "[creature] may be played on other cards. When [creature] is played on another card, it gains 1 power and loses 1 health.",
                    typeof(GiveMuscleMilk), Tools.LoadTexture("ability_muscleMilk")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 4;
                ability = info.ability;
            }

            public override IEnumerator OnPreCreaturePlaceAbove(PlayableCard mergeCard)
            {
                yield return base.PreSuccessfulTriggerSequence();

                // Example: a 2/3 mergeCard becomes 3/2.
                mergeCard.AddTemporaryMod(new CardModificationInfo()
                {
                    attackAdjustment = 1,
                    healthAdjustment = -1,
                });

                yield return LearnAbility(0.5f);
            }

            public override IEnumerator OnPrePlaceAboveDeath(PlayableCard mergeCard)
            {
                // This empty override means no work happens at this point of the placement.
                yield break;
            }
        }
    }
}
