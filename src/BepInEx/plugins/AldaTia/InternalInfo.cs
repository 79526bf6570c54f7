/*
 * Constants for the plugin's BepInEx metadata; Plugin_UI is also the Harmony instance ID.
 */
namespace AldaTia
{
    public static class InternalInfo
    {
        // Mod Info
        public const string Plugin_Name = "The Enchiridion";
        public const string Plugin_Ver = "0.0.6.0";
        public const string Plugin_UI = "beldavan.Enchiridion";
    }
}
