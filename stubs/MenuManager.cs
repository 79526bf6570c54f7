// Stand-in for the game's MenuManager, and for the main menu scene that holds it.
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    public bool isInitScene;
    public AudioSource MenuAudio;
    public AudioClip menuMusic;

    void Start() { }

    // Opens the main menu and sends Start.
    public static MenuManager OpenMainMenu(bool isInitScene)
    {
        GameObject root = new GameObject("Canvas");
        GameObject holder = Child(root, "MenuManager");
        MenuManager menu = holder.AddComponent<MenuManager>();
        menu.isInitScene = isInitScene;
        menu.MenuAudio = holder.AddComponent<AudioSource>();
        GameObject container = Child(root, "MenuContainer");
        Child(Child(container, "MainButtons"), "HeaderImage").AddComponent<Image>();
        Child(Child(container, "LoadingScreen"), "Image").AddComponent<Image>();
        // Unity calls Start itself before the first frame, but this stub sends it at once, before
        // returning.
        holder.SendMessage("Start");
        return menu;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
