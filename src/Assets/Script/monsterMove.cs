/*
 * Moves the player character between a left and a right platform on either side of a centre line.
 * All movement goes through the static target: each frame the position is lerped toward it, and
 * touch input, the proximity checks and forJump's collision handlers all overwrite it. deltaSpeed
 * adds to a base lerp factor of 0.125, so 0.25 covers 0.375 of the remaining distance per frame, a
 * jump's 0 covers 0.125 and a fall's 0.01 covers 0.135. Touches are read only once the player
 * plane has reached y 0 or above. In jieshu the character stops where it is, plays siwang and then
 * grows to scale 2.
 */
using UnityEngine;
using System.Collections;
public class monsterMove : MonoBehaviour
{
    public GameObject midLine;
    float touchx;
    /// <summary>
    /// Static and also written by forJump, so every instance follows the same target. Start seeds
    /// it with the current position so nothing moves before input.
    /// </summary>
    public static Vector3 target;
    public UISpriteAnimation uisa;
    public AudioSource aSource;
    public GameObject positionl;
    public GameObject targetl;
    public GameObject positionr;
    public GameObject targetr;
    /// <summary>
    /// Turns false on the first frame the plane reaches the top, so the four anchors get
    /// runOnlyOnce set just once.
    /// </summary>
    bool firstAtTop;
    UIAnchor uiapl;
    UIAnchor uiapr;
    UIAnchor uiatl;
    UIAnchor uiatr;
    float deltaSpeed;
    public GameObject player;
    // Use this for initialization
    void Start()
    {
        target = this.transform.localPosition;
        deltaSpeed = 0.25f;
        // Animation stays off until a kaishi frame enables the uisa field, which is assigned
        // separately in the inspector.
        GetComponent<UISpriteAnimation>().enabled = false;
        uiapl = positionl.GetComponent<UIAnchor>();
        uiapr = positionr.GetComponent<UIAnchor>();
        uiatl = targetl.GetComponent<UIAnchor>();
        uiatr = targetr.GetComponent<UIAnchor>();
        firstAtTop = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gamestate == zantingControl.gameState.jieshu)//游戏结束角色滑落
        {
            // Setting target to the current position stops the lerp. This block runs on every
            // jieshu frame and starts another ChangeScale each time; the first one sets scale 2
            // about 0.3 s after the game ends.
            target = this.transform.localPosition;
            UISpriteAnimation uisa = GetComponent<UISpriteAnimation>();
            uisa.namePrefix = "siwang";
            uisa.framesPerSecond = 5;
            StartCoroutine(ChangeScale());
            uisa.loop = false;
        }
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)//游戏进行中
        {
            uisa.enabled = true;
            if (player.transform.localPosition.y >= 0)//当玩家小飞机到头时
            {
                if (firstAtTop)
                {
                    uiapl.runOnlyOnce = true;//uianchor脚本会运行一次
                    uiapr.runOnlyOnce = true;
                    uiatl.runOnlyOnce = true;
                    uiatr.runOnlyOnce = true;
                    firstAtTop = false;
                }
                if (this.transform.localPosition.x < midLine.transform.localPosition.x)
                {
                    // Slerp with t = 1 returns the target, turning the sprite 180° about Y while
                    // on the left side.
                    this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, new Quaternion(0, 1, 0, 0), 1);//人物图片转向
                    if (Input.touchCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)//检测到触屏
                        {
                            touchx = Input.GetTouch(0).position.x;
                            // Screen.height * 3 / 4 is integer arithmetic, e.g. 1280 gives 960.
                            // Touch y counts from the bottom, so touches in the top quarter are
                            // ignored.
                            if (Input.GetTouch(0).position.y < Screen.height * 3 / 4)
                            {//设置无效区域
                                // Input counts only within 24 units of the platform, so a touch
                                // during a jump cannot start another one.
                                if (Mathf.Abs(this.transform.localPosition.x - positionl.transform.localPosition.x) < 24)//人小人在左边平台并且点击屏幕右边注意这里有判断范围，防止在跳跃中多次起跳
                                {
                                    // On the left platform, a touch on the left half jumps toward
                                    // targetl at the slow 0.125 factor with the jump animation. A
                                    // touch on the right half moves straight to positionr at
                                    // 0.375.
                                    if (touchx <= Screen.width / 2)
                                    {
                                        target = targetl.transform.localPosition;
                                        if (zantingControl.sounds)
                                        {
                                            aSource.Play();
                                        }
                                        deltaSpeed = 0;
                                        uisa.namePrefix = "jump";
                                        uisa.framesPerSecond = 10;
                                    }
                                    if (touchx > Screen.width / 2)
                                    {
                                        deltaSpeed = 0.25f;
                                        target = positionr.transform.localPosition;
                                    }
                                }
                            }
                        }
                    }
                }
                if (this.transform.localPosition.x > midLine.transform.localPosition.x)
                {
                    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, new Quaternion(0, 0, 0, 0), 1);//人物图片转向
                    if (Input.touchCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)//检测到触屏
                        {
                            touchx = Input.GetTouch(0).position.x;
                            if (Input.GetTouch(0).position.y < Screen.height * 3 / 4)
                            {
                                if (Mathf.Abs(this.transform.localPosition.x - positionr.transform.localPosition.x) < 24)//人小人在右边平台并且点击屏幕左边注意这里有判断范围，防止在跳跃中多次起跳
                                {
                                    // Mirror of the left case: the right half jumps toward
                                    // targetr, and the left half moves to positionl.
                                    if (touchx >= Screen.width / 2)
                                    {
                                        target = targetr.transform.localPosition;
                                        if (zantingControl.sounds)
                                        {
                                            aSource.Play();
                                        }
                                        deltaSpeed = 0;
                                        uisa.namePrefix = "jump";
                                        uisa.framesPerSecond = 10;
                                    }
                                    if (touchx < Screen.width / 2)
                                    {
                                        target = positionl.transform.localPosition;
                                        deltaSpeed = 0.25f;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Whatever the input, once the character's x is less than 17 beyond targetl, it slides
            // to positionl at 0.135. For example, x = targetl.x + 10 gives 10 < 17. The next check
            // mirrors this against targetr.
            if (this.transform.localPosition.x - targetl.transform.localPosition.x < 17)//当敌机贴近玩家时玩家滑落,设置判断范围
            {
                deltaSpeed = 0.01f;
                target = positionl.transform.localPosition;
            }
            if (targetr.transform.localPosition.x - this.transform.localPosition.x < 17)
            {
                deltaSpeed = 0.01f;
                target = positionr.transform.localPosition;
            }
            if (zantingControl.gamestate != zantingControl.gameState.jieshu)
            {
                // Landing: once target is a platform position and the character is within 36 units
                // of it, the player animation and the 0.375 factor are restored. Vector3 ==
                // compares approximately, so tiny float differences still match.
                if (target == positionl.transform.localPosition)
                {
                    if (Mathf.Abs(this.transform.localPosition.x - positionl.transform.localPosition.x) < 36)
                    {
                        uisa.namePrefix = "player";
                        uisa.framesPerSecond = 5;
                        deltaSpeed = 0.25f;
                    }
                }
                if (target == positionr.transform.localPosition)
                {
                    if (Mathf.Abs(this.transform.localPosition.x - positionr.transform.localPosition.x) < 36)
                    {
                        uisa.namePrefix = "player";
                        uisa.framesPerSecond = 5;
                        deltaSpeed = 0.25f;
                    }
                }
            }
        }
        // In zanting only the animation stops; the lerp below runs in every state, so the
        // character keeps settling toward target while paused or after the game ends.
        if (zantingControl.gamestate == zantingControl.gameState.zanting)//停止动画
        {
            uisa.enabled = false;
        }
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, target, 0.125f + deltaSpeed);
    }
    IEnumerator ChangeScale()
    {
        yield return new WaitForSeconds(0.3f);
        this.transform.localScale = new Vector3(2, 2, 2);
    }
}
