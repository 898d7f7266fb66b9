using UnityEngine;

public class MovieCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// The movie is played before the scene at build index 1 is loaded.
		MileRaControl.PlayMovie();
		Application.LoadLevel(1);
	}
}
