// Replacement for Merge Sigils (spapi.inscryption.mergesigils): its plugin and the place-above sigil base.
// PlaceAbove is where the host plays a card onto an occupied space.
using System.Collections;
using System.Linq;
using BepInEx;
using DiskCardGame;

namespace MergeSigils
{
    [BepInPlugin("spapi.inscryption.mergesigils", "Merge Sigils", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class MergeSigilsPlugin : BaseUnityPlugin
    {
    }
}

namespace InscryptionMod.Abilities
{
    public abstract class PlaceAboveKillSelf : AbilityBehaviour
    {
        public virtual bool CanPlaceAbove(PlayableCard card)
        {
            return true;
        }

        public virtual IEnumerator OnPreCreaturePlaceAbove(PlayableCard mergeCard)
        {
            yield break;
        }

        public virtual IEnumerator OnPrePlaceAboveDeath(PlayableCard mergeCard)
        {
            yield break;
        }

        // The card from the hand goes onto the card in the slot when one of its sigils allows it, then dies.
        public static IEnumerator PlaceAbove(PlayableCard card, CardSlot slot)
        {
            PlaceAboveKillSelf sigil = slot.Card == null ? null : card.gameObject.GetComponents<PlaceAboveKillSelf>().FirstOrDefault(x => x.CanPlaceAbove(slot.Card));
            if (sigil == null)
            {
                yield break;
            }
            PlayerHand.Instance.RemoveCardFromHand(card);
            yield return sigil.OnPreCreaturePlaceAbove(slot.Card);
            yield return sigil.OnPrePlaceAboveDeath(slot.Card);
            yield return card.Die(false);
        }
    }
}
