/*
 * Clicking the button hides its own game object.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class PayButton: MonoBehaviour {
    
    public void btnClick(){
        gameObject.SetActive(false);
    }
}
