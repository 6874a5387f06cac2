/*
 * Runs the armor shop, where index i links a button, a texture, a price and the lock, select and
 * unselect images. Ownership is saved in "ArmoryPurchased" as one digit per armor: 0 is owned and
 * 1 is locked. "ArmoryCurrentSelection" holds the chosen index, which sets the hero material's
 * texture. Start reads both keys, sets the images to match, then writes the digit string back. A
 * purchase deducts "TotalCoins" and asks ArmorSceneManager to refresh the shown totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryManager : MonoBehaviour {
	
	
	public Material hero;

	public Sprite selectedImage;
	public Sprite unselectedImage;
	public Image[] buttons;
	public Texture[] heroTextures;


	public Image[] buttonsSelectArmory;
	public Image[] buttonUnselectArmory;
	public Image[] buttonLockArmory;
	public Image[] currentSelectedImage;
	public int[] coinValue;

	/// <summary>
	/// 0 marks the selected index and 1 every other. GetCurrentSelection rebuilds it from
	/// PlayerPrefs.
	/// </summary>
	private int[] armoryCurrentSelection = new int[4]{0,1,1,1} ;
	
	/// <summary>
	/// These defaults stand until a saved string is read, so only the first armor starts owned.
	/// </summary>
	private int[] armoryPurchased = new int[4]{0,1,1,1} ;

	public ArmorSceneManager armorManager;
	public TBDragOrbit dragScript;

	public Text[] armoryPurchaseVal;
	// Use this for initialization
	void Start (){
		Input.multiTouchEnabled = false;
		UpdatePurchasedArmoryValue ();
		UpdateArmoryValue ();
	}

	void UpdateArmoryValue(){
		// armoryPurchaseVal and coinValue need at least buttons.Length entries.
		for (int i=0; i<buttons.Length;i++){
			armoryPurchaseVal [i].text= coinValue [i].ToString ();
		}
	}

	
	/// <summary>
	/// Only a preview: it swaps the texture and highlight but saves nothing. OnClickSelectArmory
	/// does the saving.
	/// </summary>
	public void OnClickChangeArmoryButtons(int val){
		armorManager.soundManager.PlayButtonSound ();
		hero.mainTexture = heroTextures[val];
		for(int i=0;i<buttons.Length;i++){
			if(i==val){
				currentSelectedImage[i].gameObject.SetActive(true);
			}else{
				currentSelectedImage[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Example: with 500 coins and a price of 300, 200 is saved, the lock is hidden and for val 2
	/// the string "0111" becomes "0101". With too few coins, only the sound plays.
	/// </summary>
	public void OnClickCheckGold(int val){
		int totGold=PlayerPrefs.GetInt ("TotalCoins");
		armorManager.soundManager.PlayButtonSound ();
		if (totGold >= coinValue [val]) {
			totGold -= coinValue[val];
			PlayerPrefs.SetInt ("TotalCoins", totGold);
			buttonLockArmory[val].gameObject.SetActive(false);
			buttonUnselectArmory[val].gameObject.SetActive(true);	
			armoryPurchased[val] = 0;									//say puchased
			string temp = string.Empty;
			for (int i =0 ; i< buttons.Length; i++){
				temp += armoryPurchased[i].ToString();
			}
			PlayerPrefs.SetString ("ArmoryPurchased", temp);
			armorManager.GetIAPValues ();
		}
	}
	
	/// <summary>
	/// Equips val and saves it under both "HeroArmory" and "ArmoryCurrentSelection". Other owned
	/// armors go back to the unselect image, and locked ones are left alone.
	/// </summary>
	public void OnClickSelectArmory(int val){
		for (int i=0; i<buttons.Length; i++){
			if(i==val){
				
				buttonsSelectArmory[val].gameObject.SetActive(true);
				currentSelectedImage[val].gameObject.SetActive(true);
				buttonUnselectArmory[val].gameObject.SetActive(false);
				PlayerPrefs.SetInt("HeroArmory",val);
				hero.mainTexture = heroTextures[val];
				armoryPurchased[val] = 0;									//say puchased
				string temp = string.Empty;
				for (int j =0 ; j< buttons.Length; j++){
					temp += armoryPurchased[j].ToString();
				}

				PlayerPrefs.SetString ("ArmoryPurchased", temp);
				PlayerPrefs.SetInt ("ArmoryCurrentSelection", val);
				print (PlayerPrefs.GetInt ("ArmoryCurrentSelection"));
				
			}else {
				// An inactive lock image means the armor is owned.
				if(buttonLockArmory[i].gameObject.activeSelf == false){
					buttonsSelectArmory[i].gameObject.SetActive(false);
					currentSelectedImage[i].gameObject.SetActive(false);
					buttonUnselectArmory[i].gameObject.SetActive(true);
				}
			}
		}
	}

	void SetPurchasedArmoryValue(){
		string temp = string.Empty;
		for (int i =0 ; i< buttons.Length; i++){
			temp += armoryPurchased[i].ToString();
		}
		PlayerPrefs.SetString ("ArmoryPurchased", temp);
	}

	void UpdatePurchasedArmoryValue(){
		GetCurrentSelection ();
		// The key is empty before the first save, so the loop does nothing and the defaults stay.
		// Each character is parsed as one digit.
		string valueString = PlayerPrefs.GetString ("ArmoryPurchased");
		char[] c = valueString.ToCharArray();
		for (int i = 0; i < c.Length; i++) {
			armoryPurchased[i] = int.Parse( c[i].ToString());
		}

		for (int i =0; i<armoryPurchased.Length; i++) 
		{
			if(armoryPurchased[i] == 0){
				buttonLockArmory[i].gameObject.SetActive(false);

			}else{
				buttonLockArmory[i].gameObject.SetActive(true);
				buttonsSelectArmory[i].gameObject.SetActive(false);
				currentSelectedImage[i].gameObject.SetActive(false);
				buttonUnselectArmory[i].gameObject.SetActive(false);
			}
		}
		// Runs after the lock pass, so the selected index's marker wins over what that pass set.
		for (int i =0; i<armoryPurchased.Length; i++)
		{
			if(armoryCurrentSelection[i] == 0){
				buttonsSelectArmory[i].sprite = selectedImage;
				currentSelectedImage[i].gameObject.SetActive(true);
				buttonUnselectArmory[i].gameObject.SetActive(false);
			}else{
				buttonsSelectArmory[i].gameObject.SetActive(false);
				currentSelectedImage[i].gameObject.SetActive(false);
			}
		}

		// Writing back creates the key on first run, for example "0111" with four buttons.
		SetPurchasedArmoryValue ();
	}
	void GetCurrentSelection(){
		string temp = string.Empty;
		int val = PlayerPrefs.GetInt ("ArmoryCurrentSelection");
		// An unset key reads as 0, so the first texture is used.
		hero.mainTexture = heroTextures[PlayerPrefs.GetInt ("ArmoryCurrentSelection")];
		for (int i = 0; i < armoryCurrentSelection.Length; i++) {
			if(i == val){
				armoryCurrentSelection[i] = 0;
			}else{
				armoryCurrentSelection[i] = 1;
			}
			temp += armoryCurrentSelection[i].ToString();
		}
	}

		public void OnEnableScript(){
		dragScript.enabled = true;
	}
	public void OnDisableScript(){
		dragScript.enabled = false;
	}

}
