/*
 * Each test starts a fresh battle with TestHost.NewBattle, puts cards into numbered slots with
 * TestHost.Place, then drives damage, death or one slot attacking another and reads back the
 * board, hand and deck. A false last argument to Place puts the card on the opponent's side, as
 * the Opponent slot checks that follow show. Several tests run more than one scenario on the same
 * board, so later steps depend on what earlier ones left in the slots.
 */
using System.Linq;
using BittysSigils.Sigils;
using DiskCardGame;
using Xunit;

namespace LanveNex.Tests
{
    // Sigils that act on damage, attacks and death, reached through the host's TakeDamage, Die and SlotAttackSlot.
    public class CombatSigilTests
    {
        /// <summary>
        /// Slot indexes 0 to 3 are used here, so each side is expected to have four slots.
        /// </summary>
        private static CardSlot Player(int index) => BoardManager.Instance.PlayerSlotsCopy[index];
        private static CardSlot Opponent(int index) => BoardManager.Instance.OpponentSlotsCopy[index];

        /// <summary>
        /// Runs the spawn coroutine to its end, so the card is in the hand when this returns.
        /// </summary>
        private static void ToHand(string name)
        {
            TestHost.Run(CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName(name)));
        }

        [Fact]
        public void BellowsDrawsASideDeckCardWithFleetingOnlyWhenTheSideDeckHasOne()
        {
            TestHost.NewBattle();
            PlayableCard coal = TestHost.Place("dordeBex_Coal Pile", 0);
            PlayableCard adder = TestHost.Place("Adder", 0, false);

            // With an empty side deck the hit draws nothing. After a Squirrel is added, the same
            // hit draws that Squirrel carrying Fleeting.
            TestHost.Run(coal.TakeDamage(1, adder));
            Assert.Empty(PlayerHand.Instance.CardsInHand);

            CardDrawPiles3D.Instance.SideDeck.AddCard(CardLoader.GetCardByName("Squirrel"));
            TestHost.Run(coal.TakeDamage(1, adder));
            PlayableCard drawn = Assert.Single(PlayerHand.Instance.CardsInHand);
            Assert.Equal("Squirrel", drawn.Info.name);
            Assert.True(drawn.HasAbility(GiveFleeting.ability));
        }

        [Fact]
        public void InflamedDiscardsTheOldestHandCardWhenStruckByACard()
        {
            TestHost.NewBattle();
            PlayableCard tree = TestHost.Place("dordeBex_Fire Tree", 0);
            ToHand("dordeBex_Phoenix");
            ToHand("Squirrel");

            // Damage with a null attacker discards nothing. Only the hit from the Adder removes
            // the first card put in hand, the Phoenix, and leaves the Squirrel.
            TestHost.Run(tree.TakeDamage(1, null));
            Assert.Equal(2, PlayerHand.Instance.CardsInHand.Count);

            TestHost.Run(tree.TakeDamage(1, TestHost.Place("Adder", 0, false)));
            Assert.Equal("Squirrel", Assert.Single(PlayerHand.Instance.CardsInHand).Info.name);
            // The discard reached the Phoenix's Recursive.
            Assert.Equal("dordeBex_Phoenix", Assert.Single(CardDrawPiles3D.Instance.Deck.Cards).name);
        }

        [Fact]
        public void ManyLegsMovesRightAndLeavesATail()
        {
            TestHost.NewBattle();
            PlayableCard legs = TestHost.Place("dordeBex_Daddy Long Legs", 1);

            // The opposing Adder deals 1 damage, which the Daddy Long Legs survives. It moves from
            // slot 1 to the free slot 2, and a Tail_Insect fills slot 1.
            TestHost.Run(legs.TakeDamage(1, TestHost.Place("Adder", 1, false)));

            Assert.Same(legs, Player(2).Card);
            Assert.Equal("Tail_Insect", Player(1).Card.Info.name);
        }

