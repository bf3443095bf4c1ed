/*
 * Spins a coin; on player contact it plays sound and particles, removes its renderer and collider,
 * and Update destroys it after the sound ends.
 */
using UnityEngine;

public class CoinController : MonoBehaviour {
    bool isCollected;
    void Update() {
        transform.Rotate(0f, 60f*Time.deltaTime, 0f);

        // Waiting on isPlaying lets the sound finish.
        if (isCollected && !GetComponent<AudioSource>().isPlaying){
            Destroy(gameObject);
        }
    }
    
    void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "Player"){
            AudioSource audio = GetComponent<AudioSource>();
            audio.time = 0.1f;
            audio.Play();
            GetComponent<ParticleSystem>().Play();
            Destroy(GetComponent<MeshRenderer>());
            Destroy(GetComponent<BoxCollider2D>());
            isCollected = true;
        }
    }

}
