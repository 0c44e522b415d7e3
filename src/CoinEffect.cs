/*
 * Plays one of three animated coin popups and hides the whole effect when an animation ends.
 * PlayCoinEffect sets the coin text, activates the chosen popup, fires its "Play" trigger and
 * keeps an optional completion callback. Update polls layer 0 of each of the three Animators every
 * frame. When any of them has reached normalizedTime 1, it runs the stored callback and
 * deactivates this GameObject, which also stops Update.
 */
using GameCore;
using UnityEngine;
using UnityEngine.UI;
public class CoinEffect: MonoBehaviour {
    public static CoinEffect instance;
    Animator coinEffect01, coinEffect02, coinEffect03;
    bool isPlay = false;

    DelPlayCoinEffect delPlayCoinEffect;
    void Awake() {
        instance = this;
        // The three popups are the Animators among its children, in order (inactive ones too).
        Animator[] popups = GetComponentsInChildren<Animator>(true);
        // This needs at least three child Animators, otherwise the indexing throws.
        coinEffect01 = popups[0]; coinEffect02 = popups[1]; coinEffect03 = popups[2];
    }

    public void PlayCoinEffect(int type,string coinText,DelPlayCoinEffect delPlayCoinEffect=null) {
        // Popup 1's text is set for every type, including 2, 3 and unknown values.
        coinEffect01.transform.Find("TextCoin").GetComponent<Text>().text = coinText;
        switch (type) {
            case 1:
                coinEffect01.gameObject.SetActive(true);
                coinEffect01.SetTrigger("Play");
                // Only one callback is kept, so a later call replaces one still waiting.
                this.delPlayCoinEffect = delPlayCoinEffect;
                break;
            case 2:
                coinEffect02.gameObject.SetActive(true);
                coinEffect02.transform.Find("TextCoin").GetComponent<Text>().text = coinText;
                coinEffect02.SetTrigger("Play");
                this.delPlayCoinEffect = delPlayCoinEffect;
                break;
            case 3:
                coinEffect03.gameObject.SetActive(true);
                coinEffect03.transform.Find("TextCoin").GetComponent<Text>().text = coinText;
                coinEffect03.SetTrigger("Play");
                this.delPlayCoinEffect = delPlayCoinEffect;
                break;
            default:
                break;
        }
    }

    void Update() {
        AnimatorStateInfo info = coinEffect01.GetCurrentAnimatorStateInfo(0);
        // normalizedTime reaches 1 when one pass of the current state completes. An Animator still
        // at an earlier point keeps the effect showing.
        if (info.normalizedTime >= 1) {
            if (delPlayCoinEffect != null) {
                delPlayCoinEffect();
            }
            gameObject.SetActive(false);
        }
        AnimatorStateInfo info02 = coinEffect02.GetCurrentAnimatorStateInfo(0);
        if (info02.normalizedTime >= 1)
        {
            if (delPlayCoinEffect != null)
            {
                delPlayCoinEffect();
            }
            gameObject.SetActive(false);
        }
        AnimatorStateInfo info03 = coinEffect03.GetCurrentAnimatorStateInfo(0);
        if (info03.normalizedTime >= 1)
        {
            if (delPlayCoinEffect != null)
            {
                delPlayCoinEffect();
            }
            gameObject.SetActive(false);
        }
    }
}
