/*
 * Each frame in the kaishi state, moves its object down by speed times zantingControl.SpeedBg per
 * second; in any state, destroys the object once its local y is below -1000.
 */
using UnityEngine;
public class shuzhiMove : MonoBehaviour
{
    public float speed = 0.5f;
    // Update is called once per frame
    void Update()
    {
        if (zantingControl.gamestate == zantingControl.gameState.kaishi)
        {
            this.transform.Translate(Vector3.down * Time.deltaTime * speed * zantingControl.SpeedBg);
        }
        if (this.transform.localPosition.y < -1000)
        {//超出框体就销毁
            Destroy(this.gameObject);
        }
    }
}
