/*
 * Builds dialogue events from plain string lists and adds them to the game's dialogue data under
 * an id. AddDialogue adds a new single-speaker looping event on every call.
 * AddOrModifySimpleDialogEvent reuses an event already registered under the id, or creates one
 * that copies its speakers and repeat behaviour from a template event, and then overwrites its
 * lines. Both turn each string list into a line set through BuildLineSet. For each line,
 * BuildLineSet takes the emotion and letter animation from per-line lists when they are given,
 * else from one shared value, else Neutral and None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace LanveNex
{
    public static class DialogueHelper
    {
        // Lines with their emotion names and letter animation codes (empty: none, any other: jitter), per line.
        public static void AddDialogue(string id, List<string> lines, List<List<string>> repeatLines, List<string> emotions = null, List<List<string>> repeatEmotions = null, List<string> letterAnimations = null, List<List<string>> repeatLetterAnimations = null)
        {
            DialogueEvent dialogueEvent = new DialogueEvent { id = id, maxRepeatsBehaviour = DialogueEvent.MaxRepeatsBehaviour.Loop };
            dialogueEvent.speakers.Add(DialogueEvent.Speaker.Single);
            dialogueEvent.mainLines = BuildLineSet(lines, emotions, letterAnimations);
            // repeatLines must not be null. When repeatEmotions or repeatLetterAnimations are
            // given, they need at least as many entries as repeatLines, and a null inner list
            // falls back to Neutral and None for that repeat set.
            for (int i = 0; i < repeatLines.Count; i++)
            {
                dialogueEvent.repeatLines.Add(BuildLineSet(repeatLines[i], repeatEmotions?[i], repeatLetterAnimations?[i]));
            }
            // No existing event is looked up first, so two calls with one id add two events.
            DialogueDataUtil.Data.events.Add(dialogueEvent);
        }

        // A new event takes its speakers and repeat behaviour from the template event; an existing one gets the new lines.
        public static void AddOrModifySimpleDialogEvent(string id, string[] lines, string[][] repeatLines, Emotion? emotion, TextDisplayer.LetterAnimation? letterAnimation, string templateEventId)
        {
            DialogueEvent dialogueEvent = DialogueDataUtil.Data.GetEvent(id);
            // For a new id, templateEventId must name a registered event. Its speakers list is
            // copied, so later edits to the template's list do not reach this event.
            if (dialogueEvent == null)
            {
                DialogueEvent template = DialogueDataUtil.Data.GetEvent(templateEventId);
                dialogueEvent = new DialogueEvent { id = id, speakers = new List<DialogueEvent.Speaker>(template.speakers), maxRepeatsBehaviour = template.maxRepeatsBehaviour };
                DialogueDataUtil.Data.events.Add(dialogueEvent);
            }
            // The one emotion and animation apply to every line of the main and repeat sets, and
            // any lines the event already had are replaced.
            dialogueEvent.mainLines = BuildLineSet(lines.ToList(), null, null, emotion, letterAnimation);
            // A null repeatLines leaves the event with no repeat sets.
            dialogueEvent.repeatLines = (repeatLines ?? new string[0][]).Select(x => BuildLineSet(x.ToList(), null, null, emotion, letterAnimation)).ToList();
        }

        private static DialogueEvent.LineSet BuildLineSet(List<string> lines, List<string> emotions, List<string> letterAnimations, Emotion? emotion = null, TextDisplayer.LetterAnimation? letterAnimation = null)
        {
            DialogueEvent.LineSet lineSet = new DialogueEvent.LineSet();
            // A per-line list wins over the shared value and needs an entry for each line. For
            // example, letterAnimations ["", "x"] gives None and then Jitter. An emotion name that
            // Emotion lacks makes Enum.Parse throw.
            for (int i = 0; i < lines.Count; i++)
            {
                lineSet.lines.Add(new DialogueEvent.Line
                {
                    text = lines[i],
                    emotion = emotions == null ? emotion ?? Emotion.Neutral : (Emotion)Enum.Parse(typeof(Emotion), emotions[i]),
                    letterAnimation = letterAnimations == null ? letterAnimation ?? TextDisplayer.LetterAnimation.None
                        : letterAnimations[i] == "" ? TextDisplayer.LetterAnimation.None : TextDisplayer.LetterAnimation.Jitter
                });
            }
            return lineSet;
        }
    }
}
