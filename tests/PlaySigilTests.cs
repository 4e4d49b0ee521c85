/*
 * Exercises sigils that act when cards are placed, played, belled or killed. Each fact builds a
 * small board through TestHost, then reads slots, hand, bones and stats. Mine and Theirs index the
 * player's and the opponent's rows through BoardManager's slot copies. ToHand spawns a card into
 * the hand and returns it. Each fact begins with NewBattle, so board and hand start empty.
 */
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Card;
using Xunit;

namespace LanveNex.Tests
{
    public class PlaySigilTests
    {
        private static BoardManager Board => BoardManager.Instance;
        private static CardSlot Mine(int i) => Board.PlayerSlotsCopy[i];
        private static CardSlot Theirs(int i) => Board.OpponentSlotsCopy[i];

        /// <summary>
        /// Relies on a spawned card being appended at the end of CardsInHand, so Last right after
        /// the coroutine is the new card.
        /// </summary>
        private static PlayableCard ToHand(string name)
        {
            TestHost.Run(CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName(name)));
            return PlayerHand.Instance.CardsInHand.Last();
        }

        [Fact]
        public void BoneStockGivesABonePerCardOnTheOwnersSideOnlyForThePlayer()
        {
            TestHost.NewBattle();
            TestHost.Place("Squirrel", 0);
            // An opponent Hyena must give the player no bones, even with two cards on the board.
            TestHost.Place("dordeBexPack_Hyena", 1, false);
            Assert.Equal(0, ResourcesManager.Instance.PlayerBones);
            // With the Squirrel at 0 and this Hyena at 1, the player gains 2 bones: one per card
            // on the owner's side, the Hyena counting itself.
            TestHost.Place("dordeBexPack_Hyena", 1);
            Assert.Equal(2, ResourcesManager.Instance.PlayerBones);
        }

        [Fact]
        public void CreateTerrainMakesAPowerlessNatureTerrainOnlyOnAnEmptyOpposingSpace()
        {
            // The seed loop replaces the global SaveFile. Keeping the old one and restoring it in
            // finally keeps later tests on it even when an assert fails mid-loop.
            SaveFile save = SaveManager.SaveFile;
            try
            {
                // Forty seeds vary the random terrain pick. Every pick must be a zero-power Nature
                // terrain, and none may be the Doom Clock.
                for (int seed = 0; seed < 40; seed++)
                {
                    SaveManager.SaveFile = new SaveFile { randomSeed = seed };
                    TestHost.NewBattle();
                    TestHost.Place("dordeBex_Elk Mage", 0);
                    CardInfo terrain = Theirs(0).Card.Info;
                    Assert.True(terrain.HasTrait(Trait.Terrain) && terrain.temple == CardTemple.Nature && terrain.Attack == 0);
                    Assert.NotEqual("dordeBex_Doom Clock", terrain.name);
                }
            }
            finally
            {
                SaveManager.SaveFile = save;
            }
            // With a Mole already in the opposing slot 1, Create Terrain must leave that card in
            // place.
            PlayableCard mole = TestHost.Place("Mole", 1, false);
            TestHost.Place("dordeBex_Elk Mage", 1);
            Assert.Same(mole, Theirs(1).Card);
        }

        [Fact]
        public void DevourConsumesTheOpposingCardAndReturnsItWhenTheDevourerDies()
        {
            TestHost.NewBattle();
            // Looking up the ability by its rulebook name yields the registered id without
            // hard-coding it.
            Ability devour = AbilityManager.AllAbilities.Find(x => x.Info.rulebookName == "Devour").Id;
            CardInfo info = CardLoader.GetCardByName("Adder");
            // The mod sits on the CardInfo before creation, so the Adder enters slot 0 already
            // carrying Devour.
            info.mods.Add(new CardModificationInfo(devour));
            TestHost.Place("Mole", 0, false);
            TestHost.Run(Board.CreateCardInSlot(info, Mine(0)));
            Assert.Null(Theirs(0).Card);
            // Killing the devourer returns the consumed Mole, which becomes the only card in the
            // hand.
            TestHost.Run(Mine(0).Card.Die(false));
            Assert.Equal("Mole", Assert.Single(PlayerHand.Instance.CardsInHand).Info.name);

            // Nothing opposite: nothing consumed, nothing returned.
            TestHost.Run(Board.CreateCardInSlot(CardLoader.Clone(info), Mine(1)));
            TestHost.Run(Mine(1).Card.Die(false));
            Assert.Single(PlayerHand.Instance.CardsInHand);
        }

