using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The chapter map's steps: the chapter buttons come in one by one when the scene opens and when
/// a chapter map is left, and go out before the main menu loads. The back key is released
/// (panelRestrictBackButton off) once the buttons are in.
/// </summary>
public class MainChapterAnims : MonoBehaviour {

	public MainMenuUIManager uiManager;

	void Start () {
		StartCoroutine (ShowMainChapters ());
	}

	IEnumerator ShowMainChapters () {
		yield return new WaitForSeconds (0.5f);
		for (int i = 0; i < uiManager.MainChapters.Length; i++) {
			uiManager.MainChapters [i].GetComponent<Animator> ().SetTrigger ("On");
			yield return new WaitForSeconds (0.3f);
		}
		uiManager.panelRestrictBackButton.SetActive (false);
	}

	/// <summary>
	/// The intro popup's continue button closes the popup.
	/// </summary>
	public void InitPopupContinuePanel () {
		uiManager.audioManager.PlayButtonSound ();
		uiManager.panelInitPopup.SetActive (false);
	}

	/// <summary>
	/// Back from the chapter map: the buttons and the prize panel go out, then the main menu
	/// loads. The back key stays restricted until then.
	/// </summary>
	public void ReverseMainChapterAnim () {
		StartCoroutine (ReverseMainChapters ());
	}

	IEnumerator ReverseMainChapters () {
		uiManager.prizePanel.GetComponent<Animator> ().SetTrigger ("Out");
		for (int i = uiManager.MainChapters.Length - 1; i >= 0; i--) {
			uiManager.MainChapters [i].GetComponent<Animator> ().SetTrigger ("Off");
			yield return new WaitForSeconds (0.3f);
		}
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Back on the chapter map from a chapter: the buttons come in again and the back key is
	/// released.
	/// </summary>
	public void ReverseAnimFromSunChapters () {
		StartCoroutine (ShowMainChapters ());
	}
}
