// Replacement for TalkingCardUtility: lines that convert from text, and the generator that builds a talking
// card's dialogue event and hands it to the game's dialogue data.
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;

namespace TalkingCardUtility
{
    public struct CustomLine
    {
        public string text;

        public static implicit operator CustomLine(string text)
        {
            return new CustomLine { text = text };
        }

        public DialogueEvent.Line ToLine(Emotion emotion)
        {
            return new DialogueEvent.Line { text = text, emotion = emotion };
        }
    }

    public static class DialogueEventGenerator
    {
        public static DialogueEvent GenerateEvent(string name, List<CustomLine> mainLines, List<List<CustomLine>> repeatLines, DialogueEvent.MaxRepeatsBehaviour maxRepeatsBehaviour, Emotion emotion)
        {
            DialogueEvent dialogueEvent = new DialogueEvent { id = name, maxRepeatsBehaviour = maxRepeatsBehaviour };
            dialogueEvent.speakers.Add(DialogueEvent.Speaker.Single);
            dialogueEvent.mainLines.lines = mainLines.Select(x => x.ToLine(emotion)).ToList();
            dialogueEvent.repeatLines = repeatLines.Select(x => new DialogueEvent.LineSet { lines = x.Select(y => y.ToLine(emotion)).ToList() }).ToList();
            DialogueDataUtil.Data.events.Add(dialogueEvent);
            return dialogueEvent;
        }
    }
}
