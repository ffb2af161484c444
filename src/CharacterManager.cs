/*
 * Drives the player: it checks for ground with a downward raycast, jumps and double jumps, moves
 * in one of two modes, and fires a recharging area explosion. It also loses life on touching layer
 * 8 triggers and keeps two sliders in sync with the special move charge and life. isPlatform picks
 * the movement mode. SwitchToPlatform and SwitchToShooter swap it along with the active camera,
 * and GameManager also sets it directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour {
    [SerializeField]
    float speed;
    [SerializeField]
    float jumpSpeed;

    public ExplosionParams explosion;
    public float multiplier;

    public float specialMoveCounter;
    public float specialMoveTimeLimit;

    public Slider specialSlider;
    public Slider lifeSlider;

    public int lifeCount;
    public int lifeValue;

    bool grounded = true;
    bool canDoubleJump = true;

    [SerializeField]
    public bool isPlatform = true;

    public Camera shooterCamera;
    public Camera platformCamera;

    public Animator effectAnim;
    public Animator playerAnim;

    private void Start()
    {
        // The charge starts full, so the special move is ready from the first frame.
        specialMoveCounter = specialMoveTimeLimit;
        specialSlider.maxValue = specialMoveTimeLimit;

        lifeCount = lifeValue;
        lifeSlider.maxValue = lifeValue;
        lifeSlider.value = lifeValue;
    }

    // Update is called once per frame
    void Update ()
    {
        // Death only logs, and it is called every frame while the condition holds. With lifeValue
        // 3, the fourth layer 8 hit takes lifeCount to -1 and triggers it.
        if (lifeCount < 0 || transform.position.y < -30)
        {
            Death();
        }

        RaycastHit hit;

        // Both jump flags are restored only when a ray of 0.6 units straight down hits layer 9.
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out hit, 0.6f))
        {
            if (hit.collider.gameObject.layer==9)
            {
                grounded = true;
                canDoubleJump = true;
            }
        }
        
        // The charge is never clamped; it keeps growing past the limit, while the slider's
        // maxValue caps what is shown.
        specialMoveCounter += Time.deltaTime;

        specialSlider.value = specialMoveCounter;

        // The move needs more than specialMoveTimeLimit seconds of charge and a held right mouse
        // button. With a limit of 5 it fires about 5 s after the last use, then drops back to 0.
        if (specialMoveCounter>specialMoveTimeLimit &&Input.GetMouseButton(1))
        {
            AoEExplosion();
            effectAnim.SetTrigger("Active");
            specialMoveCounter = 0;
        }

        // A press on the ground uses the normal jump; a press in the air uses the double jump once
        // until ground is detected again.
        if (Input.GetButtonDown("Jump"))
        {
            if (grounded)
            {
                Jump();
                grounded = false;
            }
            else if (canDoubleJump)
            {
                Jump();
                canDoubleJump = false;
            }
        }


        // In platform mode the player moves forward only while horizontal input is positive. In
        // shooter mode it always moves forward and strafes with the input.
        if (isPlatform)
        {
            if (Input.GetAxis("Horizontal") > 0)
            {
                MoveCharacter();
            }
        }
        else
        {
            MoveCharacter();
            if (Input.GetAxis("Horizontal") >0)
            {
                // Positive horizontal input calls SlideRightCharacter, which translates along
                // local negative x.
                SlideRightCharacter();
            }

            if (Input.GetAxis("Horizontal") < 0)
            {
                SlideLeftCharacter();
            }
        }
       
    }

    public void Jump()
    {
        // Jump adds a plain force, not an impulse, so its height depends on jumpSpeed and the
        // body's mass.
        transform.GetComponent<Rigidbody>().AddForce((transform.up *jumpSpeed));
    }

    public void MoveCharacter()
    {
        transform.Translate( Vector3.forward * speed * Time.deltaTime);
    }

    public void SlideLeftCharacter()
    {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    public void SlideRightCharacter()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer==8)
        {
            // Each layer 8 trigger costs one life, and the object is destroyed so it cannot hit
            // twice.
            lifeCount--;
            lifeSlider.value = lifeCount;
            Destroy(other.gameObject);

        }
    }

    public void SwitchToPlatform()
    {
        isPlatform = true;
        platformCamera.gameObject.SetActive(true);
        shooterCamera.gameObject.SetActive(false);
    }

    public void SwitchToShooter()
    {
        isPlatform = false;
        platformCamera.gameObject.SetActive(false);
        shooterCamera.gameObject.SetActive(true);
    }

    public void Death()
    {
        Debug.Log("Sei Morto");
    }

    public void AoEExplosion()
    {
        List<Rigidbody> rgbList = new List<Rigidbody>();
        // A body with several colliders appears more than once, so the list keeps each Rigidbody
        // once and the force is applied once per body.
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
                // Layer 8 bodies are pushed first and removed one second later.
                Destroy(rgb.gameObject, 1f);
            }
        }
    }
}
