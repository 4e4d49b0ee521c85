/*
 * Registers Many Legs. When its card is damaged by a source card and survives, it moves one slot,
 * right if that slot is empty and left otherwise, and a tail card is created in the slot it left.
 * The tail comes from the card's tailParams when they are set, and otherwise from GetDefaultLeg by
 * tribe. If neither neighbour is empty, nothing happens and no trigger plays.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveManyLegs : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveManyLegs()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Many Legs",
                    "When [creature] is struck, a Leg is created in its place and a card bearing this sigil moves to the right.",
                    typeof(GiveManyLegs), Tools.LoadTexture("ability_manyLegs")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                ability = info.ability;
            }

            public override bool RespondsToTakeDamage(PlayableCard source)
            {
                // Health must still be above 0 after the hit, so a card killed by the blow does
                // not move.
                return source != null && Card.Health > 0;
            }

            public override IEnumerator OnTakeDamage(PlayableCard source)
            {
                // The old slot is captured before moving, because Card.Slot changes once
                // AssignCardToSlot runs.
                CardSlot slot = Card.Slot;
                CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, true);
                CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, false);
                // A neighbour counts only if it exists and is empty, so a card at the board's edge
                // has one candidate at most.
                bool toLeftValid = toLeft != null && toLeft.Card == null;
                bool toRightValid = toRight != null && toRight.Card == null;

                if (toLeftValid || toRightValid)
                {
                    yield return PreSuccessfulTriggerSequence();
                    yield return new WaitForSeconds(0.2f);

                    // Right is preferred, so with both neighbours empty the card goes right.
                    if (toRightValid)
                        yield return Singleton<BoardManager>.Instance.AssignCardToSlot(Card, toRight, 0.1f, null, true);
                    else
                        yield return Singleton<BoardManager>.Instance.AssignCardToSlot(Card, toLeft, 0.1f, null, true);

                    Card.Anim.StrongNegationEffect();
                    yield return new WaitForSeconds(0.2f);

                    CardInfo info;

                    // The card's own tail definition wins when present. The clone gives the leg
                    // its own CardInfo instance.
                    if(Card.Info.tailParams != null)
                        info = Card.Info.tailParams.tail.Clone() as CardInfo;
                    else
                        info = GetDefaultLeg(Card.Info);

                    // The tail is spawned from the chosen info, with this card and this ability
                    // passed to CardSpawner.
                    PlayableCard tail = CardSpawner.SpawnPlayableCardWithCopiedMods(info, Card, ability);

                    // The tail starts two units back and two up from the old slot with a fixed
                    // rotation, before it resolves into that slot.
                    tail.transform.position = slot.transform.position + Vector3.back * 2f + Vector3.up * 2f;
                    tail.transform.rotation = Quaternion.Euler(110f, 90f, 90f);

                    // ResolveCardOnBoard puts the tail into the saved old slot, not the card's new
                    // one.
                    yield return Singleton<BoardManager>.Instance.ResolveCardOnBoard(tail, slot);

                    Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                    yield return new WaitForSeconds(0.2f);

                    tail.Anim.StrongNegationEffect();
                    yield return StartCoroutine(LearnAbility(0.5f));
                    yield return new WaitForSeconds(0.2f);
                }
            }

            /// <summary>
            /// This picks a leg card by tribe in a fixed order with Insect first, so a card that is
            /// both Insect and Bird gets Tail_Insect. Reptile gets DefaultTail, Rodent or Canine
            /// gets Tail_Furry, and any other tribe falls back to Tail_Insect.
            /// </summary>
            public CardInfo GetDefaultLeg(CardInfo info)
            {
                string AttachedCardName;

                if(info.IsOfTribe(Tribe.Insect))
                {
                    AttachedCardName = "Tail_Insect";
                }
                else if(info.IsOfTribe(Tribe.Reptile))
                {
                    AttachedCardName = "DefaultTail";
                }
                else if(info.IsOfTribe(Tribe.Bird))
                {
                    AttachedCardName = "Tail_Bird";
                }
                else if(info.IsOfTribe(Tribe.Rodent) || info.IsOfTribe(Tribe.Canine))
                {
                    AttachedCardName = "Tail_Furry";
                }
                else
                {
                    AttachedCardName = "Tail_Insect";
                }

                return CardLoader.GetCardByName(AttachedCardName);
            }
        }
    }
}
