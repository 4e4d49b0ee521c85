/*
 * Defines a special triggered ability. When the card passed to the attack trigger is this card, it
 * plays a sound and transforms this card into a card looked up by name.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Triggers;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class PillarTransform : SpecialCardBehaviour
        {
            /// <summary>
            /// The ability is registered once in a static field initializer, and the returned Id is
            /// kept for cards to reference.
            /// </summary>
            public static readonly SpecialTriggeredAbility pillarTransform = SpecialTriggeredAbilityManager.Add(
                "calnerio.inscryption.regions", "Pillar Transform", typeof(PillarTransform)).Id;

            public override bool RespondsToCardGettingAttacked(PlayableCard source)
            {
                return source == this.PlayableCard;
            }

            public override IEnumerator OnCardGettingAttacked(PlayableCard card)
            {
                AudioController.Instance.PlaySound3D("trial_cave_outro#1", MixerGroup.TableObjectsSFX, base.transform.position);
                yield return base.PlayableCard.TransformIntoCard(CardLoader.GetCardByName("dordeBex_Daddy Long Legs"));
            }
        }
    }
}
