/*
 * Loads an ad at start; on Escape, quits unless the wrapper's back-press call returns true.
 */
using UnityEngine;

using StartApp;

public class StartAppBackPlugin : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartAppWrapper.loadAd ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (!StartAppWrapper.onBackPressed (gameObject.name))
				this.exit ();
		}
	}

	void exit ()
	{
		Application.Quit ();
	}
}