        [Fact]
        public void ManyLegsMovesLeftWhenRightIsTakenAndStaysWhenItDiesOrIsBoxedIn()
        {
            TestHost.NewBattle();
            PlayableCard adder = TestHost.Place("Adder", 3);
            PlayableCard doomed = TestHost.Place("dordeBex_Daddy Long Legs", 3, false);
            // The Adder deals 2, which kills this Daddy Long Legs, so it neither moves nor leaves
            // a tail and opponent slot 3 ends up empty.
            TestHost.Run(doomed.TakeDamage(2, adder));
            Assert.Null(Opponent(3).Card);

            // A Squirrel blocks opponent slot 2, so the card goes left to slot 0 and leaves its
            // tail in slot 1.
            PlayableCard legs = TestHost.Place("dordeBex_Daddy Long Legs", 1, false);
            TestHost.Place("Squirrel", 2, false);
            TestHost.Run(legs.TakeDamage(1, adder));
            Assert.Same(legs, Opponent(0).Card);
            Assert.Equal("Tail_Insect", Opponent(1).Card.Info.name);

            // Player Squirrels in slots 0 and 2 take both neighbouring slots, so the card stays in
            // slot 1.
            PlayableCard boxed = TestHost.Place("dordeBex_Daddy Long Legs", 1);
            TestHost.Place("Squirrel", 0);
            TestHost.Place("Squirrel", 2);
            TestHost.Run(boxed.TakeDamage(1, adder));
            Assert.Same(boxed, Player(1).Card);
        }

