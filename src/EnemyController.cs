/*
 * When the player collides with it, the enemy loses its collider, gets an upward push and spin,
 * plays a sound, and is destroyed after falling below y -10.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.y < -10f){
            Destroy(gameObject);
        }
    }

    void Die(){
        // Without its collider the body falls through the level.
        GetComponent<BoxCollider2D>().enabled = false;
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity += Vector2.up*3;
        rb.angularVelocity += Random.Range(60f, -60f);
        AudioSource audio = GetComponent<AudioSource>();
        audio.time = 0.1f;
        audio.Play();
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == "Player"){
            Die();
        }
    }
}
