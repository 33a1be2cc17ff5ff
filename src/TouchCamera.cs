/*
 * Pans, rotates and zooms an orthographic camera by touch. oldTouchPositions holds the finger
 * points from the last frame, and a null in slot 1 marks one-finger mode. When the finger count
 * changes, the saved points are set again and the camera does not move that frame. One finger
 * pans; two fingers pan, turn and zoom around their midpoint.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {

	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private Vector2?[] oldTouchPositions = { null, null };
	
	void Update () {
	if (Input.touchCount == 0)
	    {
	    oldTouchPositions[0] = null;
	    oldTouchPositions[1] = null;
	    }
	else if (Input.touchCount == 1)
	    {
	    if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
	        {
	        oldTouchPositions[0] = Input.GetTouch(0).position;
	        oldTouchPositions[1] = null;
	     }
	    else
	    {
	    Vector2 newTouchPosition = Input.GetTouch(0).position;
	    // Orthographic size is half the view height in world units, so pixels times
	    // 2·size/pixelHeight gives world distance: with size 5 on 1000 pixels, a 100-pixel drag
	    // moves the camera 1 unit.
	    transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * camera.orthographicSize / camera.pixelHeight*2));
	    oldTouchPositions[0] = newTouchPosition;
	    }
	}
	    
	else
	    {
	    if (oldTouchPositions[1] == null)
	        {
	        oldTouchPositions[0] = Input.GetTouch(0).position;
	        oldTouchPositions[1] = Input.GetTouch(1).position;
	        oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
	        oldTouchDistance = oldTouchVector.magnitude;
	        }
	    else
	        {
	        Vector2 screen = new Vector2(camera.pixelWidth, camera.pixelHeight);
	
	        Vector2[] newTouchPositions = {
	            Input.GetTouch(0).position,
	            Input.GetTouch(1).position
	        };
	
	        Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
	        float newTouchDistance = newTouchVector.magnitude;
	
	        transform.position +=transform.TransformDirection((Vector3)((oldTouchPositions[0] + oldTouchPositions[1] - screen) * camera.orthographicSize / screen.y));
	        // The cross product divided by both lengths is the sine of the angle between the old
	        // and new finger vectors; clamping keeps Asin defined.
	        transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1f, 1f)) / Mathf.Deg2Rad));
	        // Spreading the fingers from 200 to 400 pixels halves the size and zooms in. The
	        // position steps before and after keep the midpoint under the fingers.
	        camera.orthographicSize *= oldTouchDistance / newTouchDistance;
	
	        transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * camera.orthographicSize / screen.y);
	
	        oldTouchPositions[0] = newTouchPositions[0];
	        oldTouchPositions[1] = newTouchPositions[1];
	        oldTouchVector = newTouchVector;
	        oldTouchDistance = newTouchDistance;
	        }
	    }
	}
}
