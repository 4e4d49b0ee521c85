using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Nodes;
using InscryptionAPI.Regions;
using Xunit;

namespace LanveNex.Tests
{
    public class NodeTests
    {
        private static List<CardInfo> VisitCardPick(RegionData region)
        {
            TestHost.NewBattle();
            SaveManager.SaveFile = new SaveFile();
            RunState.CurrentMapRegion = region;
            CardSingleChoicesSequencer choice = SpecialNodeHandler.Instance.cardChoiceSequencer;
            choice.PickIndex = 1;
            NewNodeManager.FullNode node = NewNodeManager.NewNodes.Find(x => x.guid == Plugin.PluginGuid);
            TestHost.Run(SpecialNodeHandler.Instance.StartSpecialNodeSequence(new CustomSpecialNodeData { Node = node }));
            Assert.Equal(3, choice.Choices.Count);
            Assert.Equal(new[] { choice.Choices[1] }, SaveManager.SaveFile.CurrentDeck);
            return choice.Choices;
        }

        [Fact]
        public void RegionCardPickOffersMagmaCardsInTheLavaFlowAndGameCardsInTheForest()
        {
            TestHost.NewBattle();
            List<CardInfo> magma = VisitCardPick(RegionManager.NewRegions.Find(x => x.Region.name == "Magma_bitty").Region);
            Assert.All(magma, x => Assert.Equal(Cards.magmaId, x.GetExtendedPropertyAsInt("telrorex")));
            Assert.Equal(new[] { "RegionCardPick_bitty" }, TextDisplayer.Instance.PlayedEvents);
            Assert.Equal(3, new HashSet<string>(magma.ConvertAll(x => x.name)).Count);

            List<CardInfo> forest = VisitCardPick(RegionManager.BaseGameRegions.RegionByName("Forest"));
            Assert.All(forest, x => Assert.Contains(CardMetaCategory.ChoiceNode, x.metaCategories));
            Assert.Empty(TextDisplayer.Instance.PlayedEvents);
        }
    }
}
