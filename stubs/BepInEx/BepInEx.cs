// Stand-in for BepInEx, the mod loader: plugin attributes, the plugin base class, its logger and the Chainloader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }

        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags
        {
            HardDependency = 1,
            SoftDependency = 2
        }

        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
        {
            this.DependencyGUID = DependencyGUID;
            this.Flags = Flags;
        }
    }

    public class PluginInfo
    {
        public BaseUnityPlugin Instance { get; internal set; }
    }

    public static class Paths
    {
        /// <summary>
        /// Here the plugin path is the program's base directory, while in BepInEx it is the plugins
        /// folder under the BepInEx root.
        /// </summary>
        public static string PluginPath => AppContext.BaseDirectory;
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        private ManualLogSource logger;

        protected ManualLogSource Logger => logger ??= new ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public void LogInfo(object data)
        {
            Console.WriteLine($"[Info   :{SourceName}] {data}");
        }

        public void LogError(object data)
        {
            Console.WriteLine($"[Error  :{SourceName}] {data}");
        }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        private static readonly ManualLogSource Log = new ManualLogSource("BepInEx");

        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        // Loads the plugins in the order given: a plugin whose hard dependency is not loaded is refused.
        // Each plugin goes on a GameObject (Awake); once all are awake, each one's Start runs.
        public static void Load(params Type[] pluginTypes)
        {
            List<BaseUnityPlugin> loaded = new List<BaseUnityPlugin>();
            // Plugins load strictly in the array's order, so a dependency must come earlier.
            // BepInEx itself sorts plugins by their dependencies before loading them.
            foreach (Type type in pluginTypes)
            {
                BepInPlugin metadata = type.GetCustomAttribute<BepInPlugin>();
                List<string> missing = type.GetCustomAttributes<BepInDependency>()
                    .Where(x => x.Flags == BepInDependency.DependencyFlags.HardDependency && !PluginInfos.ContainsKey(x.DependencyGUID))
                    .Select(x => x.DependencyGUID).ToList();
                if (missing.Count > 0)
                {
                    Log.LogError($"Could not load [{metadata.Name}] because it has missing dependencies: {string.Join(", ", missing)}");
                    continue;
                }
                PluginInfo info = new PluginInfo();
                PluginInfos[metadata.GUID] = info;
                Log.LogInfo($"Loading [{metadata.Name} {metadata.Version}]");
                info.Instance = (BaseUnityPlugin)new GameObject(metadata.GUID).AddComponent(type);
                loaded.Add(info.Instance);
            }
            foreach (BaseUnityPlugin plugin in loaded)
            {
                // Start is called right here, not by Unity on a later frame.
                plugin.CallStart();
            }
        }
    }
}
