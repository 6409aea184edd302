using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SolraRix;
using TimesUp;
using Facebook.Unity;

/// <summary>
/// All members are empty. The component does nothing at runtime.
/// </summary>
public class RoundRules : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {

	}

	void OnEnable () {
	}
	
	void OnDisable () {
	}

    private void HandleOnCountryChanged(ISO3166Country p_country)
    {
    }
}
