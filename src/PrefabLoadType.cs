/// <summary>
/// Two values, Resources and AssetBundle, numbered 0 and 1.
/// </summary>
public enum PrefabLoadType
{
	Resources,
	AssetBundle
}
