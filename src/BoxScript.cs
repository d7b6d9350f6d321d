/*
 * Each frame moves the left, right and top wall colliders to the edges of the main camera's view,
 * so the play area follows the screen size.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour {

    public BoxCollider2D leftWall;
    public BoxCollider2D rightWall;
    public BoxCollider2D topWall;
    
	void Update () {
        // Screen x of 0 is the left edge; the collider offset sits 0.5 world units beyond it.
        leftWall.offset = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(-0, 0, 0)).x - 0.5f, 0);
        rightWall.size = new Vector2(1, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y + 2);
        rightWall.offset = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.5f, 0);
        topWall.size = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x, 1);
        topWall.offset = new Vector2(0, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 1.5f);
    }
}
