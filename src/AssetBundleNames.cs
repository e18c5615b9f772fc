/// <summary>
/// Member names are the bundle folder names under AssetBundles/&lt;platform&gt;/, so renaming one
/// breaks its load.
/// </summary>
public enum AssetBundleNames
{
    prefabs,
    textures,
    sounds,
    configs,
}
