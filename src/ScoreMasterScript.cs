/*
 * Holds match state in statics: player names, level name and both scores. Awake zeroes the scores
 * and Start keeps this object across scene loads.
 */
using UnityEngine;

public class ScoreMasterScript : MonoBehaviour {

	public static string player1,player2;
	public static string levelName;

	static int _myScore,_oppScore;
    public static int myScore { get { return _myScore; } set { _myScore = value; } }
    public static int oppScore { get { return _oppScore; } set { _oppScore = value; } }
	void Awake(){
		_myScore = 0;
		_oppScore = 0;
	}
	void Start () {
		DontDestroyOnLoad (this.gameObject);
	}

}
