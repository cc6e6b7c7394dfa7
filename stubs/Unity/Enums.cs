// Stand-in for Unity's small enums that the game names: keys, touch phases, spaces, message
// options, camera settings, network reachability and audio roll-off.
using System;

namespace UnityEngine
{
	public enum KeyCode { A = 97, D = 100, S = 115, Home = 278 }
	public enum TouchPhase { Stationary, Ended }
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }
	[Flags] public enum DepthTextureMode { Depth = 1, DepthNormals = 2 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum AudioRolloffMode { Logarithmic, Custom }
}
