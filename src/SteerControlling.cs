/*
 * Sets a steering value for rival motorcycles. When this object enters a trigger tagged right,
 * left or straight, it writes 0.5, -0.5 or 0 to a PlayerPrefs key chosen by its own name. The six
 * rival names map to the keys rivalsteer and rivalsteer2 to rivalsteer6. Any other name or tag
 * writes nothing.
 */
using UnityEngine;

public class SteerControlling : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	
	
	}

 /// <summary>
 /// Unity calls this once for each trigger collider entered. The three tag checks are separate, so
 /// each one is tested on every entry.
 /// </summary>
 void OnTriggerEnter(Collider col){ 
	
	
	if(col.collider.tag == "right"){
		
		
		
		// The first rival's key has no number suffix, unlike the keys of the other five.
		if(transform.name == "Motorcycle1Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer",0.5f);
			
		}
		
		if(transform.name == "Motorcycle2Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer2",0.5f);
			
		}
		
		if(transform.name == "Motorcycle3Rival"){
			
						
			PlayerPrefs.SetFloat("rivalsteer3",0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle4Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer4",0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle5Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer5",0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle6Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer6",0.5f);
			
		}
		
		
		
		
	}
	
	
		if(col.collider.tag == "left"){
		
		
		
		if(transform.name == "Motorcycle1Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer",-0.5f);
			
		}
		
		if(transform.name == "Motorcycle2Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer2",-0.5f);
			
		}
		
		if(transform.name == "Motorcycle3Rival"){
			
						
			PlayerPrefs.SetFloat("rivalsteer3",-0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle4Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer4",-0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle5Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer5",-0.5f);
			
		}
		
		
		if(transform.name == "Motorcycle6Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer6",-0.5f);
			
		}
		
		
	}
	
	
	if(col.collider.tag == "straight"){
		
		
		
		if(transform.name == "Motorcycle1Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer",0f);
			
		}
		
		if(transform.name == "Motorcycle2Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer2",0f);
			
		}
		
		if(transform.name == "Motorcycle3Rival"){
			
						
			PlayerPrefs.SetFloat("rivalsteer3",0f);
			
		}
		
		
		if(transform.name == "Motorcycle4Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer4",0f);
			
		}
		
		
		if(transform.name == "Motorcycle5Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer5",0f);
			
		}
		
		
		if(transform.name == "Motorcycle6Rival"){
			
			
			PlayerPrefs.SetFloat("rivalsteer6",0f);
			
		}
		
		
	}
	
	}
}
