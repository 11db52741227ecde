/*
 * Runs the background. Three layers, xiao1, zhong2 and da3, scroll down at different rates and
 * wrap back to the top. A bird drifts left with a vertical drift re-rolled every 1 to 3 s. Two
 * coroutine chains clone the shuzhi1 and shuzhi2 templates with shuzhiMove attached. Scrolling
 * needs kaishi, but the bird moves in every state. A clone chain restarts only after a spawn, so
 * if the state is not kaishi when its wait ends, that chain stops for good; ChangeBird always
 * restarts.
 */
using UnityEngine;
using System.Collections;
public class shuzhiCreate : MonoBehaviour
{
    public GameObject xiao1;
    public GameObject zhong2;
    public GameObject da3;
    public GameObject bird;
    int birdsetoff;
    public GameObject shuzhi1;
    public GameObject shuzhi2;
    public GameObject midline;
    public float shumin = 2f;
    public float shumax = 6f;
    GameObject _go1;
    GameObject _go2;
    UIAnchor uia;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(CreateShuzhi1(Random.Range(shumin, shumax)));
        StartCoroutine(CreateShuzhi2(Random.Range(shumin, shumax)));
        StartCoroutine(ChangeBird());
    }
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            xiao1.transform.Translate(Vector3.down * Time.deltaTime * 0.06f * zantingControl.SpeedBg);
            zhong2.transform.Translate(Vector3.down * Time.deltaTime * 0.075f * zantingControl.SpeedBg);
            da3.transform.Translate(Vector3.down * Time.deltaTime * 0.09f * zantingControl.SpeedBg);
            // One x is drawn per frame between the two template positions. Wrapping happens only
            // on frames where x falls more than 100 from midline, so a layer may sit below the
            // edge for a few frames before it reappears.
            float x = Random.Range(shuzhi1.transform.localPosition.x, shuzhi2.transform.localPosition.x);
            if (x < midline.transform.localPosition.x - 100 || x > midline.transform.localPosition.x + 100)//判断数字产生位置不要接近中间的线
            {
                // Screen.height / 2 is integer division: on a 960-high screen a layer wraps below
                // y -780 and reappears at y 980.
                if (xiao1.transform.localPosition.y < -Screen.height / 2 - 300)
                {
                    xiao1.transform.localPosition = new Vector3(x, Screen.height / 2 + 500, 0);
                }
                if (zhong2.transform.localPosition.y < -Screen.height / 2 - 300)
                {
                    zhong2.transform.localPosition = new Vector3(x, Screen.height / 2 + 500, 0);
                }
                if (da3.transform.localPosition.y < -Screen.height / 2 - 300)
                {
                    da3.transform.localPosition = new Vector3(x, Screen.height / 2 + 500, 0);
                }
            }
        }
        // birdsetoff is -1, 0 or 1, so the bird climbs, holds or sinks at 0.3 per second while
        // moving left at 0.15.
        bird.transform.Translate(-0.15f * Time.deltaTime, 0.3f * Time.deltaTime * birdsetoff, 0);
        // Past -1.75 screen widths the bird goes back to x 600 at a random height; integer
        // Random.Range gives -250 to 249.
        if (bird.transform.localPosition.x < -Screen.width * 1.75f)
        {//小鸟到达极限位置返回门外
            bird.transform.localPosition = new Vector3(600, Random.Range(-250, 250), 0);
        }
    }
    IEnumerator CreateShuzhi1(float range)//小一号技能数字
    {
        yield return new WaitForSeconds(Random.Range(shumin, shumax));
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            GameObject go1 = GameObject.Find("UI Root/Camera/uiplay/bg/bgSuiji/shuzhi1");
            _go1 = Instantiate(go1) as GameObject;
            _go1.transform.parent = this.transform;
            _go1.transform.localScale = new Vector3(1, 1, 1);
            _go1.transform.localPosition = go1.transform.localPosition;
            _go1.AddComponent("shuzhiMove");
            uia = _go1.GetComponent<UIAnchor>();
            // The two clone types get mirrored anchor offsets: +0.045 here and -0.045 for shuzhi2.
            uia.relativeOffset = new Vector2(0.045f, 0);
            StartCoroutine(CreateShuzhi1(Random.Range(shumin, shumax)));
        }
    }
    IEnumerator CreateShuzhi2(float range)//小二号技能数字
    {
        // CreateShuzhi2 waits twice, first 3 to 7 s and then, in kaishi, another 2 to 6 s. Its
        // clones therefore come every 5 to 13 s, against 2 to 6 s for shuzhi1.
        yield return new WaitForSeconds(Random.Range(shumin + 1, shumax + 1));
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            yield return new WaitForSeconds(Random.Range(shumin, shumax));
            GameObject go2 = GameObject.Find("UI Root/Camera/uiplay/bg/bgSuiji/shuzhi2");
            _go2 = Instantiate(go2) as GameObject;
            _go2.transform.parent = this.transform;
            _go2.transform.localScale = new Vector3(1, 1, 1);
            _go2.transform.localPosition = go2.transform.localPosition;
            _go2.AddComponent("shuzhiMove");
            uia = _go2.GetComponent<UIAnchor>();
            uia.relativeOffset = new Vector2(-0.045f, 0);
            StartCoroutine(CreateShuzhi2(Random.Range(shumin + 1, shumax + 1)));
        }
    }
    IEnumerator ChangeBird()//修改小鸟飞行高度
    {
        // Integer Random.Range(1, 4) gives 1, 2 or 3 seconds. birdsetoff starts at 0, so the bird
        // flies level until the first roll.
        yield return new WaitForSeconds(Random.Range(1, 4));
        birdsetoff = Random.Range(-1, 2);
        StartCoroutine(ChangeBird());
    }
}
