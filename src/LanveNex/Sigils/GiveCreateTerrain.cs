/*
 * Registers Create Terrain, usable by either side. When its card resolves and the opposing slot is
 * empty, a random zero-power Nature terrain card is cloned and created there. If the slot is
 * occupied, the card plays a strong negation animation and nothing is created.
 */
using System.Collections.Generic;
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveCreateTerrain : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveCreateTerrain()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Create Terrain",
                    "When [creature] is played, a random terrain is created on the opposing space.",
                    typeof(GiveCreateTerrain), Tools.LoadTexture("ability_createterrain")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 4;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToResolveOnBoard()
            {
                return true;
            }

            public override IEnumerator OnResolveOnBoard()
            {
                Singleton<ViewManager>.Instance.SwitchToView(View.Default, false, false);
                yield return new WaitForSeconds(0.1f);

                CardSlot opposingSlot = Card.Slot.opposingSlot;

                if(opposingSlot.Card == null)
                {
                    // The candidate pool is every loaded card with the Terrain trait whose temple
                    // is Nature.
                    List<CardInfo> CardPool = ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.HasTrait(Trait.Terrain)
                                            && x.temple == CardTemple.Nature);
                    // This drops one named card and anything with 1 or more power, so only 0-power
                    // terrain can appear.
                    CardPool.RemoveAll(x => x.name == "dordeBex_Doom Clock" || x.Attack >= 1);

                    // The pick uses the game's seeded random with this ability's seed. Clone gives
                    // the created card its own CardInfo instance instead of the loaded one.
                    CardInfo card = CardLoader.Clone(CardPool[SeededRandom.Range(0, CardPool.Count, GetRandomSeed())]);

                    // The trigger sequence plays only when a card is actually created.
                    yield return base.PreSuccessfulTriggerSequence();
                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(card, opposingSlot, 0.15f, true);
                    yield return base.LearnAbility(0f);
                }
                else
                {
                    Card.Anim.StrongNegationEffect();
                }
            }
        }
    }
}
