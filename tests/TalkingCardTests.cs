/*
 * Checks the two talking cards. For the coal card it covers the animated face, the talker
 * component, and the lines played when it is drawn, played, hurt, or drawn in boss battles. For
 * the knight it checks the face shown as a plain dynamic portrait. Draw spawns a card into the
 * hand and returns the last hand card. Expected lines are read in order from TextDisplayer's
 * PlayedEvents.
 */
using System.Linq;
using DiskCardGame;
using Xunit;

namespace LanveNex.Tests
{
    public class TalkingCardTests
    {
        private static PlayableCard Draw(string cardName)
        {
            TestHost.Run(CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName(cardName)));
            return PlayerHand.Instance.CardsInHand.Last();
        }

        [Fact]
        public void CoalBoyShowsItsFaceAndSpeaksWhenDrawnPlayedAndAttacked()
        {
            TestHost.NewBattle();
            CharacterFace face = TalkingCardCoal.Face.GetComponent<CharacterFace>();
            Assert.NotNull(face.anim);
            Assert.NotNull(face.eyes.emissionRenderer);
            Assert.NotNull(face.mouth);
            Assert.NotNull(face.face);
            // Exactly two emotion sprites in this order; Anguish is the emotion the hurt line must
            // end on.
            Assert.Equal(new[] { Emotion.Neutral, Emotion.Anguish }, face.emotionSprites.Select(x => x.emotion));
            Assert.Equal(("female1_voice", 1.5f), (face.voiceSoundId, face.voiceSoundPitch));

            PlayableCard coal = Draw("dordeBex_TalkingCoal");
            Assert.Same(TalkingCardCoal.Face, coal.RenderInfo.animatedPortrait);
            Assert.IsType<CustomCoalTalker>(coal.GetComponent<TalkingCard>());
            TestHost.Run(PlayerHand.Instance.PlayCardOnSlot(coal, BoardManager.Instance.PlayerSlotsCopy[0]));
            TestHost.Place("Adder", 0, false);
            // The opposing Adder attacks the coal card's slot directly, which triggers the hurt
            // line.
            TestHost.Run(CombatPhaseManager.Instance.SlotAttackSlot(BoardManager.Instance.OpponentSlotsCopy[0], coal.Slot));

            TextDisplayer text = TextDisplayer.Instance;
            Assert.Equal(new[] { "CustomCoalDrawn", "CustomCoalPlayed", "CustomCoalHurt" }, text.PlayedEvents);
            Assert.Equal(Emotion.Anguish, text.ShownLines.Last().emotion);
        }

        [Fact]
        public void CoalBoyGreetsTheMagmaBossAndTheGamesBossesWithTheirOwnLines()
        {
            TestHost.NewBattle();
            TestHost.Run(TurnManager.Instance.SetupBattle(Plugin.magmaBossNode));
            // Clearing removes whatever the boss setup played, leaving only what the draw adds.
            TextDisplayer.Instance.PlayedEvents.Clear();
            Draw("dordeBex_TalkingCoal");
            Assert.Equal(new[] { "CustomCoalMagma" }, TextDisplayer.Instance.PlayedEvents);

            TestHost.NewBattle();
            // A base-game Angler boss gets its own line from the coal card.
            TestHost.Run(TurnManager.Instance.SetupBattle(new BossBattleNodeData { bossType = Opponent.Type.AnglerBoss }));
            Draw("dordeBex_TalkingCoal");
            Assert.Equal(new[] { "CustomCoalAngler" }, TextDisplayer.Instance.PlayedEvents);
        }

        [Fact]
        public void KnightShowsItsFaceAsItsDynamicPortrait()
        {
            TestHost.NewBattle();

            PlayableCard knight = TestHost.Place("dordeBex_TalkingKnight", 0);

            CharacterFace face = knight.RenderInfo.animatedPortrait.GetComponent<CharacterFace>();
            Assert.Same(TalkingCardKnight.Face, face.gameObject);
            Assert.NotNull(face.eyes);
            Assert.NotNull(face.mouth);
            Assert.NotNull(face.face);
            // Unlike the coal card, the knight has no TalkingCard component; only its portrait is
            // a face.
            Assert.Null(knight.GetComponent<TalkingCard>());
        }
    }
}
