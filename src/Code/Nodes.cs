/*
 * Registers a custom map node named RegionCardPick under this plugin's GUID and defines the
 * sequence that the node runs. The sequence builds a card pool from the current region id, removes
 * cards the deck cannot take, draws up to three seeded choices and hands them to the game's card
 * choice sequencer.
 */
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;
using InscryptionAPI.Nodes;

namespace LanveNex
{
    public static class Nodes
    {
        public static void AddNodes()
        {
            NewNodeManager.New<RegionCardPickSequencer>(Plugin.PluginGuid, "RegionCardPick");
        }

        // Offers three cards of the current region (the game's choice cards outside Bitty's regions); the pick joins the deck.
        public class RegionCardPickSequencer : NodeSequencer
        {
            public override IEnumerator DoCustomSequence(CustomSpecialNodeData nodeData)
            {
                int region = Regions.GetCurrentBittyRegionID();
                if (region > 0)
                {
                    yield return TextDisplayer.Instance.PlayDialogueEvent("RegionCardPick_bitty");
                }
                List<CardInfo> cards = Cards.GetAllXRegionCards(region, true);
                // One-per-deck cards that the deck already holds, matched by name, leave the pool.
                cards.RemoveAll(x => x.onePerDeck && SaveManager.SaveFile.CurrentDeck.Exists(y => y.name == x.name));
                List<CardInfo> choices = new List<CardInfo>();
                int seed = SaveManager.SaveFile.GetCurrentRandomSeed();
                // Each pick removes its card from the pool, so the choices differ. A pool of fewer
                // than three gives that many choices, and an empty pool gives none.
                for (int i = 0; i < 3 && cards.Count > 0; i++)
                {
                    // Each pick uses the next seed: a run seed of 50 draws with 50, 51 and 52.
                    CardInfo card = cards[SeededRandom.Range(0, cards.Count, seed++)];
                    cards.RemoveAll(x => x == card);
                    choices.Add(CardLoader.Clone(card));
                }
                yield return SpecialNodeHandler.Instance.cardChoiceSequencer.ChooseCard(choices, x => SaveManager.SaveFile.CurrentDeck.Add(x));
            }
        }
    }
}
