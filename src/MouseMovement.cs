/*
 * Pushes a rigidbody along a set direction after a 5-second delay, adds random impulses at
 * intervals, and caps its speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseMovement : MonoBehaviour
{
	public Rigidbody m_Rigidbody;
	public float m_MovePower;

	public float speedLimit;

    public Vector3 movingDirection;

    public float impulseTimer;
    public float impulseTimerLimit;

    private Vector3 randomImpulseDirection;
    public float impulseForce;
    float startAt;
    float startCounter;

	void Start()
	{
		m_Rigidbody = transform.GetComponent<Rigidbody>();
        // The interval is drawn once per object, so each one pulses at its own fixed rate between
        // 2 and 6 seconds.
        impulseTimerLimit = Random.Range(2f, 6f);
        startAt =5f;

    }

	void FixedUpdate()
	{
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this counts seconds.
        startCounter += Time.deltaTime;
        if (startCounter>startAt)
        {
            RandomImpulseOverTime();
            m_Rigidbody.AddForce(movingDirection * m_MovePower);
            // Velocity above the limit is scaled down to the limit while keeping its direction.
            if (m_Rigidbody.velocity.magnitude > speedLimit)
            {
                m_Rigidbody.velocity = m_Rigidbody.velocity.normalized * speedLimit;
            }
        }
		
	}


    public void Impulse(Vector3 direction)
    {
        m_Rigidbody.AddForce(direction, ForceMode.Impulse);
    }

    public void RandomImpulseOverTime()
    {
        impulseTimer += Time.deltaTime;
        if (impulseTimer>impulseTimerLimit)
        {
            // x and y range from -1 to 1, but z only from 0 to 1, so impulses never push toward
            // negative z.
            randomImpulseDirection = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(0,1f))*impulseForce;
            Impulse(randomImpulseDirection);
            impulseTimer = 0;
        }
    }
}
