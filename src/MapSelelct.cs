/*
 * One map entry in a selection list. Init fills the image and labels and shows either the stars
 * needed to unlock or the earned stars. A click invokes Click with the stored id and index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MapSelelct : MonoBehaviour {
    public Action<int, int> Click;
    int id, index;
    public Image mapSprite;
    public Image[] stars;
    public Text mapName;
    public Text modeName;
    public Text txtNeedStar;

    public Image Locked;
    public GameObject UnLocked;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnBtnClick);
    }
    public void Init(int id, int index, string name, Sprite map, string modename, int starNum, int needStars, bool locked)
    {
        this.index = index;
        mapSprite.sprite = map;
        this.id = id;
        modeName.text = modename;
        mapName.text = name;
        if (locked)
        {
            UnLocked.SetActive(true);
            // Disabling the Button component stops OnBtnClick from firing for a locked map.
            gameObject.GetComponent<Button>().enabled = false;
            txtNeedStar.transform.parent.gameObject.SetActive(true);
            txtNeedStar.text = needStars.ToString();
        }
        else
        {
            Locked.gameObject.SetActive(false);
            // starNum must not exceed stars.Length; the first starNum stars turn white.
            for (int i = 0; i < starNum; i++)
            {
                stars[i].color = Color.white;
            }
        }
    }

    public void OnBtnClick()
    {
        if (Click != null)
        {
            Click(id, index);
        }
    }

}
