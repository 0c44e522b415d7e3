using UnityEngine;

namespace EndlessCarChase
{
    /// <summary>
    /// Steers the player car with btnRotate (-1 left .. 1 right), set by the steering buttons.
    /// </summary>
    public class ECCGameController : MonoBehaviour
    {
        public ECCCar playerObject;
        public float btnRotate;

        void Update()
        {
            if (playerObject)
            {
                playerObject.Steer(btnRotate);
            }
        }
    }
}
