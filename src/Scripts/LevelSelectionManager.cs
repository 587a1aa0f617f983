/*
 * Runs a level-select screen. Start shows a lock or unlock image for levels 2 to 5 from
 * PlayerPrefs IS_LEVELn_LOCKED. A level button records levelNo and sets the animator's LevelBtn
 * integer, and the next button loads that level's scene asynchronously. Update shows the load's
 * percent on LoadingText and sends Escape to previousScene.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class LevelSelectionManager : MonoBehaviour
{

    //Level Locking Mangaer Start

    public GameObject cir_2_LockImg,cir_3_LockImg,cir_4_LockImg,cir_5_LockImg;
    public GameObject cir_2_UnLockImg,cir_3_UnLockImg,cir_4_UnLockImg,cir_5_UnLockImg;

    //Level Locking Mangaer End

    AsyncOperation loading_obj;
    public Text LoadingText;
    public GameObject LoadingObjects;
    public string previousScene;
    public string level_1, level_2, level_3, level_4, level_5;
    public AudioSource source;
    public AudioClip btnClick;
    public Animator myAnim;
    public GameObject nextBtn;
    private int levelNo;



    void Start()
    {
        levelNo = 1;
        source = GetComponent<AudioSource>();
        // Time.timeScale is global and survives scene loads, so it is set back to 1 in case an
        // earlier scene changed it.
        Time.timeScale = 1;

        //Locking Management Start
                if(PlayerPrefs.GetInt("IS_LEVEL2_LOCKED")==0)
        {
                        // GetInt returns 0 for a missing key, so a level never saved as unlocked
                        // shows its lock image. A value other than 0 or 1 leaves both images as
                        // the scene has them.
                        cir_2_LockImg.SetActive(true);
                       cir_2_UnLockImg.SetActive(false);
         }

                  else  if(PlayerPrefs.GetInt("IS_LEVEL2_LOCKED")==1)
        {
                  cir_2_LockImg.SetActive(false);
                cir_2_UnLockImg.SetActive(true);
         }
        //==============================

        if(PlayerPrefs.GetInt("IS_LEVEL3_LOCKED") == 0)
        {
                        cir_3_LockImg.SetActive(true);
                       cir_3_UnLockImg.SetActive(false);
         }

                  else  if(PlayerPrefs.GetInt("IS_LEVEL3_LOCKED") == 1)
        {
                  cir_3_LockImg.SetActive(false);
                cir_3_UnLockImg.SetActive(true);
         }

        //==============================

        if(PlayerPrefs.GetInt("IS_LEVEL4_LOCKED") == 0)
        {
                        cir_4_LockImg.SetActive(true);
                       cir_4_UnLockImg.SetActive(false);
         }

                  else  if(PlayerPrefs.GetInt("IS_LEVEL4_LOCKED") == 1)
        {
                  cir_4_LockImg.SetActive(false);
                cir_4_UnLockImg.SetActive(true);
         }
        //==============================

                       if(PlayerPrefs.GetInt("IS_LEVEL5_LOCKED") == 0)
        {
                        cir_5_LockImg.SetActive(true);
                       cir_5_UnLockImg.SetActive(false);
         }

                  else  if(PlayerPrefs.GetInt("IS_LEVEL5_LOCKED") == 1)
        {
                  cir_5_LockImg.SetActive(false);
                cir_5_UnLockImg.SetActive(true);
         }
        //==============================


    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LoadPreviousScene();
        }


        // loading_obj is null when no load is running. Progress 0.45 shows as "45%", and once
        // isDone is true the reference is dropped so the text stops updating.
        if (loading_obj != null)
        {

            if (!loading_obj.isDone)
                LoadingText.text = string.Empty + (int)(loading_obj.progress * 100) + "%";
            else
                loading_obj = null;

        }
    }

    public void LoadLevelAsyn(string name)
    {
        // Each call replaces loading_obj, so only the latest load is shown on LoadingText.
        loading_obj = Application.LoadLevelAsync(name);
        LoadingObjects.SetActive(true);
    }

    public void LoadPreviousScene()
    {
        LoadLevelAsyn(previousScene);
    }



    public void OnButtonClick()
    {

        // This only plays the click; the level and next handlers play no sound themselves.
        source.PlayOneShot(btnClick);

    }

    public void OnNextBtn()
    {

        // levelNo starts at 1 in Start, so pressing next before choosing a level loads level_1.
        if (levelNo == 1)
        {

            LoadLevelAsyn(level_1);

        }
        else if (levelNo == 2)
        {
            LoadLevelAsyn(level_2);
        }

        else if (levelNo == 3)
        {
            LoadLevelAsyn(level_3);
        }
        else if (levelNo == 4)
        {
            LoadLevelAsyn(level_4);
        }
        else if (levelNo == 5)
        {
            LoadLevelAsyn(level_5);
        }
    }

    public void On_level_1()
    {
        // Level 1 sends 0 to LevelBtn, while levels 2 to 5 send their own number.
        myAnim.SetInteger("LevelBtn", 0);
        levelNo = 1;

    }
    public void On_level_2()
    {
        print("Level 2");
        myAnim.SetInteger("LevelBtn", 2);
        levelNo = 2;

    }
    public void On_level_3()
    {
        myAnim.SetInteger("LevelBtn", 3);
        levelNo = 3;

    }
    public void On_level_4()
    {
        myAnim.SetInteger("LevelBtn", 4);
        levelNo = 4;

    }
    public void On_level_5()
    {
        myAnim.SetInteger("LevelBtn", 5);
        levelNo = 5;

    }

}
