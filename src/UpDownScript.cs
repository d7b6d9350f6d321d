/*
 * Moves both goals together between their start positions and 2.6 units higher, using PingPong of
 * Time.time times 0.15, so one full rise and fall takes about 13.3 s. The start positions are
 * captured once in Start, so the goals never drift. Goal-named trigger hits flip direction.
 */
using UnityEngine;

public class UpDownScript : MonoBehaviour {

public Transform leftGoal,rightGoal;
Vector3 left,right;
 int direction=1;
private float maxSpeed = 0.15f;

void Start () {
  left=leftGoal.position;
  right=rightGoal.position;
}
void Update () {
   leftGoal.position=Vector3.Lerp(left, new Vector3(left.x,left.y+2.6f,left.z), Mathf.PingPong(Time.time * maxSpeed, 1.0f));
   rightGoal.position = Vector3.Lerp(right, new Vector3(right.x, right.y+2.6f, right.z), Mathf.PingPong(Time.time * maxSpeed, 1.0f));
}
void OnTriggerEnter2D(Collider2D hit){
 
    Debug.Log("The trigger is fired + "+hit.name);
   if(hit.name.Equals("LeftGoal") || hit.name.Equals("RightGoal"))
   {
       if(direction==-1){
          direction=1;     
       }else{
           direction=-1;      
       }  
   }   
}
}
