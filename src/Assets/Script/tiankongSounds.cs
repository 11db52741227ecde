using UnityEngine;
public class tiankongSounds : MonoBehaviour
{
    public AudioSource aSource;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // The sound setting is checked every frame, so a toggle takes effect on the next frame.
        if (zantingControl.sounds)//控制游戏音效
        {
            aSource.enabled = true;
        }
        else
        {
            aSource.enabled = false;
        }
    }
}
