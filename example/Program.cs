using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Bootstrap;
using BittysSigils;
using DiskCardGame;
using Infiniscryption.PackManagement;
using InscryptionAPI;
using MergeSigils;
using NevernamedsSigils;

namespace Example
{
    // The host's part: the game starts, BepInEx loads the dependency mods and then this mod
    // (Awake, then Start), and the game's scene loads. "--no-packmanager" leaves the soft dependency out.
    public static class Host
    {
        public static void Start(bool withPackManager)
        {
            Game.Start();
            List<Type> plugins = new List<Type> { typeof(InscryptionAPIPlugin), typeof(BittysSigilsPlugin), typeof(NevernamedsSigilsPlugin), typeof(MergeSigilsPlugin) };
            if (withPackManager)
            {
                plugins.Add(typeof(PackManagerPlugin));
            }
            plugins.Add(typeof(LanveNex.Plugin));
            Chainloader.Load(plugins.ToArray());
            Game.LoadScene();
        }

        public static void Main(string[] args)
        {
            Start(!args.Contains("--no-packmanager"));
        }
    }
}
