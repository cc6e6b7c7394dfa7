/*
 * Shows the camera's depth texture mode as text in a field, refreshed on each gizmo pass.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CameraDetails : MonoBehaviour 
{
	public string data = string.Empty;

	void OnDrawGizmos()
	{
		Camera cameraComponent = GetComponent<Camera>();
		data = cameraComponent.depthTextureMode.ToString();
	}
}
