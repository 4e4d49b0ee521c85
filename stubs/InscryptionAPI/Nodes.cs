// Replacement for InscryptionAPI's custom map nodes: a registry that keeps each node with the type of its sequence,
// the node data that names it on the map, and the base class of a node's sequence.
using System;
using System.Collections;
using System.Collections.Generic;
using DiskCardGame;

namespace InscryptionAPI.Nodes
{
    public abstract class NodeSequencer : ManagedBehaviour
    {
        public abstract IEnumerator DoCustomSequence(CustomSpecialNodeData nodeData);
    }

    public class CustomSpecialNodeData : SpecialNodeData
    {
        public NewNodeManager.FullNode Node;
    }

    public static class NewNodeManager
    {
        public class FullNode
        {
            public string guid;
            public Type nodeSequencerType;
        }

        public static List<FullNode> NewNodes { get; } = new List<FullNode>();

        public static FullNode New<T>(string guid, string name) where T : NodeSequencer
        {
            FullNode node = new FullNode { guid = guid, nodeSequencerType = typeof(T) };
            NewNodes.Add(node);
            return node;
        }
    }
}
