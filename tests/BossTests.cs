/*
 * Runs the magma and spider boss encounters through Setup and checks what each produces: the
 * opponent's blueprint and opening row, the upkeep hand cards, the intro lines, the mask and
 * music, the forging or card theft when LoseLife starts a new phase, and the table colours and
 * hanging light. Every test begins with a fresh TestHost.NewBattle inside Setup. OpponentRow and
 * Said read back the board and the shown text for the assertions.
 */
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Masks;
using Pixelplacement;
using Xunit;

namespace LanveNex.Tests
{
    public class BossTests
    {
        private const string ForgeLoop = "calnerio.inscryption.regions_forgeboss_loop.ogg";
        private const string SpiderLoop = "calnerio.inscryption.regions_spiderboss_loop.ogg";

        /// <summary>
        /// The modifier is written into RunState before SetupBattle and set back to 0 straight
        /// after, so only this setup sees it. The difficulty stays on the shared static node object
        /// until the next Setup overwrites it.
        /// </summary>
        private static Opponent Setup(bool magma, int difficulty, int modifier = 0)
        {
            TestHost.NewBattle();
            BossBattleNodeData node = magma ? Plugin.magmaBossNode : Plugin.spiderBossNode;
            RunState.Run.DifficultyModifier = modifier;
            node.difficulty = difficulty;
            TestHost.Run(TurnManager.Instance.SetupBattle(node));
            RunState.Run.DifficultyModifier = 0;
            return TurnManager.Instance.Opponent;
        }

        private static string[] OpponentRow()
        {
            // An empty slot gives a null name, so the array holds one entry per opponent slot and
            // whole rows, gaps included, can be compared in slot order.
            return BoardManager.Instance.OpponentSlotsCopy.Select(x => x.Card?.Info.name).ToArray();
        }

        private static bool Said(string text)
        {
            // Matches the full line text exactly, while the spider upkeep test matches part of a
            // line with Contains.
            return TextDisplayer.Instance.ShownLines.Any(x => x.text == text);
        }

        [Fact]
        public void MagmaEncounterUsesMartelP1WithTheModifierAndStartsWithFireTreeAndCoalFrom15()
        {
            // Difficulty 12 with modifier 2 still gives an empty opening row. Because Setup resets
            // the modifier to 0, the second Setup at 15 runs without it.
            Opponent opponent = Setup(true, 12, 2);
            Assert.IsType<Bosses.MagmaBossOpponent>(opponent);
            Assert.Equal(Plugin.magmaBossNode.bossType, opponent.OpponentType);
            Assert.Equal("bit_MartelP1", opponent.Blueprint.name);
            Assert.Equal("dordeBex_Hellhound", opponent.TurnPlan[0][0].name);
            Assert.All(OpponentRow(), Assert.Null);

            Setup(true, 15);
            // Only the outer slots 0 and 3 are filled; slots 1 and 2 stay empty.
            Assert.Equal(new[] { "dordeBex_Fire Tree", null, null, "dordeBex_Coal Pile" }, OpponentRow());
        }

