/*
 * Loads a comma-separated story table from Resources and drives the dialog overlay. Each frame it
 * switches the name and say texts and the camera framing on PlayerController.state. In state 3 it
 * shows lines starting from u_move.CurrentUnitId and moves one row ahead per click until a row's
 * "标记" cell is "0". The PlayerPrefs key "语言" holds 1 or 2 and picks the columns shown. Awake must
 * build the table before any lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogUI : MonoBehaviour {

    public static bool loog;
    public static Transform ui_transform;
    GameObject _camera;
    bool _continue = true;
    int press_num;
    int say_id;
    /// <summary>
    /// Row 0 holds the column names; each later row holds that line's cells.
    /// </summary>
    string[][] table;
    string[] allitems;

    private void Awake()
    {
        DescDataInit();
        ui_transform = GameObject.Find("Canvas").transform;
        _camera = GameObject.Find("Main Camera");

        //载入场景选择语言
        if (SceneManager.GetActiveScene().name == "level0")
        {
            // Entering "level0" resets the language to 1, replacing any saved choice.
            PlayerPrefs.SetInt("语言", 1);
        }
    }

    void Update () {
        hide_buttons();
        press_display();
    }

    void DescDataInit()
    {
        TextAsset textAsset = Resources.Load("Text/story", typeof(TextAsset)) as TextAsset;
        // Splitting on '\r' alone means that, for CRLF text, every row after the first keeps a
        // leading '\n'.
        allitems = textAsset.text.Split('\r');

        //第一个中括号为行数，第二个中括号为空格数据量
        table = new string[allitems.Length][];

        for (int i = 0; i < allitems.Length; i++)
        {
            table[i] = allitems[i].Split(',');
        }
    }

    string GetDataByIdAndName(int nId, string strName)
    {
        if (table.Length <= 0)
        {
            return string.Empty;
        }
        int nRow = table.Length;
        int nColumn = table[0].Length;

        // Starts at 1 to skip the header. Example: id 7 matches a row whose first cell is "\n7",
        // as left by the '\r' split, while header names in row 0 have no such prefix and compare
        // directly.
        for (int nR = 1; nR < nRow; nR++)
        {
            string nrID = string.Format("\n{0}", nId);
            if (table[nR][0] == nrID)
            {
                for (int nC = 0; nC < nColumn; nC++)
                {
                    if (table[0][nC] == strName)
                    {
                        return table[nR][nC];
                    }
                }
            }
        }
        return string.Empty;
    }

    public void long_down()
    {
        if (PlayerController._end == false)
        {
            // States 0 and 1 take "Turn_r" here and state 2 takes "Turn" in long_up; neither fires
            // once _end is set.
            if (PlayerController.state == 1 || PlayerController.state == 0)
            {
                PlayerController._animator.SetTrigger("Turn_r");
            }
        }
    }

    public void long_up()
    {
        if (PlayerController._end == false)
        {
            if (PlayerController.state == 2)
            {
                PlayerController._animator.SetTrigger("Turn");
            }
        }
    }

    public void CheckToggleIsTrue(bool istrue)
    {
        if (istrue==true)
        {
            PlayerPrefs.SetInt("语言", 1);
        }
        if (istrue == false)
        {
            PlayerPrefs.SetInt("语言", 2);
        }
    }

    public void to_scene(string name)
    {
        SceneManager.LoadScene(name);
    }

    //即将开发
    public void ShowWaitMessage()
    {
        ui_transform.Find("wait_deve").gameObject.SetActive(true);
        Invoke("HideWaitMessage", 1.5f);
    }

    void HideWaitMessage()
    {
        ui_transform.Find("wait_deve").gameObject.SetActive(false);
    }

    //隐藏语言转换按钮与语言提示按钮
    void hide_buttons()
    {
        if (SceneManager.GetActiveScene().name == "level0" && PlayerController.state != 0)
        {
            ui_transform.Find("language").gameObject.SetActive(false);
            ui_transform.Find("story").gameObject.SetActive(false);
        }
    }

    void press_display()
    {
        // State 3 is the dialog view, with the camera at (-2.2, -1.6) and size 2; any other state
        // restores (0, 0) at size 3.6. This runs every frame, so any other change to these camera
        // values is reset.
        if (PlayerController.state == 3)
        {
            ui_transform.Find("long_press").gameObject.SetActive(false);
            ui_transform.Find("name").gameObject.SetActive(true);
            ui_transform.Find("say").gameObject.SetActive(true);
            _camera.transform.position = new Vector3(-2.2f,-1.6f,-10f);
            _camera.GetComponent<Camera>().orthographicSize = 2f;
            press();
        }
        else
        {
            ui_transform.Find("long_press").gameObject.SetActive(true);
            ui_transform.Find("name").gameObject.SetActive(false);
            ui_transform.Find("say").gameObject.SetActive(false);
            _camera.transform.position = new Vector3(0, 0, -10);
            _camera.GetComponent<Camera>().orthographicSize = 3.6f;
        }
    }

    void role_say(int rs_id)
    {
        // A missing key counts as 1, and any value other than 1 or 2 leaves both texts unchanged.
        switch (PlayerPrefs.GetInt("语言", 1))
        {
            case 1:
                ui_transform.Find("name").GetComponent<Text>().text = (GetDataByIdAndName(rs_id, "角色名字"));
                ui_transform.Find("say").GetComponent<Text>().text = (GetDataByIdAndName(rs_id, "话语"));
                break;
            case 2:
                ui_transform.Find("name").GetComponent<Text>().text = (GetDataByIdAndName(rs_id, "英文名字"));
                ui_transform.Find("say").GetComponent<Text>().text = (GetDataByIdAndName(rs_id, "英文对话"));
                break;
        }
        
    }

    void press()
    {
        // While _continue is true, the line for the last touched unit is redrawn every frame and
        // press_num goes back to it. Example: CurrentUnitId 5 and row 5 flagged other than "0": a
        // click shows row 6, and the next click checks row 6's flag.
        say_id = u_move.CurrentUnitId;
        if (_continue == true)
        {
            role_say(say_id);
            press_num = say_id;
        }
        if (Input.GetMouseButtonDown(0))
        {
            _continue = false;
            // A "0" flag ends the exchange: "say_w" fires, and one second later revise shows the
            // CurrentUnitId line again. Until then, clicks keep checking the same press_num.
            if(GetDataByIdAndName(press_num, "标记")=="0")
            {
                PlayerController._animator.SetTrigger("say_w");
                Invoke("revise", 1);
            }
            else
            {
                press_num += 1;
                role_say(press_num);

            }
        }
    }

    void revise()
    {
        _continue = true;
    }
}
