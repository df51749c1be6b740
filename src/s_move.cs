/*
 * Scrolls a background layer left only while PlayerController.state is 2, and stops once x reaches
 * the layer's limit. Layer 1, 2 or 3 picks the speed and the limit; any other value leaves both at
 * 0, so the layer never moves.
 */
using UnityEngine;

public class s_move : MonoBehaviour {

    public int layer;
    float speed, x;
    float speed1 = -0.045f, x1 = -6.4f;
    float x2 = -51.2f, x3 = -666f;
    public static float speed2 = -0.36f, speed3 = -0.96f;

    void Start () {
        switch (layer)
        {
            case 1:
                speed = speed1;
                x = x1;
                break;
            case 2:
                speed = speed2;
                x = x2;
                break;
            case 3:
                speed = speed3;
                x = x3;
                break;
        }
    }

    void Update () {
        _move();
    }

    void _move()
    {
        if (PlayerController.state == 2)
        {
            if (transform.position.x > x)
            {
                transform.position = new Vector3(speed * Time.deltaTime + transform.position.x, transform.position.y, transform.position.z);
            }
        }
        
    }
}
