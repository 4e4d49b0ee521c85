/*
 * Registers Inflamed, usable by either side. Whenever its card takes damage from a source card,
 * the oldest card in the player's hand, at index 0, is discarded through the SigilEffectsBase
 * helper.
 */
using BittysSigils.Sigils;
using DiskCardGame;
using InscryptionAPI.Card;
using System.Collections;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveInflamed : SigilEffectsBase
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveInflamed()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Inflamed",
                        "When [creature] is struck, discard the oldest card in your hand.",
                        typeof(GiveInflamed), Tools.LoadTexture("ability_inflamed")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToTakeDamage(PlayableCard source)
            {
                // Damage with a null source does not trigger this.
                return source != null;
            }

            public override IEnumerator OnTakeDamage(PlayableCard source)
            {
                yield return base.PreSuccessfulTriggerSequence();

                // An empty hand skips the discard, but the trigger sequence and learn steps still
                // play.
                if(Singleton<PlayerHand>.Instance.CardsInHand.Count > 0)
                    yield return DiscardCard(Singleton<PlayerHand>.Instance.CardsInHand[0]);

                yield return base.LearnAbility(0f);
            }
        }
    }
}