        [Fact]
        public void DiscardShieldRemovesFleetingFromTheHandAndFromCardsDrawnAfter()
        {
            TestHost.NewBattle();
            // The id comes from the sigils library, so the check uses the same Fleeting that the
            // Wisp carries.
            Ability fleeting = BittysSigils.Sigils.GiveFleeting.ability;
            PlayableCard held = ToHand("dordeBex_Wisp");
            Assert.True(held.HasAbility(fleeting));
            // The Knight on the board must strip Fleeting from the Wisp already held. A Wisp drawn
            // afterwards must arrive without it.
            TestHost.Place("dordeBex_Knight", 0);
            Assert.False(held.HasAbility(fleeting));
            Assert.False(ToHand("dordeBex_Wisp").HasAbility(fleeting));
        }

        [Fact]
        public void FirstStrikeDealsOneDamageToTheOpposingCardIfAny()
        {
            TestHost.NewBattle();
            PlayableCard mole = TestHost.Place("Mole", 0, false);
            // The Hawk opposite the Mole deals its one damage on entry, leaving the Mole at 3
            // health.
            TestHost.Place("dordeBexPack_Hawk", 0);
            Assert.Equal(3, mole.Health);
            // Nothing stands opposite slot 1, so the Hawk hits nothing: its health stays 1 and the
            // opposing slot stays empty.
            PlayableCard hawk = TestHost.Place("dordeBexPack_Hawk", 1);
            Assert.Equal(1, hawk.Health);
            Assert.Null(Theirs(1).Card);
        }

        [Fact]
        public void SummoningPutsANatureCardOfTheSameTierRightElseLeft()
        {
            TestHost.NewBattle();
            // The Buck at slot 0 summons to its right, into slot 1. The summoned card must share
            // its cost tier and Nature temple, must not be Rare, and must lack the Buck's last
            // sigil.
            PlayableCard buck = TestHost.Place("dordeBex_Glowing Buck", 0);
            CardInfo summoned = Mine(1).Card.Info;
            Assert.True(summoned.CostTier == buck.Info.CostTier && summoned.temple == CardTemple.Nature);
            Assert.False(summoned.metaCategories.Contains(CardMetaCategory.Rare) || summoned.HasAbility(buck.Info.Abilities.Last()));
            // Placed at slot 3, the Buck's summon lands to its left, at slot 2.
            TestHost.Place("dordeBex_Glowing Buck", 3);
            Assert.NotNull(Mine(2).Card);
        }

        [Fact]
        public void SummoningFallsBackToASquirrelAndDoesNothingWhenBothSidesAreTaken()
        {
            TestHost.NewBattle();
            CardInfo buck = CardLoader.GetCardByName("dordeBex_Glowing Buck");
            // At cost 9 the test expects the summon to fall back to a Squirrel, placed left of
            // slot 3 at slot 2.
            buck.cost = 9;
            TestHost.Run(Board.CreateCardInSlot(buck, Mine(3)));
            Assert.Equal("Squirrel", Mine(2).Card.Info.name);
            TestHost.Place("Mole", 0);
            TestHost.Place("dordeBex_Glowing Buck", 1);
            // The Buck at 1 has both neighbours taken (Mole at 0, Squirrel at 2), so nothing is
            // summoned. The board keeps four cards: Mole, Buck, Squirrel and the first Buck.
            Assert.Equal(4, Board.CardsOnBoard.Count);
        }

