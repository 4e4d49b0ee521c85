/*
 * Registers this mod's custom cards with the card manager and defines six card appearance
 * behaviours that reskin and animate those cards. AddCards builds every card, registering pack
 * cards only when the pack manager plugin is loaded, and tags region and spider cards with the
 * "bitty_region" and "bitty_spider" extended properties. The static query methods find those tags
 * again by filtering all loaded card data by region number, Nature temple and unlock state.
 * AddArachnidTribeToCards relies on the same spider tag, so both it and the queries must run after
 * AddCards. Each appearance behaviour loops an emission colour between two colours, and
 * ResetAppearance stops that loop.
 */
using System;using DiskCardGame;using System.Collections;using System.Collections.Generic;using UnityEngine;using Pixelplacement;using System.Reflection;using BepInEx.Bootstrap;using NevernamedsSigils;using BittysSigils;
using InscryptionAPI.Card;
using System.Linq;
using InscryptionAPI.Triggers;using System.Threading.Tasks;
using InscryptionAPI.Guid;using System.Text.RegularExpressions;

namespace LanveNex
{

    /// <summary>
    /// Holds card registration, region lookups and the appearance behaviour types nested inside it.
    /// Every member is static except the nested behaviour classes.
    /// </summary>
    class Cards
    {

        /// <summary>
        /// Prefix for every card outside the pack set. Later lookups use literal names such as
        /// "dordeBex_Drake", "dordeBex_Spiderling" and "dordeBex_TalkingCoal", which are this
        /// prefix, an underscore and the card name. Changing the prefix without changing those
        /// strings makes the lookups find nothing.
        /// </summary>
        internal const string CardPrefix = "dordeBex";
        /// <summary>
        /// A separate prefix used only for the cards registered inside the pack-manager branch of
        /// AddCards.
        /// </summary>
        internal const string CardPrefixPack = "dordeBexPack";

