/*
 * Checks sigils that act at turn end, at upkeep or while counting the board: Anthill, Blazing Deck
 * with Fleeting, Hand Limit with the Discard Shield, Doom Clock and Insect Swarm. Hand spawns the
 * named cards in the given order, so the first name is the oldest card in the hand. HandNames
 * lists the hand in order for the asserts. DoTurnEnd and DoUpkeepPhase take true for the player's
 * turn, and several facts check that nothing happens on the opponent's.
 */
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace LanveNex.Tests
{
    public class TurnSigilTests
    {
        private static void Hand(params string[] names)
        {
            foreach (string name in names)
            {
                TestHost.Run(CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName(name)));
            }
        }

        private static string[] HandNames => PlayerHand.Instance.CardsInHand.Select(x => x.Info.name).ToArray();

        [Fact]
        public void AnthillCreatesAFireAntInHandPerDiscardOnlyFromTheBoard()
        {
            TestHost.NewBattle();
            TestHost.Place("dordeBex_Fire Ant", 0);
            Hand("Adder", "dordeBex_Shackle", "Squirrel", "Squirrel", "Squirrel");
            // The Shackle in the hand discards the Adder, the only card older than it. The Fire
            // Ant on the board answers by adding a Fire Ant at the end, so the hand is back to
            // five.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "dordeBex_Shackle", "Squirrel", "Squirrel", "Squirrel", "dordeBex_Fire Ant" }, HandNames);

            // A Fire Ant in the hand hears the discard but creates nothing.
            TestHost.NewBattle();
            Hand("Adder", "dordeBex_Shackle", "Squirrel", "Squirrel", "dordeBex_Fire Ant");
            // Here the Adder is still discarded, but the Fire Ant is in the hand, so no new ant
            // appears and four cards remain.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "dordeBex_Shackle", "Squirrel", "Squirrel", "dordeBex_Fire Ant" }, HandNames);
        }

        [Fact]
        public void BlazingDeckDrawsAFleetingCardOnlyAtItsOwnersUpkeep()
        {
            TestHost.NewBattle();
            TestHost.Place("dordeBex_Drake", 0);
            // One Skink is put in the deck, so the single draw below empties it.
            CardDrawPiles3D.Instance.Deck.AddCard(CardLoader.GetCardByName("Skink"));

            // The opponent's upkeep must draw nothing.
            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(false));
            Assert.Empty(PlayerHand.Instance.CardsInHand);

            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));
            PlayableCard drawn = Assert.Single(PlayerHand.Instance.CardsInHand);
            Assert.Equal("Skink", drawn.Info.name);
            Assert.True(drawn.HasAbility(BittysSigils.Sigils.GiveFleeting.ability));
            Assert.Equal(0, CardDrawPiles3D.Instance.Deck.CardsInDeck);

            // Fleeting: discarded at the end of the player's turn (the Fire Ant hears it), kept beside a Discard Shield.
            TestHost.Place("dordeBex_Fire Ant", 1);
            // The player's turn end discards the fleeting Skink, and the Fire Ant on the board
            // adds one Fire Ant to the hand.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "dordeBex_Fire Ant" }, HandNames);

            TestHost.Place("dordeBex_Knight", 2);
            CardDrawPiles3D.Instance.Deck.AddCard(CardLoader.GetCardByName("Skink"));
            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));
            // With the Knight on the board, the new Skink survives turn end beside the Fire Ant.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "dordeBex_Fire Ant", "Skink" }, HandNames);
        }

        [Fact]
        public void HandLimitDiscardsOldestCardsDownToFourFromBoardOrHand()
        {
            TestHost.NewBattle();
            TestHost.Place("dordeBex_Shackle", 0);
            Hand("Adder", "Skink", "Squirrel", "Mole", "Squirrel", "Squirrel");
            // Six cards with the Shackle on the board: the two oldest, Adder and Skink, are
            // discarded, and the other four keep their order.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "Squirrel", "Mole", "Squirrel", "Squirrel" }, HandNames);

            // In the hand it stops at the oldest card with Hand Limit.
            TestHost.NewBattle();
            Hand("Adder", "dordeBex_Shackle", "Squirrel", "Squirrel", "Squirrel", "Squirrel");
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            // With the Shackle second in the hand, only the Adder before it goes, so five remain
            // with the Shackle first.
            Assert.Equal(5, PlayerHand.Instance.CardsInHand.Count);
            Assert.Equal("dordeBex_Shackle", HandNames[0]);
        }

        [Fact]
        public void HandLimitDeclinesOnTheOpponentsTurnAndBesideADiscardShield()
        {
            TestHost.NewBattle();
            TestHost.Place("dordeBex_Shackle", 0);
            Hand("Adder", "Skink", "Squirrel", "dordeBex_Shackle", "Squirrel", "Squirrel");
            // At the opponent's turn end none of the six cards are discarded.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Equal(6, PlayerHand.Instance.CardsInHand.Count);

            // A Knight beside the Shackle blocks the discard even at the player's turn end.
            TestHost.Place("dordeBex_Knight", 1);
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(6, PlayerHand.Instance.CardsInHand.Count);
        }

        [Fact]
        public void DoomClockCountsDownOnItsOwnersTurnsAndLosesTheGameAtZero()
        {
            TestHost.NewBattle();
            PlayableCard clock = TestHost.Place("dordeBex_Doom Clock", 0);
            // Reads the name of the sprite that overrides the Doom Clock sigil's icon, whose
            // trailing digit shows the count.
            string Icon() => clock.RenderInfo.overriddenAbilityIcons[Sigils.GiveDoomClock.ability].name;
            Assert.Equal("ability_doomclock6", Icon());

            // The opponent's turn end leaves the count at 6.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Equal("ability_doomclock6", Icon());

            // Five player turn ends take the count from 6 to 1 with no damage yet.
            for (int i = 0; i < 5; i++)
            {
                TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            }
            Assert.Equal("ability_doomclock1", Icon());
            Assert.Equal(0, LifeManager.Instance.PlayerDamage);

            // The sixth player turn end reaches 0, deals 5 damage to the player and locks playing
            // from the hand.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal("ability_doomclock0", Icon());
            Assert.Equal(5, LifeManager.Instance.PlayerDamage);
            Assert.True(PlayerHand.Instance.PlayingLocked);
        }

        [Fact]
        public void InsectSwarmCountsOnlyInsectsOnItsOwnersSide()
        {
            TestHost.NewBattle();
            CardInfo swarm = CardLoader.GetCardByName("Squirrel");
            // A Squirrel given the Insect Swarm stat icon takes its attack from the insects on its
            // side.
            swarm.specialStatIcon = StatIconManager.AllStatIcons.Find(x => x.Info.rulebookName == "Insect Swarm").Info.iconType;
            TestHost.Place("Mantis", 1);
            TestHost.Run(CardSpawner.Instance.SpawnCardToHand(swarm));
            PlayableCard card = PlayerHand.Instance.CardsInHand.Last();
            // In the hand it reads 0 although a Mantis is on the board; once played it reads 1.
            Assert.Equal(0, card.Attack);
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(card, BoardManager.Instance.PlayerSlotsCopy[0]));
            Assert.Equal(1, card.Attack);

            TestHost.Place("Maggots", 2);
            TestHost.Place("Mole", 3);
            // Maggots on the player's side raise it to 2, while the Mole and the opponent's Mantis
            // are not counted.
            TestHost.Place("Mantis", 0, false);
            Assert.Equal(2, card.Attack);
        }
    }
}
