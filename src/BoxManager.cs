/*
 * Once released, slides one object down and another up every frame at fixed per-frame steps;
 * ReleaseAll starts it and nothing stops it.
 */
using UnityEngine;

public class BoxManager : MonoBehaviour 
{
	public bool release;
	public GameObject wall;
	public GameObject inclined;
	public float speedWall;
	public float inclinedSpeed;

	// Update is called once per frame
	void Update () 
	{
		if (release == true)
		{
			// The step is per frame, not scaled by Time.deltaTime, so the speed depends on frame
			// rate.
			wall.transform.Translate (Vector3.down * speedWall);
			inclined.transform.Translate (Vector3.up * inclinedSpeed);
		}
	}

	public void ReleaseAll()
	{
		release = true;
	}
}
