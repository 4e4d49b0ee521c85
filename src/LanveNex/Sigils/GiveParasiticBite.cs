/*
 * Registers an opponent-usable sigil that, when its card damages a creature, removes that
 * creature's sigils and gives it the GiveSpiderInside sigil. RespondsToDealDamage decides which
 * targets qualify. OnDealDamage then builds one temporary modification that negates the target's
 * base and temporary abilities and adds GiveSpiderInside. It also gives the portrait a green glow
 * and refreshes the card.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using UnityEngine;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveParasiticBite : AbilityBehaviour
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveParasiticBite()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Parasitic Bite",
                    "When [creature] attacks another creature, that creature's sigils are removed and becomes host to a spiderling.",
                    typeof(GiveParasiticBite), Tools.LoadTexture("ability_parasiticbite")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override bool RespondsToDealDamage(int amount, PlayableCard target)
            {
                // Only damage above zero to a living target without ability 105 and without the
                // Uncuttable trait triggers the bite.
                return (amount > 0 && target != null && !target.Dead
                    && !target.HasAbility((Ability)105))
                    && !target.HasTrait(Trait.Uncuttable);
            }

            public override IEnumerator OnDealDamage(int amount, PlayableCard target)
            {
                yield return base.PreSuccessfulTriggerSequence();
                yield return new WaitForSeconds(0.15f);

                target.Anim.PlayTransformAnimation();

                CardModificationInfo mod = new CardModificationInfo();
                mod.negateAbilities = new List<Ability>();

                // Abilities from temporary mods are negated too, since negating only
                // Info.Abilities would leave sigils granted by earlier mods active.
                foreach (CardModificationInfo temporaryMod in target.TemporaryMods)
                {
                    mod.negateAbilities.AddRange(temporaryMod.abilities);
                }

                mod.negateAbilities.AddRange(target.Info.Abilities);
                // Removing GiveSpiderInside from the negation list keeps the added copy from being
                // cancelled; List.Remove drops only its first occurrence.
                mod.negateAbilities.Remove(Sigils.GiveSpiderInside.ability);
                mod.abilities.Add(Sigils.GiveSpiderInside.ability);
                mod.fromCardMerge = true;
                mod.singletonId = "bitty_parasitized";

                target.AddTemporaryMod(mod);

                // The glow is forced only when the portrait is not already emissive, leaving an
                // existing emission colour as it is.
                if(!CardDisplayer3D.EmissionEnabledForCard(target.renderInfo, target))
                {
                    target.RenderInfo.forceEmissivePortrait = true;
                    target.StatsLayer.SetEmissionColor(GameColors.Instance.brightLimeGreen);
                }

                // Refreshes the card so its changed abilities and portrait are shown.
                target.OnStatsChanged();

                yield return base.LearnAbility(0f);
            }
        }
    }
}
