/*
 * Runs a level selection menu. A mouse release is raycast, and the hit can pick a level object,
 * switch between two pages, close the lock dialog or start a scene; the public methods such as
 * level2 or buylevel3 act as button callbacks. Progress is kept in PlayerPrefs: UnlockedLevel is
 * the highest playable level, TotalEarning is the money balance, and Level is the chosen or
 * pending level. Start seeds UnlockedLevel, caches it in unlockLevelNum and hides children to
 * match, and yes() spends earnings to raise it. Scene loads run through coroutines that wait while
 * a loading animation plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSelection1 : MonoBehaviour {
	
	
	public GameObject leftButton;
	public GameObject rightButton;
	
	public GameObject page1;
	public GameObject page2;
	
	public GameObject[] Levels;
	
	/// <summary>
	/// Holds the 1-based number of the level object clicked last. The next button loads the scene
	/// named "Level" plus this number.
	/// </summary>
	public int levelNum=1;
	
	public TextMesh RaceLeftText;
	
	public GameObject backButton;
	public GameObject nextButton;
	
	public GameObject loading;
	
	public int pageNo;
	
	RaycastHit hit;
	Ray myRay;

	public TextMesh earning;
	
	int level_1_races_count = 5;
	int level_2_races_count = 8;
	int level_3_races_count = 10;
	
	/// <summary>
	/// Holds a cached copy of the UnlockedLevel pref. Start sets it and yes() refreshes it, and the
	/// next button compares the chosen level against it.
	/// </summary>
	int unlockLevelNum;
	
	public GameObject lockDialog;
	public GameObject lockDialogOkButton;

	void Start () {
		
		// A missing key reads as 0, so on a first run level 1 is stored as unlocked.
		if(PlayerPrefs.GetInt("UnlockedLevel")==0){
			
			PlayerPrefs.SetInt("UnlockedLevel",1);
			
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}else{
			
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		}
		
		earning.text = "$ "+PlayerPrefs.GetInt("TotalEarning").ToString();
		
		PlayerPrefs.SetInt("racer",0);
		
		pageNo = 1;
		setButtons();
		levelNum = 1;
		
		unlockLevels (unlockLevelNum);
	}

	
	public Vector3 startv3;
	public Vector3 endv3;
	
	
	public bool clicki = true;
	
		
		void OnMouseDrag(){
		
		
		
		clicki = false;
		
		
	}
	
	
	void Update () {
		
		if (Input.GetKey (KeyCode.Escape)) {
			
			loading.SetActive(true);
			loading.transform.animation.Play();
				loading.transform.GetChild(0).animation.Play();		
			StartCoroutine("waitandplay1");
				
		}
		
		// Every release over a collider goes to both handlers, and each one tests the hit against
		// its own buttons. The lock dialog's OK button appears in both handlers, so both of them
		// act on it.
		if (Input.GetMouseButtonUp (0)) {
			myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (myRay, out hit)) {
				buttonUpFunction (hit);
				buttonUpExtraFunction (hit);
			}
		}
		
	}
	
	IEnumerator waitandload(){
		
		yield return new WaitForSeconds(1f);
		
		Application.LoadLevel("Level"+levelNum);
	}
	
	void buttonUpExtraFunction(RaycastHit mhit){
		
		
		if(mhit.collider.gameObject== lockDialogOkButton.gameObject){
			
			lockDialog.SetActive(false);
		}
		
		if(mhit.collider.gameObject == backButton.gameObject) {
			
			loading.SetActive(true);
			loading.transform.animation.Play();
				loading.transform.GetChild(0).animation.Play();		
			StartCoroutine("waitandplay1");
		}
		
		
		
		
	}
	
	void buttonUpFunction(RaycastHit mhit){
		
		
		for(int i=0; i<Levels.Length;i++){
			
			// The array order sets the level: a hit on Levels[2] makes levelNum 3. setLevelDefault
			// first writes 1, and the matching level then replaces that value.
			if(mhit.collider.gameObject== Levels[i].gameObject){
				
				
				setLevelDefault();
				
				levelNum =i+1;
				Debug.Log("Level Number "+levelNum+ " is Clicked ");
				PlayerPrefs.SetInt ("Level",levelNum);
				
			}
			
		}
		
		
		
		
		if(mhit.collider.gameObject==leftButton.gameObject){
			
			pageNo=1;
			setButtons();
		}
		
		if(mhit.collider.gameObject==rightButton.gameObject){
			
			pageNo=2;
			setButtons();
		}
		
		
		if(mhit.collider.gameObject== lockDialogOkButton.gameObject){
			
			RaceLeftText.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled=false;
				RaceLeftText.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
				RaceLeftText.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled=false;
			
			
			lockDialog.gameObject.SetActive(false);
			
			RaceLeftText.text = string.Empty;
		}
		
		if(mhit.collider.gameObject == nextButton.gameObject) {
			
			
			// A locked level opens the animated lock dialog instead of loading. For example, with
			// unlockLevelNum at 2, choosing level 3 opens the dialog, while choosing level 2 loads
			// the scene after 0.5 s.
			if(unlockLevelNum>=levelNum){
				
				
				loading.SetActive(true);
				loading.transform.animation.Play();
				StartCoroutine("waitandplay");
				
				
				
				
				}else{
					
					lockDialog.SetActive(true);
							
					lockDialog.transform.animation.Play();
				lockDialog.transform.GetChild(0).animation.Play();
				lockDialog.transform.GetChild(1).animation.Play();
				
				
					
				}
			
		}
		
		
		
	}
	
	
	void unlockLevels(int num){
		
		
		// Deactivates the first child of each of the first num entries under Scrollable Area; num
		// 3 affects entries 0 to 2.
		for(int i=0;i<num;i++){
			
			GameObject.Find("Scrollable Area").transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
		}
		
	}
	void setLevelDefault(){
		
		
		
		
		PlayerPrefs.SetInt("Level",1);
		
	}
	
	
	IEnumerator waitandplay(){
		
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("Level"+levelNum);
	}
	
	
	/// <summary>
	/// This is the shared way back: Escape in Update, backButton in buttonUpExtraFunction and
	/// Backbutton each start this coroutine by name.
	/// </summary>
	IEnumerator waitandplay1(){
		
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel("Vehicle Selection");
	}
	
	
	
	public void setButtons(){
		page1.SetActive(pageNo==1);
		page2.SetActive(pageNo==2);
	}
	
	/// <summary>
	/// Loads the level stored in the Level pref, not levelNum, which is how the level1 to level4
	/// callbacks pass their choice.
	/// </summary>
	IEnumerator levelcoroutine(){
		
		yield return new WaitForSeconds(1);
		
		Application.LoadLevel("Level"+PlayerPrefs.GetInt("Level"));
		
		StopCoroutine("levelcoroutine");
		
	}
	
	
	public GameObject unlocknow;
	
	/// <summary>
	/// Confirms a purchase set up by buylevel2 to buylevel4, which store the pending level in
	/// Level. Level 2 costs 10000, 3 costs 20000 and 4 costs 30000, and the object named after the
	/// number has its first child deactivated. Any other Level value spends nothing, but the method
	/// still refreshes the cache and the label and closes the prompt.
	/// </summary>
	public void yes(){
		
		
		
		if(PlayerPrefs.GetInt("Level")==2){
			
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-10000);
			PlayerPrefs.SetInt("UnlockedLevel",2);
			GameObject.Find("2").transform.GetChild(0).gameObject.SetActive(false);
			
			
		}else if(PlayerPrefs.GetInt("Level")==3){
			
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-20000);
			
			PlayerPrefs.SetInt("UnlockedLevel",3);
			
			GameObject.Find("3").transform.GetChild(0).gameObject.SetActive(false);
			
		}else if(PlayerPrefs.GetInt("Level")==4){
			
			PlayerPrefs.SetInt("TotalEarning",PlayerPrefs.GetInt("TotalEarning")-30000);
			
			PlayerPrefs.SetInt("UnlockedLevel",4);
			
			GameObject.Find("4").transform.GetChild(0).gameObject.SetActive(false);
			
		}
		unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		earning.text = "$ "+PlayerPrefs.GetInt("TotalEarning").ToString();
		unlocknow.SetActive (false);
			
	
	}
	public void no(){
		
		unlocknow.SetActive (false);
	}
	
	public void ok(){
		
		
		lockDialog.SetActive (false);
	}
	
	
	public void buylevel2(){
		
		PlayerPrefs.SetInt ("Level",2);
		// The confirmation prompt opens only when the balance covers the price. With 15000 earned,
		// buylevel2 opens it, but buylevel3 shows the lock dialog.
		if(PlayerPrefs.GetInt("TotalEarning")>=10000){
			unlocknow.SetActive (true);	
		}
		else{
			
			lockDialog.SetActive (true);
		}
		
	}
	
	public void buylevel3(){
		
		PlayerPrefs.SetInt ("Level",3);
		if(PlayerPrefs.GetInt("TotalEarning")>=20000){
			unlocknow.SetActive (true);	
		}
		else{
			
			lockDialog.SetActive (true);
		}
		
	}
	
	public void buylevel4(){
		PlayerPrefs.SetInt ("Level",4);
		if(PlayerPrefs.GetInt("TotalEarning")>=30000){
			unlocknow.SetActive (true);	
		}
		else{
			
			lockDialog.SetActive (true);
		}
		
	}
	
	
	public void level1(){
		PlayerPrefs.SetInt ("Level",1);
			loading.SetActive(true);
				loading.transform.GetChild(0).animation.Play();		
		
		StartCoroutine("levelcoroutine");
	}
	
	public void level2(){
		
		// Reads the pref, not unlockLevelNum. A locked level does nothing here and opens no
		// dialog.
		if(PlayerPrefs.GetInt("UnlockedLevel")>=2){
			PlayerPrefs.SetInt ("Level",2);
				loading.SetActive(true);
				loading.transform.GetChild(0).animation.Play();		
		
		StartCoroutine("levelcoroutine");
		}
		
	}
	public void level3(){
		if(PlayerPrefs.GetInt("UnlockedLevel")>=3){
		PlayerPrefs.SetInt ("Level",3);
			loading.SetActive(true);
				loading.transform.GetChild(0).animation.Play();		
		
		StartCoroutine("levelcoroutine");
		}
	}
	public void level4(){
		if(PlayerPrefs.GetInt("UnlockedLevel")>=4){
		PlayerPrefs.SetInt ("Level",4);
			loading.SetActive(true);
				loading.transform.GetChild(0).animation.Play();		
		
		StartCoroutine("levelcoroutine");
		}
	}
	
	
	
	public void Backbutton(){
		loading.SetActive(true);
			loading.transform.GetChild(0).animation.Play();		
							
			StartCoroutine("waitandplay1");
		
	}
}
