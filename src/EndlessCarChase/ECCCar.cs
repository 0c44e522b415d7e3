using UnityEngine;

namespace EndlessCarChase
{
    /// <summary>
    /// A car driving forward at its speed; it loses health when hit and is removed at zero.
    /// </summary>
    public class ECCCar : MonoBehaviour
    {
        [Tooltip("The forward speed of the car")]
        public float speed = 10;
        [Tooltip("How fast the car turns at full steering, in degrees per second")]
        public float rotateSpeed = 150;
        [Tooltip("The health of the car; at 0 it is destroyed")]
        public float health = 10;
        [Tooltip("The effect created where the car is hit")]
        public Transform hitEffect;
        [Tooltip("While invincible, obstacles do not damage the player car")]
        public bool isInvincible;

        void Update()
        {
            transform.position += transform.forward * speed * Time.deltaTime;
        }

        /// <summary>
        /// Turns the car by steering from -1 (left) to 1 (right) for one frame.
        /// </summary>
        public void Steer(float steering)
        {
            transform.Rotate(0, steering * rotateSpeed * Time.deltaTime, 0);
        }

        public void ChangeHealth(float changeValue)
        {
            health += changeValue;
            if (health <= 0)
            {
                health = 0;
                Destroy(gameObject);
            }
        }
    }
}
