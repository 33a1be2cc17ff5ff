/*
 * Turns pointer input into a steering value. A drag around an on-screen wheel, or the Horizontal
 * axis in the editors, adds to a wheel angle in total, measured in degrees and clamped to ±270,
 * and total/180 is written to the steer pref. OnDown, OnDrag and OnUp share p1, angle1 and angle2
 * between frames. OnUp writes a steer of zero and sets isMouseUp, and after that Update winds
 * total back to 0, while OnGUI draws the wheel turned by total. Everything pauses while the
 * pausemenu pref is non-zero.
 */
using UnityEngine;


/// <summary>
/// Rotation script makes the steering button rotates along with the steering of the car.
/// </summary>
public class Rotation : MonoBehaviour {
	
	public Camera hcamera;
	bool flag;
	bool isMouseUp;
	Rect steeringRect;
	Rect touchRect;
	public Texture2D touchRectTexture;
	public Texture2D texture_steering;
	float stx;
	float sty;
	public GameObject Vehicle;
	public GameObject Vehicle1;
	public GameObject Vehicle2;
	public GameObject Vehicle3;
	public GameObject Vehicle4;
	public int busNum;
	Vector2 p1;
	Vector2 p2;
	float angle2,angle1;
	/// <summary>
	/// prevtotal holds total as it was at the last counted change; OnDrag compares against it to
	/// set isClockwise.
	/// </summary>
	float total,prevtotal;
	bool isClockwise;
	RuntimePlatform Platform;
	RaycastHit hit;
	RaycastHit hit2;
	int steeringTouchPoint;
	float currentsteer;
	
