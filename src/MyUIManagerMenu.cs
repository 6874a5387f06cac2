/*
 * Switches the main menu tabs. Each left press greys every LeftPanel image, whitens its own
 * button, hides every RightPanel and TopPanel object, and then shows its own right and top panel.
 * The map methods swap the play panel for one map panel. No other state is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyUIManagerMenu : MonoBehaviour
{
	public GameObject PlayRightPanel;
	public GameObject StatsRightPanel;
	public GameObject StoreRightPanel;
	public GameObject SettingsRightPanel;

	public GameObject PlayTopPanel;
	public GameObject StatsTopPanel;
	public GameObject StoreTopPanel;
	public GameObject SettingsTopPanel;

	/// <summary>
	/// Each of these buttons must also be in LeftPanel, or it stays white when another tab is
	/// chosen.
	/// </summary>
	public Image PlayLeftButton;
	public Image StatsLeftButton;
	public Image StoreLeftButton;
	public Image SettingsLeftButton;
	public Image BackLeftButton;
	public Image[] LeftPanel;
	public GameObject[] RightPanel;
	public GameObject[] TopPanel;

	public GameObject PrisonPanel;
	public GameObject MountainPanel;
	public GameObject CastlePanel;

	public int backNumber;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// These calls hide only the play panel; with the maps in RightPanel, a left button closes them.
	/// </summary>
	public void PrisonMapOpen()
	{
		// The play panel stays hidden until PlayLeftPressed turns it back on.
		PlayRightPanel.SetActive(false);
		PrisonPanel.SetActive(true);
	}

	public void MountainMapOpen()
	{
		PlayRightPanel.SetActive(false);
		MountainPanel.SetActive(true);
	}

	public void CastleMapOpen()
	{
		PlayRightPanel.SetActive(false);
		CastlePanel.SetActive(true);
	}

	public void PlayLeftPressed()
	{
		// Everything is hidden first and the chosen panels shown after. In the other order, a
		// chosen panel listed in the arrays would end up hidden.
		foreach (Image eachLeft in LeftPanel)
		{
			eachLeft.color = Color.grey;
		}
		PlayLeftButton.color = Color.white;

		foreach (GameObject eachRight in RightPanel)
		{
			eachRight.SetActive(false);
		}
		// If PlayRightPanel is missing from RightPanel, it is never hidden by the other tabs.
		PlayRightPanel.SetActive(true);

		foreach (GameObject eachTop in TopPanel)
		{
			eachTop.SetActive(false);
		}
		PlayTopPanel.SetActive(true);
	}

	public void StatsLeftPressed()
	{
		foreach (Image eachLeft in LeftPanel)
		{
			eachLeft.color = Color.grey;
		}
		StatsLeftButton.color = Color.white;

		foreach (GameObject eachRight in RightPanel)
		{
			eachRight.SetActive(false);
		}
		StatsRightPanel.SetActive(true);

		foreach (GameObject eachTop in TopPanel)
		{
			eachTop.SetActive(false);
		}
		StatsTopPanel.SetActive(true);
	}

	public void StoreLeftPressed()
	{
		foreach (Image eachLeft in LeftPanel)
		{
			eachLeft.color = Color.grey;
		}
		StoreLeftButton.color = Color.white;

		foreach (GameObject eachRight in RightPanel)
		{
			eachRight.SetActive(false);
		}
		StoreRightPanel.SetActive(true);

		foreach (GameObject eachTop in TopPanel)
		{
			eachTop.SetActive(false);
		}
		StoreTopPanel.SetActive(true);
	}

	public void SettingsLeftPressed()
	{
		foreach (Image eachLeft in LeftPanel)
		{
			eachLeft.color = Color.grey;
		}
		SettingsLeftButton.color = Color.white;

		foreach (GameObject eachRight in RightPanel)
		{
			eachRight.SetActive(false);
		}
		SettingsRightPanel.SetActive(true);

		foreach (GameObject eachTop in TopPanel)
		{
			eachTop.SetActive(false);
		}
		SettingsTopPanel.SetActive(true);
	}
}
