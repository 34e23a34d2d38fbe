using UnityEngine;

// The steering control.
public class ShipDir : MonoBehaviour {
	public float dirvalue;
}
