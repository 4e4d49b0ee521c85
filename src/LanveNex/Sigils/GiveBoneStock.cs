/*
 * Registers Bone Stock. When a player-owned card with it resolves on the board, every occupied
 * slot on that side flashes and yields one bone, this card's own slot included, so three cards on
 * the board give three bones. The view moves to the default board view first, and its lock is
 * released at the end.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveBoneStock : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveBoneStock()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Bone Stock",
                    "When [creature] is played, a bone is generated for card on the owner's side of the board.",
                    typeof(GiveBoneStock), Tools.LoadTexture("ability_boneStock")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                // Opponent copies never respond, so the loop below always walks the player's
                // slots.
                return Card.IsPlayerCard();
            }

            public override IEnumerator OnResolveOnBoard()
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, true);
                yield return new WaitForSeconds(0.1f);

                Card.Anim.LightNegationEffect();
                yield return base.PreSuccessfulTriggerSequence();

                // Bones are added one slot at a time with the slot passed along, and there is a
                // 0.15 second pause between occupied slots.
                foreach (CardSlot slot in Card.IsPlayerCard() ? Singleton<BoardManager>.Instance.PlayerSlotsCopy : Singleton<BoardManager>.Instance.OpponentSlotsCopy)
                {
                    if (slot.Card != null)
                    {
                        slot.Card.Anim.LightNegationEffect();
                        yield return Singleton<ResourcesManager>.Instance.AddBones(1, slot);
                        yield return new WaitForSeconds(0.15f);
                    }
                }

                yield return base.LearnAbility(0.1f);
                // The earlier SwitchToView call passed true as its third argument. The lock state
                // is set back to Unlocked here so the view can move freely again.
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }
        }
    }
}
