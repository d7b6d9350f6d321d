/*
 * Spawns the ball at (0, 0, -1.46) and two player prefabs at point1 and point2.
 * ScoreMasterScript.player1 chooses the pair, so it must be non-null before Start runs.
 */
using UnityEngine;

public class SetPlayerScript : MonoBehaviour {

	public Transform messiPlayer1,messiPlayer2,ronaldoPlayer1,ronaldoPlayer2,point1,point2,football;

	void Start () {
		Instantiate (football.gameObject, new Vector3 (0, 0,-1.46f), Quaternion.identity);
		if (ScoreMasterScript.player1.Equals ("messi")) {				
			Instantiate (messiPlayer1.gameObject, point1.position, point1.rotation);
			Instantiate (ronaldoPlayer2.gameObject, point2.position, point2.rotation);
		} else {				
			Instantiate (ronaldoPlayer1.gameObject, point1.position, point1.rotation);
			Instantiate(messiPlayer2.gameObject,point2.position,point2.rotation);
		}
	}
}
