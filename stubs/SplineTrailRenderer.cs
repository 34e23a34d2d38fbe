// Plain stand-in of the SplineTrailRenderer asset: keeps its colour and counts its trail points; draws nothing.
using UnityEngine;

public class SplineTrailRenderer : MonoBehaviour {
	public Color vertexColor = new Color(1, 1, 1, 1);
	public bool emit = true;
	public int points;
	public void Clear() { points = 0; }
	void Update() { if (emit) points++; }
}
