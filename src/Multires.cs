using UnityEngine;

public class Multires : MonoBehaviour {

	private float x;
	private float y;
	
	private SpriteRenderer render;
	

	void Start () {
		
		
		x=800;
		y=480;

		float width = Screen.width;
		float height = Screen.height;
		Screen.orientation = ScreenOrientation.Landscape;
		
		// Assumes the object has a SpriteRenderer; the cast fails otherwise.
		render = (SpriteRenderer) GetComponent<SpriteRenderer>().GetComponent<Renderer>();
	
		Vector3 v3 = Camera.main.WorldToScreenPoint(render.transform.localScale);
	
		
		
		float xscale =transform.localScale.x;
		float yscale =transform.localScale.y;
		
		// Rescales width from the 800x480 design ratio to the real screen, e.g. scale 1 on
		// 1280x720 gives 0.6*1280/720 = 1.067.
		float cscale = ((xscale*480/800)*width)/height;

		
		float bscale = ((yscale*800/480)*width)/height;
		
		transform.localScale = new Vector3(cscale,transform.localScale.y,transform.localScale.z);
		
		float ascale =transform.localPosition.x;
		
		// The x position gets the same factor so sprites keep their place relative to the wider or
		// narrower screen.
		float fscale =((ascale*480/800)*width)/height;
		
		transform.localPosition =new Vector3(fscale,transform.localPosition.y,transform.localPosition.z);
		
		
	
	}
	

}
