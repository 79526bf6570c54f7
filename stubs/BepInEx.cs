// Stand-in for the BepInEx plugin loader.
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string Name;
        /// <summary>
        /// GUID and Version are ignored here, unlike BepInEx, which keeps them on the attribute.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) { this.Name = Name; }
    }

    public class PluginInfo { public string Location; }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public readonly PluginInfo Info = new PluginInfo();
        protected readonly Logging.ManualLogSource Logger;

        protected BaseUnityPlugin()
        {
            Info.Location = GetType().Assembly.Location;
            Logger = new Logging.ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;
        public ManualLogSource(string sourceName) { this.sourceName = sourceName; }
        public void LogInfo(object data) { Console.WriteLine("[Info   :" + sourceName + "] " + data); }
        public void LogWarning(object data) { Console.WriteLine("[Warning:" + sourceName + "] " + data); }
    }
}
