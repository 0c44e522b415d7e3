/*
 * On the first trigger or collision with an object tagged "tire", sets obj active or inactive
 * according to activate. The triggered flag makes this fire once per component lifetime.
 */
using UnityEngine;

public class ActivateDeactivateObject : MonoBehaviour {

	public GameObject obj;
	public bool activate;

	/// <summary>
	/// Set after the first action, so later tire contacts, whether trigger or collision, are
	/// ignored.
	/// </summary>
	bool triggered = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "tire" && triggered == false)
		{
			doAction();
			triggered = true;
		}
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "tire" && triggered == false)
		{
			doAction();
			triggered = true;
		}
	}

	private void doAction()
	{

		if (activate == true) 
		{
			obj.SetActive(true);
		} 
		else 
		{
			obj.SetActive(false);
		}

	}
}
