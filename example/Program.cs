/*
 * Adds the plugin to a manager object, then prints each opened menu's logo textures, scales and
 * clip. When the first menu has a clip, that clip's length is passed and the same menu is printed
 * again.
 */
using AldaTia;
using UnityEngine;
using UnityEngine.UI;

// The start: as BepInEx, it loads the plugin; as the game, it opens the main menu twice.
class Program
{
    static void Main()
    {
        new GameObject("BepInEx_Manager").AddComponent<Enchiridion>();
        MenuManager menu = Print(MenuManager.OpenMainMenu(false));
        if (menu.MenuAudio.clip != null)
        {
            MonoBehaviour.PassTime(menu.MenuAudio.clip.length);
            Print(menu);
        }
        Print(MenuManager.OpenMainMenu(false));
    }

    static MenuManager Print(MenuManager menu)
    {
        foreach (string path in new[] { "MainButtons/HeaderImage", "LoadingScreen" })
        {
            Transform scaled = menu.transform.parent.Find("MenuContainer/" + path);
            // HeaderImage holds its Image itself and LoadingScreen holds it on a child named
            // Image, so the child is tried first.
            Sprite logo = (scaled.Find("Image") ?? scaled).GetComponent<Image>().sprite;
            Console.WriteLine(path + ": " + (logo == null ? "-" : logo.texture.name) + " " + scaled.localScale);
        }
        AudioClip clip = menu.MenuAudio.clip;
        Console.WriteLine("MenuAudio: " + (clip == null ? "-" : clip.name) + ", loop " + menu.MenuAudio.loop + "\n");
        return menu;
    }
}
