/*
 * Forwards every trigger or collision from an object tagged "player" to the assigned
 * MovingArchScript. It calls the forward or the reverse animation depending on playInReverse.
 * There is no once-only guard, so each new contact plays the animation again.
 */
using UnityEngine;

public class AnimationTrigger : MonoBehaviour
{
    public MovingArchScript movingArchScript;
    public bool playInReverse = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "player")
        {
            playAnimation();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "player")
        {
            playAnimation();
        }
    }

    private void playAnimation()
    {

        if (playInReverse == false)
        {
            // With no script assigned, contacts do nothing instead of throwing.
            if (movingArchScript != null)
            {
                movingArchScript.playAnimation();
            }
        }
        else
        {
            if (movingArchScript != null)
            {
                movingArchScript.playAnimationReverse();
            }
        }

    }
}
