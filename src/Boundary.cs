/*
 * Serializable holder for rectangular limits, minimum and maximum on x and y.
 */
using UnityEngine;

[System.Serializable]
public class Boundary
{
	public float xMin, xMax, yMin, yMax;
}
