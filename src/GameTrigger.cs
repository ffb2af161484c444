using UnityEngine;
using UnityEngine.Events;


public class GameTrigger : MonoBehaviour 
{
    public UnityEvent triggerAction;	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnTriggerEnter(Collider other)
	{
		// Only layer 10 objects fire the event.
		if (other.gameObject.layer==10)
		{
            triggerAction.Invoke();
		}
	}
}
