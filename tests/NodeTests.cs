/*
 * Checks the card choice node added for regions. The helper runs the node once against a fresh
 * battle and a fresh save that holds a given deck. The test then compares the offered cards and
 * the spoken lines in the lava-flow region against the base forest. The helper always takes the
 * second of three choices, so each run also checks that exactly that card joined the deck. The
 * asserts on PlayedEvents rely on each fresh battle starting with that list empty.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Nodes;
using InscryptionAPI.Regions;
using Xunit;

namespace LanveNex.Tests
{
    public class NodeTests
    {
        /// <summary>
        /// Runs the node registered under this plugin's guid in the given region. PickIndex 1 makes
        /// the sequencer take the middle choice. The node must then offer three cards, and the deck
        /// must equal the passed cards followed by that middle card, in order. Returns the offered
        /// cards for the caller to inspect.
        /// </summary>
        private static List<CardInfo> VisitCardPick(RegionData region, params CardInfo[] deck)
        {
            TestHost.NewBattle();
            // A new SaveFile keeps cards added by an earlier run out of CurrentDeck, which the
            // deck-equality assert needs.
            SaveManager.SaveFile = new SaveFile();
            SaveManager.SaveFile.CurrentDeck.AddRange(deck);
            RunState.CurrentMapRegion = region;
            CardSingleChoicesSequencer choice = SpecialNodeHandler.Instance.cardChoiceSequencer;
            choice.PickIndex = 1;
            NewNodeManager.FullNode node = NewNodeManager.NewNodes.Find(x => x.guid == Plugin.PluginGuid);
            TestHost.Run(SpecialNodeHandler.Instance.StartSpecialNodeSequence(new CustomSpecialNodeData { Node = node }));
            Assert.Equal(3, choice.Choices.Count);
            Assert.Equal(deck.Append(choice.Choices[1]), SaveManager.SaveFile.CurrentDeck);
            return choice.Choices;
        }

        [Fact]
        public void RegionCardPickOffersMagmaCardsInTheLavaFlowAndGameCardsInTheForest()
        {
            TestHost.NewBattle();
            RegionData lavaFlow = RegionManager.NewRegions.Find(x => x.Region.name == "Magma_bitty").Region;
            List<CardInfo> magma = VisitCardPick(lavaFlow);
            Assert.All(magma, x => Assert.Equal(Cards.magmaId, x.GetExtendedPropertyAsInt("bitty_region")));
            // Three distinct names among three choices: no card is offered twice.
            Assert.Equal(3, new HashSet<string>(magma.ConvertAll(x => x.name)).Count);
            // Coal Boy, shown among the choices, speaks; once in the deck, it isn't offered again.
            CardInfo coal = magma.Find(x => x.name == "dordeBex_TalkingCoal");
            Assert.Equal(new[] { "RegionCardPick_bitty", "CustomCoalSelectableGood" }, TextDisplayer.Instance.PlayedEvents);
            Assert.DoesNotContain(VisitCardPick(lavaFlow, coal), x => x.name == coal.name);

            List<CardInfo> forest = VisitCardPick(RegionManager.BaseGameRegions.RegionByName("Forest"));
            Assert.All(forest, x => Assert.Contains(CardMetaCategory.ChoiceNode, x.metaCategories));
            Assert.Empty(TextDisplayer.Instance.PlayedEvents);
        }
    }
}
