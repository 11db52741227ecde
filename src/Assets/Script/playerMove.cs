/*
 * Raises the player plane in stages set by zantingControl.gameTime: under 30 s it climbs at speed
 * 1 until y 0 and then gets sprite depth 7, from 30 to 60 s it rises at 0.05 up to y 150, and
 * after 60 s it rises at 0.05 up to y 300. At exactly 30 or 60 no branch matches, so the previous
 * speed is kept. Movement happens only in kaishi.
 */
using UnityEngine;
public class playerMove : MonoBehaviour
{
    public GameObject player;
    float speed;
    // Use this for initialization
    void Start()
    {
        speed = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gameTime > 30 && zantingControl.gameTime < 60)//游戏时间为30秒到60秒玩家小飞机速度
        {
            if (this.transform.localPosition.y < 150)
            {
                speed = 0.05f;
            }
            else
            {
                speed = 0;
            }
        }
        if (zantingControl.gameTime > 60)//游戏时间为大于60秒玩家小飞机速度
        {
            if (this.transform.localPosition.y < 300)
            {
                speed = 0.05f;
            }
            else
            {
                speed = 0;
            }
        }
        if (zantingControl.gameTime < 30)//小于30秒玩家小飞机速度
        {
            if (this.transform.localPosition.y < 0)
            {
                speed = 1f;
            }
            else
            {
                player.GetComponent<UISprite>().depth = 7;//此时提升玩家小飞机的depth避免被大型飞机挡住
                speed = 0;
            }
        }
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            this.transform.Translate(Vector3.up * Time.deltaTime * speed);
        }
    }
}
