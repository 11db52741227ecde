/*
 * Spawns two streams of enemies under this object once Create is called. CreateEnemy clones the
 * enemy1 template, adds enemyMove and places it on one of two sides, while CreateEnemylr clones
 * the enemyl or enemyr template and adds shuzhiMove. Each coroutine waits, spawns only while
 * zantingControl.gamestate is kaishi, then starts a new copy of itself, so each chain keeps
 * running through other states and every call to Create starts another pair. Waits are scaled by
 * zantingControl.SpeedCreate, and the static counters go up once per clone.
 */
using UnityEngine;
using System.Collections;
public class enemyCreate : MonoBehaviour
{
    public float enemymin = 1.5f;//时间间隔
    public float enemymax = 3f;
    public float enemylrmin = 2.5f;
    public float enemylrmax = 5f;
    GameObject _go1;
    GameObject _go2;
    public static int enemyIndex = 0;
    public static int enemylrIndex = 0;
    /// <summary>
    /// i keeps its value across runs of CreateEnemy: the first run waits 1 s, reaches 1 so x is
    /// forced to 1, then waits 2 s more; after that i stays at 2 and both loops are skipped.
    /// </summary>
    int i = 0;//第一轮中先左后右
    int j = 1;
    // Use this for initialization
    void Start()
    {
    }
    public void Create()//创建敌机
    {
        StartCoroutine(CreateEnemy(Random.Range(enemymin, enemymax)));//创建左右飞机
        StartCoroutine(CreateEnemylr(Random.Range(enemylrmin, enemylrmax)));//创建文字
    }
    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator CreateEnemy(float range)
    {//创建左右飞机
        for (; i < 1; i++)
        {
            yield return new WaitForSeconds(1);
        }
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            GameObject go1 = GameObject.Find("UI Root/Camera/uiplay/enemy/enemy1");
            _go1 = Instantiate(go1) as GameObject;
            _go1.transform.parent = this.transform;
            _go1.transform.localScale = new Vector3(1, 1, 1);
            _go1.AddComponent("enemyMove");
            // Random.Range with integer arguments excludes the upper bound, so x is 0 or 1, each
            // half the time.
            float x = Random.Range(0, 2);//左右飞机随机
            if (i == 1)
            {//第一轮中先左后右
                x = 1;
            }
            if (x == 0)
            {
                _go1.transform.localPosition = new Vector3(-18, 512, 0);
                // Half the planes get scale 1.5, and enemyMove checks for exactly that scale to
                // switch to the enemy2 sprite.
                int y = Random.Range(0, 2);//大型飞机
                float scale = 1;
                if (y == 0)
                {
                    scale = 1.5f;
                }
                _go1.transform.localScale = new Vector3(scale, scale, 1);
            }
            else
            {
                // Slerp with t = 1 returns the target rotation, so this plane is turned 180° about
                // Y.
                _go1.transform.localRotation = Quaternion.Slerp(_go1.transform.localRotation, new Quaternion(0, 1, 0, 0), 1);
                _go1.transform.localPosition = new Vector3(18, 512, 0);
                int y = Random.Range(0, 2);
                float scale = 1;
                if (y == 0)
                {
                    scale = 1.5f;
                }
                _go1.transform.localScale = new Vector3(scale, scale, 1);
            }
            enemyIndex++;
        }
        for (; i < 2; i++)
        {
            yield return new WaitForSeconds(2);
        }
        yield return new WaitForSeconds(Random.Range(enemymin, enemymax) * zantingControl.SpeedCreate);
        StartCoroutine(CreateEnemy(Random.Range(enemymin, enemymax) * zantingControl.SpeedCreate));
    }
    IEnumerator CreateEnemylr(float range)
    {//创建文字
        // The first enemylr spawn comes 2.5 to 5 s after Create, times SpeedCreate, and j forces
        // it to the enemyl template at x -390.
        yield return new WaitForSeconds(Random.Range(enemylrmin, enemylrmax) * zantingControl.SpeedCreate);
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            int x = Random.Range(0, 2);
            GameObject go2 = null;
            if (j == 1)
            {
                x = 1;
                j++;
            }
            if (x == 1)
            {
                go2 = GameObject.Find("UI Root/Camera/uiplay/enemy/enemyl");
            }
            else
            {
                go2 = GameObject.Find("UI Root/Camera/uiplay/enemy/enemyr");
            }
            _go2 = Instantiate(go2) as GameObject;
            _go2.transform.parent = this.transform;
            _go2.transform.localScale = new Vector3(1, 1, 1);
            enemylrIndex++;
            if (x == 1)
            {
                _go2.transform.localPosition = new Vector3(-390, 512, 0);
            }
            else
            {
                _go2.transform.localPosition = new Vector3(390, 512, 0);
            }
            _go2.AddComponent("shuzhiMove");
        }
        StartCoroutine(CreateEnemylr(Random.Range(enemylrmin, enemylrmax) * zantingControl.SpeedCreate));
    }
}
