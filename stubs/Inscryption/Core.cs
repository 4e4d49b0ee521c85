// Stand-in for the game's (Inscryption, Assembly-CSharp) core: singletons, enums, save and run state, data loaders.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DiskCardGame
{
    public class ManagedBehaviour : MonoBehaviour
    {
    }

    public class Singleton<T> : ManagedBehaviour where T : ManagedBehaviour
    {
        public static T instance;

        public static T Instance => instance;

        public Singleton()
        {
            instance = this as T;
        }
    }

    public enum Ability
    {
        None,
        AllStrike,
        BluntStrike,
        DoubleStrike,
        Flying,
        GuardDog,
        IncreasePower,
        MadeOfStone,
        ManyLives,
        Mycology,
        Reach,
        Sentry,
        Sharp,
        SplitStrike,
        Strafe,
        StrafePush,
        Submerge,
        SwapStats,
        TriStrike
    }

    public enum Tribe
    {
        None,
        Squirrel,
        Bird,
        Canine,
        Rodent,
        Hooved,
        Reptile,
        Insect
    }

    public enum Trait
    {
        None,
        Ant,
        Structure,
        Terrain,
        Uncuttable
    }

    public enum CardMetaCategory
    {
        ChoiceNode,
        TraderOffer,
        Rare
    }

    public enum CardTemple
    {
        Nature
    }

    public enum SpecialTriggeredAbility
    {
        None,
        Ant,
        SacrificesThisTurn
    }

    public enum SpecialStatIcon
    {
        None,
        Ants,
        SacrificesThisTurn
    }

    public enum AbilityMetaCategory
    {
        Part1Rulebook
    }

    public enum View
    {
        Default,
        Board,
        Hand,
        OpponentQueue,
        Scales
    }

    public enum ViewLockState
    {
        Unlocked,
        Locked
    }

    public enum Emotion
    {
        Neutral,
        Anger,
        Curious,
        Anguish
    }

    public enum StoryEvent
    {
        None
    }

    public static class ScriptableObjectLoader<T> where T : ScriptableObject
    {
        public static List<T> AllData { get; } = new List<T>();
    }

    public static class SeededRandom
    {
        public static int Range(int min, int max, int seed)
        {
            return new System.Random(seed).Next(min, max);
        }
    }

    public static class CustomCoroutine
    {
        // The wait is skipped: the action runs at once.
        public static void WaitThenExecute(float wait, Action action, bool unscaledTime = false)
        {
            action();
        }
    }

    public class SaveFile
    {
        public static bool IsAscension { get; set; }

        public int randomSeed = 1234;
        public List<CardInfo> CurrentDeck { get; } = new List<CardInfo>();

        public int GetCurrentRandomSeed()
        {
            return randomSeed + RunState.Run.regionTier * 100;
        }
    }

    public static class SaveManager
    {
        public static SaveFile SaveFile { get; set; } = new SaveFile();
    }

    public class RunState
    {
        public static RunState Run { get; set; } = new RunState();
        public static RegionData CurrentMapRegion { get; set; }

        public int regionTier;
        public int DifficultyModifier { get; set; }
    }

    public class ConceptProgressionTree
    {
        public static ConceptProgressionTree Tree { get; } = new ConceptProgressionTree();

        // Every card is unlocked here.
        public bool CardUnlocked(CardInfo card)
        {
            return true;
        }
    }

    public class GameColors : Singleton<GameColors>
    {
        public Color brightBlue = new Color(0.3f, 0.6f, 1f);
        public Color brightLimeGreen = new Color(0.6f, 1f, 0.2f);
        public Color brightNearWhite = new Color(0.95f, 0.95f, 0.9f);
        public Color brownOrange = new Color(0.6f, 0.3f, 0.1f);
        public Color darkLimeGreen = new Color(0.3f, 0.5f, 0.1f);
        public Color darkPurple = new Color(0.25f, 0.1f, 0.3f);
        public Color fuschia = new Color(0.9f, 0.2f, 0.6f);
        public Color glowSeafoam = new Color(0.4f, 0.9f, 0.8f);
        public Color gray = new Color(0.5f, 0.5f, 0.5f);
        public Color lightGray = new Color(0.75f, 0.75f, 0.75f);
        public Color lightPurple = new Color(0.7f, 0.5f, 0.9f);
        public Color marigold = new Color(0.9f, 0.6f, 0.1f);
        public Color orange = new Color(1f, 0.5f, 0f);
        public Color purple = new Color(0.5f, 0.2f, 0.6f);
        public Color red = new Color(0.9f, 0.1f, 0.1f);
        public Color yellow = new Color(1f, 0.9f, 0.2f);
    }

    public class ResourceBank : Singleton<ResourceBank>
    {
        public class Resource
        {
            public string path;
            public UnityEngine.Object asset;
        }

        public List<Resource> resources = new List<Resource>();

        private void Awake()
        {
            // The bank holds just this one texture here, where the game's bank holds its many
            // assets, so Get gives null for any other path.
            resources.Add(new Resource { path = "Art/Effects/WavesTextureCube", asset = new Texture2D(4, 4) { name = "WavesTextureCube" } });
        }

        public static T Get<T>(string path) where T : UnityEngine.Object
        {
            return instance.resources.Find(x => x.path == path)?.asset as T;
        }
    }
}