        /// <summary>
        /// Static initializers register each appearance once under the same GUID string and keep
        /// the returned Id, which AddAppearances attaches to cards. The plain Tower behaviour also
        /// swaps the card's background texture. The Glow variant only animates the emission colour
        /// and is used on terrain cards.
        /// </summary>
        public static readonly CardAppearanceBehaviour.Appearance TowerAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "TowerAppearance", typeof(TowerAppearanceBehaviour)).Id;
        public static readonly CardAppearanceBehaviour.Appearance TowerGlowAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "TowerGlowAppearance", typeof(TowerGlowAppearanceBehaviour)).Id;

        /// <summary>
        /// The magma pair follows the same pattern. MagmaAppearance replaces the background and
        /// MagmaGlowAppearance only animates the glow.
        /// </summary>
        public static readonly CardAppearanceBehaviour.Appearance MagmaAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "MagmaAppearance", typeof(MagmaAppearanceBehaviour)).Id;
        public static readonly CardAppearanceBehaviour.Appearance MagmaGlowAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "MagmaGlowAppearance", typeof(MagmaGlowAppearanceBehaviour)).Id;

        /// <summary>
        /// The infested pair likewise. InfestedAppearance replaces the background and
        /// InfestedGlowAppearance only animates the glow.
        /// </summary>
        public static readonly CardAppearanceBehaviour.Appearance InfestedAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "InfestedAppearance", typeof(InfestedAppearanceBehaviour)).Id;
        public static readonly CardAppearanceBehaviour.Appearance InfestedGlowAppearance = CardAppearanceBehaviourManager.Add("calnerio.inscryption.regions", "InfestedGlowAppearance", typeof(InfestedGlowAppearanceBehaviour)).Id;

        /// <summary>
        /// Region numbers are written into each card's "bitty_region" property when AddCards runs.
        /// GetAllXRegionCards treats a region above zero as a real region and zero or below as "all
        /// Nature choice cards", so these ids must stay positive and distinct. Changing one after
        /// AddCards has run makes the queries miss cards already tagged with the old value.
        /// </summary>
        public static int magmaId = 1;
        public static int infestedId = 2;
        public static int towerId = 3;


        /// <summary>
        /// Each card follows the same pattern: CardManager.New starts a CardInfo, a fluent chain
        /// sets its cost, sigils, tribes, appearances and art, temple is then assigned as a plain
        /// field, and CardManager.Add registers it. Order inside this method matters. Salamander
        /// looks up Drake by name and Egg Sack looks up Spiderling, so each target must already be
        /// added above the card that uses it.
        /// </summary>
        public static void AddCards()
        {
            #region Pack Cards

            // The whole pack set, including its log line, is skipped unless the pack manager
            // plugin's GUID appears in the BepInEx chainloader's plugin list.
            if (Chainloader.PluginInfos.ContainsKey("zorro.inscryption.infiniscryption.packmanager"))
            {

                // New takes the prefix, internal name, display name, attack, health and
                // description. Here the internal and display names match, giving a 1/2 card.
                CardInfo card = CardManager.New(CardPrefixPack, "Hyena", "Hyena", 1, 2, "The mad laughter of a wild dog.")
                .SetCost(blood: 1)
                .AddAbilities(Sigils.GiveBoneStock.ability)
                .AddTribes(Tribe.Canine)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_hyena_v2"), Tools.LoadTexture("portrait_hyena_v2_emission"));
                // temple is a field rather than part of the fluent chain, so it is set after the
                // chain and before Add.
                card.temple = CardTemple.Nature;
                // Add registers the current object. Reassigning the local variable for the next
                // card does not affect a card already added.
                CardManager.Add(CardPrefixPack, card);

                card = CardManager.New(CardPrefixPack, "Chihuahua", "Chihuahua", 1, 1, "Savage and vicious, all wrapped up in a tiny package.")
                .SetCost(bone: 3)
                .AddAbilities(Ability.Sharp)
                .AddTribes(Tribe.Canine)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_chihuahua"), Tools.LoadTexture("portrait_chihuahua_emission"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);

                card = CardManager.New(CardPrefixPack, "Woodpecker", "Woodpecker", 1, 2, "The persistent Woodpecker, it strikes endlessly.")
                .SetCost(blood: 2)
                .AddAbilities(Ability.Flying, Ability.DoubleStrike)
                .AddTribes(Tribe.Bird)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_woodpecker"), Tools.LoadTexture("portrait_woodpecker_emission"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);

                // SetTribes replaces the tribe list rather than appending to it as AddTribes does
                // in the other entries.
                card = CardManager.New(CardPrefixPack, "Squirrel Ball", "Squirrel Ball", 0, 2, "The ever-rolling squirrel ball, a strange and bizzare phenomenon.")
                .SetCost(blood: 1)
                .AddAbilities(Sigils.GiveStrafePushSquirrel.ability)
                .SetTribes(Tribe.Squirrel)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_squirrelball_soldeno"), Tools.LoadTexture("portrait_squirrelball_emission_soldeno"))
                .SetPixelPortrait(Tools.LoadSprite("pixelportrait_squirrelball"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);

                // Mixes a base-game sigil with the custom first-strike sigil. Attack 3, health 1
                // for 2 blood.
                card = CardManager.New(CardPrefixPack, "Hawk", "Hawk", 3, 1, "the mighty hawk, champion of the skies.")
                .SetCost(blood: 2)
                .AddAbilities(Ability.Flying, Sigils.GiveFirstStrike.ability)
                .SetTribes(Tribe.Bird)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_hawk"), Tools.LoadTexture("portrait_hawk_emission"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);

                // This SetCost call sets both resources, so Seagull costs 1 blood and 1 bone.
                card = CardManager.New(CardPrefixPack, "Seagull", "Seagull", 1, 2, "Known as rats of the skies... Or was that another bird?")
                .SetCost(blood: 1, bone: 1)
                .AddAbilities(Ability.Flying, Sigils.GiveFlipAttack.ability)
                .AddTribes(Tribe.Bird)
                .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_seagull_v2"), Tools.LoadTexture("portrait_seagull_emission"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);

                // Hermit Crab is the only pack card without a tribe. It also gets a pixel portrait
                // loaded as a texture rather than a sprite.
                card = CardManager.New(CardPrefixPack, "Hermit Crab", "Hermit Crab", 1, 2, "The humble hermit crab. Always seeking a new home.")
                    .SetCost(blood: 1)
                    .AddAbilities(Sigils.GiveTerrainDweller.ability)
                    .AddMetaCategories(CardMetaCategory.ChoiceNode, CardMetaCategory.TraderOffer)
                    .SetPortraitAndEmission(Tools.LoadTexture("portrait_hermitcrab"), Tools.LoadTexture("portrait_hermitcrab_emission"))
                    .SetPixelPortrait(Tools.LoadTexture("pixelportrait_syntax_hermitcrab"));
                card.temple = CardTemple.Nature;
                CardManager.Add(CardPrefixPack, card);



                Plugin.Log.LogInfo("Card Pack Cards Loaded!");
            }
            #endregion

            // Registered unconditionally under the main prefix. It reuses one texture as both
            // portrait and emission and has no region tag, so no region query returns it.
            CardInfo miscCard = CardManager.New(CardPrefix, "Rock Wall", "Rock Wall", 0, 5, "A sheer wall of rock.")
                .AddAbilities(Ability.Reach, Ability.MadeOfStone)
                .SetTerrain()
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_test"), Tools.LoadTexture("portrait_test"));
            miscCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, miscCard);

            Plugin.Log.LogInfo("Misc Cards Loaded!");

            #region Magma Cards
            // The internal name "Fire Tree" differs from the shown name "Flaming Tree", and name
            // lookups use the internal one. Magma terrain cards use the Glow appearance, so they
            // keep the default background. They also carry no "bitty_region" tag, so region
            // queries skip them.
            CardInfo magmaCard = CardManager.New(CardPrefix,"Fire Tree","Flaming Tree", 0, 3, "A world on fire.")
                .AddAbilities(Ability.Reach, Sigils.GiveInflamed.ability)
                .SetTerrain()
                .AddAppearances(MagmaGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_flamingtree"), Tools.LoadTexture("portrait_flamingtree_emission"));
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            magmaCard = CardManager.New(CardPrefix, "Coal Pile", "Coal Pile", 0, 2, "Fuel for the flames.")
                .AddAbilities(Ability.Reach, Sigils.GiveBellows.ability)
                .SetTerrain()
                .AddAppearances(MagmaGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_coalpile"), Tools.LoadTexture("portrait_coalpile_emission"));
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Shackle is a 0/1 terrain card whose only sigil is the custom hand-limit sigil.
            magmaCard = CardManager.New(CardPrefix, "Shackle", "Shackle", 0, 1, "Bindings forged in flames.")
                .AddAbilities(Sigils.GiveHandLimit.ability)
                .SetTerrain()
                .AddAppearances(MagmaGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_shackle"), Tools.LoadTexture("portrait_shackle_emission"));
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // The SacrificesThisTurn special ability and stat icon are added as a pair. Attack 0
            // is only the printed base, and the stat icon shows the variable attack. Blood cost 2
            // sits on a terrain card.
            magmaCard = CardManager.New(CardPrefix, "Knight", "Knight", 0, 3, "Creations of steel and fire.")
                .SetBloodCost(2)
                .AddAbilities(Sigils.GiveDiscardShield.ability, Ability.Reach)
                .AddSpecialAbilities(SpecialTriggeredAbility.SacrificesThisTurn)
                .SetStatIcon(SpecialStatIcon.SacrificesThisTurn)
                .SetTerrain()
                .AddAppearances(MagmaGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_knight"), Tools.LoadTexture("portrait_knight_emission"));
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Region creatures use the plain MagmaAppearance and store magmaId under
            // "bitty_region". That makes GetAllMagmaCards and GetAllXRegionCards(magmaId) return
            // them once they are unlocked.
            magmaCard = CardManager.New(CardPrefix, "Turtle Rock", "Turtle Rock", 4, 4, "Covered in rocks, with strength to reflect it.")
                .SetCost(blood: 3)
                .AddAbilities(Ability.MadeOfStone)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Reptile)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_rockturtle"), Tools.LoadTexture("portrait_rockturtle_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
                magmaCard.temple = CardTemple.Nature;
                CardManager.Add(CardPrefix, magmaCard);

            // The custom recursive sigil plus Flying, 3/2 for 2 blood, tagged to the magma region.
            magmaCard = CardManager.New(CardPrefix, "Phoenix", "Phoenix", 3, 2, "The majestic Phoenix. Always comes back.")
                .SetCost(blood: 2)
                .AddAbilities(Sigils.GiveRecursive.ability, Ability.Flying)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Bird)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_firebird"), Tools.LoadTexture("portrait_firebird_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            magmaCard = CardManager.New(CardPrefix, "Fire Flamingo", "Flamemingo", 2, 1, "A flamingo in terrible pain. Not to be mistaken with the majestic Phoenix.")
                .SetCost(blood: 1)
                .AddAbilities(Ability.Flying, Ability.SplitStrike)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Bird)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_flamingo"), Tools.LoadTexture("portrait_flamingo_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Drake is added here, before Salamander, because Salamander's SetEvolve resolves
            // Drake through CardLoader.GetCardByName while the chain is being built.
            magmaCard = CardManager.New(CardPrefix, "Drake", "Drake", 3, 1, "Dwellers of volcanos and other infernal places.")
                .SetCost(blood: 2)
                .AddAbilities(Sigils.GiveBlazingDeck.ability)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Reptile)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_dragon"), Tools.LoadTexture("portrait_dragon_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Salamander takes a sigil from BittysSigils.Sigils rather than the local Sigils
            // class. SetEvolve gives Drake as the target with 1 as the turn count.
            magmaCard = CardManager.New(CardPrefix, "Salamander", "Salamander", 1, 2, "A slippery little creature.")
                .SetCost(blood: 1)
                .AddAbilities(BittysSigils.Sigils.GiveFleetingDraw.ability)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Reptile)
                .SetEvolve(CardLoader.GetCardByName("dordeBex_Drake"), 1)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_salamander_v2"), Tools.LoadTexture("portrait_salamander_emission_v2"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // No tribe is set, so tribe-based effects ignore this region card even though it is
            // tagged magma.
            magmaCard = CardManager.New(CardPrefix, "Flaming Salmon", "Flaming Salmon", 2, 2, "A Salmon scarred by searing flames. Native to lava pools.")
                .SetCost(blood: 2)
                .AddAbilities(BittysSigils.Sigils.GiveStrafeJump.ability, Ability.Submerge)
                .AddAppearances(MagmaAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_flamingsalmon"), Tools.LoadTexture("portrait_flamingsalmon_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            magmaCard = CardManager.New(CardPrefix, "Hellhound", "Hellhound", 2, 3, "A savage beast of the depths.")
                .SetCost(blood: 2)
                .AddAbilities(BittysSigils.Sigils.GiveFleetingDraw.ability, Ability.GuardDog)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Canine)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_hellhound"), Tools.LoadTexture("portrait_hellhound_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Trait.Ant, the Ant special ability and the Ants stat icon are set together, which is
            // how the Ant stat icon gets its attack value. The printed attack of 0 is only a base.
            magmaCard = CardManager.New(CardPrefix, "Fire Ant", "Fire Ant", 0, 1, "Hundreds scurry from their anthill.")
                .SetCost(blood: 1)
                .AddAbilities(Sigils.GiveAnthill.ability)
                .AddAppearances(MagmaAppearance)
                .AddTribes(Tribe.Insect)
                .AddTraits(Trait.Ant)
                .AddSpecialAbilities(SpecialTriggeredAbility.Ant)
                .SetStatIcon(SpecialStatIcon.Ants)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_fireant"), Tools.LoadTexture("portrait_fireant_emission"))
                .SetExtendedProperty("bitty_region", magmaId);
            magmaCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, magmaCard);

            // Has no portrait textures. Its face is the animated portrait from
            // TalkingCardCoal.Face, shown through the DynamicPortrait appearance added beside
            // MagmaAppearance. onePerDeck limits it to a single copy per deck. GetAllTalkingCards
            // finds it by the exact full name "dordeBex_TalkingCoal", so renaming it breaks that
            // lookup.
            magmaCard = CardManager.New(CardPrefix, "TalkingCoal", "Coal Boy", 0, 1, "A freakish creation. It bites.")
                .SetBonesCost(2)
                .AddAbilities(Sigils.GiveBellows.ability)
                .AddSpecialAbilities(TalkingCardCoal.ability)
                .AddAppearances(MagmaAppearance, CardAppearanceBehaviour.Appearance.DynamicPortrait)
                .SetExtendedProperty("bitty_region", magmaId);
                magmaCard.temple = CardTemple.Nature;
                magmaCard.animatedPortrait = TalkingCardCoal.Face;
                magmaCard.onePerDeck = true;
                CardManager.Add(CardPrefix, magmaCard);

                // Shares the display name "Knight" with the earlier card, but its distinct
                // internal name keeps the two apart. It has 5 health instead of 3, no region tag,
                // and is not matched by GetAllTalkingCards.
                magmaCard = CardManager.New(CardPrefix, "TalkingKnight", "Knight", 0, 5, "Creations of steel and fire.")
                .SetBloodCost(2)
                .AddAbilities(Sigils.GiveDiscardShield.ability, Ability.Reach)
                .AddSpecialAbilities(SpecialTriggeredAbility.SacrificesThisTurn)
                .SetStatIcon(SpecialStatIcon.SacrificesThisTurn)
                .SetTerrain()
                .AddAppearances(MagmaGlowAppearance, CardAppearanceBehaviour.Appearance.DynamicPortrait);
                magmaCard.temple = CardTemple.Nature;
                magmaCard.animatedPortrait = TalkingCardKnight.Face;
                magmaCard.onePerDeck = true;
                CardManager.Add(CardPrefix, magmaCard);


            Plugin.Log.LogInfo("Magma Cards Loaded!");
            #endregion


            #region Infested Cards

            // Spider cards get both the infested region tag and "bitty_spider" set to true. They
            // start in the Insect tribe, which AddArachnidTribeToCards later swaps for Arachnid.
            CardInfo infestedCard = CardManager.New(CardPrefix, "Mother Spider", "Brood Mother", 2, 1, "Mother of many, stored inside her own body.")
                .SetCost(blood: 2)
                .AddAbilities(Sigils.GiveEggSacks.ability)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Insect)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_broodmother"), Tools.LoadTexture("portrait_broodmother_emission"))
                 .SetExtendedProperty("bitty_region", infestedId)
                .SetExtendedProperty("bitty_spider", true);
            infestedCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, infestedCard);

            // A blood cost of 0 is given explicitly next to the bone cost of 2. Spiderling must be
            // registered before Egg Sack, which looks it up by name.
            infestedCard = CardManager.New(CardPrefix, "Spiderling", "Spiderling", 1, 1, "Childlike wonder, monsterous body.")
                .SetCost(blood: 0, bone: 2)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Insect)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_spiderling"), Tools.LoadTexture("portrait_spiderling_emission"))
                 .SetExtendedProperty("bitty_region", infestedId)
                 .SetExtendedProperty("bitty_spider", true);
            infestedCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, infestedCard);

            infestedCard = CardManager.New(CardPrefix, "Parasitic Spider", "Parasitic Spider", 1, 1, "Infesting everything it touches.")
                .SetCost(blood: 0, bone: 3)
                .AddAbilities(Sigils.GiveParasiticBite.ability)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Insect)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_parasiticspider"), Tools.LoadTexture("portrait_parasiticspider_emission"))
                .SetExtendedProperty("bitty_region", infestedId)
                .SetExtendedProperty("bitty_spider", true);
            infestedCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, infestedCard);

            // SetIceCube resolves "dordeBex_Spiderling" immediately, so this must stay below the
            // Spiderling registration. Egg Sack has neither a region tag nor a spider tag.
            infestedCard = CardManager.New(CardPrefix, "Egg Sack", "Egg Sack", 0, 3, "A sac of eggs.")
                .AddAbilities(Sigils.GiveSpiderInside.ability)
                .SetTerrain()
                .AddAppearances(InfestedGlowAppearance)
                .SetIceCube(CardLoader.GetCardByName("dordeBex_Spiderling"))
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_eggsack"), Tools.LoadTexture("portrait_eggsack_emission"));
            infestedCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, infestedCard);

            // Unlike the other infested terrain, this terrain card has a blood cost, a tribe and
            // both tags. The region query can therefore return it, and it takes part in the
            // Arachnid swap.
            infestedCard = CardManager.New(CardPrefix, "Daddy Long Legs", "Daddy Long Legs", 1, 2, "Tall and spindly, father of none.")
                .SetCost(blood: 1)
                .AddAbilities(Sigils.GiveManyLegs.ability)
                .AddAbilities(Ability.Reach)
                .SetTerrain()
                .AddAppearances(InfestedGlowAppearance)
                .AddTribes(Tribe.Insect)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_daddylonglegs"), Tools.LoadTexture("portrait_daddylonglegs_emission"))
                .SetExtendedProperty("bitty_region", infestedId)
                .SetExtendedProperty("bitty_spider", true);
            infestedCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, infestedCard);

                // Pillar carries only a custom special ability plus Reach. With no tags, no region
                // query returns it.
                infestedCard = CardManager.New(CardPrefix, "Pillar", "Pillar?", 0, 5, "A pillar?")
                       .AddSpecialAbilities(Sigils.PillarTransform.pillarTransform)
                       .AddAbilities(Ability.Reach)
                        .SetTerrain()
                       .SetPortraitAndEmission(Tools.LoadTexture("portrait_pillar"), Tools.LoadTexture("portrait_pillar"));
                infestedCard.temple = CardTemple.Nature;
                CardManager.Add(CardPrefix, infestedCard);

            // Wolf Spider has two tribes. The Arachnid swap removes only Insect, so Canine stays.
            infestedCard = CardManager.New(CardPrefix, "Wolf Spider", "Wolf Spider", 3, 2, "As deadly as a normal wolf, but more skittish.")
                .SetCost(blood: 2)
                .AddAbilities(Sigils.GiveStrafeBell.ability)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Insect, Tribe.Canine)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_test"), Tools.LoadTexture("portrait_test"))
                 .SetExtendedProperty("bitty_region", infestedId)
                 .SetExtendedProperty("bitty_spider", true);
                infestedCard.temple = CardTemple.Nature;
                CardManager.Add(CardPrefix, infestedCard);

            // Night Mare is tagged to the infested region but not as a spider, so it keeps its
            // Hooved tribe.
            infestedCard = CardManager.New(CardPrefix, "Night Mare", "Night Mare", 2, 2, "A fragment of a darkened dream. It harms everything, including allies.")
                .SetCost(blood: 2)
                .AddAbilities(Sigils.GiveDarkGrowth.ability)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Hooved)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_nightmare"), Tools.LoadTexture("portrait_nightmare_emission"))
                 .SetExtendedProperty("bitty_region", infestedId);
                infestedCard.temple = CardTemple.Nature;
                CardManager.Add(CardPrefix, infestedCard);

            // SwapStats and Sharp on a 3/5 for 3 blood. It is tagged infested but not as a spider,
            // so it stays Insect.
            infestedCard = CardManager.New(CardPrefix, "Giant Centipede", "Giant Centipede", 3, 5, "A rampaging monster of many legs.")
                .SetCost(blood: 3)
                .AddAbilities(Ability.SwapStats, Ability.Sharp)
                .AddAppearances(InfestedAppearance)
                .AddTribes(Tribe.Insect)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_giantcentipede"), Tools.LoadTexture("portrait_giantcentipede_emission"))
                 .SetExtendedProperty("bitty_region", infestedId);
                infestedCard.temple = CardTemple.Nature;
                CardManager.Add(CardPrefix, infestedCard);


            Plugin.Log.LogInfo("Infested Cards Loaded!");

            #endregion

            #region Tower Cards

            // The abilities are added in two calls, which append rather than replace. The card
            // also stores the integer 6 under "bitty_doomclock" but has no region tag.
            CardInfo towerCard = CardManager.New(CardPrefix, "Doom Clock", "Doom Clock", 0, 6, "An ancient calendar foretelling the end of the world.")
                .AddAbilities(Ability.MadeOfStone, Ability.Reach)
            .AddAbilities(Sigils.GiveDoomClock.ability)
                .SetTerrain()
                .AddAppearances(TowerGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_doomclock"), Tools.LoadTexture("portrait_doomclock_emission"))
            .SetExtendedProperty("bitty_doomclock", 6);
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            // Chair is a plain terrain card with no abilities and no appearance. Portrait and
            // emission use the same texture.
            towerCard = CardManager.New(CardPrefix, "Chair", "Chair", 0, 2, "A strange metal chair.")
                .SetTerrain()
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_chair"), Tools.LoadTexture("portrait_chair"));
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            // SetTraits replaces the trait list with Structure alone.
            towerCard = CardManager.New(CardPrefix, "Orb", "Orb", 0, 2, "A mysterious floating orb.")
                .AddAbilities(Ability.Sentry, Ability.Reach)
                .SetTraits(Trait.Structure)
                .SetTerrain()
                .AddAppearances(TowerGlowAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_orb"), Tools.LoadTexture("portrait_orb_emission"));
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            // No SetEvolve is given. defaultEvolutionName sets the name the card takes when it
            // evolves by default.
            towerCard = CardManager.New(CardPrefix, "Elk Mage", "Elk Mage", 2, 2, "An ambitious Elk, making its way in the world.")
                .SetCost(blood: 2)
                .AddAbilities(Ability.Strafe)
                .AddAbilities(Sigils.GiveCreateTerrain.ability)
                .AddAppearances(TowerAppearance)
                .AddTribes(Tribe.Hooved)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_elkmage"), Tools.LoadTexture("portrait_elkmage_emission"))
                .SetPixelPortrait(Tools.LoadTexture("pixelportrait_jalbetor_elksage"))
                .SetExtendedProperty("bitty_region", towerId);
            towerCard.defaultEvolutionName = "Elk Sage";
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            // Costs a single bone and pairs SwapStats with the custom muscle sigil. It is tagged
            // to the tower region.
            towerCard = CardManager.New(CardPrefix, "Mus-Elk Mage", "Mus-Elk Mage", 1, 1, "The Muscle Mage's incarnation. Muscular and beautiful.")
                .SetCost(bone: 1)
                .AddAbilities(Ability.SwapStats, Sigils.GiveMuscleMilk.ability)
                .AddAppearances(TowerAppearance)
                .AddTribes(Tribe.Hooved)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_test"), Tools.LoadTexture("portrait_test"))
                .SetExtendedProperty("bitty_region", towerId);
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            towerCard = CardManager.New(CardPrefix, "Glowing Buck", "Glowing Buck", 2, 2, "Fully fledged master of luminescence.")
                .SetCost(blood: 2)
                .AddAbilities(Ability.TriStrike, Sigils.GiveSummoning.ability)
                .AddAppearances(TowerAppearance)
                .AddTribes(Tribe.Hooved)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_test"), Tools.LoadTexture("portrait_test"))
                .SetExtendedProperty("bitty_region", towerId);
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            // Wisp has no SetCost call, so it has no cost beyond what CardManager.New sets.
            towerCard = CardManager.New(CardPrefix, "Wisp", "Wisp", 1, 1, "A fading light.")
                .AddAbilities(Ability.SplitStrike, BittysSigils.Sigils.GiveFleeting.ability)
                .AddAppearances(TowerAppearance)
                .SetPortraitAndEmission(Tools.LoadTexture("portrait_test"), Tools.LoadTexture("portrait_test"))
                .SetExtendedProperty("bitty_region", towerId);
            towerCard.temple = CardTemple.Nature;
            CardManager.Add(CardPrefix, towerCard);

            Plugin.Log.LogInfo("Tower Cards Loaded!");
            #endregion
        }

        /// <summary>
        /// Scans every loaded CardInfo, not only this class's cards, so any card with a true
        /// "bitty_spider" property is converted. It must run after AddCards and after
        /// NevernamedsTribes.Arachnid exists. List.Add does not check for an existing entry, so a
        /// second call adds Arachnid a second time.
        /// </summary>
        public static void AddArachnidTribeToCards()
        {
            // Comparing the property to true means cards without the tag do not match.
            List<CardInfo> spiders = ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.GetExtendedPropertyAsBool("bitty_spider") == true); // Finds all spider cards

            foreach (CardInfo card in spiders)
            {
                // Remove does nothing if the card has no Insect tribe, so Arachnid is still added
                // in that case.
                card.tribes.Remove(Tribe.Insect); // Removes insect tribe
                card.tribes.Add(NevernamedsTribes.Arachnid); // Adds new arachnid tribe

            }
        } // Creates and adds arachnid tribe to all spider cards.

        /// <summary>
        /// For region above zero, returns unlocked Nature cards whose "bitty_region" equals region.
        /// With talkingCards set, it also adds talking cards not already present. Example: region 1
        /// already contains Coal Boy, because he is tagged magmaId, so nothing is added. Region 2
        /// gains Coal Boy as an extra. For region 0 or below, it returns the game's unlocked Nature
        /// choice-node cards and ignores talkingCards.
        /// </summary>
        public static List<CardInfo> GetAllXRegionCards(int region, bool talkingCards = false)
        {
            // This empty list is only used in the positive branch, where the FindAll result
            // replaces it.
            List<CardInfo> cards = new List<CardInfo>();

            if (region > 0)
            {
                cards = ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.GetExtendedPropertyAsInt("bitty_region") == region && x.temple == CardTemple.Nature && DiskCardGame.ConceptProgressionTree.Tree.CardUnlocked(x));
                // The filter reads the list being extended, but FindAll builds its result before
                // AddRange runs, so the check sees only the region cards.
                if (talkingCards) cards.AddRange(GetAllTalkingCards().FindAll(x => !cards.Contains(x)));
                return cards;
            }
            else return DiskCardGame.CardLoader.GetUnlockedCards(CardMetaCategory.ChoiceNode, CardTemple.Nature);
        } // Gets a list of all cards belonging to the given region.

        /// <summary>
        /// Same filter as GetAllXRegionCards(magmaId), without the talking-card option. Locked
        /// cards and cards from other temples are excluded.
        /// </summary>
        public static List<CardInfo> GetAllMagmaCards()
        {
            return ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.GetExtendedPropertyAsInt("bitty_region") == magmaId && x.temple == CardTemple.Nature && DiskCardGame.ConceptProgressionTree.Tree.CardUnlocked(x));
        } // Gets a list of all cards belonging to the Magma region.

        /// <summary>
        /// Same filter for infestedId. Only region-tagged cards are returned, so the untagged Egg
        /// Sack and Pillar never appear.
        /// </summary>
        public static List<CardInfo> GetAllInfestedCards()
        {
            return ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.GetExtendedPropertyAsInt("bitty_region") == infestedId && x.temple == CardTemple.Nature && DiskCardGame.ConceptProgressionTree.Tree.CardUnlocked(x));
        } // Gets a list of all cards belonging to the Infested region.

        /// <summary>
        /// Same filter for towerId. Doom Clock, Chair and Orb have no region tag and are never
        /// returned.
        /// </summary>
        public static List<CardInfo> GetAllTowerCards()
        {
            return ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.GetExtendedPropertyAsInt("bitty_region") == towerId && x.temple == CardTemple.Nature && DiskCardGame.ConceptProgressionTree.Tree.CardUnlocked(x));
        } // Gets a list of all cards belonging to the Tower region.

        /// <summary>
        /// Matches only the exact full name "dordeBex_TalkingCoal", so TalkingKnight is never
        /// returned. The result is empty until that card is unlocked.
        /// </summary>
        public static List<CardInfo> GetAllTalkingCards()
        {
            return ScriptableObjectLoader<CardInfo>.AllData.FindAll(x => x.name == "dordeBex_TalkingCoal" && DiskCardGame.ConceptProgressionTree.Tree.CardUnlocked(x));
        }
        // Tweens
        #region Towers
        public class TowerAppearanceBehaviour : CardAppearanceBehaviour
        {
            /// <summary>
            /// The field initializer runs whenever a behaviour instance is created, so each card
            /// using this appearance loads its own copy of the texture.
            /// </summary>
            private UnityEngine.Texture2D CardBG = Tools.LoadTexture("card_towerV2");
            /// <summary>
            /// Point filtering keeps the pixel-art background from being smoothed. The base texture
            /// is overridden and the portrait is forced emissive. The emission starts at
            /// near-white, and DoTweenToLightBlue starts the loop from there.
            /// </summary>
            public override void ApplyAppearance()
            {    
                CardBG.filterMode = FilterMode.Point;
                base.Card.RenderInfo.baseTextureOverride = CardBG;

                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.brightNearWhite);
                
                DoTweenToLightBlue();
            }

            /// <summary>
            /// Each tween's completion callback starts the opposite tween, producing an endless
            /// ping-pong. With 1-second tweens, a full white-to-seafoam-to-white cycle takes 2
            /// seconds.
            /// </summary>
            public void DoTweenToWhite()
            {
                // The arguments after the colour are duration 1s, delay 0, ease-in-out curve, no
                // Pixelplacement loop, no start callback, the completion callback, and obey
                // timescale.
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightNearWhite, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToLightBlue), true);
            }
            public void DoTweenToLightBlue()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.glowSeafoam, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToWhite), true);
            }

            /// <summary>
            /// Turns off the forced emissive portrait, sets the stats emission to seafoam and stops
            /// the tween running on the stats-layer material, found by its instance ID. The
            /// background override set in ApplyAppearance is not cleared here.
            /// </summary>
            public override void ResetAppearance()
            {
                
                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }

        
        /// <summary>
        /// Same emission loop as TowerAppearanceBehaviour, but it leaves the card's background
        /// texture untouched. Tower terrain cards use it.
        /// </summary>
        public class TowerGlowAppearanceBehaviour : CardAppearanceBehaviour
        {
            public override void ApplyAppearance()
            {
                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.brightNearWhite);
                DoTweenToLightBlue();
            }

            public void DoTweenToWhite()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightNearWhite, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToLightBlue), true);
            }
            public void DoTweenToLightBlue()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.glowSeafoam, 1f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToWhite), true);
            }

            public override void ResetAppearance()
            {

                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }

        #endregion

        #region Magma

        /// <summary>
        /// The magma version uses 0.5-second tweens between orange and yellow, so a full cycle
        /// takes 1 second, twice as fast as the tower glow.
        /// </summary>
        public class MagmaAppearanceBehaviour : CardAppearanceBehaviour
        {
            private UnityEngine.Texture2D CardBG = Tools.LoadTexture("card_magmaV7");

            /// <summary>
            /// Starts at orange and first tweens toward yellow. After that, each completion
            /// switches direction.
            /// </summary>
            public override void ApplyAppearance()
            {
                
                CardBG.filterMode = FilterMode.Point;
                base.Card.RenderInfo.baseTextureOverride = CardBG;

                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.orange);
                DoTweenToYellow();
            }
            public void DoTweenToOrange()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.orange, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToYellow), true);
            }
            public void DoTweenToYellow()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.yellow, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToOrange), true);
            }

            /// <summary>
            /// Resets emission to seafoam rather than back to orange and stops the material's tween
            /// by instance ID.
            /// </summary>
            public override void ResetAppearance()
            {

                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }
        /// <summary>
        /// The magma emission loop without a background swap, used on magma terrain cards.
        /// </summary>
        public class MagmaGlowAppearanceBehaviour : CardAppearanceBehaviour
        {
            public override void ApplyAppearance()
            {
                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.orange);
                DoTweenToYellow();
            }

            public void DoTweenToOrange()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.orange, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToYellow), true);
            }

            public void DoTweenToYellow()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.yellow, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToOrange), true);
            }

            public override void ResetAppearance()
            {

                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }

        #endregion

        #region Infested

        /// <summary>
        /// Starts the stats emission at light purple, then tweens to dark lime green. After that
        /// the loop alternates only between the two greens, so purple appears only at the very
        /// start. Each leg lasts 0.5s.
        /// </summary>
        public class InfestedAppearanceBehaviour : CardAppearanceBehaviour
        {
            private UnityEngine.Texture2D CardBG = Tools.LoadTexture("card_chaosV5");
            public override void ApplyAppearance()
            {
                
                CardBG.filterMode = FilterMode.Point;
                base.Card.RenderInfo.baseTextureOverride = CardBG;

                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.lightPurple);
                
                DoTweenToDarkGreen();
            }

            public void DoTweenToLightGreen()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToDarkGreen), true);
            }
            public void DoTweenToDarkGreen()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.darkLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToLightGreen), true);
            }

            public override void ResetAppearance()
            {
                
                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }
        /// <summary>
        /// The infested emission loop without a background swap. Egg Sack and Daddy Long Legs use
        /// it.
        /// </summary>
        public class InfestedGlowAppearanceBehaviour : CardAppearanceBehaviour
        {
            public override void ApplyAppearance()
            {
                base.Card.renderInfo.forceEmissivePortrait = true;
                base.Card.StatsLayer.SetEmissionColor(GameColors.Instance.lightPurple);

                DoTweenToDarkGreen();
            }

            public void DoTweenToLightGreen()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.brightLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToDarkGreen), true);
            }
            public void DoTweenToDarkGreen()
            {
                Tween.ShaderColor(base.Card.StatsLayer.Material, "_EmissionColor", GameColors.Instance.darkLimeGreen, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, new Action(this.DoTweenToLightGreen), true);
            }

            public override void ResetAppearance()
            {

                base.Card.RenderInfo.forceEmissivePortrait = false;
                base.Card.StatsLayer.SetEmissionColor(GameColors.instance.glowSeafoam);

                Tween.Stop(base.Card.StatsLayer.Material.GetInstanceID());
            }
        }
        #endregion

        /// <summary>
        /// Returns each card's name in the same order as the list, for example a two-card list
        /// yields a two-element array. An empty list gives an empty array. The internal names
        /// include the prefix, such as "dordeBex_Drake".
        /// </summary>
        public static string[] GetNamesOfInfos(List<CardInfo> cardInfos)
        {
            string[] names = new string[cardInfos.Count];
            for (int i = 0; i < cardInfos.Count; i++)
            {
                names[i] = cardInfos[i].name;
            }


            return names;
        }
    }
}
