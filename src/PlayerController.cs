/*
 * Handles player trigger contacts: Circle-tagged objects are destroyed, play a sound and add
 * score, while Cube-tagged ones end the game unless the controller is invincible, in which case
 * they score.
 */
using UnityEngine;
using MiniGames.Snake2;

public class PlayerController : MonoBehaviour
{
	public GameController controller;

	void OnTriggerEnter2D(Collider2D other)
	{
		// Looked up on the first contact when the inspector left it unset.
		if (null == controller) {
			controller = GameObject.Find ("GameController").GetComponent<GameController>();
		}

		if(other.gameObject.tag == "Circle")
		{	
			Destroy (other.gameObject);
			
	 		//cache sound 
			GetComponent<AudioSource>().Play(); 

			GameObject.FindGameObjectWithTag("GameController").SendMessage("AddScore");
		}

		if(other.gameObject.tag == "Cube")
		{
			if (!controller.IsInvincible) {
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("GameOver");
			} else {
				GameObject.FindGameObjectWithTag ("GameController").SendMessage ("AddScore");
			}
			Destroy (other.gameObject, 0.2F);
		}
	}
}
