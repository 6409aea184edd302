/*
 * Public parameterless methods that pass requests to show or hide settings, quit the party and
 * play the click sound straight to the game controller.
 */
using UnityEngine;
using SolraRix;

public class GamePanelSettings : MonoBehaviour {

    public void ShowSettings()
    {
        GameController.Instance.ShowGameSettings();
    }

    public void HideSettings()
    {
        GameController.Instance.HideGameSettings();
    }

    public void QuitCurrentParty()
    {
        GameController.Instance.QuitCurrentParty();
    }

    public void PlayClickSound()
    {
        GameController.Instance.ClickUp();
    }
}