	// Use this for initialization
	void Start () {
		
		// Picks the vehicle from the Vehicle pref. Any value other than 1 to 4 keeps the Vehicle
		// assigned in the inspector.
		if(PlayerPrefs.GetInt("Vehicle")==1){
			
			
			Vehicle = Vehicle1;
			
		}
		
		if(PlayerPrefs.GetInt("Vehicle")==2){
			
			
			Vehicle = Vehicle2;
			
		}
		
		if(PlayerPrefs.GetInt("Vehicle")==3){
			
			
			Vehicle = Vehicle3;
			
		}
		
		if(PlayerPrefs.GetInt("Vehicle")==4){
			
			
			Vehicle = Vehicle4;
			
		}
		
		
		sty=Utils.getY(260);
		stx=Utils.getX(25);
		flag = false;
		steeringRect = new Rect(stx, sty, Utils.getX(220), Utils.getX(220));
		touchRect = new Rect(stx-Utils.getX(90), sty-Utils.getY(90), Utils.getX(400), Utils.getX(400));
		Platform = Application.platform;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt("pausemenu")==0){
			
		
	  	
			// The editors take the keyboard and mouse path; all other platforms read touches.
			if(Platform==RuntimePlatform.OSXEditor || Platform==RuntimePlatform.WindowsEditor){
			if(Input.GetAxis("Horizontal")>0){
				isMouseUp = false;
				// Each frame with the axis held adds 8 degrees per unit of axis, so a total of 90
				// gives a steer of 0.5. Once steer reaches ±1 the write is skipped, but total
				// keeps changing.
				total +=(Input.GetAxis("Horizontal")*8f);
				currentsteer = total/180f;
				if(currentsteer<1 && currentsteer>=-1)
	   				 PlayerPrefs.SetFloat("steer",currentsteer);
				
			}
			if(Input.GetAxis("Horizontal")<0){
				isMouseUp = false;
				total +=(Input.GetAxis("Horizontal")*8f);
				currentsteer = total/180f;
				if(currentsteer>-1 && currentsteer<=1)
	   				 PlayerPrefs.SetFloat("steer",currentsteer);
				}
			if(Input.GetMouseButtonDown(0)){
				OnDown( new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
			
			if(Input.GetMouseButton(0)){
				OnDrag( new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				}else if(Input.GetMouseButtonUp(0)){
					OnUp();
				}
			
			}else{
				if(Input.touchCount==0 ){
					OnUp( );
				}
				for(int i = 0; i < Input.touchCount; i++) {
	            	Touch t = Input.GetTouch(i);
	
					switch(t.phase) {
							case TouchPhase.Began:
							
							if(isInBounds (t.position))
							{
									OnDown(t.position);
									// Remembers which finger took the wheel, so only lifting
									// that finger releases it.
									steeringTouchPoint = t.fingerId;
							}break;
	            		case TouchPhase.Moved:
							
							if(isInBounds (t.position))
								{
	             	                OnDrag(t.position);
								
							}
							break;
		            	case TouchPhase.Ended:
									if(t.fingerId == steeringTouchPoint)
										OnUp();
								break;
	           		 	case TouchPhase.Canceled:
	           		 		if(t.fingerId == steeringTouchPoint)
								OnUp();
							break;
	            		}
	        		}
			}
			// After release, total steps toward 0 each frame: first by Utils.getX(14), then by 14
			// more when the last drag direction matches its sign. Reaching 0 clears isMouseUp.
			// OnUp has already written a steer of 0, so here only the drawn wheel moves.
			if(isMouseUp){
				
				
				
				
				if(total>0){
					total-=Utils.getX(14);
					
					
					if(total<0){
						total=0;
						isMouseUp = false;
					}
					currentsteer = total/180f;
					
					
				}else if(total<0){
					total+=Utils.getX(14);
					
					
					if(total>0){
						total=0;
						isMouseUp = false;
					}
			
					currentsteer = total/180f;
					
				  
				 }
				if(isClockwise && total>0){
					total -= 14f;
					if(total<0){
						total=0;
						isMouseUp = false;
					}
					prevtotal = total;
				}else if(!isClockwise && total<0){
					total += 14f;
					if(total>0){
						total=0;
						isMouseUp = false;
					}
					prevtotal = total;
				}
			}
	  	 
		}
	}
		
		private bool isInBounds(Vector2 position) {
		    // Touch positions count y from the bottom, while GUI rects count y from the top, so y
		    // is flipped before the touchRect test.
		    Vector2 screenPos = new Vector2(position.x, Screen.height-position.y);
		    return touchRect.Contains(screenPos);
		}
		 void OnDown(Vector2 touch ){
			isMouseUp=false;
		  	p1 = touch;
			// The wheel centre is given with y counted from the bottom so that it matches p1.
			angle1=GetAngleOfLineBetweenTwoPoints(new Vector2(stx+(steeringRect.width/2),Screen.height-sty-(steeringRect.height/2)), p1);
		}
		
		void OnDrag(Vector2 touch){
				
				// angle2 is measured to p1, which still holds the previous point at this stage;
				// the new touch becomes p1 only at the end of the method.
				angle2=GetAngleOfLineBetweenTwoPoints( new Vector2(stx+(steeringRect.width/2),Screen.height-sty-(steeringRect.height/2)), p1);
				if(total>270){total = 270;}
				if(total<-270){total = -270;}
			int xangle1= (int)angle1;
			int xangle2= (int)angle2;
			
			// Atan2 gives angles in (-180, 180]. A step counts only when both angles have the same
			// sign, so a move across the horizontal line through the centre adds nothing. For
			// example, going from 30 to 20, or from -20 to -30, adds 10 to total as a clockwise
			// turn.
			if(xangle1!=xangle2){
			if((xangle1<0) && ( xangle2<0)){
					total = total + Mathf.Abs(xangle2)-Mathf.Abs(xangle1);
					currentsteer = total/180f;
	   				if(currentsteer <1 && currentsteer >=-1)
	   					  PlayerPrefs.SetFloat("steer",currentsteer);
				}
			if((xangle1>0) && ( xangle2>0)){
					total = total + Mathf.Abs(xangle1)-Mathf.Abs(xangle2);
					currentsteer = total/180f;
					if(currentsteer >-1 && currentsteer <=1)
	   					  PlayerPrefs.SetFloat("steer",currentsteer);
				}
				if(total>=prevtotal){
					isClockwise=true;
				}else if(total<=prevtotal){
					isClockwise=false;
				}
				prevtotal = total;
			}
			
			angle1=angle2;
			p1 =touch;
		}
		
		void OnUp(){
			angle1=angle2;
			isMouseUp = true;
			PlayerPrefs.SetFloat("steer",0.0f);
		}
	
		
		float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
		{
   			float xDiff = p2.x - p1.x;
   			float yDiff = p2.y - p1.y;
   			return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
		}
		
		

		
		void OnGUI(){
			if(PlayerPrefs.GetInt("pausemenu")==0){
				if (transform != null) {
					
					if(total>270){total = 270;}
					if(total<-270){total = -270;}
   				
   				GUI.color = new Color32(255, 255, 255, 150);
		GUI.depth = 2;
		
		GUI.color = new Color32(255, 255, 255, 255);
		
   				// The pivot uses GUI coordinates, with y counted from the top, and a positive
   				// total turns the texture clockwise on screen.
   				GUIUtility.RotateAroundPivot(total,new Vector2(stx+steeringRect.width/2,sty+steeringRect.height/2));  
   				GUI.DrawTexture(steeringRect,texture_steering);
				}
			}
		}
}
