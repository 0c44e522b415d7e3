using UnityEngine;
using MiniGames.Snake2;

public class Mover : MonoBehaviour 
{
	/// <summary>
	/// Read once in Start, so later changes to the controller's speed don't reach objects already
	/// started.
	/// </summary>
	private float speed;

	//start is called before the first frame update
	void Start(){
		//controller object
		GameObject controllerObject = GameObject.Find ("GameController");
	 	// Needs an object named "GameController" with a GameController component in the scene when
	 	// Start runs.
	 	GameController controller = controllerObject.GetComponent<GameController> ();

		//set speed based on active difficulty level
		speed = controller.speed;
	}

    //updata is called once per frame
    void Update () 
	{
            //the object moves down the screen at the controller's speed
            GetComponent<Rigidbody2D>().velocity = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, -speed);
	}
}
