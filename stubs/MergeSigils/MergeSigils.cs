// Replacement for Merge Sigils (spapi.inscryption.mergesigils): its plugin, which patches the game's play of a card
// onto an occupied space to place it above, and the place-above sigil base.
using System.Collections;
using System.Linq;
using BepInEx;
using DiskCardGame;
using HarmonyLib;
using InscryptionMod.Abilities;

namespace MergeSigils
{
    [BepInPlugin("spapi.inscryption.mergesigils", "Merge Sigils", "1.0.0")]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    public class MergeSigilsPlugin : BaseUnityPlugin
    {
        private void Awake()
        {
            new Harmony("spapi.inscryption.mergesigils").CreateClassProcessor(typeof(PlayCardOnSlotPatch)).Patch();
        }
    }

    // A card played onto a taken space is placed above it when one of its sigils allows it, else it isn't played.
    [HarmonyPatch(typeof(PlayerHand), nameof(PlayerHand.PlayCardOnSlot))]
    internal static class PlayCardOnSlotPatch
    {
        private static bool Prefix(PlayableCard card, CardSlot slot, ref IEnumerator __result)
        {
            if (slot.Card == null)
            {
                return true;
            }
            __result = PlaceAboveKillSelf.PlaceAbove(card, slot);
            return false;
        }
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
