using System.Collections.Generic;

public class Metrics
{
	public int ShareCount;
	public int CommonScan;
	public int StickerButtonCount;
	/// <summary>
	/// How often each clip was played, by its name.
	/// </summary>
	public Dictionary<string, int> clipCounts = new Dictionary<string, int>();

	public void AddClip(string name)
	{
		int count;
		clipCounts.TryGetValue(name, out count);
		clipCounts[name] = count + 1;
	}
}
