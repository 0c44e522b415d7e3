/*
 * Flies coinCount coin images, created as children of this object, from a start position toward a
 * target transform, then destroys them and runs the callback. Play activates the object and starts
 * the Fly coroutine. Awake sets the static instance.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 金币飞行动画: 几枚金币从 from 飞到 to, 全部到达后执行回调
/// (挂在大厅的 coinEffect 对象上, 金币是它的子对象, 到达后销毁)
/// </summary>
public class CoinsEffect : MonoBehaviour
{
    public static CoinsEffect instance;
    public Sprite coinSprite;
    public int coinCount = 5;
    public float flyTime = 0.6f;

    void Awake()
    {
        instance = this;
    }

    public void Play(Transform from, Transform to, Action callback)
    {
        gameObject.SetActive(true);
        StartCoroutine(Fly(from.position, to, callback));
    }

    IEnumerator Fly(Vector3 from, Transform to, Action callback)
    {
        var coins = new Transform[coinCount];
        for (int i = 0; i < coinCount; i++)
        {
            var coin = new GameObject("Coin");
            coin.AddComponent<Image>().sprite = coinSprite;
            coins[i] = coin.transform;
            coins[i].SetParent(transform, true);
            coins[i].position = from;
        }
        // 每枚金币依次晚一点出发
        float delay = flyTime * 0.1f, start = Time.time;
        // Each coin sets off delay seconds after the one before it, so the last one lands at
        // flyTime plus (coinCount-1) times delay. With 0.6 s and 5 coins, delay is 0.06 s and
        // total is 0.84 s.
        float total = flyTime + delay * (coinCount - 1);
        while (Time.time - start < total)
        {
            for (int i = 0; i < coinCount; i++)
            {
                float t = Mathf.Clamp((Time.time - start - delay * i) / flyTime, 0, 1);
                // The target's position is read every frame, so a moving target is followed. A
                // coin that has not started yet stays at from, because t clamps to 0.
                coins[i].position = Vector3.Lerp(from, to.position, t);
            }
            yield return null;
        }
        foreach (Transform coin in coins)
        {
            Destroy(coin.gameObject);
        }
        if (callback != null) callback();
    }
}
