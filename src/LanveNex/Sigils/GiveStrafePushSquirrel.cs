/*
 * Registers Squirrel Swarm on the StrafePush base, usable by either side. After each successful
 * move the base reports, this override fills the slot left behind, if it is empty, with a
 * Squirrel. It uses an AquaSquirrel instead when the card's name contains aqua, water or fish.
 */
using System.Collections;
using DiskCardGame;
using InscryptionAPI.Card;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class GiveStrafePushSquirrel : StrafePush
        {
            public static Ability ability;
            public override Ability Ability => ability;

            static GiveStrafePushSquirrel()
            {
                AbilityInfo info = AbilityManager.New("calnerio.inscryption.regions", "Squirrel Swarm",
                    "At the end of the owner's turn, [creature] will move in the direction inscribed in the sigil and drop a Squirrel in its old space. Creatures that are in the way will be pushed in the same direction.",
                    typeof(GiveStrafePushSquirrel), Tools.LoadTexture("ability_squirrelswarm")).AddMetaCategories(AbilityMetaCategory.Part1Rulebook).SetPixelAbilityIcon(Tools.LoadTexture("ability_test_a2"));
                info.powerLevel = 3;
                info.opponentUsable = true;
                ability = info.ability;
            }

            public override IEnumerator PostSuccessfulMoveSequence(CardSlot oldSlot)
            {
                if (oldSlot.Card == null)
                {
                    // Lowercasing makes the name check case-insensitive, so a card named
                    // "Goldfish" contains "fish" and drops an AquaSquirrel.
                    string baseName = Card.Info.name.ToLower();

                    CardInfo cardToCreate = (baseName.Contains("aqua") || baseName.Contains("water") || baseName.Contains("fish")) ? CardLoader.GetCardByName("AquaSquirrel") : CardLoader.GetCardByName("Squirrel");
                    // The modifications that GetNonDefaultModsFromSelf returns for this ability
                    // are added to the looked-up squirrel's Mods list before it is created.
                    cardToCreate.Mods.AddRange(GetNonDefaultModsFromSelf(ability));

                    yield return Singleton<BoardManager>.Instance.CreateCardInSlot(cardToCreate, oldSlot, 0.1f, true);
                }
            }
        }
    }
}
