/*
 * Registers Summoning. When its card resolves, an empty neighbour is chosen, right before left,
 * and CreateRandomCardInSlot fills it with a random non-rare Nature card of the same cost tier. If
 * nothing matches, it falls back to a Squirrel. With no empty neighbour, the card only plays a
 * strong negation animation. The view is switched with locking at the start and unlocked at the
 * end on both paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveSummoning : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveSummoning()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Summoning",
                    "When [creature] is played, a random card of the same cost tier is summoned to the right.",
                    typeof(GiveSummoning), Tools.LoadTexture("ability_divinefavor")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 5;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }

            public override IEnumerator OnResolveOnBoard()
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, true);
                yield return new WaitForSeconds(0.1f);

                CardSlot toLeft = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, true);
                CardSlot toRight = Singleton<BoardManager>.Instance.GetAdjacent(Card.Slot, false);
                // A neighbour is usable only if it exists and is empty.
                bool toLeftValid = toLeft != null && toLeft.Card == null;
                bool toRightValid = toRight != null && toRight.Card == null;

                if (toLeftValid || toRightValid)
                {
                    yield return PreSuccessfulTriggerSequence();
                    Card.Anim.LightNegationEffect();
                    yield return new WaitForSeconds(0.2f);

                    // Right wins when both sides are free.
                    if (toRightValid)
                        yield return CreateRandomCardInSlot(toRight);
                    else
                        yield return CreateRandomCardInSlot(toLeft);
                    
                    yield return LearnAbility(0.1f);
                }
                else
                {
                    Card.Anim.StrongNegationEffect();
                }                

                yield return new WaitForSeconds(0.1f);
                // This releases the lock set by the SwitchToView call at the start, whether or not
                // a card was summoned.
                Singleton<ViewManager>.Instance.Controller.LockState = ViewLockState.Unlocked;
            }

            public IEnumerator CreateRandomCardInSlot(CardSlot slot)
            {
                // The pool starts from CardLoader.LearnedCards, and the three lists from Cards are
                // appended before filtering.
                List<CardInfo> list = CardLoader.LearnedCards;
                list.AddRange(Cards.GetAllMagmaCards());
                list.AddRange(Cards.GetAllInfestedCards());
                list.AddRange(Cards.GetAllTowerCards());

                // The filter removes rare cards, cards from other temples, cards of other cost
                // tiers, and any card carrying Summoning itself. For opponent-owned cards it also
                // removes any card with an ability not marked opponentUsable.
                list.RemoveAll(delegate (CardInfo x)
                {
                    // Example: for a player card of cost tier 2, a common tier-2 Nature card
                    // without this sigil stays in the pool, while the same card at tier 3 is
                    // removed.
                    return x.metaCategories.Contains(CardMetaCategory.Rare)
                    || x.temple != CardTemple.Nature
                    || x.CostTier != Card.Info.CostTier
                    || (Card.OpponentCard && (x.Abilities.Exists(a => !AbilitiesUtil.GetInfo(a).opponentUsable)
                    || x.HasAbility(ability)))
                    || (!Card.OpponentCard && x.HasAbility(ability));
                });

                CardInfo card;

                // The pick uses seeded random with this ability's seed, and Clone gives the new
                // card its own CardInfo.
                if (list.Count > 0)
                    card = CardLoader.Clone(list[SeededRandom.Range(0, list.Count, GetRandomSeed())]);
                else
                    card = CardLoader.GetCardByName("Squirrel");

                // The chosen card, or the Squirrel fallback, is created in the slot passed in by
                // OnResolveOnBoard.
                yield return Singleton<BoardManager>.Instance.CreateCardInSlot(card, slot, 0.15f, true);
            }
        }
    }
}
