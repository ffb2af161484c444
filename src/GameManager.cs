/*
 * Times the level intro from a frame-time counter. After startAt seconds it releases the first
 * wave; 5.5 s later it starts audio and animation and switches the player to shooter mode, once.
 */
using UnityEngine;


public class GameManager : MonoBehaviour 
{
	public BoxManager firstWave;
    public CharacterManager characterManager;
	public float speedWall;
	public float inclinedSpeed;
    public float startAt;
    public float startCounter;
    bool entered = false;
    public AudioSource clip;


	// Use this for initialization
	void Start () 
	{
        // This overrides any inspector value, so the wave always starts at 5 s.
        startAt = 5;
	}
	
	// Update is called once per frame
	void Update () 
	{
        startCounter += Time.deltaTime;

        if (startCounter > startAt)
        {
            // ReleaseAll is called again every frame after the threshold; it only sets a flag.
            firstWave.ReleaseAll();

        }
        // The entered flag limits this to one run, at 10.5 s.
        if (startCounter > startAt + 5.5f&&!entered)
        {
            clip.Play();
            characterManager.playerAnim.SetTrigger("Go");
            characterManager.isPlatform = false;
            entered = true;
        }

	}

    public void ChangeToPlatform()
    {
        characterManager.SwitchToPlatform();
    }
}
