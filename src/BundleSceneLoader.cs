using System.Collections;
using System.IO;
using UnityEngine;

public static class BundleSceneLoader
{
	/// <summary>
	/// Loads the asset bundle of that name from the streaming assets and keeps it loaded.
	/// </summary>
	public static IEnumerator LoadSceneAsync(string bundleName)
	{
		AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, bundleName));
		yield return request;
		Debug.Log("Bundle loaded: " + request.assetBundle.name);
	}
}
