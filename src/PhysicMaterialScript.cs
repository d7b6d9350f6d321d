/*
 * Every frame, it looks up the objects tagged Player, Player2 and Football and sets their
 * colliders' shared materials: the player material on both players and the ball material on the
 * football.
 */
using UnityEngine;

public class PhysicMaterialScript : MonoBehaviour
{
    Transform player1, player2, football;

    //physical materials
    public PhysicsMaterial2D player, ball;
    void Update()
    {
        //if there is a change in player or football
        player1 = GameObject.FindGameObjectWithTag("Player").transform;
        player2 = GameObject.FindGameObjectWithTag("Player2").transform;
        football = GameObject.FindGameObjectWithTag("Football").transform;


        player1.gameObject.GetComponent<Collider2D>().sharedMaterial = player;
        player2.gameObject.GetComponent<Collider2D>().sharedMaterial = player;
        football.gameObject.GetComponent<Collider2D>().sharedMaterial = ball;
    }
}
