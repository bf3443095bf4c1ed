/*
 * Moves the player by easing horizontal velocity toward input, flips the sprite by direction,
 * jumps with a sound when a short downward ray hits the Jumpable layer, and respawns at a fixed
 * point after falling below y -10.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float maxSpeed = 5f;
    public float maxAcceleration = 50f;
    public float jumpHeight = 7f;
    private Rigidbody2D rb;
    private SpriteRenderer sr;
    private int layerMask;

    void Start(){
        rb = GetComponent<Rigidbody2D>();
        sr = GetComponent<SpriteRenderer>();
        layerMask = LayerMask.GetMask("Jumpable");
    }

    private bool IsGrounded(){
        return Physics2D.Raycast(transform.position, Vector2.down, 0.7f, layerMask);
    }

    void Update(){
        // Horizontal Movement
        float targetSpeed = Input.GetAxis("Horizontal") * maxSpeed;
        // The Lerp t is deltaTime times 50: at 60 fps about 0.83 of the gap closes each frame; at
        // 50 fps and below, t reaches 1 and velocity snaps to the target.
        rb.velocity = new Vector2(Mathf.Lerp(rb.velocity.x, targetSpeed, Time.deltaTime * maxAcceleration), rb.velocity.y);
        // Flip Sprite
        if (rb.velocity.x > 0.1f) {
            sr.flipX = false;
            // Turn right
        } else if (rb.velocity.x < -0.1f) {
            sr.flipX = true;
            // Turn left
        }

        // Jump
        if (Input.GetButtonDown("Jump") && IsGrounded()){
            rb.velocity += (Vector2) transform.up*jumpHeight;
            AudioSource audio = GetComponent<AudioSource>();
            audio.time = 0.1f;
            audio.Play();
        }

        if (transform.position.y < -10f){
            transform.position = new Vector3(-7.66f, 0, 0);
            transform.rotation = Quaternion.identity;
        }
    }
}
