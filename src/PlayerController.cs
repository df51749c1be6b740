/*
 * Holds player state in static fields shared with the other scripts, with state reset to 0 in
 * Awake. Once _end is set, it walks the player right at role_speed units per second until x passes
 * 5.8, then loads _scene. The _stateN methods store the given state and set the camera and player
 * audio volumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {

    public static int state;
    public static bool _end;//消失判定
    public static Animator _animator;
    public string _scene;

    AudioSource _camera_audio;
    float role_speed=2.5f;

    private void Awake () {
        state = 0;
	}
	
	void Start () {
        _animator = transform.GetComponent<Animator>();
        _camera_audio = GameObject.Find("Main Camera").GetComponent<AudioSource>();
    }

   
    void Update () {
        move();
    }

    void move()
    {      
        // Example: starting from x 0 at 2.5 units per second, the player passes 5.8 after about
        // 2.3 seconds.
        if (transform.position.x <= 5.8f)
        {
            if (_end == true)
            {
                state = 0;
                end();
            }
        }       
        else
        { 
            SceneManager.LoadScene(_scene);
            // _end is static and outlives the scene load, so it is cleared here.
            _end = false;
        }
    }
    void end()
    {
        transform.position = new Vector3(role_speed * Time.deltaTime + transform.position.x, transform.position.y, transform.position.z);
    }

    void _state1(int num)
    {
        state = num;
        _camera_audio.volume = 1;
        GetComponent<AudioSource>().volume = 0;
    }
    void _state2(int num)
    {
        state = num;
        _camera_audio.volume = 0.45f;
        GetComponent<AudioSource>().volume = 1;
    }
    void _state3(int num)
    {
        state = num;
        _camera_audio.volume = 0.78f;
        GetComponent<AudioSource>().volume = 0;
    }
}
