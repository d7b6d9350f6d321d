/*
 * Freezes this rigidbody while GoalMasterScript.pause is set. On the first physics step after the
 * pause ends, it restores gravity scale 0.8 and the last recorded velocity. Hitting an object
 * whose name contains "Ground" plays the bounce sound and pushes the body upward.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {

    Rigidbody2D myRigidbody;
    Vector2 oldVel;

    bool justPlayed = false;
	void Start () {
        myRigidbody = gameObject.GetComponent<Rigidbody2D>();
    }
	
	void FixedUpdate () {
        if(!GoalMasterScript.pause)
        {
            if(justPlayed)
            {
                myRigidbody.gravityScale = 0.8f;
                myRigidbody.velocity = oldVel;
                justPlayed = false;
            }
        }
        else
        {
            myRigidbody.velocity = new Vector2(0, 0);
            myRigidbody.gravityScale = 0;
            justPlayed = true;
            
        }

        // Velocity is recorded only when both components are nonzero, so the zeroed pause velocity
        // never overwrites the value to restore.
        if (myRigidbody.velocity.x != 0)
        {
            if (myRigidbody.velocity.y != 0)
            {
                oldVel = myRigidbody.velocity;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D hit)
    {
       
        if (hit.collider.name.Contains("Ground"))
        {
          
            AudioManager.instance.PlaySound("Bounce");
            myRigidbody.AddForce(new Vector2(0, 175));

        }
    }
}
