/*
 * Registers a doom clock sigil that counts the owner's turns and forces a loss once its count
 * reaches zero. A static constructor creates the ability and its default icon, and Start resets
 * the counter and shows the icon for the turns left. At each of the owner's turn ends, turnsPassed
 * goes up and the icon is redrawn from turnsTillDeath. When that count is zero, the code locks the
 * hand, shows the scales and sets the scale weights directly.
 */
using System;
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveDoomClock : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            /// <summary>
            /// Caps the count the card's property can ask for, so loaded icon names stay between
            /// ability_doomclock0 and ability_doomclock8.
            /// </summary>
            public readonly int MAXTURNS = 8;
            public int turnsPassed = 0;

            static GiveDoomClock()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Doom Clock",
                    "At the end of each turn [creature] counts down. If this sigil reaches 0, you lose.",
                    typeof(GiveDoomClock), Tools.LoadTexture("ability_doomclock8")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 5;
                ability = info.ability;
            }

            private void Start()
            {
                turnsPassed = 0;
                // The icon name is built from the remaining count, e.g. ability_doomclock8 when
                // eight turns are left.
                Card.RenderInfo.OverrideAbilityIcon(Ability, Tools.LoadTexture("ability_doomclock" + turnsTillDeath().ToString()));
                Card.RenderCard();
            }

            public override bool RespondsToTurnEnd(bool playerTurnEnd)
            {
                // True only on the owner's turn end: a player card at the end of the player's
                // turn, an opponent card at the end of the opponent's.
                return !(playerTurnEnd == base.Card.OpponentCard);
            }

            public override IEnumerator OnTurnEnd(bool playerTurnEnd)
            {
                yield return base.PreSuccessfulTriggerSequence();

                turnsPassed++;

                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);

                AudioController.Instance.PlaySound3D("church_bell_lower", MixerGroup.TableObjectsSFX, base.transform.position, 1f, 0f, null, null, null, null, false);
                base.Card.Anim.PlayTransformAnimation();

                // Redrawn after the increment so the icon shows the new remaining count.
                Card.RenderInfo.OverrideAbilityIcon(Ability, Tools.LoadTexture("ability_doomclock" + (turnsTillDeath()).ToString()));
                Card.RenderCard();

                yield return new WaitForSeconds(0.5f);

                if (turnsTillDeath() <= 0)
                {
                    // The hand is locked first so no card can be played while the loss plays out.
                    if (Singleton<PlayerHand>.Instance != null)
                        Singleton<PlayerHand>.Instance.PlayingLocked = true;

                    if (Singleton<Scales>.Instance != null)
                    {
                        Singleton<ViewManager>.Instance.SwitchToView(View.Scales, false, false);
                        yield return new WaitForSeconds(0.75f);
                    }

                    // Weights are set immediately rather than through damage, so the loss does not
                    // wait on combat.
                    Singleton<LifeManager>.Instance.SetNumWeightsImmediate(5, 0);
                }

                yield return base.LearnAbility(0f);
            }

            public virtual int turnsTillDeath()
            {
                // Reads the bitty_doomclock property, clamps it to MAXTURNS and subtracts the
                // turns passed, never going below zero; a property of 12 after 3 turns gives 8 - 3
                // = 5. A missing or non-positive property yields 0, so the first counted turn end
                // triggers the loss.
                if (Card.Info.GetExtendedPropertyAsInt("bitty_doomclock") is int i && i > 0)
                {
                    return Math.Max(Math.Min(i, MAXTURNS) - turnsPassed, 0);
                }

                return 0;
            }
        }
    }
}
