// The start (host): attributes that mark the scene and prefab builders, which stand in for Unity's scene and prefab files.
using System;

namespace Host
{
    /// <summary>Marks `static void Build()` as the builder of the scene NAME (Program registers it with EngineHost.RegisterScene).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneBuilderAttribute : Attribute
    {
        public string Name { get; }
        public SceneBuilderAttribute(string name) { Name = name; }
    }

    /// <summary>Marks `static void Build(GameObject root)` as the builder of the prefab Resources/Prefabs/NAME
    /// (Program registers it with EngineHost.RegisterPrefab; the root is already named NAME).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class PrefabBuilderAttribute : Attribute
    {
        public string Name { get; }
        public PrefabBuilderAttribute(string name) { Name = name; }
    }
}
