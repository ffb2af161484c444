/*
 * Serializable force and radius pair shared by area explosions.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionParams {


    public float force;

    public float radius;


}
