/*
 * Uses the same side-tracking flip as the first player's script but starts facing left. It mirrors
 * when the football passes to its right and turns back when the ball is to its left.
 */
using UnityEngine;

public class FlipScriptPlayer2 : MonoBehaviour {

    Transform football;
    bool facingLeft = true;
	
	void Start () {
        football = GameObject.FindGameObjectWithTag("Football").transform;
    }
	
	void Update () {
		if(transform.position.x>football.position.x && !facingLeft)
        {
            Flip();
        }

        else if (transform.position.x< football.position.x && facingLeft)
        {
            Flip();
        }

       

    }

    void Flip()
    {
        facingLeft = !facingLeft;

        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;


    }


}
