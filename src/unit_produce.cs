/*
 * Spawns random prefabs under this object at random intervals. _unit fixes the name prefix, the
 * prefab count and the interval range. Update checks for a spawn. _produce loads "Frefab/" plus
 * the prefix plus a number and places the object using the prefab's su_move values. _time draws
 * the next interval, which Update adds to the current time.
 */
using UnityEngine;

public class unit_produce : MonoBehaviour {

    public int _unit;
    float Spacetime;
    string _frefab;
    int frefab_num;
    float next_time;

    void Start () {
        // Example: _unit 2 gives the names scene2_1 to scene2_6.
        switch (_unit)
        {
            case 0:
                _frefab = "scene0_";
                frefab_num = 2;
                break;
            case 1:
                _frefab = "scene1_";
                frefab_num = 4;
                break;
            case 2:
                _frefab = "scene2_";
                frefab_num = 6;
                break;
            case 3:
                _frefab = "scene3_";
                frefab_num = 7;
                break;
            case 4:
                _frefab = "scene4_";
                frefab_num = 3;
                break;
            case 5:
                _frefab = "scene5_";
                frefab_num = 7;
                break;
            case 6:
                _frefab = "scene6_";
                frefab_num = 2;
                break;
            case 7:
                _frefab = "scene7_";
                frefab_num = 2;
                break;
            case 101:
                _frefab = "role1_";
                frefab_num = 1;
                break;
            

    }
    }
    
    void Update () {

        // Checks only every fifth frame, so a spawn may come up to four frames late. next_time
        // starts at 0, so the first check spawns at once.
        if (Time.frameCount % 5 == 0 && Time.time > next_time)
        {
            // States 0 to 3 all spawn. In any other state nothing spawns, but a new interval is
            // still drawn, so that slot is skipped.
            switch (PlayerController.state)
            {
                case 0:
                    _produce();
                    break;
                case 1:
                    _produce();
                    break;
                case 2:
                    _produce();
                    break;
                case 3:
                    _produce();
                    break;
            }

            _time();
            next_time = Time.time + Spacetime;
        }

        
    }

    void _produce()
    {      
        // Integer Random.Range excludes its upper bound, so i runs from 1 to frefab_num.
        int i = Random.Range(1, frefab_num + 1);//产量物品id
        string frefab_name = _frefab + i.ToString();//组建物品名称
        string mfrefab_name = "Frefab/" + frefab_name;//物品名称

        // The loaded prefab must carry su_move, whose fields are read next.
        GameObject unit = (GameObject)Instantiate(Resources.Load(mfrefab_name));

        float mix_y = unit.GetComponent<su_move>().mix_y;
        float max_y = unit.GetComponent<su_move>().max_y;
        float position_y = Random.Range(mix_y, max_y);
        float x = unit.GetComponent<su_move>().SpawnX;
        // Parenting keeps the world position, and the scale, position and rotation are set after
        // it. So x is SpawnX in world space, and y is drawn between mix_y and max_y inclusive.
        unit.transform.SetParent(transform,true);
        unit.transform.localScale = Vector3.one;
        unit.transform.position = new Vector3(x, position_y, unit.transform.position.z);
        unit.transform.localRotation = Quaternion.identity;
        
        
    }

    void _time()
    {
        
        switch (_unit)
        {
            case 0:
                // Float Random.Range includes both ends. For _unit 0, the next spawn comes 18 to
                // 24 seconds later, plus up to four frames from the fifth-frame check.
                Spacetime = Random.Range(18f, 24f);
                break;
            case 1:
                Spacetime = Random.Range(18f, 26f);
                break;
            case 2:
                Spacetime = Random.Range(17f, 24f);
                break;
            case 3:
                Spacetime = Random.Range(16f, 22f);
                break;
            case 4:
                Spacetime = Random.Range(22f, 26f);
                break;
            case 5:
                Spacetime = Random.Range(18f, 25f);
                break;
            case 6:
                Spacetime = Random.Range(17f, 22f);
                break;
            case 7:
                Spacetime = Random.Range(15f, 18f);
                break;
            case 101:
                Spacetime = Random.Range(12f, 15f);
                break;
           
        }
    }
}
