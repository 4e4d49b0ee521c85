// Stand-in for the game's dialogue: the events it knows by id, which it marks as played, the text displayer,
// which records what it shows, and the talking cards with their faces (no animation is run).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class DialogueEvent
    {
        public enum Speaker
        {
            Single,
            Leshy,
            Stoat
        }

        public enum MaxRepeatsBehaviour
        {
            Loop
        }

        public class Line
        {
            public string text;
            public Emotion emotion;
            public TextDisplayer.LetterAnimation letterAnimation;
            public Speaker speakerIndex;
        }

        public class LineSet
        {
            public List<Line> lines = new List<Line>();
        }

        public string id;
        public List<Speaker> speakers = new List<Speaker>();
        public LineSet mainLines = new LineSet();
        public List<LineSet> repeatLines = new List<LineSet>();
        public MaxRepeatsBehaviour maxRepeatsBehaviour;
    }

    public class DialogueData
    {
        public List<DialogueEvent> events = new List<DialogueEvent>();

        public DialogueEvent GetEvent(string id)
        {
            return events.FindLast(x => x.id == id);
        }
    }

    public static class DialogueDataUtil
    {
        public static DialogueData Data { get; } = new DialogueData();
    }

    public static class DialogueEventsData
    {
        private static readonly Dictionary<string, int> timesPlayed = new Dictionary<string, int>();

        public static bool EventIsPlayed(string id)
        {
            return GetEventRepeatCount(id) > 0;
        }

        public static int GetEventRepeatCount(string id)
        {
            return timesPlayed.TryGetValue(id, out int count) ? count : 0;
        }

        public static void MarkEventPlayed(string id)
        {
            timesPlayed[id] = GetEventRepeatCount(id) + 1;
        }
    }

    public class TextDisplayer : Singleton<TextDisplayer>
    {
        public enum MessageAdvanceMode
        {
            Auto,
            Input
        }

        public enum EventIntersectMode
        {
            Wait
        }

        public enum LetterAnimation
        {
            None,
            Jitter
        }

        public List<string> PlayedEvents { get; } = new List<string>();
        public List<DialogueEvent.Line> ShownLines { get; } = new List<DialogueEvent.Line>();

        // Plays the main lines the first time, then the repeat line sets in turn, looping.
        public IEnumerator PlayDialogueEvent(string eventId, MessageAdvanceMode advanceMode = MessageAdvanceMode.Auto, EventIntersectMode intersectMode = EventIntersectMode.Wait, string[] variableStrings = null, Action<DialogueEvent.Line> newLineCallback = null)
        {
            // The game fills placeholders in the lines from variableStrings, and it paces the
            // lines by advanceMode. This stub ignores both of those arguments and intersectMode
            // too. It records each line's raw text at once, with no waiting between lines.
            DialogueEvent dialogueEvent = DialogueDataUtil.Data.GetEvent(eventId);
            if (dialogueEvent == null)
            {
                yield break;
            }
            int repeat = DialogueEventsData.GetEventRepeatCount(eventId);
            DialogueEvent.LineSet lines = repeat == 0 || dialogueEvent.repeatLines.Count == 0
                ? dialogueEvent.mainLines
                : dialogueEvent.repeatLines[(repeat - 1) % dialogueEvent.repeatLines.Count];
            PlayedEvents.Add(eventId);
            DialogueEventsData.MarkEventPlayed(eventId);
            foreach (DialogueEvent.Line line in lines.lines)
            {
                ShownLines.Add(line);
                newLineCallback?.Invoke(line);
            }
        }

        public IEnumerator ShowUntilInput(string message, float speed = 1f, float effectFOVOffset = 0f, Emotion emotion = Emotion.Neutral, LetterAnimation letterAnimation = LetterAnimation.None, DialogueEvent.Speaker speaker = DialogueEvent.Speaker.Single, string[] formatStrings = null, bool effectEyelidIntensity = false)
        {
            // The game keeps the message on screen until the player advances it. Here the line is
            // only recorded and the coroutine ends at once. The speed, formatStrings,
            // effectFOVOffset and effectEyelidIntensity arguments are ignored.
            ShownLines.Add(new DialogueEvent.Line { text = message, emotion = emotion, letterAnimation = letterAnimation, speakerIndex = speaker });
            yield break;
        }
    }

    public abstract class TalkingCard : SpecialCardBehaviour
    {
        public virtual string OnDrawnDialogueId => null;
        public virtual string OnDrawnFallbackDialogueId => null;
        public virtual string OnPlayFromHandDialogueId => null;
        public virtual string OnAttackedDialogueId => null;
        public virtual string OnSacrificedDialogueId => null;
        public virtual string OnBecomeSelectablePositiveDialogueId => null;
        public virtual string OnBecomeSelectableNegativeDialogueId => null;
        public virtual string OnSelectedForCardRemoveDialogueId => null;
        public virtual string OnSelectedForCardMergeDialogueId => null;
        public virtual string OnSelectedForDeckTrialDialogueId => null;
        public virtual string OnDiscoveredInExplorationDialogueId => null;
        public virtual Dictionary<Opponent.Type, string> OnDrawnSpecialOpponentDialogueIds => new Dictionary<Opponent.Type, string>();
        public virtual DialogueEvent.Speaker SpeakerType => DialogueEvent.Speaker.Single;

        protected IEnumerator PlayDialogue(string id)
        {
            yield return TextDisplayer.Instance.PlayDialogueEvent(id);
        }

        public override bool RespondsToDrawn() => true;

        // Against a boss the card has a line for, it says that line; else its drawn line.
        public override IEnumerator OnDrawn()
        {
            Opponent opponent = TurnManager.Instance.Opponent;
            if (opponent == null || !OnDrawnSpecialOpponentDialogueIds.TryGetValue(opponent.OpponentType, out string id))
            {
                id = OnDrawnDialogueId;
            }
            yield return PlayDialogue(id);
        }

        public override bool RespondsToPlayFromHand() => true;
        public override IEnumerator OnPlayFromHand() => PlayDialogue(OnPlayFromHandDialogueId);

        public override bool RespondsToCardGettingAttacked(PlayableCard card) => card == PlayableCard;
        public override IEnumerator OnCardGettingAttacked(PlayableCard card) => PlayDialogue(OnAttackedDialogueId);

        public override bool RespondsToDie(bool wasSacrifice, PlayableCard killer) => wasSacrifice;
        public override IEnumerator OnDie(bool wasSacrifice, PlayableCard killer) => PlayDialogue(OnSacrificedDialogueId);

        public virtual IEnumerator OnShownForCardSelect(bool forPositiveEffect)
        {
            yield return PlayDialogue(forPositiveEffect ? OnBecomeSelectablePositiveDialogueId : OnBecomeSelectableNegativeDialogueId);
        }
    }

    public abstract class PaperTalkingCard : TalkingCard
    {
    }

    public class CharacterFace : ManagedBehaviour
    {
        public class EmotionSprites
        {
            public Emotion emotion;
            public Sprite face;
            public Sprite eyesOpen;
            public Sprite eyesClosed;
            public Sprite eyesOpenEmission;
            public Sprite eyesClosedEmission;
            public Sprite mouthOpen;
            public Sprite mouthClosed;
        }

        public Animator anim;
        public CharacterEyes eyes;
        public CharacterMouth mouth;
        public SpriteRenderer face;
        public List<EmotionSprites> emotionSprites = new List<EmotionSprites>();
        public string voiceSoundId;
        public float voiceSoundPitch = 1f;
    }

    public class CharacterEyes : ManagedBehaviour
    {
        public float blinkRate = 1f;
        public SpriteRenderer emissionRenderer;
    }

    public class CharacterMouth : ManagedBehaviour
    {
    }
}
