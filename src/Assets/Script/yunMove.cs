using UnityEngine;
public class yunMove : MonoBehaviour
{
    public GameObject yun2;
    public float speed = 0.01f;
    Vector3 lr = Vector3.right;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // Direction comes from yun2's position, not this object's. It turns left beyond x = 200
        // and right below x = -200.
        this.transform.Translate(lr * Time.deltaTime * speed * zantingControl.SpeedBg);//左右检测运动方向来控制
        if (yun2.transform.localPosition.x < -200)
        {
            lr = Vector3.right;
        }
        if (yun2.transform.localPosition.x > 200)
        {
            lr = Vector3.left;
        }
    }
}
