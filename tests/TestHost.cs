using System.Collections;
using DiskCardGame;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveNex.Tests
{
    // Plays the host: the game and the plugins load once, as the example loads them; each test then starts a fresh battle.
    public static class TestHost
    {
        /// <summary>
        /// Tests never run in parallel, so a plain flag is enough to start the host only once per
        /// process.
        /// </summary>
        private static bool loaded;

        public static void NewBattle()
        {
            if (!loaded)
            {
                // The flag is set before starting, so a failing start is not retried.
                loaded = true;
                Example.Host.Start(true);
            }
            Game.NewBattle();
        }

        public static void Run(IEnumerator routine)
        {
            CoroutineRunner.Run(routine);
        }

        public static PlayableCard Place(string cardName, int index, bool playerSlot = true)
        {
            CardSlot slot = (playerSlot ? BoardManager.Instance.PlayerSlotsCopy : BoardManager.Instance.OpponentSlotsCopy)[index];
            Run(BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName(cardName), slot));
            return slot.Card;
        }
    }
}
