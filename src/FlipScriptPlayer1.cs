/*
 * Mirrors this object horizontally by negating its x scale whenever the football crosses to its
 * other side, starting out facing right.
 */
using UnityEngine;

public class FlipScriptPlayer1 : MonoBehaviour {

    Transform football;
    bool facingRight = true;
	
	void Start () {
        football = GameObject.FindGameObjectWithTag("Football").transform;
    }
	
	void Update () {
        // Equal x positions cause no flip, and the flag stops a flip from repeating every frame.
        if(transform.position.x>football.position.x && facingRight)
        {
            Flip();
        }

        else if (transform.position.x < football.position.x && !facingRight)
        {
            Flip();
        }
    }

    void Flip()
    {
        Debug.Log("Flip is called : " + transform.localScale.x);
        facingRight = !facingRight;

        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;

        Debug.Log("End of Flip is  : " + transform.localScale.x);

    }
}
