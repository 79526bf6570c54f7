/*
 * Reads an embedded assembly resource into a byte array and turns it into an AssetBundle. An
 * AssetBundle extension loads a named asset and flags it so it isn't freed as unused.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using BepInEx.Logging;

namespace Additional.Utils
{
    public class BundleUtilities
    {
        public static byte[] GetResourceBytes(string filename, Assembly assembly)
        {
            // Matches by substring, so the first manifest resource whose name contains filename is
            // used; if none matches, or the stream is null, the method returns null.
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.Contains(filename))
                {
                    using (Stream stream = assembly.GetManifestResourceStream(name))
                    {
                        if (stream == null) break;
                        byte[] data = new byte[stream.Length];
                        stream.Read(data, 0, data.Length);
                        return data;
                    }
                }
            }
            return null;
        }

        public static AssetBundle LoadBundleFromInternalAssembly(string filename, Assembly assembly)
        {
            return AssetBundle.LoadFromMemory(GetResourceBytes(filename, assembly));
        }
    }

    public static class AssetBundleExtension
    {
        public static T LoadPersistentAsset<T>(this AssetBundle bundle, string name) where T : Object
        {
            Object asset = bundle.LoadAsset(name);
            if (asset != null)
            {
                // DontUnloadUnusedAsset keeps the asset from being freed when unused assets are
                // unloaded.
                asset.hideFlags = HideFlags.DontUnloadUnusedAsset;
                // The cast throws InvalidCastException if the loaded asset isn't a T.
                return (T)asset;
            }
            return null;
        }
    }
}
