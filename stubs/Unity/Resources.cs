// Stand-in for Unity's Resources (unloading has no effect: nothing is loaded from disk) and
// TextAsset (a data file's text; the host makes them from files).
namespace UnityEngine
{
	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) => this.text = text;

		public string text { get; }
	}
}
