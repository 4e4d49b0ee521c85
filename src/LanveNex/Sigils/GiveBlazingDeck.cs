/*
 * Registers Blazing Deck. At the start of its owner's turn it draws one card through the
 * SigilEffectsBase DrawCard helper, with DrawAbility naming Fleeting as the ability that helper
 * works with.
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
        public class GiveBlazingDeck : SigilEffectsBase
        {
            public static Ability ability;
            public override Ability Ability => ability;

            protected override Ability DrawAbility => GiveFleeting.ability;

            static GiveBlazingDeck()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Blazing Deck",
                    "At the start of the owner's turn, [creature] will draw 1 card from your deck with Fleeting.",
                    typeof(GiveBlazingDeck), Tools.LoadTexture("ability_burningdeck")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 4;
                ability = info.ability;
            }

            public override bool RespondsToUpkeep(bool playerUpkeep)
            {
                // This fires only on the owner's upkeep. For a player card (OpponentCard false) on
                // the player's upkeep (true), false == true is false, negated to true. The same
                // card on the opponent's upkeep gives false.
                return !(base.Card.OpponentCard == playerUpkeep);
            }

            public override IEnumerator OnUpkeep(bool playerUpkeep)
            {
                yield return base.PreSuccessfulTriggerSequence();

                yield return base.DrawCard(true);

                yield return base.LearnAbility(0.5f);
            }
        }
    }
}
