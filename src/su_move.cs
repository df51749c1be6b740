/*
 * Moves a spawned object along x at su_speed per second in states 0 to 3. It destroys the object
 * once local x plus parent x leaves the open range -15 to 15. unit_produce reads SpawnX, mix_y and
 * max_y to place it.
 */
using UnityEngine;

public class su_move : MonoBehaviour {
    
    public float su_speed,SpawnX,mix_y,max_y;
    float _x1 = -15f;
    float _x2 = 15f;

    void Start () {
	}
	
	void Update () {
        if (transform.localPosition.x + transform.parent.position.x > _x1)
        {
            if(transform.localPosition.x + transform.parent.position.x < _x2)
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

    void move()
    {
        float speed = 0f;

        // Any state outside 0 to 3 keeps speed at 0 and freezes the object.
        switch (PlayerController.state)
        {
            case 0:
                speed = su_speed;
                break;
            case 1:
                speed = su_speed;
                break;
            case 2:
                speed = su_speed;
                break;
            case 3:
                speed = su_speed;
                break;
        }
        
        transform.position = new Vector3(speed * Time.deltaTime + transform.position.x, transform.position.y, transform.position.z);
    }
}
