/*
 * Runs a charge-and-use cycle for three power-ups on the player car. Update fills skillSlider over
 * CDTime seconds, then shows one skill button at random. Pressing it calls AddSpeed, MagnetSkill
 * or InvincibleSkill, which hide all buttons and start a coroutine that reverts the effect after
 * skillTime. Update then drains the slider back to its minimum, which restarts the cycle. OnEnable
 * must run first to find the player car and store its base speed, and UpdateSkillSlider returns
 * the slider, flags and car to their starting state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EndlessCarChase
{
    /// <summary>
    /// 技能系统（道具效果）
    /// </summary>
    public class ECCSkills : MonoBehaviour
    {
        #region FiledAndAttribute
        /// <summary>
        /// 技能按钮
        /// </summary>
        public Button[] skillButtons;
        /// <summary>
        /// 初始速度
        /// </summary>
        private float oldSpeed;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float skillTime=5;
        /// <summary>
        /// 是否无敌
        /// </summary>
        private bool isInvincible;
        /// <summary>
        /// 游戏当中用于玩家（主角）的两种预制体
        /// </summary>
        private GameObject[] players;
        private GameObject player;
        private GameObject magnet;
        public Slider skillSlider;
        /// <summary>
        /// The three flags mark three stages: charging (all false), charged with a button shown
        /// (CDHasOK and SkillIsOK), and draining while a skill runs (SkillISUsing); Update moves
        /// between them.
        /// </summary>
        private bool CDHasOK;
        private bool SkillIsOK;
        private bool SkillISUsing;
        private float testTime = 4;
        private float CDTime = 10;
        #endregion
        #region UnityFunction
        
        private void Update()
        {
            // With a 0 to 1 slider the step is 0.1 per second, so a full bar takes 10 s; the
            // equality test can succeed because the slider clamps its value at maxValue.
            if (!CDHasOK&&!SkillIsOK)
            {
                
                    skillSlider.value += 1 / CDTime * Time.deltaTime;
                    if (skillSlider.value == skillSlider.maxValue)
                    {
                        CDHasOK = true;
                    }
                

            }
            if (CDHasOK&&!SkillIsOK)
            {
                // Int Random.Range excludes its upper bound, so i is 0, 1 or 2 and skillButtons
                // needs at least three entries; setting SkillIsOK stops a new pick on every frame.
                int i = UnityEngine.Random.Range(0, 3);
                skillButtons[i].gameObject.SetActive(true);
                SkillIsOK = true;
            }
            if (SkillISUsing)
            {
                // Drains over skillTime, e.g. 5 s for a 0 to 1 slider, which matches the coroutine
                // wait so the bar empties as the effect ends.
                skillSlider.value -= 1/skillTime*Time.deltaTime;
                if (skillSlider.value == skillSlider.minValue)
                {              
                    CDHasOK = false;
                    SkillISUsing = false;
                    SkillIsOK = false;
                }
            }
        }
        /// <summary>
        /// 初始化游戏时自动执行，记录车的初始速度
        /// </summary>
        private void OnEnable()
        {
            players = GameObject.FindGameObjectsWithTag("Player");

            // Keeps the last Player-tagged object not named "Chasis"; if there is none, player is
            // never set.
            foreach (var item in players)
            {
              
                //找到车
                if (item.name != "Chasis")
                {
                    player = item;
                }
            
            }
            oldSpeed = player.GetComponent<ECCCar>().speed;
           

        }
        #endregion
        #region MyFunction与协程
        /// <summary>
        /// 点击随机速度按钮时执行的加速方法
        /// </summary>
        public void AddSpeed()
        {
            BtnSetActiveFalse();
            StartCoroutine(IEAddSpeed());
            SkillISUsing = true;
        }
        /// <summary>
        /// 开启速度技能方法提出来为了方便单位测试
        /// </summary>
        /// <returns></returns>
        IEnumerator IEAddSpeed()
        {
            player.GetComponent<ECCCar>().speed *= 1.5f;
            yield return new WaitForSeconds(skillTime);
            // Restores the speed captured in OnEnable, not the value just before the boost; e.g.
            // 10 becomes 15 for skillTime seconds, then 10 again.
            player.GetComponent<ECCCar>().speed = oldSpeed;
        }
        /// <summary>
        /// 磁场技能
        /// </summary>
        public void MagnetSkill()
        {
            // The car needs a child named "Magnet"; it is enabled here and in IEMagnet, which
            // disables it after skillTime.
            magnet = player.transform.Find("Magnet").gameObject;
            BtnSetActiveFalse();
            StartCoroutine(IEMagnet());      
            magnet.SetActive(true);
            SkillISUsing = true;
        }
        /// <summary>
        /// 磁场技能方法提出来为了方便单位测试
        /// </summary>
        /// <returns></returns>
        IEnumerator IEMagnet()
        {
            magnet.SetActive(true);
            yield return new WaitForSeconds(skillTime);
            magnet.SetActive(false);
        }
        public void InvincibleSkill()
        {
            BtnSetActiveFalse();
            StartCoroutine(IEInvincible());
            SkillISUsing = true;
        }
        /// <summary>
        /// 无敌技能提出来为了方便单位测试
        /// </summary>
        /// <returns></returns>
        IEnumerator IEInvincible()
        {
            isInvincible = true;
            // ECCObstacle reads this flag and skips damage to the player; only the first
            // MeshRenderer found on the car or its children gets the tint, on all of its
            // materials.
            player.GetComponent<ECCCar>().isInvincible = true;
            if (player.GetComponentInChildren<MeshRenderer>())
                foreach (var material in player.GetComponentInChildren<MeshRenderer>().materials)
                {
                    material.SetColor("_EmissionColor", new Color(0.8f, 0.6f, 0.1f, 1));
                }
            yield return new WaitForSeconds(skillTime);
            if (player.GetComponentInChildren<MeshRenderer>())
                foreach (var material in player.GetComponentInChildren<MeshRenderer>().materials)
                {
                    material.SetColor("_EmissionColor", Color.black);
                }
            isInvincible = false;
            player.GetComponent<ECCCar>().isInvincible = false;
        }
        /// <summary>
        /// 技能CD冷却计时，使运行该方法的协程暂停10s
        /// </summary>
        /// <returns></returns>
        IEnumerator CDCount()
        {
            // Sets the charged state and shows a random button after a fixed 10 s wait, without
            // touching the slider or SkillIsOK.
            Debug.Log("CD");
            yield return new WaitForSeconds(10);
            CDHasOK = true;
            //随机获取0-3（不包括3）中的三种方式技能
            int i = UnityEngine.Random.Range(0, 3);
            //将对应的按钮激活
            skillButtons[i].gameObject.SetActive(true);
        }
        /// <summary>
        /// 失活那三个按钮
        /// </summary>
        private void BtnSetActiveFalse()
        {
            foreach (var button in skillButtons)
            {
                button.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 更新技能条,游戏结束时将该方法传给字典，让技能条和对应值初始化
        /// </summary>
        public void UpdateSkillSlider()
        {
            // Returns the cycle to charging from an empty bar and undoes every skill effect:
            // magnet off, tint and invincibility cleared, base speed restored, buttons hidden.
            skillSlider.value = 0;
            CDHasOK = false;
            SkillISUsing = false;
            SkillIsOK = false;
            magnet = player.transform.Find("Magnet").gameObject;
            magnet.SetActive(false);
            if (player.GetComponentInChildren<MeshRenderer>())
                foreach (var material in player.GetComponentInChildren<MeshRenderer>().materials)
                {
                    material.SetColor("_EmissionColor", Color.black);
                }
            isInvincible = false;
            player.GetComponent<ECCCar>().isInvincible = false;
            player.GetComponent<ECCCar>().speed = oldSpeed;
            BtnSetActiveFalse();


        }
        #endregion
    }
}
