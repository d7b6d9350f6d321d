/*
 * Every frame, looks up both players and the football by tag and sets their gravity scales: 0.7
 * for each player and 0.5 for the ball. This reapplies the values throughout the scene.
 */
using UnityEngine;

public class GravityControllerScript : MonoBehaviour {

    Transform player1;
    Transform player2;
    Rigidbody2D rb1;
    Rigidbody2D rb2;
    Rigidbody2D fRb;
    Transform football;
    
	void Start () {
		
	}
	
	void Update () {

        player1 = GameObject.FindGameObjectWithTag("Player").transform;
        player2 = GameObject.FindGameObjectWithTag("Player2").transform;
        football = GameObject.FindGameObjectWithTag("Football").transform;

        rb1 = player1.gameObject.GetComponent<Rigidbody2D>();
        rb2 = player2.gameObject.GetComponent<Rigidbody2D>();
        fRb = football.gameObject.GetComponent<Rigidbody2D>();

        rb1.gravityScale = 0.7f;
        rb2.gravityScale = 0.7f;
        fRb.gravityScale = 0.5f;

    }
}
