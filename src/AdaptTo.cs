/*
 * Component that stores assigned scene objects alongside a private array of positions.
 */
using UnityEngine;

public class AdaptTo : MonoBehaviour {
	public GameObject[] gameObject;
	
	 Vector3[] gamePos;
}