        [Fact]
        public void TerrainDwellerGoesOnATerrainOnlyAndGivesItsStatsAndOtherSigils()
        {
            TestHost.NewBattle();
            PlayableCard boulder = TestHost.Place("Boulder", 0);
            TestHost.Place("Mole", 1);
            PlayableCard crab = ToHand("dordeBexPack_Hermit Crab");
            // A temporary Sharp gives the crab one sigil besides Terrain Dweller, to show that
            // only the other sigils pass on.
            crab.AddTemporaryMod(new CardModificationInfo(Ability.Sharp));
            // Slot 1 holds a Mole, not a terrain, so the play is refused and the crab stays in the
            // hand.
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(crab, Mine(1)));
            Assert.Contains(crab, PlayerHand.Instance.CardsInHand);
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(crab, Mine(0)));
            // On the Boulder the crab merges in. The Boulder ends at 1 power and 7 health with
            // Sharp as its only sigil, while the crab dies and the hand empties.
            Assert.Equal((1, 7), (boulder.Attack, boulder.Health));
            Assert.Equal(new[] { Ability.Sharp }, boulder.Abilities);
            Assert.True(crab.Dead);
            Assert.Same(boulder, Mine(0).Card);
            Assert.Empty(PlayerHand.Instance.CardsInHand);
        }

        [Fact]
        public void APlainCardIsNotPlayedOntoATakenSpace()
        {
            TestHost.NewBattle();
            PlayableCard boulder = TestHost.Place("Boulder", 0);
            PlayableCard squirrel = ToHand("Squirrel");
            // A plain Squirrel played on the Boulder's slot is refused. Both cards live, and the
            // Squirrel stays the hand's only card.
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(squirrel, Mine(0)));
            Assert.Same(boulder, Mine(0).Card);
            Assert.Same(squirrel, Assert.Single(PlayerHand.Instance.CardsInHand));
            Assert.False(boulder.Dead || squirrel.Dead);
        }

        [Fact]
        public void MuscleMilkGivesOnePowerAndTakesOneHealth()
        {
            TestHost.NewBattle();
            PlayableCard mole = TestHost.Place("Mole", 0);
            // The Mus-Elk Mage is played onto the Mole. The Mole keeps its slot and ends at 1
            // power and 3 health.
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(ToHand("dordeBex_Mus-Elk Mage"), Mine(0)));
            Assert.Equal((1, 3), (mole.Attack, mole.Health));
            Assert.Same(mole, Mine(0).Card);
        }

        [Fact]
        public void SquirrelSwarmPushesAtItsOwnersTurnEndAndDropsASquirrel()
        {
            TestHost.NewBattle();
            PlayableCard ball = TestHost.Place("dordeBexPack_Squirrel Ball", 1);
            PlayableCard mole = TestHost.Place("Mole", 2);
            // False is the opponent's turn end, which leaves the ball at slot 1.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(false));
            Assert.Same(ball, Mine(1).Card);
            // The player's turn end pushes the ball right, shoving the Mole from 2 to 3. A
            // Squirrel drops into slot 1, the space the ball left.
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal(new[] { "Squirrel", ball.Info.name, "Mole" }, new[] { 1, 2, 3 }.Select(i => Mine(i).Card.Info.name));
            Assert.Same(mole, Mine(3).Card);

            // Blocked at the edge, it turns back; a water card drops an Aqua Squirrel.
            TestHost.NewBattle();
            CardInfo aqua = CardLoader.GetCardByName("AquaSquirrel");
            // The AquaSquirrel gets the ball's first sigil. With the Mole at 3 it cannot go right,
            // so it turns back to slot 1, where the same CardInfo now sits. It leaves an
            // AquaSquirrel at 2.
            aqua.mods.Add(new CardModificationInfo(ball.Info.Abilities[0]));
            TestHost.Place("Mole", 3);
            TestHost.Run(Board.CreateCardInSlot(aqua, Mine(2)));
            TestHost.Run(TurnManager.Instance.DoTurnEnd(true));
            Assert.Equal("AquaSquirrel", Mine(2).Card.Info.name);
            Assert.Same(aqua, Mine(1).Card.Info);
        }

        [Fact]
        public void ScuttlerMovesOnItsOwnersBellAndTurnsBackAtAnEdgeOrATakenSpace()
        {
            TestHost.NewBattle();
            PlayableCard spider = TestHost.Place("dordeBex_Wolf Spider", 1);
            TestHost.Place("Mole", 3);
            List<int> path = new List<int>();
            // The first bell is the opponent's and must not move the spider. The four player bells
            // then trace 1 to 2, back to 1 (blocked by the Mole at 3), on to 0, and back to 1 at
            // the edge.
            foreach (bool playerCombat in new[] { false, true, true, true, true })
            {
                TestHost.Run(TurnManager.Instance.RingBell(playerCombat));
                path.Add(spider.Slot.Index);
            }
            Assert.Equal(new[] { 1, 2, 1, 0, 1 }, path);
        }

        [Fact]
        public void SacrificeRoomIsMadeByAPlayerCardCarryingTheMergeSigilMod()
        {
            TestHost.NewBattle();
            PlayableCard mole = TestHost.Place("Mole", 0);
            // Squirrels fill slots 1 to 3, so with the Mole at 0 the player's row is full.
            for (int i = 1; i < 4; i++)
            {
                TestHost.Place("Squirrel", i);
            }
            // An opponent card carrying the merge mod must not count: with no sacrifices there is
            // still no room.
            TestHost.Place("Mole", 0, false).AddTemporaryMod(new CardModificationInfo { singletonId = "bitty_mergeSigil" });
            Assert.False(Board.SacrificesCreateRoomForCard(mole, new List<CardSlot>()));
            // Sacrificing slot 0 frees a space, so room exists.
            Assert.True(Board.SacrificesCreateRoomForCard(mole, new List<CardSlot> { Mine(0) }));
            // Once the player's own card carries the mod, room is reported with no sacrifices at
            // all.
            mole.AddTemporaryMod(new CardModificationInfo { singletonId = "bitty_mergeSigil" });
            Assert.True(Board.SacrificesCreateRoomForCard(mole, new List<CardSlot>()));
        }
    }
}