        [Fact]
        public void MagmaUpkeepGivesShacklesThenCoalPilesInTheLastPhase()
        {
            // The first upkeep hands a Shackle. The single LoseLife then moves the boss into the
            // phase the test treats as its last, where the next upkeep hands a Coal Pile, so the
            // hand holds them in that order.
            Opponent opponent = Setup(true, 5);
            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));
            TestHost.Run(opponent.LoseLife());
            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));

            Assert.Equal(new[] { "dordeBex_Shackle", "dordeBex_Coal Pile" }, PlayerHand.Instance.CardsInHand.Select(x => x.Info.name));
        }

        [Fact]
        public void MagmaIntroPutsOnTheMaskAndPlaysTheForgeLoopAndTheNewPhaseForgesKnights()
        {
            Opponent opponent = Setup(true, 5);
            // The pre-intro event must be played before the intro event.
            Assert.Equal(new[] { "MagmaBossPreIntro_bitty", "MagmaBossIntro_bitty" }, TextDisplayer.Instance.PlayedEvents);
            Assert.Equal(Bosses.MagmaBossMask.ID, LeshyAnimationController.Instance.CurrentMask);
            Assert.Contains(MaskManager.CustomMasks, x => x.ID == Bosses.MagmaBossMask.ID && x.Name == "Magma");
            Assert.NotNull(LeshyAnimationController.Instance.transform.Find("magmask"));
            Assert.Equal(ForgeLoop, AudioController.Instance.CurrentLoop.name);

            // The false argument puts both Squirrels in opponent slots 0 and 2. On the new phase
            // those become Knights and the empty slots 1 and 3 get Coal Piles, giving the
            // alternating row below.
            TestHost.Place("Squirrel", 0, false);
            TestHost.Place("Squirrel", 2, false);
            TestHost.Run(opponent.LoseLife());

            Assert.True(Said("TIME TO FORGE METAL!"));
            Assert.Equal(new[] { "dordeBex_Knight", "dordeBex_Coal Pile", "dordeBex_Knight", "dordeBex_Coal Pile" }, OpponentRow());
            Assert.Equal("bit_MartelP2", opponent.Blueprint.name);
            // The turn plan is rebuilt from the P2 blueprint, so it has one entry per blueprint
            // turn.
            Assert.Equal(opponent.Blueprint.turns.Count, opponent.TurnPlan.Count);
        }

        [Fact]
        public void MagmaNewPhaseWithoutOpponentCardsHasNoMaterialsAndFillsTheRowWithCoal()
        {
            // With no opponent cards on the board, the phase change speaks the no-materials line
            // instead of the forge line and fills every slot with a Coal Pile.
            Opponent opponent = Setup(true, 5);
            TestHost.Run(opponent.LoseLife());

            Assert.True(Said("Ah... no materials..."));
            Assert.False(Said("TIME TO FORGE METAL!"));
            Assert.All(OpponentRow(), x => Assert.Equal("dordeBex_Coal Pile", x));
        }

        [Fact]
        public void SpiderEncounterUsesSpiderP1AndStartsWithEggSackAndPillarFrom15()
        {
            // Difficulty 14 still leaves the opening row empty; 15 adds the Egg Sack in slot 0 and
            // the Pillar in slot 3.
            Opponent opponent = Setup(false, 14);
            Assert.IsType<Bosses.SpiderBossOpponent>(opponent);
            Assert.Equal("bit_SpiderP1", opponent.Blueprint.name);
            Assert.All(OpponentRow(), Assert.Null);

            Setup(false, 15);
            Assert.Equal(new[] { "dordeBex_Egg Sack", null, null, "dordeBex_Pillar" }, OpponentRow());
        }

        [Fact]
        public void SpiderUpkeepParasitizesOneSeededUnhostedCardEachTurnAndSpeaksOnce()
        {
            Setup(false, 5);
            // The bitten card is predicted with the same seeded draw the upkeep is expected to
            // make: the save's current seed plus one, picking index 0 or 1 over the two Aqua
            // Squirrels. The Egg Sack is placed as a card that must not be picked.
            PlayableCard[] cards = { TestHost.Place("AquaSquirrel", 0), TestHost.Place("AquaSquirrel", 1) };
            PlayableCard eggSack = TestHost.Place("dordeBex_Egg Sack", 2);
            int seed = SaveManager.SaveFile.GetCurrentRandomSeed() + 1;
            PlayableCard bitten = cards[SeededRandom.Range(0, 2, seed)];

            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));
            // The bitten card loses Submerge and gains the spider-inside sigil and the parasitized
            // mod, while the other Aqua Squirrel keeps Submerge, which shows that only one card is
            // bitten per upkeep.
            Assert.True(bitten.HasAbility(Sigils.GiveSpiderInside.ability));
            Assert.False(bitten.HasAbility(Ability.Submerge));
            Assert.Contains(bitten.TemporaryMods, x => x.singletonId == "bitty_parasitized");
            Assert.True(cards.Single(x => x != bitten).HasAbility(Ability.Submerge));

            // The second upkeep bites the remaining Aqua Squirrel, so both carry the sigil. The
            // Egg Sack is never chosen, and the spider's line is shown only once across the two
            // upkeeps.
            TestHost.Run(TurnManager.Instance.DoUpkeepPhase(true));
            Assert.All(cards, x => Assert.True(x.HasAbility(Sigils.GiveSpiderInside.ability)));
            Assert.Empty(eggSack.TemporaryMods);
            Assert.Single(TextDisplayer.Instance.ShownLines, x => x.text.Contains("A spider's bite always strikes"));
        }

        [Fact]
        public void SpiderNewPhaseStealsHostsAndSpiderlingsThenPlansSpiderP2()
        {
            // Player side before the phase change: the Egg Sack in slot 0, the Spiderling in slot
            // 1 and a Squirrel in slot 2, facing an opponent Squirrel in slot 0.
            Opponent opponent = Setup(false, 5);
            PlayableCard host = TestHost.Place("dordeBex_Egg Sack", 0);
            PlayableCard spiderling = TestHost.Place("dordeBex_Spiderling", 1);
            PlayableCard squirrel = TestHost.Place("Squirrel", 2);
            PlayableCard opposing = TestHost.Place("Squirrel", 0, false);

            TestHost.Run(opponent.LoseLife());

            // The host and the Spiderling are the same card objects, now in opponent slots 0 and 1
            // and flagged as opponent cards. The player's Squirrel stays, and the opponent's own
            // Squirrel that held slot 0 is expected in the queue instead of on the board.
            Assert.Equal(new[] { host, spiderling, null, null }, BoardManager.Instance.OpponentSlotsCopy.Select(x => x.Card));
            Assert.True(host.OpponentCard && spiderling.OpponentCard);
            Assert.Equal(new[] { squirrel }, BoardManager.Instance.GetPlayerCards());
            Assert.Contains(opposing, opponent.Queue);
            Assert.Equal("bit_SpiderP2", opponent.Blueprint.name);
            Assert.Equal(opponent.Blueprint.turns.Count, opponent.TurnPlan.Count);
        }

        [Fact]
        public void SpiderNewPhaseWithoutSpidersStealsNothing()
        {
            // A player Squirrel that is neither a host nor a spider stays with the player, and the
            // phase change speaks the coloured no-spiders line instead.
            Opponent opponent = Setup(false, 5);
            TestHost.Place("Squirrel", 0);
            TestHost.Run(opponent.LoseLife());

            Assert.True(Said("<color=#32CD32>A shame... There's none of my spiders on your side...</color>"));
            Assert.Single(BoardManager.Instance.GetPlayerCards());
        }

        [Fact]
        public void SceneEffectsColourTheTableForEachBossFromItsIntroUntilItsLastLife()
        {
            // Both bosses run in one test, each after a fresh Setup. After the intro, the first
            // table colour is orange or purple, the hanging light is at intensity 10 with a
            // cookie, and one tween runs on its transform.
            foreach (bool magma in new[] { true, false })
            {
                Opponent opponent = Setup(magma, 5);
                UnityEngine.Light light = ExplorableAreaManager.Instance.HangingLight;

                Assert.Equal(magma ? GameColors.Instance.orange : GameColors.Instance.purple, TableVisualEffectsManager.Instance.TableColors[0]);
                Assert.Equal(10f, light.intensity);
                Assert.NotNull(light.cookie);
                Assert.Equal(1, Tween.RunningCount(light.transform.GetInstanceID()));

                // The first lost life keeps the colours. The second clears them and returns the
                // light to its default intensity, with no cookie and no tween left on its
                // transform.
                TestHost.Run(opponent.LoseLife());
                Assert.NotNull(TableVisualEffectsManager.Instance.TableColors);
                TestHost.Run(opponent.LoseLife());
                Assert.Null(TableVisualEffectsManager.Instance.TableColors);
                Assert.Equal(ExplorableAreaManager.DefaultLightIntensity, light.intensity);
                Assert.Null(light.cookie);
                Assert.Equal(0, Tween.RunningCount(light.transform.GetInstanceID()));
            }
        }

        [Fact]
        public void AudioPatchesAddTheBossLoopsFoundByTheIdsTheIntrosPlay()
        {
            TestHost.NewBattle();
            AudioController audio = AudioController.Instance;

            // Each lookup gets the id the intros play and must return a clip of that same name:
            // GetLoopClip is tried with the spider id, the other two with the forge id.
            Assert.Equal(ForgeLoop, audio.GetLoop(ForgeLoop)?.name);
            Assert.Equal(SpiderLoop, audio.GetLoopClip(SpiderLoop)?.name);
            Assert.Equal(ForgeLoop, audio.GetAudioClip(ForgeLoop)?.name);
        }
    }
}
