/*
 * Checks the look of the Drake and the Fire Tree once spawned: an emissive portrait, an orange
 * glow on the stats layer, and a material emission that alternates with each Tween step. It then
 * checks that turning the card into a Squirrel removes the portrait glow, sets the seafoam glow
 * and leaves no tween running on the material.
 */
using DiskCardGame;
using Pixelplacement;
using UnityEngine;
using Xunit;

namespace LanveNex.Tests
{
    public class AppearanceTests
    {
        [Fact]
        public void MagmaAndMagmaGlowLightTheCardAndLoopTheirGlowUntilTheCardTransforms()
        {
            TestHost.NewBattle();
            GameColors colors = GameColors.Instance;
            // Magma sets its point-filtered background; its Glow form keeps the card's own.
            foreach (string name in new[] { "dordeBex_Drake", "dordeBex_Fire Tree" })
            {
                PlayableCard card = CardSpawner.SpawnPlayableCard(CardLoader.GetCardByName(name));
                Texture background = card.RenderInfo.baseTextureOverride;
                // Only the Drake expects the magma background with point filtering; the Fire Tree
                // expects no override, and the null-conditional turns that into a comparison with
                // null rather than a throw.
                Assert.Equal(name == "dordeBex_Drake" ? "card_magmaV7" : null, background?.name);
                Assert.Equal(name == "dordeBex_Drake" ? FilterMode.Point : null, background?.filterMode);
                Material material = card.StatsLayer.Material;
                Assert.True(card.RenderInfo.forceEmissivePortrait);
                Assert.Equal(colors.orange, card.StatsLayer.EmissionColor);
                // The material starts at yellow while the stats layer reports orange; each
                // Tween.Advance moves the emission one step, so the expected sequence is yellow,
                // orange, yellow.
                Assert.Equal(colors.yellow, material.GetColor("_EmissionColor"));
                Tween.Advance();
                Assert.Equal(colors.orange, material.GetColor("_EmissionColor"));
                Tween.Advance();
                Assert.Equal(colors.yellow, material.GetColor("_EmissionColor"));

                TestHost.Run(card.TransformIntoCard(CardLoader.GetCardByName("Squirrel")));
                Assert.False(card.RenderInfo.forceEmissivePortrait);
                Assert.Equal(colors.glowSeafoam, card.StatsLayer.EmissionColor);
                // After the transform, one more step still lands on yellow, and a running count of
                // zero for the material's id shows that the loop stopped instead of going on.
                Tween.Advance();
                Assert.Equal(colors.yellow, material.GetColor("_EmissionColor"));
                Assert.Equal(0, Tween.RunningCount(material.GetInstanceID()));
            }
        }
    }
}