        [Fact]
        public void DarkGrowthStrengthensAndWoundsNeighboursAndTheOpposingCard()
        {
            TestHost.NewBattle();
            PlayableCard mare = TestHost.Place("dordeBex_Night Mare", 1);
            PlayableCard squirrel = TestHost.Place("Squirrel", 0);
            PlayableCard mole = TestHost.Place("Mole", 2);
            PlayableCard skink = TestHost.Place("Skink", 1, false);

            // The Night Mare in player slot 1 dies with neighbours in slots 0 and 2 and the Skink
            // facing it. The Squirrel dies from the wound and its slot empties, while the Mole and
            // the Skink take the asserted power and health and the Skink survives.
            TestHost.Run(mare.Die(false, skink));

            Assert.True(squirrel.Dead);
            Assert.Null(Player(0).Card);
            Assert.Equal((1, 3), (mole.Attack, mole.Health));
            Assert.Equal((2, 1), (skink.Attack, skink.Health));
            Assert.False(skink.Dead);

            // Two facing Night Mares, the attacker wounded: the one killed kills the other, whose growth ends there.
            TestHost.NewBattle();
            PlayableCard mine = TestHost.Place("dordeBex_Night Mare", 0);
            PlayableCard theirs = TestHost.Place("dordeBex_Night Mare", 0, false);
            // The hit with no attacker only lowers the player's Night Mare's health before the
            // attack.
            TestHost.Run(mine.TakeDamage(1, null));
            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(Player(0), Opponent(0)));
            Assert.True(mine.Dead && theirs.Dead);
            Assert.Empty(BoardManager.Instance.CardsOnBoard);
        }

        [Fact]
        public void EggSacksFillsTheOwnersEmptySpacesWithSpiderlingsBearingItsAddedSigils()
        {
            TestHost.NewBattle();
            PlayableCard mother = TestHost.Place("dordeBex_Mother Spider", 1);
            mother.AddTemporaryMod(new CardModificationInfo(Ability.Sharp));
            PlayableCard killer = TestHost.Place("Adder", 1, false);

            // The Sharp added as a temporary mod must appear on each Spiderling in the owner's
            // other slots 0, 2 and 3, and the killer stays in opponent slot 1.
            TestHost.Run(mother.Die(false, killer));

            foreach (int i in new[] { 0, 2, 3 })
            {
                Assert.Equal("dordeBex_Spiderling", Player(i).Card.Info.name);
                Assert.True(Player(i).Card.HasAbility(Ability.Sharp));
            }
            Assert.Same(killer, Opponent(1).Card);
        }

        [Fact]
        public void EggSacksGivesTheOpponentParasitesAndNothingWhenSacrificed()
        {
            TestHost.NewBattle();
            PlayableCard sacrificed = TestHost.Place("dordeBex_Mother Spider", 0);
            // Dying as a sacrifice leaves the board empty, with no Spiderlings.
            TestHost.Run(sacrificed.Die(true));
            Assert.Empty(BoardManager.Instance.CardsOnBoard);

            PlayableCard mother = TestHost.Place("dordeBex_Mother Spider", 0, false);
            // When the opponent's Mother Spider is killed, the empty opponent slots 1 to 3 get
            // Parasitic Spiders instead of Spiderlings.
            TestHost.Run(mother.Die(false, TestHost.Place("Adder", 0)));
            Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal("dordeBex_Parasitic Spider", Opponent(i).Card.Info.name));
        }

        [Fact]
        public void SpidersHostLeavesASpiderlingWhenKilledButNotWhenItDiesUnkilled()
        {
            TestHost.NewBattle();
            PlayableCard sack = TestHost.Place("dordeBex_Egg Sack", 1);
            // The Adder's 3 damage kills the Egg Sack, and a Spiderling takes its slot.
            TestHost.Run(sack.TakeDamage(3, TestHost.Place("Adder", 1, false)));
            Assert.Equal("dordeBex_Spiderling", Player(1).Card.Info.name);

            PlayableCard lone = TestHost.Place("dordeBex_Egg Sack", 2);
            // A death with no killer leaves slot 2 empty.
            TestHost.Run(lone.Die(false));
            Assert.Null(Player(2).Card);
        }

        [Fact]
        public void ParasiticBiteStripsTheSigilsOfWhatItDamagesAndPlantsSpidersHost()
        {
            TestHost.NewBattle();
            TestHost.Place("dordeBex_Parasitic Spider", 0);
            PlayableCard frog = TestHost.Place("Bullfrog", 0, false);

            // The player's Parasitic Spider attacks the Bullfrog facing it. The Bullfrog loses
            // Reach and gains the spider-inside sigil and the parasitized mod.
            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(Player(0), Opponent(0)));

            Assert.False(frog.HasAbility(Ability.Reach));
            Assert.True(frog.HasAbility(Sigils.GiveSpiderInside.ability));
            Assert.Contains(frog.TemporaryMods, x => x.singletonId == "bitty_parasitized");
        }

        [Fact]
        public void ParasiticBiteSparesAnUncuttableCard()
        {
            TestHost.NewBattle();
            PlayableCard spider = TestHost.Place("dordeBex_Parasitic Spider", 0);
            // The trait is added to the CardInfo before the card is created, so the card in the
            // slot is built with Uncuttable.
            CardInfo info = CardLoader.GetCardByName("Bullfrog");
            info.traits.Add(Trait.Uncuttable);
            TestHost.Run(BoardManager.Instance.CreateCardInSlot(info, Opponent(0)));

            // Damage comes straight from the spider as its source rather than through an attack,
            // and the card keeps Reach and gets no mods.
            TestHost.Run(Opponent(0).Card.TakeDamage(1, spider));

            Assert.True(Opponent(0).Card.HasAbility(Ability.Reach));
            Assert.Empty(Opponent(0).Card.TemporaryMods);
        }

        [Fact]
        public void RecursivePutsACopyOfAPlayersDeadPhoenixInTheDeckButNotTheOpponents()
        {
            TestHost.NewBattle();
            PlayableCard theirs = TestHost.Place("dordeBex_Phoenix", 0, false);
            PlayableCard mine = TestHost.Place("dordeBex_Phoenix", 0);

            // Killing the opponent's Phoenix leaves the deck empty, while the player's Phoenix
            // dying with no killer still adds one copy.
            TestHost.Run(theirs.Die(false, mine));
            Assert.Empty(CardDrawPiles3D.Instance.Deck.Cards);

            TestHost.Run(mine.Die(false));
            Assert.Equal("dordeBex_Phoenix", Assert.Single(CardDrawPiles3D.Instance.Deck.Cards).name);
        }

        [Fact]
        public void PillarTurnsIntoDaddyLongLegsWhenAttacked()
        {
            TestHost.NewBattle();
            PlayableCard pillar = TestHost.Place("dordeBex_Pillar", 0, false);
            TestHost.Place("Squirrel", 0);

            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(Player(0), Opponent(0)));

            // The same PlayableCard object now carries the Daddy Long Legs info and the Many Legs
            // sigil, so the card changes in place and no new card replaces it.
            Assert.Equal("dordeBex_Daddy Long Legs", pillar.Info.name);
            Assert.True(pillar.HasAbility(Sigils.GiveManyLegs.ability));
        }

        [Fact]
        public void FlipAttackSwapsPowerAndHealthAfterAttackingAndDiesAtZeroHealth()
        {
            TestHost.NewBattle();
            PlayableCard gull = TestHost.Place("dordeBexPack_Seagull", 0);
            // Attacking the empty opposing slot, the Seagull swaps its stats afterwards and ends
            // at power 2 and health 1. Its power before the swap was therefore 1.
            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(Player(0), Opponent(0)));
            Assert.Equal((2, 1), (gull.Attack, gull.Health));

            PlayableCard weak = TestHost.Place("dordeBexPack_Seagull", 1);
            // The -1 power leaves this Seagull at 0 power, so after the swap its health is 0, it
            // dies and its slot empties.
            weak.AddTemporaryMod(new CardModificationInfo(-1, 0));
            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(Player(1), Opponent(1)));
            Assert.True(weak.Dead);
            Assert.Null(Player(1).Card);
        }
    }
}
