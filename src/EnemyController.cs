/*
 * Enemy that counts mouse clicks and, on reaching maxHit, blasts nearby layer 8 rigidbodies
 * outward and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour {

    public int maxHit;
    public float destroylatency;
    public ExplosionParams explosion;
    public float multiplier;



    private Rigidbody _rigidbody;
    private int hitcounter;


	// Use this for initialization
	void Start ()
    {
        _rigidbody = GetComponent<Rigidbody>();
        hitcounter = 0;
	}

    /// <summary>
    /// OnMouseOver fires only while the cursor is over this object's collider, so a Fire1 press
    /// counts as a hit on this enemy.
    /// </summary>
    private void OnMouseOver()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            hit();
        }
    }

    public void hit()
    {
        hitcounter++;
        // Equality means the blast happens exactly on the maxHit-th click, for example the third
        // click when maxHit is 3.
        if (hitcounter==maxHit)
        {
            // The list gathers each Rigidbody once, so a body with several colliders gets the
            // force only once.
            List<Rigidbody> rgbList = new List<Rigidbody>();
            Collider[] projectileList = Physics.OverlapSphere(transform.position, explosion.radius);
            foreach (Collider hit in projectileList)
            {
                if (hit.attachedRigidbody != null && !rgbList.Contains(hit.attachedRigidbody))
                {
                    rgbList.Add(hit.attachedRigidbody);
                }
            }

            foreach (Rigidbody rgb in rgbList)
            {
                if (rgb.gameObject.layer == 8)
                {
                    rgb.AddExplosionForce(explosion.force, transform.position, explosion.radius, multiplier);
                }
            }
            Destroy(this.gameObject);
        }
    }
}
