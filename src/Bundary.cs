/*
 * Serializable container for minimum and maximum X and Y limits.
 */
using UnityEngine;

[System.Serializable]
public class Bundary {
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
}
