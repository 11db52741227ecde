/*
 * Moves a spawned enemy plane down at its own random speed while the state is kaishi, and destroys
 * it once it falls below y -1000. Touching the object named player ends the game: the state
 * becomes jieshu and the loaded clip plays on tiankong's AudioSource. Planes that enemyCreate
 * scaled to exactly 1.5 swap to the enemy2 sprite and animation prefix in Start.
 */
using UnityEngine;
public class enemyMove : MonoBehaviour
{
    public float speed;
    public float min = 0.5f;//随机速度区间
    public float max = 0.8f;
    public GameObject midline;
    public GameObject shouzuo;
    public GameObject shouyou;
    public GameObject sprite1;
    public GameObject sprite2;
    public GameObject player;
    public GameObject tiankong;
    public AudioClip acEnd;
    // Use this for initialization
    void Start()
    {
        midline = GameObject.Find("UI Root/Camera/uiplay/player/minline");
        shouzuo = GameObject.Find("UI Root/Camera/uiplay/enemy/shouzuo");//敌机手
        shouyou = GameObject.Find("UI Root/Camera/uiplay/enemy/shouyou");
        sprite1 = GameObject.Find("UI Root/Camera/uiplay/enemy/shouzuo/Sprite");//敌机手图片
        sprite2 = GameObject.Find("UI Root/Camera/uiplay/enemy/shouyou/Sprite");
        player = GameObject.Find("UI Root/Camera/uiplay/player/player");//玩家小飞机
        tiankong = GameObject.Find("UI Root/Camera/uiplay/tiankong");//摄像机
        acEnd = Resources.Load("Sounds/游戏结束背景音") as AudioClip;
        // Float Random.Range includes both ends, so speed lies from 0.5 to 0.8; each frame it is
        // also multiplied by SpeedBg.
        speed = Random.Range(min, max);
        if (this.transform.localScale == new Vector3(1.5f, 1.5f, 1f))
        {//将大型飞机图片改为2动画
            this.GetComponent<UISprite>().spriteName = "enemy2_1";
            this.GetComponent<UISpriteAnimation>().namePrefix = "enemy2";
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            this.transform.Translate(Vector3.down * Time.deltaTime * speed * zantingControl.SpeedBg);
        }
        // The bounds check runs in every state, while the movement above needs kaishi.
        if (this.transform.localPosition.y < -1000)
        {//超出框体就销毁
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter(Collider other)
    {//触发end游戏结束
        if (other.name == "player")
        {
            zantingControl.gamestate = zantingControl.gameState.jieshu;
            AudioSource aSource = tiankong.GetComponent<AudioSource>();
            aSource.clip = acEnd;
            aSource.Play();
        }
    }
}
