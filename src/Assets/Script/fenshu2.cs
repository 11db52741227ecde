/*
 * Each frame shows NewBehaviourScript.score as digit sprites. The score's decimal string is split
 * into characters, and each character becomes the spriteName of one of five UISprites, from ge1
 * for the ones digit up to wan5 for the fifth digit.
 */
using UnityEngine;
public class fenshu2 : MonoBehaviour
{
    public GameObject ge1;
    public GameObject shi2;
    public GameObject bai3;
    public GameObject qian4;
    public GameObject wan5;
    string strScore;
    UISprite uis1;
    UISprite uis2;
    UISprite uis3;
    UISprite uis4;
    UISprite uis5;
    // Use this for initialization
    void Start()
    {
        // The five GameObjects must be assigned in the inspector, since their UISprites are
        // fetched only once here.
        uis1 = ge1.GetComponent<UISprite>();
        uis2 = shi2.GetComponent<UISprite>();
        uis3 = bai3.GetComponent<UISprite>();
        uis4 = qian4.GetComponent<UISprite>();
        uis5 = wan5.GetComponent<UISprite>();
    }
    // Update is called once per frame
    void Update()
    {
        strScore = NewBehaviourScript.score.ToString();
        ShowScore(strScore, uis5, uis4, uis3, uis2, uis1);
    }
    /// <summary>
    /// Digits are right-aligned: for a score of 407, uis3 gets "4", uis2 "0" and uis1 "7", while
    /// uis4 and uis5 keep the names they had. A string longer than five characters updates no
    /// sprite.
    /// </summary>
    public static void ShowScore(string strScore, UISprite uis5, UISprite uis4, UISprite uis3, UISprite uis2, UISprite uis1)
    {
        for (int i = 0; i < strScore.Length; i++)
        {
            if (strScore.Length == 5)
            {
                uis5.spriteName = strScore[0].ToString();
                uis4.spriteName = strScore[1].ToString();
                uis3.spriteName = strScore[2].ToString();
                uis2.spriteName = strScore[3].ToString();
                uis1.spriteName = strScore[4].ToString();
            }
            if (strScore.Length == 4)
            {
                uis4.spriteName = strScore[0].ToString();
                uis3.spriteName = strScore[1].ToString();
                uis2.spriteName = strScore[2].ToString();
                uis1.spriteName = strScore[3].ToString();
            }
            if (strScore.Length == 3)
            {
                uis3.spriteName = strScore[0].ToString();
                uis2.spriteName = strScore[1].ToString();
                uis1.spriteName = strScore[2].ToString();
            }
            if (strScore.Length == 2)
            {
                uis2.spriteName = strScore[0].ToString();
                uis1.spriteName = strScore[1].ToString();
            }
            if (strScore.Length == 1)
            {
                uis1.spriteName = strScore[0].ToString();
            }
        }
    }
}
