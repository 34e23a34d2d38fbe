using UnityEngine;

// The throttle: -1 reverse, 0 idle, 1 forward.
public class MotoDir : MonoBehaviour {
	public int dir;
}
