/*
 * Keeps its GameObject alive across scene loads instead of destroying it.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
	void Awake(){
		DontDestroyOnLoad(gameObject);
	}
}
