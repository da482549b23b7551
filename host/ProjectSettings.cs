// The start (host): project settings, as Unity's tag manager holds them (the layer table read by LayerMask.NameToLayer).
namespace Host
{
    public static class ProjectSettings
    {
        /// <summary>Layer names by index: Unity's built-in layers 0-7, then every user layer the game names, from 8.</summary>
        public static readonly string[] Layers =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Cover", "Destroyable", "Enemies", "GUI_Gameplay", "NonWalkable", "Player", "Touchable", "WorldInteraction",
        };
    }
}
