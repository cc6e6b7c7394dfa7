/*
 * Loads the current map's lap checkpoints as boxes from a text asset. It reports when a car enters
 * its next checkpoint and treats passing all of them in order as one lap. On Start the map index
 * comes from the 1-based selection screen, and the boxes are shared through a static Instance.
 */
using UnityEngine;
using System.Globalization;

public class DetectLapChecker : MonoBehaviour {


	public static DetectLapChecker Instance;
	public TextAsset Map1_LapData;
	public TextAsset Map2_LapData;

	public TextAsset Map3_LapData;

	public Bounds[] ListOfBounds;
	public static int currentMapIndex;

	int LengthOfLapCheckPoint;

	public static float ZPosOfLap = 75.02983f; 
	void AllocateBoundsData ()
	{
		string data = string.Empty;
		if (currentMapIndex == 0) {
			data = Map1_LapData.text;
		
			ZPosOfLap = 75.02983f; 
		
		}
		else if (currentMapIndex == 1) {
			data = Map2_LapData.text;
		
			ZPosOfLap = 57.06764f; 
			
		} 
		else if(currentMapIndex == 2){
			data = Map3_LapData.text;
		}
		string[] splitString = data.Split ('\n');
		ListOfBounds = new Bounds[splitString.Length - 1]; //Ignoring Last Line Null Value;.
		int counter = 0;
		foreach (string nullette in splitString) {
						// Lines of one character or less, such as an empty last line, are skipped.
						// Each other line holds a centre x,y,z and then a size x,y,z, parsed with
						// a point as the decimal mark.
						if (nullette.Length >1) {
								string[] centerExtent = nullette.Split (',');

							print(nullette);
								Bounds bnds = new Bounds (new Vector3 (float.Parse (centerExtent [0], CultureInfo.InvariantCulture), float.Parse (centerExtent [1], CultureInfo.InvariantCulture), float.Parse (centerExtent [2], CultureInfo.InvariantCulture)), new Vector3 (float.Parse (centerExtent [3], CultureInfo.InvariantCulture), float.Parse (centerExtent [4], CultureInfo.InvariantCulture), float.Parse (centerExtent [5], CultureInfo.InvariantCulture)));
								ListOfBounds [counter] = bnds;

								counter++;
						}
		}
		// The array is trimmed to the parsed lines, so its Length equals the checkpoint count.
		System.Array.Resize (ref ListOfBounds, counter);
		LengthOfLapCheckPoint = counter;

	}
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		currentMapIndex = MapSelectionScreen.mapIndex - 1;
		AllocateBoundsData ();
	}

	public Vector3 PositionOfLapChecker(int index)
	{
		return ListOfBounds [index].center;
	}


	public bool CheckLapTrigger(Vector3 position, ref int LapCheckPointCounter)
	{
		// Only the box at the car's own counter is tested, so checkpoints count only in order.
		// With three boxes and the counter at 2, entering box 2 makes it 3 and returns true. The
		// caller must reset the counter before calling again, because index 3 is out of range.
		if (ListOfBounds [LapCheckPointCounter].Contains (position)) {
				LapCheckPointCounter++;
			if (LapCheckPointCounter == LengthOfLapCheckPoint) {
					return true;
				}
		} 
		return false;
	}

       
}
