/*
 * Gives the coal character's talking card its reactions. Each game moment the card reacts to, such
 * as being drawn, attacked, sacrificed, offered for selection or found in exploration, is mapped
 * to a named dialogue event, and the coal character speaks as the Stoat speaker type. Each boss
 * opponent listed in the dictionary gets its own event when the card is drawn. Every name must
 * match an event generated under the same string in TalkingCardCoal.Init.
 */
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using TalkingCardUtility;
using UnityEngine;

namespace LanveNex
{
    public class CustomCoalTalker : PaperTalkingCard
    {
        public override string OnDrawnDialogueId => "CustomCoalDrawn";
        public override string OnAttackedDialogueId => "CustomCoalHurt";
        public override string OnSacrificedDialogueId => "CustomCoalSacrificed";
        public override string OnBecomeSelectableNegativeDialogueId => "CustomCoalSelectableBad";
        public override string OnBecomeSelectablePositiveDialogueId => "CustomCoalSelectableGood";
        public override string OnPlayFromHandDialogueId => "CustomCoalPlayed";

        /// <summary>
        /// The fallback for being drawn reuses the played-from-hand event rather than the drawn
        /// event.
        /// </summary>
        public override string OnDrawnFallbackDialogueId => "CustomCoalPlayed";

        public override string OnSelectedForCardRemoveDialogueId => "CustomCoalSelectableBad";
        public override string OnSelectedForCardMergeDialogueId => "CustomCoalGivenSigil";
        public override string OnSelectedForDeckTrialDialogueId => "CustomCoalTrial";
        public override string OnDiscoveredInExplorationDialogueId => "CustomCoalFind";
        /// <summary>
        /// Because this property is expression-bodied, every read builds a new dictionary.
        /// Plugin.MagmaBoss is used as a key next to the built-in boss types and maps to the
        /// CustomCoalMagma event.
        /// </summary>
        public override Dictionary<Opponent.Type, string> OnDrawnSpecialOpponentDialogueIds =>
           new Dictionary<Opponent.Type, string>
           {
               { Opponent.Type.ProspectorBoss, "CustomCoalProspector" },
               { Opponent.Type.AnglerBoss, "CustomCoalAngler" },
               { Opponent.Type.TrapperTraderBoss, "CustomCoalTrapperTrader" },
               { Opponent.Type.LeshyBoss, "CustomCoalLeshyBoss" },
               { Opponent.Type.RoyalBoss, "CustomCoalRoyal" },
               { Plugin.MagmaBoss, "CustomCoalMagma" }
           };

        public override DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Stoat;

        public override IEnumerator OnShownForCardSelect(bool forPositiveEffect)
        {
            // This yields until the end of the current frame before handing off, so the base
            // card-select dialogue starts one frame-end later than it otherwise would.
            yield return new WaitForEndOfFrame();
            yield return base.OnShownForCardSelect(forPositiveEffect);
            yield break;
        }
    }
}
