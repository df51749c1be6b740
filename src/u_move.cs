/*
 * Moves a unit along x at m_speed per second only in states 1 and 2, and destroys it outside -15
 * to 160. On trigger contact it stores its unit_ID in the static CurrentUnitId, which DialogUI
 * uses as the first dialog row.
 */
using UnityEngine;

public class u_move : MonoBehaviour {

    public float m_speed;//单位移动速度
    public int unit_ID;

    float _x1=-15f;
    float _x2 = 160f;
    

    public static int CurrentUnitId;//获取单位id号
    void Update () {
        if (transform.localPosition.x + transform.parent.position.x > _x1)
        {
            if (transform.localPosition.x + transform.parent.position.x < _x2)
            {
                move();
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void move()//单位移动
    {
        float speed =0f;

        switch (PlayerController.state)
        {
            case 1:
                speed = m_speed;
                break;
            case 2:
                speed = m_speed;
                break;
        }

        transform.position = new Vector3(speed * Time.deltaTime + transform.position.x, transform.position.y, transform.position.z);
    }

    private void OnTriggerEnter(Collider E_collision)
    {
        // This is set for any collider, before the tag checks. When the "role" touches the unit in
        // state 2, a "passerby" starts the "say" animation. A "next" sets _end, which makes
        // PlayerController walk off and load its scene.
        CurrentUnitId = unit_ID;
        if (E_collision.tag =="role"&& PlayerController.state == 2)
        {
            switch (gameObject.tag)
            {
                case "passerby":
                    PlayerController._animator.SetTrigger("say");
                    break;
                case "next":
                    PlayerController._end = true;
                    break;
                    
            }
        }
    }

    void _del(int _if)
    {
        if (_if == 1)
        {
            Destroy(this.gameObject);
        }
    }
}
