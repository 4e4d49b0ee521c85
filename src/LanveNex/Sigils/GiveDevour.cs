/*
 * Registers Devour. When its card resolves, it kills the card opposite and keeps that card's
 * CardInfo in storedCard. When the devouring card later dies, a card built from the stored info is
 * spawned into the hand. storedCard is per-instance state shared by the two triggers, and it stays
 * null when nothing was opposite, which keeps the death trigger silent.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveDevour : AbilityBehaviour
        {
            public CardInfo storedCard;

            public static Ability ability;
            public override Ability Ability => ability;

            static GiveDevour()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Devour",
                    "When [creature] is played, the opposing card is consumed. If this creature dies, the consumed creature is returned to the hand.",
                    typeof(GiveDevour), Tools.LoadTexture("ability_test")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 4;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }

            public override IEnumerator OnResolveOnBoard()
            {
                yield return base.PreSuccessfulTriggerSequence();

                Card.Anim.StrongNegationEffect();
                yield return new WaitForSeconds(0.55f);

                PlayableCard opposing = Card.OpposingCard();

                if(opposing != null)
                {
                    // The info is saved before Die runs, so it is still held after the opposing
                    // card is gone.
                    storedCard = opposing.Info;
                    // The devouring card is named as the killer of the consumed card.
                    yield return opposing.Die(false, Card);
                }

                yield return base.LearnAbility(0.4f);
            }

            public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer)
            {
                return storedCard != null;
            }

            public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer)
            {
                // The hand view is brought up, with short pauses, only when it is not already
                // showing, so the spawned card is seen arriving.
                if (Singleton<ViewManager>.Instance.CurrentView != View.Hand)
                {
                    yield return new WaitForSeconds(0.2f);
                    Singleton<ViewManager>.Instance.SwitchToView(View.Hand, false, false);
                    yield return new WaitForSeconds(0.2f);
                }

                // A new hand card is spawned from the stored info rather than the killed card
                // object being brought back.
                yield return Singleton<CardSpawner>.Instance.SpawnCardToHand(storedCard);
                yield return new WaitForSeconds(0.45f);
                yield return base.LearnAbility(0.1f);
            }
        }
    }

}
