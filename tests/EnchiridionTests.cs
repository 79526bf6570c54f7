/*
 * Checks the plugin from end to end: its startup log, clips and logo, the logo and scales set on
 * each opened main menu, the intro-then-theme music order as PassTime advances, and the helpers
 * that read an embedded bundle. All console output goes to one writer that the tests read.
 */
using Additional.Utils;
using AldaTia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the jobs share static state, and the plugin is created once.
public class EnchiridionTests
{
    private static readonly StringWriter Log = new StringWriter();

    static EnchiridionTests()
    {
        // Output is redirected before the plugin is added so that the log holds what Awake wrote;
        // in the other order, that output would be lost.
        Console.SetOut(Log);
        new GameObject("BepInEx_Manager").AddComponent<Enchiridion>();
    }

    [Fact]
    public void AwakeLogsTheBannerLoadsTheBundlesAndWarnsOfMissingOnes()
    {
        Assert.Contains("most dangerous mod", Log.ToString());
        Assert.DoesNotContain("failed", Log.ToString());
        Assert.Equal(5, Enchiridion.IntroFX.Count);
        Assert.Equal(12, Enchiridion.SoundFX.Count);
        Assert.Equal(HideFlags.DontUnloadUnusedAsset, Enchiridion.Decals.hideFlags);

        // Location stays changed on the shared instance for any test that runs after this one.
        Enchiridion.Instance.Info.Location = "/missing/AldaTia.dll";
        Enchiridion.Instance.SetupMenuAudio();
        Enchiridion.Instance.SetupMenuImage();
        Assert.Contains("Intro Theme failed", Log.ToString());
        Assert.Contains("Menu Theme failed", Log.ToString());
        Assert.Contains("Logo failed", Log.ToString());
    }

    [Fact]
    public void MainMenuShowsTheLogoExceptOnTheInitScene()
    {
        Transform menu = MenuManager.OpenMainMenu(false).transform.parent.Find("MenuContainer");
        Image header = menu.Find("MainButtons/HeaderImage").GetComponent<Image>();
        Transform loading = menu.Find("LoadingScreen");
        Assert.Same(Enchiridion.Decals, header.sprite.texture);
        // The sprite has to cover the whole logo texture, at its full width and height.
        Assert.Equal(new Rect(0, 0, Enchiridion.Decals.width, Enchiridion.Decals.height), header.sprite.rect);
        Assert.Equal(new Vector3(6.15f, 5.06f, 6.15f), header.transform.localScale);
        // The header and the loading screen share one sprite object, not two equal ones.
        Assert.Same(header.sprite, loading.Find("Image").GetComponent<Image>().sprite);
        Assert.Equal(new Vector3(1.02f, 1.06f, 1.02f), loading.localScale);

        MenuManager init = MenuManager.OpenMainMenu(true);
        Assert.Null(init.transform.parent.Find("MenuContainer/MainButtons/HeaderImage").GetComponent<Image>().sprite);
        Assert.False(init.MenuAudio.isPlaying);
    }

    [Fact]
    public void FirstVisitPlaysAnIntroThenAThemeAndLaterVisitsATheme()
    {
        // The flag is reset because the order of tests is not fixed, and an earlier menu opening
        // may already have played the intro.
        Enchiridion.IntroPlayed = false;
        AudioSource audio = MenuManager.OpenMainMenu(false).MenuAudio;
        Assert.True(Enchiridion.IntroFX.Contains(audio.clip) && !audio.loop && audio.isPlaying);
        // Passing exactly the intro's length is enough, because a wait ends once the time reaches
        // its end and not only after it.
        MonoBehaviour.PassTime(audio.clip.length);
        Assert.True(Enchiridion.SoundFX.Contains(audio.clip) && audio.loop && audio.isPlaying);
        audio = MenuManager.OpenMainMenu(false).MenuAudio;
        Assert.True(Enchiridion.SoundFX.Contains(audio.clip) && audio.loop && audio.isPlaying);
    }

    [Fact]
    public void EmbeddedBundleGivesThePersistentLogo()
    {
        AssetBundle bundle = BundleUtilities.LoadBundleFromInternalAssembly("menudecals", typeof(EnchiridionTests).Assembly);
        Assert.Equal(HideFlags.DontUnloadUnusedAsset, bundle.LoadPersistentAsset<Texture2D>("EELogo.png").hideFlags);
        // A name that is not in the bundle gives null rather than throwing.
        Assert.Null(bundle.LoadPersistentAsset<Texture2D>("Missing.png"));
        Assert.Null(BundleUtilities.GetResourceBytes("nosuchbundle", typeof(EnchiridionTests).Assembly));
    }
}
