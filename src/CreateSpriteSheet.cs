/*
 * When Create is ticked, packs tex into one atlas of at most 2048 pixels and writes it as a PNG.
 */
using UnityEngine;
using System.IO;

public class CreateSpriteSheet : MonoBehaviour {
	
	public Texture2D[] tex;
	public bool Create = false;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public Texture2D spriteSheet;
	
	void OnDrawGizmos(){
		if(Create){
			// Reset first, so one tick yields one atlas and one file.
			Create = false;
			if( spriteSheet)
				DestroyImmediate(spriteSheet);
			
			spriteSheet = new Texture2D (2048 , 2048);
			spriteSheet.PackTextures(tex , 0 , 2048);
			File.WriteAllBytes ("FireSpriteSheet.png" , spriteSheet.EncodeToPNG());
		}
	}
}
