/*
 * Holds a conveyor belt's sprite renderers for wheels, shadow, body and block strips, and replaces
 * each group's sprite as a whole. FreeImg sets all four groups to null.
 */
using UnityEngine;

public class CBelt : MonoBehaviour {

    public Transform m_traWheel1;
    public Transform m_traWheel2;
    public Transform m_traShadow;
    public Transform m_traBeltBody;
    public Transform m_traBeltBlock;

    public SpriteRenderer[] m_srWheels1;//[16]
    public SpriteRenderer[] m_srWheels2;//[16]
    public SpriteRenderer[] m_srShadow;//13
    public SpriteRenderer[] m_srBeltBody;//13
    public SpriteRenderer[] m_srBeltBlock;//13

    void Start()
    {
    }

    public void ChangeImgWheels(Sprite sprWheel)
    {
        // Loops over m_srWheels1's length and uses the same index into m_srWheels2, so the second
        // array must be at least as long.
        for (int i = 0; i < m_srWheels1.Length; i++)
        {
            m_srWheels1[i].sprite = sprWheel;
            m_srWheels2[i].sprite = sprWheel;
        }
    }

    public void ChangeImgBeltShadow(Sprite sprBeltShadow)
    {
        for (int i = 0; i < m_srShadow.Length; i++)
        {
            m_srShadow[i].sprite = sprBeltShadow;
        }
    }

    public void ChangeImgBeltBody(Sprite sprBeltBody)
    {
        for (int i = 0; i < m_srBeltBody.Length; i++)
        {
            m_srBeltBody[i].sprite = sprBeltBody;
        }
    }

    public void ChangeImgBeltBlock(Sprite sprBeltBlock)
    {
        for (int i = 0; i < m_srBeltBlock.Length; i++)
        {
            m_srBeltBlock[i].sprite = sprBeltBlock;
        }
    }

    public void FreeImg()
    {
        ChangeImgWheels(null);
        ChangeImgBeltShadow(null);
        ChangeImgBeltBody(null);
        ChangeImgBeltBlock(null);
    }

}
