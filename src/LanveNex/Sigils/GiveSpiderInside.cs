/*
 * Registers Spider's Host, usable by either side. When its card dies and a killer card is known, a
 * Spiderling looked up by name is created after a short pause in the slot the dead card occupied.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveSpiderInside : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveSpiderInside()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Spider's Host",
                    "When [creature] perishes, a spiderling crawls out.",
                    typeof(GiveSpiderInside), Tools.LoadTexture("ability_spiderhost")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 2;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                // A null killer means no spiderling is created.
                return killer != null;
            }

            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                yield return base.PreSuccessfulTriggerSequence();

                yield return new WaitForSeconds(0.3f);
                // Card.Slot is still read after death, and the spiderling is created in that slot.
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(CardLoader.GetCardByName("dordeBex_Spiderling"), Card.Slot, 0.15f, true);

                yield return base.LearnAbility(0.5f);
            }
        }
    }
}
