/*
 * Plays a sequence of image and audio pairs. The skip button is enabled only once the current clip
 * has finished; each press advances to the next pair, and after the last it loads the given scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkipPage : MonoBehaviour
{

    public AudioSource[] sources;
    public Image[] scenes;
    int currentClip;

    public Button skip;
    // Use this for initialization
    void Start()
    {
        skip.interactable = false;
        scenes[0].enabled = true;
        sources[0].Play();
        currentClip = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The bounds check keeps the index valid after the last clip has been passed.
        if (currentClip<sources.Length&&!sources[currentClip].isPlaying)
        {
            
            skip.interactable = true; 
        }
    }

    public void changeScene(int indx)
    {
        Debug.Log("onclick");
        // The current image is hidden and the button disabled before advancing, so each press
        // advances only one step.
        scenes[currentClip].enabled = false;
        skip.interactable = false; 
        currentClip++;
            
        if (currentClip<sources.Length)
            {
            scenes[currentClip].enabled = true;
                sources[currentClip].Play();
            }
            else
            {

                   // This runs after the last pair, when currentClip equals sources.Length.
                   SceneManager.LoadScene(indx);
            }
        
    }
}
