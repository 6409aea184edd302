/*
 * Sets up a screen's top bar on Awake. It shows the home and settings buttons according to the two
 * flags. It instantiates the optional content prefab under ContentPanelTransform with
 * worldPositionStays false, so the prefab takes the parent's layout. The button handlers forward
 * to GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;

public class TopBar : MonoBehaviour {

	public string TitleTextID;

	public TextMeshProUGUI TobBarTitle;
	public GameObject ContentPanelPrefab;
	public Transform ContentPanelTransform;
	public Button HomeButton;
	public Button SettingsButton;

	public bool IsSettingsButton;
	public bool IsHomeButton;	
		
	void Awake ()
	{
		SettingsButton.gameObject.SetActive(IsSettingsButton);
		HomeButton.gameObject.SetActive(IsHomeButton);

		if(ContentPanelPrefab != null)
		{
			Instantiate(ContentPanelPrefab, ContentPanelTransform, false);
		}
	}

	public void ShowSettings()
	{
		GameController.Instance.ShowGameSettings();
	}

	public void GoToHome()
	{
		GameController.Instance.OpenMainMenu();
	}
}
