/*
 * Defines the Insect Swarm stat icon. It sets a card's power to the number of Insect-tribe cards
 * on the side of the board its slot is on, counting itself if it is an Insect, and leaves health
 * alone.
 */
using DiskCardGame;
using InscryptionAPI.Card;

namespace LanveNex
{
    internal partial class Sigils
    {
        public class InsectPower : VariableStatBehaviour
        {
            public static SpecialStatIcon iconType;
            public override SpecialStatIcon IconType => iconType;

            static InsectPower()
            {
                StatIconInfo statIcon = StatIconManager.New("calnerio.inscryption.regions", "Insect Swarm",
                    "The value represented with this sigil will be equal to the number of insects that the owner has on their side of the table.",
                    typeof(InsectPower));
                statIcon.iconGraphic = Tools.LoadTexture("staticon_insect");
                statIcon.appliesToAttack = true;
                // Health is not driven by this icon, which is why the second value returned is 0.
                statIcon.appliesToHealth = false;
                statIcon.AddMetaCategories(AbilityMetaCategory.Part1Rulebook);
                iconType = statIcon.iconType;
            }

            public override int[] GetStatValues()
            {
                // The slot's side chooses which row is counted, so an opponent card counts the
                // opponent's insects.
                var playerSlots = this.PlayableCard.Slot.IsPlayerSlot ? Singleton<BoardManager>.Instance.PlayerSlotsCopy
                                                                      : Singleton<BoardManager>.Instance.OpponentSlotsCopy;

                int insectCount = 0;

                foreach (var slot in playerSlots)
                {
                    if(slot.Card is not null && slot.Card.Info.IsOfTribe(Tribe.Insect))
                        insectCount++;
                }
                // Example: two insects on that side give power 2.
                return new int[] { insectCount, 0 };
            }
        }
    }
}
