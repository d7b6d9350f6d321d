/*
 * Moves the local player each frame from static input flags that other scripts set: leftMove
 * drives horizontal speed, jump adds an upward force and shooting asks for a header or kick.
 * Nothing runs while GoalMasterScript.pause is true. The ball is cached by tag in Start, so it
 * must exist before this object starts.
 */
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour {

    private Transform football;
    public Transform groundCheck;
    public LayerMask whatIsGround,footballLayer;
    bool heading = false;
    public Transform shootTransform,headTransform;
    /// <summary>
    /// Update clears this after a single check, so a shot request lasts one frame whether or not
    /// the ball is in reach.
    /// </summary>
    public static bool shooting=false;
    /// <summary>
    /// Stays set while airborne, so a jump pressed mid-air fires on the first grounded frame.
    /// </summary>
    public static bool jump;
    public static float leftMove;
    public float maxSpeed = 2;
    bool grounded = true;
    float groundRadius = 0.2f;
    public float jumpForce = 400;
   
    void Start () {
        football = GameObject.FindGameObjectWithTag("Football").transform;
    }

    void Update () {
       if(!GoalMasterScript.pause){
		// A player who falls below y = -2.5 is snapped back to y = -1, keeping x and z.
		if (this.transform.position.y < -2.5f) {
			this.transform.position = new Vector3(this.transform.position.x, -1, this.transform.position.z);
		}
        if (leftMove != 0) {
            // Horizontal speed is leftMove times maxSpeed, for example 1 * 2 = 2; vertical
            // velocity is kept so gravity and jumps still apply.
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(leftMove * (maxSpeed), GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.y);
            GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("Speed", 1);
        } else {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(0, GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.y);
           GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetFloat("Speed", Mathf.Abs(0));
            
        }
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);
		 GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Ground",grounded);
       if(jump){
	   if(grounded){
         GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce));
         jump=false;
       }}
	   
       // Any ball contact inside the 0.4 by 0.8 box around the player lifts it to (1.4, 7), on
       // every contact frame, whether or not a shot was requested.
       if(Physics2D.OverlapArea(new Vector2(this.transform.position.x-0.2f,this.transform.position.y-0.4f),new Vector2(this.transform.position.x+0.2f,this.transform.position.y+0.4f),footballLayer)){
               AudioManager.instance.PlaySound("Kick");
               football.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector3(0.2f, 1f, 0f) * 7;
                   
       }    
	   if(shooting){
       // The head circle (radius 0.9) is tested before the foot circle (1.1), so a ball within
       // reach of both gets a header at (10, 2) rather than a kick at (10, 4).
       if(Physics2D.OverlapCircle(headTransform.position,0.9f,footballLayer)){
           AudioManager.instance.PlaySound("Kick");
           GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Heading");
           HitAnimator(0);
           football.gameObject.GetComponent<Rigidbody2D>().velocity=new Vector3(1f,0.2f,0f)*10;
           
          
       }else if(Physics2D.OverlapCircle(shootTransform.position, 1.1f,footballLayer)){
           AudioManager.instance.PlaySound("Kick");
           GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().Play("Shoot");
           HitAnimator(1);
           football.gameObject.GetComponent<Rigidbody2D>().velocity=new Vector3(1f,0.4f,0f)*10;
           
       }
       shooting=false;
  }
 } }
/// <summary>
/// place 0 plays the hit effect at the head; any other value plays it at the leg.
/// </summary>
private void HitAnimator(float place){
	if(place==0){
		   GameObject.FindGameObjectWithTag("HitAnimHead").GetComponent<Animator>().enabled=true;
		   GameObject.FindGameObjectWithTag("HitAnimHead").GetComponent<Animator>().Play("Football");
	   }else{
		   GameObject.FindGameObjectWithTag("HitAnimLeg").GetComponent<Animator>().enabled=true;
		   GameObject.FindGameObjectWithTag("HitAnimLeg").GetComponent<Animator>().Play("Football");
	   }
}

    /// <summary>
    /// Touching either goal post pushes the player down with an impulse of 10.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.name.Contains("LeftGoalPost") || other.name.Contains("RightGoalPost"))
            this.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector3(0, -10, 0), ForceMode2D.Impulse);		
	}

}
