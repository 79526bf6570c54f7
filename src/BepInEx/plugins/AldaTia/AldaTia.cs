/*
 * Plugin entry point. In Awake it records its logger and instance, applies every Harmony patch in
 * the assembly, and loads three AssetBundles from the plugin DLL's folder: intro clips, menu
 * themes and a logo texture. The results go into static fields that the menu patch reads later. A
 * bundle that fails to load leaves its field null and only logs a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using Additional.Utils;

namespace AldaTia
{
    [BepInPlugin(InternalInfo.Plugin_UI, InternalInfo.Plugin_Name, InternalInfo.Plugin_Ver)]
    public class Enchiridion : BaseUnityPlugin
    {
        
        /// <summary>
        /// Set only by the first Awake; both setup methods read the plugin path through it.
        /// </summary>
        public static Enchiridion Instance;
        public static ManualLogSource mls;
        public static Texture2D Decals;
        public static AssetBundle DecalBundle;
        public static List<AudioClip> SoundFX;
        public static List<AudioClip> IntroFX;
        /// <summary>
        /// Set to true once the first intro has finished, so later menus in the same process skip
        /// the intro.
        /// </summary>
        public static bool IntroPlayed = false;

        private readonly Harmony harmony = new Harmony(InternalInfo.Plugin_UI);

        void Awake()
        {
            mls = Logger;
            if (Instance == null)
            {
                Instance = this;
            }
            mls.LogInfo("A WARNING:\nThe Enchiridion is the most dangerous mod in the Multiverse. Exercise EXTREME caution while using it.");
            harmony.PatchAll();
            // Must run after Instance is assigned, since both setup methods read Instance.Info.
            SetupMenuAudio();
            SetupMenuImage();
        }

        
        public void SetupMenuAudio()
        {
            string PluginFolder = Instance.Info.Location;
            // TrimEnd removes trailing characters found in the DLL file name, and the bundle file
            // names below are appended to what remains.
            PluginFolder = PluginFolder.TrimEnd("AldaTia.dll".ToCharArray());

            AssetBundle MenuMusicBundle = AssetBundle.LoadFromFile(PluginFolder + "menumusicfiles");
            AssetBundle IntroMusicBundle = AssetBundle.LoadFromFile(PluginFolder + "menuintros");
            if (IntroMusicBundle != null)
            {
                IntroFX = IntroMusicBundle.LoadAllAssets<AudioClip>().ToList();
            }
            else
            {
                mls.LogWarning("Main Menu Intro Theme failed to load...");
            }
            if (MenuMusicBundle != null)
            {
                SoundFX = MenuMusicBundle.LoadAllAssets<AudioClip>().ToList();
            }
            else
            {
                mls.LogWarning("Main Menu Theme failed to load...");
            }
        }

        public void SetupMenuImage()
		{
            string PluginFolder = Instance.Info.Location;
            PluginFolder = PluginFolder.TrimEnd("AldaTia.dll".ToCharArray());

            AssetBundle DecalsBundle = AssetBundle.LoadFromFile(PluginFolder + "menudecals");
            if (DecalsBundle != null)
            {
                // Loaded as persistent so the logo texture isn't freed by unused-asset unloading
                // before the menu patch uses it.
                Decals = DecalsBundle.LoadPersistentAsset<Texture2D>("EELogo.png");
            }
            else
            {
                mls.LogWarning("Main Menu Logo failed to load...");
            }
        }
    }
}
