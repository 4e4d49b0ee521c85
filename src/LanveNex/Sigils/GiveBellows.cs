/*
 * Registers the Bellows sigil. Each time its card takes damage while the side deck still holds
 * cards, the view moves to the hand and one card is drawn from the side pile. DrawAbility points
 * the SigilEffectsBase draw behaviour at the Fleeting ability from BittysSigils.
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
        public class GiveBellows : SigilEffectsBase
        {
            public static Ability ability;
            public override Ability Ability => ability;

            protected override Ability DrawAbility => GiveFleeting.ability;

            static GiveBellows()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Bellows",
                        "When [creature] is struck, draw 1 card from your side deck with Fleeting.",
                        typeof(GiveBellows), Tools.LoadTexture("ability_bellows")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                ability = info.ability;
            }

            public override bool RespondsToTakeDamage(PlayableCard source)
            {
                // Damage from any source qualifies, including none. An empty side deck skips the
                // whole trigger, so no draw animation plays on an empty pile.
                return (CardDrawPiles3D.Instance.SideDeck.CardsInDeck > 0);
            }

            public override IEnumerator OnTakeDamage(PlayableCard source)
            {
                yield return base.PreSuccessfulTriggerSequence();
                yield return new WaitForSeconds(0.4f);

                // The view only switches when the hand is not already showing, which avoids the
                // extra pauses in that case.
                if (Singleton<ViewManager>.Instance.CurrentView != View.Hand)
                {
                    yield return new WaitForSeconds(0.2f);
                    Singleton<ViewManager>.Instance.SwitchToView(View.Hand, false, false);
                    yield return new WaitForSeconds(0.2f);
                }

                // Draw is called on the visible side pile before the coroutine that delivers the
                // card to the hand. Both act on the same CardDrawPiles3D instance.
                CardDrawPiles3D.Instance.SidePile.Draw();
                yield return CardDrawPiles3D.Instance.DrawFromSidePile();

                yield return base.LearnAbility(0.5f);
            }
        }
    }
}
