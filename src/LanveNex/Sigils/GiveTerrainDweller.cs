/*
 * Registers Terrain Dweller on the PlaceAboveKillSelf base. The card may only be placed above
 * cards with the Terrain trait. When it is, the terrain gets this card's current power and health
 * as a temporary modification, plus up to four of its sigils as a merge modification. The base's
 * pre-death step for the placement is replaced with one that does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionMod.Abilities;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveTerrainDweller : PlaceAboveKillSelf
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveTerrainDweller()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Terrain Dweller",
                    "[creature] may be played on terrain cards. When [creature] is played on a terrain card, the terrain gains this creature's stats and sigils.",
                    typeof(GiveTerrainDweller), Tools.LoadTexture("ability_terraindweller")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("syntax_hermit"));
                info.powerLevel = 3;
                ability = info.ability;
            }

            public override bool CanPlaceAbove(PlayableCard card)
            {
                // Any card with the Terrain trait qualifies, whatever its side or stats.
                return card.HasTrait(Trait.Terrain);
            }

            public override IEnumerator OnPreCreaturePlaceAbove(PlayableCard mergeCard)
            {
                yield return base.PreSuccessfulTriggerSequence();

                // Attack and Health are the card's current values, so a 2/3 card adds +2 power and
                // +3 health to the terrain.
                mergeCard.AddTemporaryMod(new CardModificationInfo(base.Card.Attack, base.Card.Health));

                // The list starts from the base info's sigils and then appends those from the
                // temporary modifications.
                List<Ability> abilities = base.Card.Info.Abilities;

                foreach (CardModificationInfo mod in base.Card.TemporaryMods)
                {
                    abilities.AddRange(mod.abilities);
                }

                // Terrain Dweller itself is dropped so the terrain does not gain it.
                abilities.RemoveAll(x => x == Ability);

                // Over four entries, this keeps the first three and the last. With five,
                // RemoveRange(3, 1) drops only position 3.
                if (abilities.Count > 4)
                    abilities.RemoveRange(3, abilities.Count - 4);

                mergeCard.AddTemporaryMod(new CardModificationInfo()
                {
                    fromCardMerge = true,
                    abilities = abilities
                });

                yield return base.LearnAbility(0.5f);
            }

            public override IEnumerator OnPrePlaceAboveDeath(PlayableCard mergeCard)
            {
                yield break;
            }
        }
    }
}
