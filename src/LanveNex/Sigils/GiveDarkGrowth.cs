/*
 * Registers Dark Growth, usable by either side. Just before its card's death animation, the cards
 * in the adjacent slots and the opposing slot each get a temporary +1 power, -1 health
 * modification. Any card left at 0 health or less dies with this card named as the killer.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveDarkGrowth : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveDarkGrowth()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Dark Growth",
                    "When [creature] perishes, adjacent and opposing cards gain 1 power and lose 1 health.",
                    typeof(GiveDarkGrowth), Tools.LoadTexture("ability_darkGrowth")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToPreDeathAnimation(bool wasSacrifice)
            {
                return true;
            }

            public override IEnumerator OnPreDeathAnimation(bool wasSacrifice)
            {
                yield return base.PreSuccessfulTriggerSequence();

                // One modification object is built once and applied to every affected card.
                CardModificationInfo mod = new(1, -1);

                // The adjacent slots are on this card's side. The opposing slot is appended so it
                // is handled in the same pass.
                List<CardSlot> slots = Singleton<BoardManager>.Instance.GetAdjacentSlots(Card.Slot);
                slots.Add(Card.Slot.opposingSlot);

                foreach (CardSlot slot in slots)
                {
                    if (slot.Card != null)
                    {
                        slot.Card.slot.Card.AddTemporaryMod(mod);

                        // Example: a 2/1 neighbour becomes 3/0 and is killed at once.
                        if (slot.Card.Health <= 0)
                        {
                            // This card is passed as the killer, so death triggers that read the
                            // killer see it.
                            yield return slot.Card.Die(false, Card, true);
                        }
                    }
                }

                yield return base.LearnAbility(0f);
            }
        }
    }
}
