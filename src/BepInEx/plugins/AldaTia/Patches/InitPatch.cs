/*
 * A Harmony postfix on MenuManager runs outside the init scene. It swaps the menu header and
 * loading-screen images for the loaded logo and replaces the menu music. On the first menu it
 * plays a random intro clip, and a coroutine waits for that clip to end before looping a random
 * theme; later menus go straight to a theme. It only reads the static fields the plugin filled in
 * Awake.
 */
using HarmonyLib;
using Additional;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

namespace AldaTia.Patches
{
    [HarmonyPatch(typeof(MenuManager), "Awake")]
    class MainMenuPatch
    {
        /// <summary>
        /// The method-level target overrides the class-level Awake, so this postfix runs after
        /// Start.
        /// </summary>
        [HarmonyPatch("Start"), HarmonyPostfix]
        public static void NewMusic(MenuManager __instance)
        {
        if (__instance.isInitScene == true)
        {
            return;
        }
        else
        {
            if (Enchiridion.Decals != null)
            {
                // The sprite covers the whole texture with a centred pivot at (0.5, 0.5).
                Sprite EELogo = Sprite.Create(Enchiridion.Decals, new Rect(0.0f, 0.0f, Enchiridion.Decals.width, Enchiridion.Decals.height), new Vector2(0.5f, 0.5f));
                // The paths below are looked up under the MenuManager's parent, and each result is
                // checked for null before use.
                GameObject menuContainer = __instance.transform.parent.gameObject;

                Transform logo = menuContainer.transform.Find("MenuContainer/MainButtons/HeaderImage");
                if (logo != null) {
                logo.localScale = new Vector3(6.15f, 5.06f, 6.15f);
                logo.gameObject.GetComponent<Image>().sprite = EELogo;
                }

                Transform LoadingScreen = menuContainer.transform.Find("MenuContainer/LoadingScreen");
                if (LoadingScreen != null) {
                LoadingScreen.localScale = new Vector3(1.02f, 1.06f, 1.02f);
                Transform logoImage = LoadingScreen.Find("Image");
                if (logoImage != null) {
                logoImage.GetComponent<Image>().sprite = EELogo;
                	}
                }
            }
            if (Enchiridion.SoundFX != null && Enchiridion.IntroFX != null)
            {
                if (!Enchiridion.IntroPlayed){
                System.Random rngintro = new System.Random();
                AudioSource localPlayer = __instance.MenuAudio;
                // Next(5) yields 0 to 4, used as an index into IntroFX.
                int randIntro = rngintro.Next(5);
                localPlayer.Stop();
                localPlayer.loop = false;
                __instance.menuMusic = Enchiridion.IntroFX[randIntro];
                localPlayer.clip = __instance.menuMusic;
                localPlayer.Play();
                }
                // Started on both paths: after an intro it waits first, otherwise it switches to a
                // theme at once.
                __instance.StartCoroutine(PlayMusicDelayed(__instance));
            }
        }
        }

    	[HarmonyPatch]
        public static IEnumerator PlayMusicDelayed(MenuManager __instance) {
        if(!Enchiridion.IntroPlayed){
        // Waits for the intro clip chosen in NewMusic to finish; for example, a 30-second clip
        // delays the theme by 30 seconds.
        yield return new WaitForSeconds(__instance.menuMusic.length);
        Enchiridion.IntroPlayed=true;
        }
        System.Random rngtheme = new System.Random();
        // Next(12) yields 0 to 11, used as an index into SoundFX.
        int randTheme = rngtheme.Next(12);
        __instance.menuMusic = Enchiridion.SoundFX[randTheme];
        __instance.MenuAudio.clip = __instance.menuMusic;
        __instance.MenuAudio.loop = true;
        __instance.MenuAudio.Play();
        }
    }
}
