using UnityEngine;

//this script destroys all objects that leave the screen
//to make it work, attach it to the inside wall of the screen
//in this case the wall is a trigger so we need to use OnTriggerEnter2D
//this makes sure that this enhancement won't affect other code that uses collisions
public class Boundry : MonoBehaviour
{
    //just destroy the object if it left through the wall
    void OnTriggerEnter2D(Collider2D other){
        // There is no tag check, so anything entering this trigger is destroyed.
        Destroy(other.gameObject);
    }
}
