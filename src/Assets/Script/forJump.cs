/*
 * Steers the character through a jump from collisions with the object named UI Root. On entering,
 * monsterMove's shared static target is set to the player plane's position; on leaving, it is set
 * to the left or right landing position, depending on which side of midLine the plane is. A
 * leaving jump adds 50 to zantingControl.score and shows l50 or r50 for 0.3 s when
 * zantingControl.maxTime is above 0.5. maxTime is then reset to 0, so no further bonus comes until
 * it exceeds 0.5 again. The object destroys itself once the state is jieshu.
 */
using UnityEngine;
using System.Collections;
public class forJump : MonoBehaviour
{
    public GameObject targetl;
    public GameObject targetr;
    public GameObject positionl;
    public GameObject positionr;
    public GameObject enemy1;
    public GameObject player;
    public GameObject midLine;
    public GameObject l50;
    public GameObject r50;
    public AudioSource aSource;
    int bonus = 50;//跳过加分
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gamestate == zantingControl.gameState.jieshu)
        {
            Destroy(this.gameObject);
        }
        // Both popups drift upward every frame whether shown or not; each is moved back to the
        // origin when it is shown.
        r50.transform.Translate(Vector3.up * Time.deltaTime * 0.1f);
        l50.transform.Translate(Vector3.up * Time.deltaTime * 0.1f);
    }
    void OnCollisionEnter(Collision collision)
    {
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            if (collision.transform.name == "UI Root")//当小人在跳的时候目标位置为玩家位置可以跳过障碍
            {
                // The sound uses the same maxTime test as the exit bonus, so it plays only on
                // jumps that will score.
                if (zantingControl.sounds && zantingControl.maxTime > 0.5f)
                {
                    aSource.Play();
                }
                if (player.transform.localPosition.x < midLine.transform.localPosition.x)
                {
                    monsterMove.target = player.transform.localPosition;
                }
                else
                {
                    monsterMove.target = player.transform.localPosition;
                }
            }
        }
    }
    void OnCollisionExit(Collision collision)
    {
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            if (collision.transform.name == "UI Root")//当小人跳出区域后停在敌机头上
            {
                // A plane left of midLine lands the character on positionl; anything else lands it
                // on positionr.
                if (player.transform.localPosition.x < midLine.transform.localPosition.x)
                {
                    monsterMove.target = positionl.transform.localPosition;
                    if (zantingControl.maxTime > 0.5f)
                    {
                        zantingControl.score += bonus;
                        l50.transform.localPosition = new Vector3(0, 0, 0);
                        l50.SetActive(true);
                        StartCoroutine(yanchishanchuL());
                        zantingControl.maxTime = 0;
                    }
                }
                else
                {
                    monsterMove.target = positionr.transform.localPosition;
                    if (zantingControl.maxTime > 0.5f)
                    {
                        zantingControl.score += bonus;
                        r50.transform.localPosition = new Vector3(0, 0, 0);
                        r50.SetActive(true);
                        StartCoroutine(yanchishanchuR());
                        zantingControl.maxTime = 0;
                    }
                }
            }
        }
    }
    IEnumerator yanchishanchuL()
    {
        // If the same side scores again within 0.3 s, the earlier coroutine still hides the popup
        // at its own time.
        yield return new WaitForSeconds(0.3f);
        l50.SetActive(false);
    }
    IEnumerator yanchishanchuR()
    {
        yield return new WaitForSeconds(0.3f);
        r50.SetActive(false);
    }
}
