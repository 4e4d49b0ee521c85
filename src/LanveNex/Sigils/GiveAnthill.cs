/*
 * Registers the Anthill sigil. While its card is on the board, each discard of another card
 * creates a Fire Ant in its owner's hand. The card to hand out comes from CardToDraw, which the
 * DrawCreatedCard base reads when CreateDrawnCard runs.
 */
using BittysSigils.Triggers;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;
using System.Collections;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveAnthill : DrawCreatedCard, IOnOtherDiscard
        {
            public static Ability ability;
            public override Ability Ability => ability;

            /// <summary>
            /// The card is looked up by name each time this property is read.
            /// </summary>
            public override CardInfo CardToDraw => CardLoader.GetCardByName("dordeBex_Fire Ant");

            static GiveAnthill()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Anthill",
                    "When a card is discarded while [creature] is on the board, create a Fire Ant in your hand.",
                    typeof(GiveAnthill), Tools.LoadTexture("ability_anthill")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 2;
                ability = info.ability;
            }

            public bool RespondsToOtherDiscard(PlayableCard card)
            {
                // Only the board check gates the effect. The discarded card itself is never
                // inspected, so any discard counts.
                return Card.OnBoard;
            }

            public IEnumerator OnOtherDiscard(PlayableCard card)
            {
                yield return base.PreSuccessfulTriggerSequence();

                yield return CreateDrawnCard();

                yield return base.LearnAbility(0.4f);
            }
        }
    }
}
