// Stand-in for the game's map: regions, their scenery, the map's region sequence, and the special nodes the host
// visits with their card choice (no map is generated or drawn).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using InscryptionAPI.Nodes;
using UnityEngine;

namespace DiskCardGame
{
    public class RegionData : ScriptableObject
    {
        public Color boardLightColor;
        public Color cardsLightColor;
        public Texture mapAlbedo;
        public Texture mapEmission;
        public Color mapEmissionColor;
        public float fogAlpha;
        public bool fogEnabled;
        public bool dustParticlesEnabled;
        public string ambientLoopId;
        public List<Opponent.Type> bosses = new List<Opponent.Type>();
        public List<Tribe> dominantTribes = new List<Tribe>();
        public List<EncounterBlueprintData> encounters = new List<EncounterBlueprintData>();
        public List<CardInfo> terrainCards = new List<CardInfo>();
        public List<CardInfo> likelyCards = new List<CardInfo>();
        public List<FillerSceneryEntry> fillerScenery = new List<FillerSceneryEntry>();
        public List<ScarceSceneryEntry> scarceScenery = new List<ScarceSceneryEntry>();
    }

    public class FillerSceneryEntry
    {
        public SceneryData data;
    }

    public class ScarceSceneryEntry
    {
        public int minInstances;
        public int maxInstances;
        public float minDensity;
        public SceneryData data;
    }

    public class SceneryData : ScriptableObject
    {
        public Vector2 minScale;
        public Vector2 maxScale;
        public List<string> prefabNames = new List<string>();
        public float radius;
    }

    public class MapElement : ManagedBehaviour
    {
    }

    public class PaperGameMap : Singleton<PaperGameMap>
    {
        // Entering a region shows its name: the game plays "Region" + the region's name.
        public IEnumerator EnterRegionSequence(RegionData region)
        {
            RunState.CurrentMapRegion = region;
            yield return TextDisplayer.Instance.PlayDialogueEvent("Region" + region.name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator CompleteRegionSequence()
        {
            RunState.Run.regionTier++;
            yield break;
        }
    }

    public class SpecialNodeData : NodeData
    {
    }

    // The game's card choice: it holds the cards offered, a talking card among them speaks as it is shown;
    // the player's pick is the one at PickIndex (set by the host).
    public class CardSingleChoicesSequencer : ManagedBehaviour
    {
        public int PickIndex;

        public List<CardInfo> Choices { get; } = new List<CardInfo>();

        public IEnumerator ChooseCard(List<CardInfo> choices, Action<CardInfo> cardChosenCallback)
        {
            Choices.Clear();
            Choices.AddRange(choices);
            foreach (CardInfo choice in choices)
            {
                TalkingCard talkingCard = CardSpawner.SpawnPlayableCard(choice).GetComponent<TalkingCard>();
                if (talkingCard != null)
                {
                    yield return talkingCard.OnShownForCardSelect(true);
                }
            }
            cardChosenCallback(choices[PickIndex]);
        }
    }

    public class SpecialNodeHandler : Singleton<SpecialNodeHandler>
    {
        public CardSingleChoicesSequencer cardChoiceSequencer;

        private void Awake()
        {
            cardChoiceSequencer = gameObject.AddComponent<CardSingleChoicesSequencer>();
        }

        // Visiting a node: a custom node (InscryptionAPI's) runs the sequence registered for it.
        public IEnumerator StartSpecialNodeSequence(SpecialNodeData nodeData)
        {
            if (nodeData is CustomSpecialNodeData custom)
            {
                NodeSequencer sequencer = (NodeSequencer)gameObject.AddComponent(custom.Node.nodeSequencerType);
                yield return sequencer.DoCustomSequence(custom);
            }
        }
    }
}
