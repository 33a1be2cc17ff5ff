/*
 * Stretches this sprite's x scale and x position to the screen's aspect ratio, measured against an
 * 800 by 480 design. It leaves y and z unchanged and also forces landscape orientation.
 */
using UnityEngine;

public class Multires : MonoBehaviour {

	private float designWidth;
	private float designHeight;
	
	private SpriteRenderer render;
	

	void Start () {
		
		
		designWidth=800;
		designHeight=480;

		float width = Screen.width;
		float height = Screen.height;
		Screen.orientation = ScreenOrientation.Landscape;
		
		// Assumes the object has a SpriteRenderer; Start stops at the next line otherwise.
		render = GetComponent<SpriteRenderer>();
	
		Vector3 v3 = Camera.main.WorldToScreenPoint(render.transform.localScale);
	
		
		
		float xscale =transform.localScale.x;
		
		// The factor is screen aspect over design aspect: 1920×1080 gives 0.6×1920/1080 ≈ 1.07.
		float newxscale = ((xscale*designHeight/designWidth)*width)/height;

		
		
		transform.localScale = new Vector3(newxscale,transform.localScale.y,transform.localScale.z);
		
		float xposition =transform.localPosition.x;
		
		float newxposition =((xposition*designHeight/designWidth)*width)/height;
		
		transform.localPosition =new Vector3(newxposition,transform.localPosition.y,transform.localPosition.z);
		
		
	
	}
	

}
