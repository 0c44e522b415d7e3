/*
 * Handles an obstacle that damages any car inside its trigger. Start gives it a random turn around
 * the Y axis, and Update pins its height by tag every frame. OnTriggerStay applies damage, spawns
 * the car's and the obstacle's hit effects and, if removeOnHit is set, despawns the obstacle back
 * into the "ItemPool" pool. ResetColor sets the mesh's emission to black.
 */
using UnityEngine;
using PathologicalGames;

namespace EndlessCarChase
{
    public class ECCObstacle : MonoBehaviour
    {
        private SpawnPool spawnPool;
        private PrefabPool prefabPool;
        [Tooltip("The effect that is created at the location of this object when it is hit")]
        public Transform hitEffect;
        [Tooltip("Should this obstacle be removed when hit by a car?")]
        public bool removeOnHit;
        [Tooltip("The damage caused by this obstacle")]
        public float damage = 1.0f;
        [Tooltip("A random rotation given to the object only on the Y axis")]
        public float randomRotation = 360.0f;

        /// <summary>
        /// The height is forced every frame, so anything that moves these tagged blocks vertically
        /// is undone; objects with other tags keep their own y.
        /// </summary>
        private void Update()
        {
            if (gameObject.tag == "NewBlock1")
            {
                Vector3 position = transform.position;
                position.y = 0.6f;

                transform.position = position;
            }
            if (gameObject.tag == "NewBlock2")
            {
                Vector3 position = transform.position;
                position.y = 0.64f;

                transform.position = position;
            }
            if (gameObject.tag == "NewBlock3")
            {
                Vector3 position = transform.position;
                position.y = 0.42f;

                transform.position = position;
            }

        }
        void Start()
        {
            // Give this object a random rotation so each one is different than the next
            transform.eulerAngles += Vector3.up * Random.Range(-randomRotation, randomRotation);
        }

        /// <summary>
        /// Runs on every physics step that a car stays inside, so without removeOnHit the damage
        /// repeats each step, for example 1.0 per step for as long as the car overlaps.
        /// </summary>
        void OnTriggerStay(Collider other)
        {
            // Is there a car in this object's trigger?
            if (other.GetComponent<ECCCar>())
            {
                // Hit the car with the obstacle's damage amount.
                if (other.gameObject.tag=="Player")
                {
                    // A player car with isInvincible set takes no damage, but both hit effects
                    // below still spawn; non-player cars are always damaged.
                    if (other.GetComponent<ECCCar>().isInvincible)
                    {
                        Debug.Log("玩家无敌了");
                    }
                    else
                    {
                        other.GetComponent<ECCCar>().ChangeHealth(-damage);
                    }             
                }
                else
                {
                    other.GetComponent<ECCCar>().ChangeHealth(-damage);
                }

                // Create the car's hit effect at this object's position.
                if (other.GetComponent<ECCCar>().health > 0 && other.GetComponent<ECCCar>().hitEffect)
                    Instantiate(other.GetComponent<ECCCar>().hitEffect, transform.position, transform.rotation);

                // Create this obstacle's hit effect at this object's position.
                if (hitEffect)
                    Instantiate(hitEffect, transform.position, transform.rotation);

                // Remove this object so it can no longer be hit.
                if (removeOnHit)
                {
                    // The object is despawned rather than destroyed so the pool can reuse it; a
                    // pool named "ItemPool" has to exist in PoolManager.
                    spawnPool = PoolManager.Pools["ItemPool"];
                    spawnPool.Despawn(gameObject.transform);
                }
            }
        }

        public void ResetColor()
        {
            GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.black);
            //设置自发光为黑色
        }

  
    }
}
