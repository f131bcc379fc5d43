/*
 * Runs a three-screen menu (title, level select, stage select) by switching which of three
 * canvases is active, and starts a stage by loading "mainScene". Stage buttons are unlocked from
 * PlayerPrefs keys of the form CLEAR_LL_SSS: stage 1 is always open, and any other stage opens
 * once the stage before it is cleared. The chosen level and stage go into the static fields and
 * into PlayerPrefs just before the scene loads. ShowStageSelect must run before ButtonStageSelect,
 * because it fills the chooseable flags that ButtonStageSelect reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectManager : MonoBehaviour
{
    /// <summary>
    /// Five pages of 20 buttons give 100 stages per level, which matches MAX_STAGE.
    /// </summary>
    public const int MAX_PAGE = 5;
    public const int STAGE_PERPAGE = 20;
    public const int MAX_LEVEL = 5;
    public const int MAX_STAGE = 100;
    /// <summary>
    /// Needs at least MAX_LEVEL entries, or DisplayLevelSelect throws an index error.
    /// </summary>
    public GameObject[] buttonLevelSelect;
    /// <summary>
    /// This array, textStageSelect, textStageClear and chooseable each need at least STAGE_PERPAGE
    /// entries, because ShowStageSelect indexes all of them by button position.
    /// </summary>
    public GameObject[] buttonStageSelect;
    public GameObject[] textStageSelect;
    public GameObject[] textStageClear;
    public GameObject canvasLevelSelect;
    public GameObject canvasStageSelect;
    public GameObject canvasTitle;
    public Sprite buttonEnable;
    public Sprite buttonDisable;
    /// <summary>
    /// These are static, so every instance shares them and they keep their values when the scene
    /// changes.
    /// </summary>
    public static int iLevel = 1;
    public static int iStage = 1;
    public int iPage = 1;
    public bool[] chooseable;   // 現在のページで選択可能なステージのflag

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);

        // Every Start writes level 1 and stage 1 back to PlayerPrefs, replacing any selection
        // stored earlier.
        PlayerPrefs.SetInt("iLevel", 1);
        PlayerPrefs.SetInt("iStage",1);
        PlayerPrefs.Save();

        //シーン開始時は、canvasTitleのみ表示
        canvasTitle.SetActive(true);
        canvasLevelSelect.SetActive(false);
        canvasStageSelect.SetActive(false);

    }

    public void ButtonStart()
    {
        //START!ボタンが押されたらLevelSelectに遷移
        canvasTitle.SetActive(false);
        canvasLevelSelect.SetActive(true);
        canvasStageSelect.SetActive(false);
        DisplayLevelSelect();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DisplayLevelSelect()
    {
        // 全レベルのボタン有効化
        for (int i = 0; i < SelectManager.MAX_LEVEL; i++)
        {
            buttonLevelSelect[i].GetComponent<Image>().sprite = buttonEnable;
        }
    }


    public void ButtonLevelSelect(int level)
    {
        iLevel = level;

        Debug.Log("iLevel:" + iLevel + "が選択された");

        canvasTitle.SetActive(false);
        canvasLevelSelect.SetActive(false);
        canvasStageSelect.SetActive(true);
        iPage = 1;                              // 各レベルでは 1ページ目を表示
        ShowStageSelect();
    }

    public void ButtonStageSelect(int stage)
    {
        // stage is the 1-based button position on the current page, not the global stage number.
        if (chooseable[stage - 1] == true)
        {
            // For example, page 3 with button 5 gives (3-1)*20+5 = stage 45.
            iStage = (iPage - 1) * STAGE_PERPAGE + stage;

            Debug.Log("iStage:" + iStage + "が選択された");
            
            // Scene遷移をするためのパラメータを保存
            PlayerPrefs.SetInt("iLevel",iLevel);
            PlayerPrefs.SetInt("iStage",iStage);
            PlayerPrefs.Save();

            //ここにシーン遷移
            SceneManager.LoadScene("mainScene");
        }

    }
    public void ShowLevelSelect()
    {
        DisplayLevelSelect();
    }
    
    public void ShowStageSelect()
    {
        int iNowStage = 1;
        int iStageClear = 0;
        int iStageFlag = 0;
        // １面～２０面のボタン有効化
        // クリア済みは、$"★"をタイトルに反映
        
        for (int iButton = 0; iButton < SelectManager.STAGE_PERPAGE; iButton++)
        {
            // For example, page 2 with iButton 0 gives stage 21.
            iNowStage = ((iPage - 1) * STAGE_PERPAGE) + iButton + 1;

            // ステージ数を表示
            textStageSelect[iButton].GetComponent<Text>().text = (((iPage-1) * STAGE_PERPAGE) + iButton + 1).ToString();
            // The level is padded to two digits and the stage to three, so level 2, stage 45 reads
            // CLEAR_02_045; a stored 1 means cleared.
            string clearKey = ("CLEAR_" +iLevel.ToString("D2") + "_" + iNowStage.ToString("D3"));

            Debug.Log("String:"+ clearKey);

            // クリア状態を表示

            iStageClear = 0;
            iStageClear = PlayerPrefs.GetInt("CLEAR_" + iLevel.ToString("D2") + "_" + iNowStage.ToString("D3"),0);
            if (iStageClear == 1)
            {
                textStageClear[iButton].GetComponent<Text>().text = "★★★";
                Debug.Log("レベル "+ iLevel + ", ステージ" + iNowStage + " クリア済");
            }
            else
            {
                textStageClear[iButton].GetComponent<Text>().text = string.Empty;
            }

            iStageFlag = 0;
            // ボタン有効化フラグの設定
            chooseable[iButton] = false;
            
            // This branch can only be true on page 1, where stage 1 is unlocked without any
            // earlier clear.
            if (iButton == 0 && iNowStage == 1)
            {
                iStageFlag = 1;
                chooseable[iButton] = true;
            }
            else
            {
                iStageClear = 0;
                    
                // This looks at the previous stage even across page edges, so stage 21 on page 2
                // unlocks from the clear flag of stage 20.
                iStageClear  =  PlayerPrefs.GetInt("CLEAR_"+ iLevel.ToString("D2") + "_"+(iNowStage - 1).ToString("D3"),0);
                if (iStageClear == 1)
                {
                    iStageFlag = 1;
                    chooseable[iButton] = true;
                }
            }
            
            
            if (iStageFlag == 1)
            {
                buttonStageSelect[iButton].GetComponent<Image>().sprite = buttonEnable;
            }
            else
            {
                buttonStageSelect[iButton].GetComponent<Image>().sprite = buttonDisable;
            }
        }
    }


    public void ButtonPrevStages()
    {
        // These checks keep iPage between 1 and MAX_PAGE, so the stage numbers shown stay within 1
        // to 100.
        if (iPage == 1)
        {
            return;
        }
        iPage--;
        ShowStageSelect();
    }

    public void ButtonNextStage()
    {
        if (iPage == MAX_PAGE)
        {
            return;
        }
        iPage++;
        ShowStageSelect();
    }

    /// <summary>
    /// Goes back from stage select to level select and resets the level button sprites.
    /// </summary>
    public void ButtonBack2()
    {
        //Level Select Back => LevelSelect
        canvasTitle.SetActive(false);
        canvasStageSelect.SetActive(false);
        canvasLevelSelect.SetActive(true);
        DisplayLevelSelect();
    }

    /// <summary>
    /// Goes back to the title screen and leaves iPage and the static selections as they were.
    /// </summary>
    public void ButtonBack1()
    {
        //Stage Select => Back Title
        canvasTitle.SetActive(true);
        canvasStageSelect.SetActive(false);
        canvasLevelSelect.SetActive(false);
    }
}
