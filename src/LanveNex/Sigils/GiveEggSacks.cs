/*
 * Registers Egg Sacks, usable by either side. Before the death animation of a non-sacrifice death,
 * it records which side the card was on and collects up to four sigils from its temporary
 * modifications, leaving out Egg Sacks. When the card then dies with a killer, a Spiderling (or a
 * Parasitic Spider for opponent cards) carrying those sigils is created on every empty slot of
 * that side.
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
        public class GiveEggSacks : AbilityBehaviour
        {
            /// <summary>
            /// This is filled in OnPreDeathAnimation and read in OnDie, so the pre-death trigger
            /// has to run first.
            /// </summary>
            List<Ability> abilityList;
            /// <summary>
            /// OnDie picks both the side and the spider card from this value, which was recorded
            /// before death.
            /// </summary>
            public bool wasOpponentCard;

            public static Ability ability;
            public override Ability Ability => ability;

            static GiveEggSacks()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Egg Sacks",
                    "When [creature] perishes, Spiderlings are created on the owner's empty spaces.",
                    typeof(GiveEggSacks), Tools.LoadTexture("ability_eggSack")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 4;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToPreDeathAnimation(bool wasSacrifice)
            {
                return !wasSacrifice;
            }

            public override IEnumerator OnPreDeathAnimation(bool wasSacrifice)
            {
                wasOpponentCard = Card.OpponentCard;

                List<Ability> abilities = new List<Ability>();

                // Only temporary modifications are read, so sigils printed on the base card are
                // not carried over.
                foreach (CardModificationInfo mod in base.Card.TemporaryMods)
                {
                    abilities.AddRange(mod.abilities);
                }

                // Removing this sigil keeps the spawned spiders from carrying Egg Sacks
                // themselves.
                abilities.RemoveAll(x => x == Ability);

                // This caps the list at four. With six entries, RemoveRange(3, 2) drops positions
                // 3 and 4, leaving the first three and the last.
                if (abilities.Count > 4)
                    abilities.RemoveRange(3, abilities.Count - 4);

                abilityList = abilities;

                yield break;
            }

            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return killer != null;
            }

            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                CardInfo spiderling = wasOpponentCard ? CardLoader.GetCardByName("dordeBex_Parasitic Spider") : CardLoader.GetCardByName("dordeBex_Spiderling");

                // The mod is flagged fromCardMerge and added to the looked-up CardInfo's Mods
                // list. The same info is used for every slot filled below.
                if (abilityList.Count > 0)
                    spiderling.Mods.Add(new CardModificationInfo() { abilities = abilityList, fromCardMerge = true });

                // Slot copies are walked in order and only empty slots get a spider, so a side
                // with two empty slots gets two.
                foreach (CardSlot slot in wasOpponentCard ? Singleton<BoardManager>.Instance.OpponentSlotsCopy : Singleton<BoardManager>.Instance.PlayerSlotsCopy)
                {
                    if (slot.Card == null)
                        yield return Singleton<BoardManager>.Instance.CreateCardInSlot(spiderling, slot, 0.15f, true);
                }

                yield return base.LearnAbility(0f);
            }
        }
    }
}
