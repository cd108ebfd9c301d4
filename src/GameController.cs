/*
 * Runs a Sudoku game screen in Unity. Start gathers the nine per-row inspector arrays into 9x9
 * jagged grids of input fields, cell backgrounds and highlight overlays. Update polls every frame
 * for a finished board, the back key, play time, and the progress of sign-in or save reads. A new
 * game runs OnNewGameButtonPressed, then the difficulty popup, then GiveStartingNumbers, then the
 * countTime coroutine; each cell pick is checked against the generated solution. One modal window
 * serves every dialog: Popup stores a code in the static PopupInt and PopupButtonPress reads it,
 * so a button's meaning depends on the last Popup call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExaGames.SudokuGenerator;
using System;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Collects scaled frame time; each time it reaches one second, Update adds one to the
    /// persistent "TimePlayed" counter and starts again from zero.
    /// </summary>
    private float TimePlayed;
    /// <summary>
    /// Puts the screen into its idle state before any game. Help is written off in PlayerPrefs
    /// here, so help does not carry over from one launch to the next.
    /// </summary>
    void Start()
    {
        NumberSelect.SetActive(false);
        VictoryObject.SetActive(false);
        BottomNumberButtonsAll.SetActive(false);
        PictureCollectionObject.SetActive(false);
        HelpEnabledForGame = false;
        PopupWindow.SetActive(false);
        for (int i = 0; i < 9; i++)
        {
            BottomNumberButtonsX[i].SetActive(false);
        }
        CheckAndSetNoAds();
        PlayerPrefs.SetInt("HelpHighlights", 0);
        HelpHighlights.SetActive(false);
        HelpHighlightsButtonText.text = "Help\nDisabled";
        HelpHighlightsButtonText.color = Color.red;

        // Indexed by digit 1 to 9, holding how many cells currently show that digit; slot 0 is
        // never incremented by MarkUsedNumbers. OnNewGameButtonPressed zeroes it again for each
        // game.
        Numbers = new int[10];
        Numbers[0] = 0;
        Numbers[1] = 0;
        Numbers[2] = 0;
        Numbers[3] = 0;
        Numbers[4] = 0;
        Numbers[5] = 0;
        Numbers[6] = 0;
        Numbers[7] = 0;
        Numbers[8] = 0;
        Numbers[9] = 0;
        // Each grid is indexed [row][column], with R1/HR1/Row1 as row 0. These grids must exist
        // before any cell method runs, since every board method indexes them.
        FieldsBackground = new[]
        {
            R1, R2, R3, R4, R5, R6, R7, R8, R9
        };
        FieldsHighlight = new[]
        {
            HR1, HR2, HR3, HR4, HR5, HR6, HR7, HR8, HR9
        };
        fields = new[]
        {
            Row1, Row2, Row3, Row4, Row5, Row6, Row7, Row8, Row9
        };
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // Each input field needs a child named "Highlight"; Transform.Find returns null
                // when it is missing, and the SetActive call would then throw.
                fields[i][j].transform.Find("Highlight").gameObject.SetActive(false);
                FieldsHighlight[i][j].SetActive(false);
            }
        }

        SetPicturesUnlockedAchievements();
        SetGamesCompletedAchievements();

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as showing
        // ads.
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            Admob.Instance.ShowBannerAd();
        }
        GPServices.Instance.ConnectGooglePlayServices();
    }
    /// <summary>
    /// Popup codes used below: 1 quit, 2 load saved data, 3 data already current, 4 game over, 5
    /// choose difficulty, 6 watch an ad for help, 7 progress message. The field is static, so every
    /// instance shares it.
    /// </summary>
    public static int PopupInt = 0;

    public GameObject PopupWindow;
    public Text PopupText;
    public GameObject PopupButtonCenter;
    public Text PopupButtonCenterText;
    public GameObject PopupButtonLeft;
    public Text PopupButtonLeftText;
    public GameObject PopupButtonRight;
    public Text PopupButtonRightText;
    public GameObject PopupDifficultyButtons;
    private bool TimeToSaveGame;
    /// <summary>
    /// Public flag polled in Update. Popup(3) clears it, so setting it true shows that popup once.
    /// </summary>
    public bool OpenLoadSaveStateNotNeededPopUp;
    public bool SavedDataCurrent;
    /// <summary>
    /// CheckingTimer is shared by the sign-in wait and the save-read wait. Each is reset to 0 just
    /// before its flag is raised.
    /// </summary>
    private bool CheckingGoogleConnection;
    private float CheckingTimer;
    private bool CheckingSaveState;
    /// <summary>
    /// Public, so other code can set it. Update waits for it to become true and then shows
    /// Popup(3). The load path clears it before asking for the save.
    /// </summary>
    public bool SaveStateChecked;
    public void Update()
    {
        // BannerLoaded latches the load request to once. CheckAndSetNoAds clears it when it hides
        // the banner.
        if (!BannerLoaded && PlayerPrefs.GetInt("NoAds") != 1)
        {
            Admob.Instance.LoadAd();
            BannerLoaded = true;
        }
        MistakesRemainingText.text = "Mistakes Remaining: " + MistakesRemainingInt;
        // NumberCompleted reaches 81 once every cell holds its solution digit, counting both the
        // revealed cells and correct picks. VictoryComplete stops this block from running again
        // after the countdown ends.
        if (NumberCompleted >= 81 && !VictoryComplete)
        {
            // Guarded by the victory object's own active state, so the completion counter, the
            // achievement checks and the picture unlock happen only on the first frame of a win.
            if (!VictoryObject.activeSelf)
            {
                CompletedBackground();
                PlayerPrefs.SetInt("GamesCompleted", PlayerPrefs.GetInt("GamesCompleted") + 1);
                SetGamesCompletedAchievements();
                SetPicturesUnlockedAchievements();
                VictoryObject.SetActive(true);
                Victory = true;
                GameInProgress = false;
            }
            // Time.deltaTime is scaled, so any popup that sets timeScale to 0 freezes this
            // countdown. With the default of 5, the banner stays up for five unpaused seconds.
            VictoryTimer -= Time.deltaTime;
            if (VictoryTimer <= 0)
            {
                VictoryObject.SetActive(false);
                StartGameButton.SetActive(true);
                BottomNumberButtonsAll.SetActive(false);

                SeePictureBoxes.SetActive(false);
                SeePictureBoxesBackground.SetActive(false);
                for (int i = 0; i < 4; i++)
                {
                    SeePictureLines[i].SetActive(false);
                }
                VictoryComplete = true;
                HelpEnabledForGame = false;
                PlayerPrefs.SetInt("HelpHighlights", 0);
                HelpHighlights.SetActive(false);
                HelpHighlightsButtonText.text = "Help\nDisabled";
                HelpHighlightsButtonText.color = Color.red;
                GPServices.Instance.OpenSave(true);
            }
        }
        // GetKey stays true on every frame the key is held, so Popup(1) is called again each frame
        // until it is released.
        if (Input.GetKey(KeyCode.Escape))
        {
            Popup(1);
        }
        
        // Scaled time stops while a popup has timeScale at 0, so paused time is not counted as
        // played.
        TimePlayed = TimePlayed + Time.deltaTime;
        // Any overshoot is dropped. For example, 0.98 plus a 0.05 frame gives 1.03, which adds 1
        // to the stored counter and resets TimePlayed to 0, losing the 0.03. The same tick
        // re-reads NoAds, so a purchase takes effect within about a second.
        if(TimePlayed >= 1)
        {
            PlayerPrefs.SetInt("TimePlayed", PlayerPrefs.GetInt("TimePlayed") + 1);
            TimePlayed = 0;
            CheckAndSetNoAds();
        }
        // Popup(7) leaves timeScale at 1, which is needed here because the timer advances on
        // scaled delta time. One dot is added per elapsed second. For example, CheckingTimer 3.4
        // falls into the "< 4" branch and shows three dots. At 15 seconds without sign-in, the
        // wait ends with a failure message.
        if(CheckingGoogleConnection)
        {
            CheckingTimer = CheckingTimer + Time.deltaTime;
            if (!Social.localUser.authenticated)
            {
                if (CheckingTimer < 1)
                {
                    PopupText.text = "Trying to connect to Google\n";
                }
                else if (CheckingTimer < 2)
                {
                    PopupText.text = "Trying to connect to Google\n.";
                }
                else if (CheckingTimer < 3)
                {
                    PopupText.text = "Trying to connect to Google\n..";
                }
                else if (CheckingTimer < 4)
                {
                    PopupText.text = "Trying to connect to Google\n...";
                }
                else if (CheckingTimer < 5)
                {
                    PopupText.text = "Trying to connect to Google\n....";
                }
                else if (CheckingTimer < 6)
                {
                    PopupText.text = "Trying to connect to Google\n.....";
                }
                else if (CheckingTimer < 7)
                {
                    PopupText.text = "Trying to connect to Google\n......";
                }
                else if (CheckingTimer < 8)
                {
                    PopupText.text = "Trying to connect to Google\n.......";
                }
                else if (CheckingTimer < 9)
                {
                    PopupText.text = "Trying to connect to Google\n........";
                }
                else if (CheckingTimer < 10)
                {
                    PopupText.text = "Trying to connect to Google\n.........";
                }
                else if (CheckingTimer < 11)
                {
                    PopupText.text = "Trying to connect to Google\n..........";
                }
                else if (CheckingTimer < 12)
                {
                    PopupText.text = "Trying to connect to Google\n...........";
                }
                else if (CheckingTimer < 13)
                {
                    PopupText.text = "Trying to connect to Google\n............";
                }
                else if (CheckingTimer < 14)
                {
                    PopupText.text = "Trying to connect to Google\n.............";
                }
                else if (CheckingTimer < 15)
                {
                    PopupText.text = "Trying to connect to Google\n..............";
                }
                else
                {
                    PopupText.text = "Connecting to Google Failed";
                    PopupButtonCenter.SetActive(true);
                    PopupButtonCenterText.text = "OK";
                    CheckingGoogleConnection = false;
                }
            }
            else
            {
                // On success the user's earlier action is not repeated; the message asks them to
                // press it again.
                PopupText.text = "Successfully Connected To Google.\nPlease try your action again.";
                PopupButtonCenter.SetActive(true);
                PopupButtonCenterText.text = "OK";
                CheckingGoogleConnection = false;
            }
        }
        // Unlike the sign-in wait, this one has no time limit. The dots cycle from none to five,
        // the timer resets at 6 seconds, and waiting continues until SaveStateChecked turns true.
        if(CheckingSaveState)
        {
            CheckingTimer = CheckingTimer + Time.deltaTime;
            if (!SaveStateChecked)
            {
                if (CheckingTimer < 1)
                {
                    PopupText.text = "Reading Save State Data\n";
                }
                else if (CheckingTimer < 2)
                {
                    PopupText.text = "Reading Save State Data\n.";
                }
                else if (CheckingTimer < 3)
                {
                    PopupText.text = "Reading Save State Data\n..";
                }
                else if (CheckingTimer < 4)
                {
                    PopupText.text = "Reading Save State Data\n...";
                }
                else if (CheckingTimer < 5)
                {
                    PopupText.text = "Reading Save State Data\n....";
                }
                else if (CheckingTimer < 6)
                {
                    PopupText.text = "Reading Save State Data\n.....";
                }
                else
                {
                    CheckingTimer = 0;
                }
            }
            else
            {
                CheckingSaveState = false;
                Popup(3);
            }
        }
        // Polled every frame, but Popup(3) clears the flag, so the popup opens only once per
        // request.
        if (OpenLoadSaveStateNotNeededPopUp)
        {
            Popup(3);
        }
        // The help toggle is shown only while a game is running. Victory, game over and the idle
        // screen all clear GameInProgress.
        if (GameInProgress)
        {
            if(!HelpHighlightsButtonObject.activeSelf)
            {
                HelpHighlightsButtonObject.SetActive(true);
            }
        }
        else
        {
            if (HelpHighlightsButtonObject.activeSelf)
            {
                HelpHighlightsButtonObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the shared window and then sets it up for the given code. Setting timeScale to 0
    /// pauses scaled-time logic, including the victory countdown and countTime's WaitForSeconds.
    /// Code 7 sets it back to 1 so the progress text in Update can advance. Unknown codes leave an
    /// empty window open and log an error.
    /// </summary>
    public void Popup(int popupint)
    {
        Time.timeScale = 0;
        PopupInt = popupint;
        PopupWindow.SetActive(true);
        PopupText.text = string.Empty;
        PopupButtonCenter.SetActive(false);
        PopupButtonLeft.SetActive(false);
        PopupButtonRight.SetActive(false);
        PopupDifficultyButtons.SetActive(false);
        if (PopupInt == 1)
        {
            PopupText.text = "Are you sure you want to quit?";
            PopupButtonLeft.SetActive(true);
            PopupButtonLeftText.text = "Yes";
            PopupButtonRight.SetActive(true);
            PopupButtonRightText.text = "No";
            // The quit prompt also makes the same OpenSave(true) call that Update makes after a
            // victory.
            GPServices.Instance.OpenSave(true);
        }
        else if(PopupInt == 2)
        {
            PopupText.text = "Load Saved Data?";
            PopupButtonLeft.SetActive(true);
            PopupButtonLeftText.text = "Yes";
            PopupButtonRight.SetActive(true);
            PopupButtonRightText.text = "No";
        }
        else if (PopupInt == 3)
        {
            // Cleared first so that Update's per-frame poll does not reopen this popup on every
            // frame.
            OpenLoadSaveStateNotNeededPopUp = false;
            PopupText.text = "Most current data recorded for the account is already loaded.";
            PopupButtonCenter.SetActive(true);
            PopupButtonCenterText.text = "Continue";
        }
        else if (PopupInt == 4)
        {
            // Clearing GameInProgress makes Update hide the help toggle while the game-over popup
            // is up.
            GameInProgress = false;
            if (PlayerPrefs.GetInt("NoAds") == 0)
            {
                PopupText.text = "<b>Game Over!</b>\nWatch an Ad to Continue?";
                // RewardedReady records which ad placement was ready, so PopupButtonPress and
                // AdButton play the matching one. If neither placement is ready, the left button
                // stays hidden and only "New Game" is offered.
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    PopupButtonLeft.SetActive(true);
                    PopupButtonLeftText.text = "Watch Ad";
                    RewardedReady = true;
                }
                else if (Advertisement.IsReady("video"))
                {
                    PopupButtonLeft.SetActive(true);
                    PopupButtonLeftText.text = "Watch Ad";
                    RewardedReady = false;
                }
            }
            else if (PlayerPrefs.GetInt("NoAds") == 1)
            {
                PopupText.text = "<b>Game Over!</b>\nContinue?";
                PopupButtonLeft.SetActive(true);
                PopupButtonLeftText.text = "Continue";
            }
            else
            {
                Debug.LogError("SSS - Popup(4): PlayerPrefs.GetInt(NoAds)=" + PlayerPrefs.GetInt("NoAds") + " Not assigned properly.");
            }
            PopupButtonRight.SetActive(true);
            PopupButtonRightText.text = "New Game";
        }
        else if (PopupInt == 5)
        {
            PopupText.text = "Select Difficulty";
            PopupDifficultyButtons.SetActive(true);
        }
        else if (PopupInt == 6)
        {
            PopupText.text = "Watch an Ad to Enable Help for this game?";
            // Uses the same placement check as the game-over popup, so with no ad ready the player
            // can only decline.
            if (Advertisement.IsReady("rewardedVideo"))
            {
                PopupButtonLeft.SetActive(true);
                PopupButtonLeftText.text = "Yes";
                RewardedReady = true;
            }
            else if (Advertisement.IsReady("video"))
            {
                PopupButtonLeft.SetActive(true);
                PopupButtonLeftText.text = "Yes";
                RewardedReady = false;
            }
            PopupButtonRight.SetActive(true);
            PopupButtonRightText.text = "No";
        }
        else if (PopupInt == 7)
        {
            Time.timeScale = 1;
        }
        else
        {
            Debug.LogError("SSS - Popup: PopupInt(" + PopupInt + ") not assigned properly");
        }
    }

    /// <summary>
    /// Button codes are 1 for left, 2 for right, 0 for center and 3 to 5 for the difficulty
    /// buttons. What each one does depends on the PopupInt left by the last Popup call.
    /// </summary>
    public void PopupButtonPress(int popupbuttonpress)
    {
        if (PopupInt == 1)
        {
            if (popupbuttonpress == 1)
            {
                Time.timeScale = 1;
                Application.Quit();
            }
            else if (popupbuttonpress == 2)
            {
                //close popup window
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            PopupClose();
        }
        else if (PopupInt == 2)
        {
            if (popupbuttonpress == 1)
            {
                // When not signed in, this starts sign-in and turns the same window into the
                // progress popup 7. Update then shows the dots and a success or failure message.
                if (!Social.localUser.authenticated)
                {
                    GPServices.Instance.SignIn();
                    CheckingTimer = 0;
                    CheckingGoogleConnection = true;
                    Popup(7);
                }
                else
                {
                    // The flags are set before OpenSave(false) is called, so a completion reported
                    // during that call is not overwritten afterwards. Update then waits on
                    // SaveStateChecked.
                    CheckingTimer = 0;
                    CheckingSaveState = true;
                    SaveStateChecked = false;
                    Popup(7);
                    GPServices.Instance.OpenSave(false);
                }

            }
            else if (popupbuttonpress == 2)
            {
                //close popup window
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            // After "Yes", the window now holds popup 7, so closing it here would hide the
            // progress message.
            if (popupbuttonpress != 1)
            {
                PopupClose();
            }
        }
        else if (PopupInt == 3)
        {
            if (popupbuttonpress == 0)
            {
                //close popup window
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            PopupClose();
        }
        else if (PopupInt == 4)
        {
            if (popupbuttonpress == 1)
            {
                if (PlayerPrefs.GetInt("NoAds") == 0)
                {
                    if (RewardedReady)
                    {
                        AdManager.Instance.ShowRewardedAd();
                    }
                    else
                    {
                        AdManager.Instance.ShowVideoAd();
                    }
                }
                else if (PlayerPrefs.GetInt("NoAds") == 1)
                {
                    UsedContinue = true;
                }
                else
                {
                    Debug.LogError("SSS - PopupButtonPress(4): PlayerPrefs.GetInt(NoAds)=" + PlayerPrefs.GetInt("NoAds") + " Not assigned properly.");
                }
                // A continue is granted whether or not an ad is played; UsedContinue adds 60
                // seconds to the game timer, and clearing GameOver lets cells be picked again.
                UsedContinue = true;
                GameInProgress = true;
                GameOver = false;
            }
            else if (popupbuttonpress == 2)
            {
                OnNewGameButtonPressed();
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            // "New Game" is not closed here because OnNewGameButtonPressed ends by opening the
            // difficulty popup in this same window.
            if (popupbuttonpress != 2)
            {
                PopupClose();
            }
        }
        else if (PopupInt == 5)
        {
            // ModeNumber must be set before GiveStartingNumbers, which reads it. Buttons 3, 4 and
            // 5 map to modes 1, 2 and 3. The coroutine is started by name because the
            // StopCoroutine("countTime") calls elsewhere can only stop a coroutine started by its
            // string name.
            if (popupbuttonpress == 3)
            {
                ModeNumber = 1;
                GiveStartingNumbers();
                StartCoroutine("countTime");
                PopupClose();
            }
            else if (popupbuttonpress == 4)
            {
                ModeNumber = 2;
                GiveStartingNumbers();
                StartCoroutine("countTime");
                PopupClose();
            }
            else if (popupbuttonpress == 5)
            {
                ModeNumber = 3;
                GiveStartingNumbers();
                StartCoroutine("countTime");
                PopupClose();
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            PopupClose();
        }
        else if (PopupInt == 6)
        {
            // Help is switched on as soon as the ad is requested; this code does not wait for the
            // ad's outcome.
            if (popupbuttonpress == 1)
            {
                if (RewardedReady)
                {
                    AdManager.Instance.ShowRewardedAdHelp();
                }
                else
                {
                    AdManager.Instance.ShowVideoAdHelp();
                }
                PlayerPrefs.SetInt("HelpHighlights", 1);
                HelpHighlights.SetActive(true);
                HelpHighlightsButtonText.text = "Help\nEnabled";
                HelpHighlightsButtonText.color = Color.green;
            }
            else if (popupbuttonpress == 2)
            {
                //close popup window
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
            PopupClose();
        }
        else if (PopupInt == 7)
        {
            // Popup 7 shows its center button only once the sign-in wait ends, by success or by
            // the 15-second limit. Until then the window cannot be dismissed from here.
            if (popupbuttonpress == 0)
            {
                //close popup window
                PopupClose();
            }
            else
            {
                Debug.LogError("SSS - PopupButtonPress: popupbuttonpress(" + popupbuttonpress + ") not assigned properly");
            }
        }
        else
        {
            Debug.LogError("SSS - PopupButtonPress: PopupInt(" + PopupInt + ") not assigned properly");
        }
    }
    /// <summary>
    /// Undoes the pause that Popup applies by setting timeScale to 0.
    /// </summary>
    private void PopupClose()
    {
        Time.timeScale = 1;
        PopupWindow.SetActive(false);
    }
    public void NoAdsButton()
    {
        IAPManager.Instance.BuyProduct01();
    }
    public GameObject NoAdsButtons;
    bool BannerLoaded;
    /// <summary>
    /// NoAds 1 hides the purchase buttons and any loaded banner; 0 shows the purchase buttons.
    /// Called at Start and on each one-second tick in Update.
    /// </summary>
    public void CheckAndSetNoAds()
    {
        if(PlayerPrefs.GetInt("NoAds") == 1)//Remove Ads
        {
            if(NoAdsButtons.activeSelf)
            {
                NoAdsButtons.SetActive(false);
            }
            if (BannerLoaded)
            {
                Admob.Instance.HideBannerAd();
                BannerLoaded = false;
            }
        }
        else if(PlayerPrefs.GetInt("NoAds") == 0)//Show Ads
        {
            NoAdsButtons.SetActive(true);
        }
        else
        {
            Debug.LogError("SSS - CheckAndSetNoAds: PlayerPrefs.GetInt(NoAds)=" + PlayerPrefs.GetInt("NoAds") + " Not assigned properly.");
        }
    }
    /// <summary>
    /// Cleared at Start and on every new game. While it is true, or when NoAds is 1, the help
    /// toggle turns on without asking for an ad.
    /// </summary>
    public static bool HelpEnabledForGame;
    private bool GameInProgress;
    /// <summary>
    /// Switches help on or off. Turning it off never needs an ad; turning it on without permission
    /// opens popup 6 instead.
    /// </summary>
    public void HelpHighlightsButton()
    {
        if (PlayerPrefs.GetInt("HelpHighlights") == 0)//Currently Disabled
        {
            if (HelpEnabledForGame || PlayerPrefs.GetInt("NoAds") == 1)
            {
                PlayerPrefs.SetInt("HelpHighlights", 1);
                HelpHighlights.SetActive(true);
                HelpHighlightsButtonText.text = "Help\nEnabled";
                HelpHighlightsButtonText.color = Color.green;
            }
            else
            {
                Popup(6);
            }
        }
        else
        {
            PlayerPrefs.SetInt("HelpHighlights", 0);
            HelpHighlights.SetActive(false);
            HelpHighlightsButtonText.text = "Help\nDisabled";
            HelpHighlightsButtonText.color = Color.red;
        }
    }
    public GameObject SeePictureBoxes;
    public GameObject SeePictureBoxesBackground;
    public GameObject[] SeePictureLines;
    public GameObject HelpHighlights;
    public Text HelpHighlightsButtonText;
    public GameObject HelpHighlightsButtonObject;
    public GameObject NumberSelect;
    /// <summary>
    /// The row and column of the cell last pressed on the board. BoardButtons sets them and
    /// NumberSelectButton uses them.
    /// </summary>
    private int TempNumberR;
    private int TempNumberC;
    public GameObject[] Buttons;
    public Sprite[] Images;
    public Image Background;

    public Text MistakesRemainingText;
    /// <summary>
    /// Set to 2 for each game. A wrong pick at 0 ends the game, so the third wrong pick is fatal. A
    /// continue leaves it at 0, so the next wrong pick ends the game again.
    /// </summary>
    public static int MistakesRemainingInt;
    /// <summary>
    /// While true, BoardButtons will not open the number picker.
    /// </summary>
    public static bool GameOver;

    public GameObject VictoryObject;
    private bool VictoryComplete;
    private bool Victory;
    /// <summary>
    /// Counts cells holding their solution digit, both revealed and correctly picked; 81 triggers
    /// victory in Update.
    /// </summary>
    private int NumberCompleted;

    private bool RewardedReady;

    public GameObject BottomNumberButtonsAll;
    public GameObject StartGameButton;
    public GameObject[] BottomNumberButtons;
    public GameObject[] BottomNumberButtonsX;

    private int[] Numbers;

    public GameObject Instructions;
    public GameObject PictureCollectionObject;
    private int PictureCollectionPage;
    public Image[] PictureCollectionPageImages;
    public GameObject PictureCollectionArrowRight;
    public GameObject PictureCollectionArrowLeft;
    public GameObject[] PictureCollectionLocks;
    public Text PictureCollectionPageText;

    /// <summary>
    /// A one-shot request: OnNewGameButtonPressed uses PictureCollectionSetBackgroundNumber as the
    /// background instead of a random picture, then clears the flag.
    /// </summary>
    private bool PictureCollectionSetBackground;
    private int PictureCollectionSetBackgroundNumber;


    /// <summary>
    /// GivenNumbers[row, column] is 1 for cells revealed at the start. Box holds the number of
    /// cells to reveal in each 3x3 block, indexed 3 × block row + block column.
    /// </summary>
    private int[,] GivenNumbers;
    private int[] Box;
    /// <summary>
    /// Difficulty from 1 to 3. It chooses both the reveal counts and the leaderboard that receives
    /// the time.
    /// </summary>
    private int ModeNumber;

    /// <summary>
    /// Each use adds 60 seconds to the running time in countTime, which then clears the flag.
    /// </summary>
    private bool UsedContinue;

    /// <summary>
    /// Counts unlocked pictures over keys Image00 to Image155, 156 keys in all. Indices below 10
    /// are zero-padded, so 7 becomes "Image07", 42 becomes "Image42" and 155 becomes "Image155".
    /// The count is stored as "PicturesUnlocked", and every threshold reached fires its achievement
    /// call. For example, 30 unlocks pass 1, 5, 10 and 25, which fires Achievement08 to
    /// Achievement11.
    /// </summary>
    public void SetPicturesUnlockedAchievements()
    {
        int j = 0;
        string achievementtofind = "Image0" + j;
        int num = 0;
        for (int i = 0; i <= 155; i++)
        {
            if(PlayerPrefs.GetInt(achievementtofind) == 1)
            {
                num++;
            }
            j++;
            if (j < 10)
            {
                achievementtofind = "Image0" + j;
            }
            else
            {
                achievementtofind = "Image" + j;
            }
        }
        PlayerPrefs.SetInt("PicturesUnlocked", num);
        if(PlayerPrefs.GetInt("PicturesUnlocked") >= 1)
        {
            GPServices.Instance.Achievement08Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 5)
        {
            GPServices.Instance.Achievement09Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 10)
        {
            GPServices.Instance.Achievement10Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 25)
        {
            GPServices.Instance.Achievement11Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 50)
        {
            GPServices.Instance.Achievement12Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 75)
        {
            GPServices.Instance.Achievement13Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 100)
        {
            GPServices.Instance.Achievement14Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 125)
        {
            GPServices.Instance.Achievement15Void();
        }
        if (PlayerPrefs.GetInt("PicturesUnlocked") >= 156)
        {
            GPServices.Instance.Achievement16Void();
        }
    }

    /// <summary>
    /// Fires every achievement whose completion threshold has been reached. For example, 12 games
    /// completed passes 1, 5 and 10 and calls Achievement01 to Achievement03. Start and each
    /// victory both re-run it.
    /// </summary>
    public void SetGamesCompletedAchievements()
    {
        if (PlayerPrefs.GetInt("GamesCompleted") >= 1)
        {
            GPServices.Instance.Achievement01Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 5)
        {
            GPServices.Instance.Achievement02Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 10)
        {
            GPServices.Instance.Achievement03Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 20)
        {
            GPServices.Instance.Achievement04Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 50)
        {
            GPServices.Instance.Achievement05Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 75)
        {
            GPServices.Instance.Achievement06Void();
        }
        if (PlayerPrefs.GetInt("GamesCompleted") >= 100)
        {
            GPServices.Instance.Achievement07Void();
        }
    }
    /// <summary>
    /// Marks the current background picture as unlocked, using the same zero-padded key scheme as
    /// SetPicturesUnlockedAchievements. The index comes from the sprite's position in Images; a
    /// sprite not found there gives -1 and the key "Image0-1".
    /// </summary>
    public void CompletedBackground()
    {
        int i = Array.IndexOf(Images, Background.sprite);
        string achievementtofind = string.Empty;
        if (i < 10)
        {
            achievementtofind = "Image0" + i;
        }
        else
        {
            achievementtofind = "Image" + i;
        }
        if(PlayerPrefs.GetInt(achievementtofind) != 1)
        {
            PlayerPrefs.SetInt(achievementtofind, 1);
        }
    }
    /// <summary>
    /// Toggles the gallery. Opening it always starts on page 1.
    /// </summary>
    public void ButtonPictureCollection()
    {
        if(PictureCollectionObject.activeSelf)
        {
            PictureCollectionObject.SetActive(false);
        }
        else
        {
            PictureCollectionObject.SetActive(true);
            PictureCollectionPage = 1;
            PictureCollectionSetPage();
        }
    }
    /// <summary>
    /// Page p shows Images indices from 12 × (p − 1) to 12 × (p − 1) + 11. For example, page 3
    /// shows 24 to 35. Thirteen pages of 12 cover all 156 pictures. Page values outside 1 to 13
    /// change nothing, and the arrow buttons hide at each end, so paging cannot reach them.
    /// </summary>
    private void PictureCollectionSetPage()
    {
        if (PictureCollectionPage == 1)
        {
            SetPictureCollectionImages(0, 11);
        }
        else if (PictureCollectionPage == 2)
        {
            SetPictureCollectionImages(12, 23);
        }
        else if (PictureCollectionPage == 3)
        {
            SetPictureCollectionImages(24, 35);
        }
        else if (PictureCollectionPage == 4)
        {
            SetPictureCollectionImages(36, 47);
        }
        else if (PictureCollectionPage == 5)
        {
            SetPictureCollectionImages(48, 59);
        }
        else if (PictureCollectionPage == 6)
        {
            SetPictureCollectionImages(60, 71);
        }
        else if (PictureCollectionPage == 7)
        {
            SetPictureCollectionImages(72, 83);
        }
        else if (PictureCollectionPage == 8)
        {
            SetPictureCollectionImages(84, 95);
        }
        else if (PictureCollectionPage == 9)
        {
            SetPictureCollectionImages(96, 107);
        }
        else if (PictureCollectionPage == 10)
        {
            SetPictureCollectionImages(108, 119);
        }
        else if (PictureCollectionPage == 11)
        {
            SetPictureCollectionImages(120, 131);
        }
        else if (PictureCollectionPage == 12)
        {
            SetPictureCollectionImages(132, 143);
        }
        else if (PictureCollectionPage == 13)
        {
            SetPictureCollectionImages(144, 155);
        }
    }
    /// <summary>
    /// Fills the gallery slots in order from the given inclusive range, which is 12 entries for
    /// every page above. This needs at least that many page images and locks. A slot's lock is
    /// shown unless its "ImageNN" key is 1. The arrows then follow the page: no left arrow on page
    /// 1 and no right arrow on page 13.
    /// </summary>
    private void SetPictureCollectionImages(int start, int last)
    {
        int pageslot = 0;
        for (int i = start; i <= last; i++)
        {
            PictureCollectionPageImages[pageslot].sprite = Images[i];
            string achievementtofind = string.Empty;
            if (i < 10)
            {
                achievementtofind = "Image0" + i;
            }
            else
            {
                achievementtofind = "Image" + i;
            }
            if (PlayerPrefs.GetInt(achievementtofind) == 1)
            {
                PictureCollectionLocks[pageslot].SetActive(false);
            }
            else
            {
                PictureCollectionLocks[pageslot].SetActive(true);
            }
            pageslot++;
        }
        if (PictureCollectionPage == 1)
        {
            PictureCollectionArrowRight.SetActive(true);
            PictureCollectionArrowLeft.SetActive(false);
        }
        else if (PictureCollectionPage == 13)
        {
            PictureCollectionArrowLeft.SetActive(true);
            PictureCollectionArrowRight.SetActive(false);
        }
        else
        {
            PictureCollectionArrowRight.SetActive(true);
            PictureCollectionArrowLeft.SetActive(true);
        }
        PictureCollectionPageText.text = "Page " + PictureCollectionPage;
    }
    public void PictureCollectionRight()
    {
        PictureCollectionPage++;
        PictureCollectionSetPage();
    }
    public void PictureCollectionLeft()
    {
        PictureCollectionPage--;
        PictureCollectionSetPage();
    }

    /// <summary>
    /// Looks up the chosen slot's sprite in Images to get an index that survives the game reset,
    /// then starts a new game that will use it as the background.
    /// </summary>
    public void PictureCollectionStartGame(int picturenumber)
    {
        PictureCollectionSetBackgroundNumber = Array.IndexOf(Images, PictureCollectionPageImages[picturenumber].sprite);
        PictureCollectionSetBackground = true;
        PictureCollectionObject.SetActive(false);
        OnNewGameButtonPressed();
    }

    /// <summary>
    /// Resets all per-game state and the board, picks a background, generates a new puzzle, and
    /// opens the difficulty popup. Starting cells are not revealed and the timer does not start
    /// until a difficulty is chosen in PopupButtonPress. NumberCompleted is zeroed here and rebuilt
    /// as cells are revealed.
    /// </summary>
    public void OnNewGameButtonPressed()
    {
        SeePictureBoxes.SetActive(true);
        SeePictureBoxesBackground.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            SeePictureLines[i].SetActive(true);
        }
        PictureCollectionObject.SetActive(false);
        Instructions.SetActive(false);
        Time.timeScale = 1;
        MistakesRemainingInt = 2;
        NumberCompleted = 0;
        VictoryTimer = 5;
        VictoryComplete = false;
        Victory = false;
        GameOver = false;
        GameInProgress = true;
        HelpEnabledForGame = false;
        PlayerPrefs.SetInt("HelpHighlights", 0);
        HelpHighlights.SetActive(false);
        HelpHighlightsButtonText.text = "Help\nDisabled";
        HelpHighlightsButtonText.color = Color.red;
        BottomNumberButtonsAll.SetActive(true);
        StartGameButton.SetActive(false);
        Numbers[0] = 0;
        Numbers[1] = 0;
        Numbers[2] = 0;
        Numbers[3] = 0;
        Numbers[4] = 0;
        Numbers[5] = 0;
        Numbers[6] = 0;
        Numbers[7] = 0;
        Numbers[8] = 0;
        Numbers[9] = 0;
        for (int i = 0; i < 9; i++)
        {
            BottomNumberButtonsX[i].SetActive(false);
        }

        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                fields[i][j].text = string.Empty;
                fields[i][j].interactable = true;
                fields[i][j].textComponent.color = NormalColor;
                // Re-enables each cell's parent Button. Revealed and solved cells disable it so
                // they cannot be picked.
                fields[i][j].transform.parent.GetComponent<Button>().enabled = true;
                Image tempImage = FieldsBackground[i][j].GetComponent<Image>();
                Color tempColor = tempImage.color;
                // Full alpha marks an open cell; revealed and solved cells are dimmed to 0.2.
                tempColor.a = 1f;
                tempImage.color = tempColor;
            }
        }

        if (!PictureCollectionSetBackground)
        {
            // The integer Range excludes its maximum, so this picks an index from 0 to 155.
            int randomimage = UnityEngine.Random.Range(0, 156);
            Background.sprite = Images[randomimage];
        }
        else
        {
            Background.sprite = Images[PictureCollectionSetBackgroundNumber];
            PictureCollectionSetBackground = false;
        }

        Background.color = Color.white;
        // Stops the previous game's timer; a fresh one starts once a difficulty is picked.
        StopCoroutine("countTime");
        sudokuBoard = new SudokuBoard();
        puzzle = sudokuBoard.GetPuzzle();
        OnClearButtonPressed();
        Popup(5);
    }
    /// <summary>
    /// Clears and unlocks every cell whose puzzle entry is positive, resetting it to the normal
    /// color. Needs puzzle set, which OnNewGameButtonPressed does first.
    /// </summary>
    public void OnClearButtonPressed()
    {
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (puzzle[i, j] > 0)
                {
                    fields[i][j].text = String.Empty;
                    fields[i][j].interactable = true;
                    fields[i][j].textComponent.color = NormalColor;
                }
            }
        }
    }
    /// <summary>
    /// Decides how many cells each 3x3 block reveals, then reveals them. Each loop retries random
    /// block indices until it finds one still at 0, so all nine blocks get exactly one count. Mode
    /// 1 reveals 7 + 4 × 5 + 4 × 3 = 39 cells, mode 2 reveals 5 + 2 × 4 + 4 × 3 + 2 × 2 = 29, and
    /// mode 3 reveals 2 × 4 + 4 × 3 + 3 × 2 = 26. Any other ModeNumber leaves every count at 0 and
    /// reveals nothing.
    /// </summary>
    private void GiveStartingNumbers()
    {
        GivenNumbers = new int[9, 9];
        Box = new int[9];
        if (ModeNumber == 1)
        {
            int a = 0;
            while (a < 1)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 7;
                    a++;
                }
            }
            int b = 0;
            while (b < 4)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 5;
                    b++;
                }
            }
            int c = 0;
            while (c < 4)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 3;
                    c++;
                }
            }
        }
        if (ModeNumber == 2)
        {
            int a = 0;
            while (a < 1)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 5;
                    a++;
                }
            }
            int b = 0;
            while (b < 2)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 4;
                    b++;
                }
            }
            int c = 0;
            while (c < 4)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 3;
                    c++;
                }
            }
            int d = 0;
            while (d < 2)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 2;
                    d++;
                }
            }
        }
        if (ModeNumber == 3)
        {
            int a = 0;
            while (a < 2)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 4;
                    a++;
                }
            }
            int b = 0;
            while (b < 4)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 3;
                    b++;
                }
            }
            int c = 0;
            while (c < 3)
            {
                int i = UnityEngine.Random.Range(0, 9);
                if (Box[i] == 0)
                {
                    Box[i] = 2;
                    c++;
                }
            }
        }
        // SetBox takes the column range first, then the row range. Box[0] to Box[2] are therefore
        // the top band of blocks, from left to right.
        SetBox(0, 2, 0, 2, Box[0]);
        SetBox(3, 5, 0, 2, Box[1]);
        SetBox(6, 8, 0, 2, Box[2]);

        SetBox(0, 2, 3, 5, Box[3]);
        SetBox(3, 5, 3, 5, Box[4]);
        SetBox(6, 8, 3, 5, Box[5]);

        SetBox(0, 2, 6, 8, Box[6]);
        SetBox(3, 5, 6, 8, Box[7]);
        SetBox(6, 8, 6, 8, Box[8]);
    }
    /// <summary>
    /// Moves a cursor through the block in reading order, wrapping from the bottom-right cell back
    /// to the top-left. It skips cells already revealed and reveals an open cell on a coin flip,
    /// since Range(0, 2) yields 0 or 1. It may pass over the block several times, and it ends only
    /// if numbersinbox is at most 9, the block's cell count. The largest count used here is 7.
    /// </summary>
    private void SetBox(int firstposC, int lastposC, int firstposR, int lastposR, int numbersinbox)
    {
        int tempC = firstposC;
        int tempR = firstposR;
        int a = 0;
        while (a < numbersinbox)
        {
            int i = UnityEngine.Random.Range(0, 2);
            if (GivenNumbers[tempR, tempC] != 0)
            {
                if (tempC < lastposC)
                {
                    tempC++;
                }
                else if (tempC == lastposC && tempR < lastposR)
                {
                    tempC = firstposC;
                    tempR++;
                }
                else if (tempC == lastposC && tempR == lastposR)
                {
                    tempC = firstposC;
                    tempR = firstposR;
                }
            }
            else if (i == 1)
            {
                GivenNumbers[tempR, tempC] = 1;
                GivenNumber(tempR, tempC, true);
                a++;
                // After the last reveal the cursor is not moved, because the loop is about to end.
                if (a < numbersinbox)
                {
                    if (tempC < lastposC)
                    {
                        tempC++;
                    }
                    else if (tempC == lastposC && tempR < lastposR)
                    {
                        tempC = firstposC;
                        tempR++;
                    }
                    else if (tempC == lastposC && tempR == lastposR)
                    {
                        tempC = firstposC;
                        tempR = firstposR;
                    }
                }
            }
            else
            {
                if (tempC < lastposC)
                {
                    tempC++;
                }
                else if (tempC == lastposC && tempR < lastposR)
                {
                    tempC = firstposC;
                    tempR++;
                }
                else if (tempC == lastposC && tempR == lastposR)
                {
                    tempC = firstposC;
                    tempR = firstposR;
                }
            }
        }
    }

    /// <summary>
    /// With given true, shows the solution digit, locks the cell and its button, dims the
    /// background, and counts the cell toward the digit tally and NumberCompleted. With false, it
    /// only clears and unlocks the text.
    /// </summary>
    private void GivenNumber(int i, int j, bool given)
    {
        if (given)
        {
            fields[i][j].text = sudokuBoard.Board[i, j].ToString();
            fields[i][j].interactable = false;
            fields[i][j].textComponent.color = NormalColor;
            MarkUsedNumbers(fields[i][j].text);
            fields[i][j].transform.parent.GetComponent<Button>().enabled = false;
            Image tempImage = FieldsBackground[i][j].GetComponent<Image>();
            Color tempColor = tempImage.color;
            tempColor.a = 0.2f;
            tempImage.color = tempColor;
            NumberCompleted++;
        }
        else
        {
            fields[i][j].text = string.Empty;
            fields[i][j].interactable = true;
            fields[i][j].textComponent.color = NormalColor;
        }
    }
    /// <summary>
    /// Converts the text "1" to "9" to the integer overload. Any other text, including an empty
    /// one, is ignored.
    /// </summary>
    private void MarkUsedNumbers(string number)
    {
        if (number == "1")
        {
            MarkUsedNumbers(1);
        }
        else if (number == "2")
        {
            MarkUsedNumbers(2);
        }
        else if (number == "3")
        {
            MarkUsedNumbers(3);
        }
        else if (number == "4")
        {
            MarkUsedNumbers(4);
        }
        else if (number == "5")
        {
            MarkUsedNumbers(5);
        }
        else if (number == "6")
        {
            MarkUsedNumbers(6);
        }
        else if (number == "7")
        {
            MarkUsedNumbers(7);
        }
        else if (number == "8")
        {
            MarkUsedNumbers(8);
        }
        else if (number == "9")
        {
            MarkUsedNumbers(9);
        }
    }
    /// <summary>
    /// Once nine copies of a digit are on the board, the cross on that digit's bottom button is
    /// shown. The buttons are zero-based, so the ninth 4 shows BottomNumberButtonsX[3].
    /// </summary>
    private void MarkUsedNumbers(int number)
    {
        Numbers[number]++;

        if (Numbers[number] >= 9)
        {
            BottomNumberButtonsX[number - 1].SetActive(true);
        }
    }
    /// <summary>
    /// Plays whichever placement RewardedReady selected and charges the 60-second continue penalty,
    /// whatever the ad's outcome.
    /// </summary>
    public void AdButton()
    {
        if (RewardedReady)
        {
            AdManager.Instance.ShowRewardedAd();
        }
        else
        {
            AdManager.Instance.ShowVideoAd();
        }
        UsedContinue = true;
    }

    public void LeaderboardButton()
    {
        GPServices.Instance.ShowGPLeaderboardUI();
    }
    public void AchievementButton()
    {
        GPServices.Instance.ShowGPAchievmentUI();
    }
    /// <summary>
    /// Pressing a bottom number lights up every cell with that digit. Releasing it clears all
    /// highlights through the same helper.
    /// </summary>
    public void BottomNumberButtonPress(string buttonnumber)
    {
        SetTextColors(buttonnumber, HighlightedColor, true);
    }
    public void BottomNumberButtonRelease(string buttonnumber)
    {
        SetTextColors(buttonnumber, NormalColor, false);
    }
    /// <summary>
    /// In press mode, every cell showing the number gets the given color, its own Highlight child,
    /// and overlays on its whole row, column and 3x3 block. All other cells get NormalColor.
    /// Overlays from several matching cells add up. Release mode resets every cell's color and
    /// hides every overlay.
    /// </summary>
    private void SetTextColors(string number, Color color, bool press)
    {
        if (press)
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    if (fields[i][j].text == number)
                    {
                        fields[i][j].textComponent.color = color;
                        if (press)
                        {
                            fields[i][j].transform.Find("Highlight").gameObject.SetActive(true);
                            for (int k = 0; k < 9; k++)
                            {
                                FieldsHighlight[i][k].SetActive(true);
                            }
                            for (int k = 0; k < 9; k++)
                            {
                                FieldsHighlight[k][j].SetActive(true);
                            }
                            // The block is chosen from the row and column in bands of three. For
                            // example, i = 4 and j = 7 fall into rows 3 to 5 and columns 6 to 8.
                            if (i <= 2 && j <= 2)
                            {
                                for (int k = 0; k <= 2; k++)
                                {
                                    for (int l = 0; l <= 2; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i <= 2 && j >= 3 && j <= 5)
                            {
                                for (int k = 0; k <= 2; k++)
                                {
                                    for (int l = 3; l <= 5; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i <= 2 && j >= 6 && j <= 8)
                            {
                                for (int k = 0; k <= 2; k++)
                                {
                                    for (int l = 6; l <= 8; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 3 && i <= 5 && j <= 2)
                            {
                                for (int k = 3; k <= 5; k++)
                                {
                                    for (int l = 0; l <= 2; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 3 && i <= 5 && j >= 3 && j <= 5)
                            {
                                for (int k = 3; k <= 5; k++)
                                {
                                    for (int l = 3; l <= 5; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 3 && i <= 5 && j >= 6 && j <= 8)
                            {
                                for (int k = 3; k <= 5; k++)
                                {
                                    for (int l = 6; l <= 8; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 6 && i <= 8 && j <= 2)
                            {
                                for (int k = 6; k <= 8; k++)
                                {
                                    for (int l = 0; l <= 2; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 6 && i <= 8 && j >= 3 && j <= 5)
                            {
                                for (int k = 6; k <= 8; k++)
                                {
                                    for (int l = 3; l <= 5; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                            else if (i >= 6 && i <= 8 && j >= 6 && j <= 8)
                            {
                                for (int k = 6; k <= 8; k++)
                                {
                                    for (int l = 6; l <= 8; l++)
                                    {
                                        FieldsHighlight[k][l].SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        fields[i][j].textComponent.color = NormalColor;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    fields[i][j].textComponent.color = color;
                    fields[i][j].transform.Find("Highlight").gameObject.SetActive(false);
                    FieldsHighlight[i][j].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Stops the timer, then writes the solution into every cell, locks each one, and dims each
    /// field's parent Image. NumberCompleted does not change, so this does not set off the victory
    /// sequence.
    /// </summary>
    public void OnSolveButtonPressed()
    {
        StopCoroutine("countTime");
        for (int i = 0; i < 9; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                if (puzzle[i, j] > 0)
                {
                    fields[i][j].text = sudokuBoard.Board[i, j].ToString();
                    fields[i][j].interactable = false;
                    fields[i][j].textComponent.color = NormalColor;
                    Image tempImage = fields[i][j].transform.parent.GetComponent<Image>();
                    Color tempColor = tempImage.color;
                    tempColor.a = 0.2f;
                    tempImage.color = tempColor;
                }
                else
                {
                    fields[i][j].text = sudokuBoard.Board[i, j].ToString();
                    fields[i][j].interactable = false;
                    fields[i][j].textComponent.color = NormalColor;
                    Image tempImage = fields[i][j].transform.parent.GetComponent<Image>();
                    Color tempColor = tempImage.color;
                    tempColor.a = 0.2f;
                    tempImage.color = tempColor;
                }
            }
        }
    }
    public Text Timer;
    /// <summary>
    /// Counts elapsed whole seconds for the current game. A pending continue adds 60 before the
    /// next wait. Only the minutes and seconds parts are shown, so 3725 seconds (1:02:05) displays
    /// as "Time: 02:05".
    /// </summary>
    private IEnumerator countTime()
    {
        int timer = 0;
        Timer.text = string.Format("Time: {0:D2}:{1:D2}", 0, 0);

        while (true)
        {
            if(UsedContinue)
            {
                timer = timer + 60;
                UsedContinue = false;
            }
            yield return new WaitForSeconds(1.0f);
            timer++;
            TimeSpan t = TimeSpan.FromSeconds(timer);
            Timer.text = string.Format("Time: {0:D2}:{1:D2}", t.Minutes, t.Seconds);
            // Victory is seen within a second of the win. The score is elapsed seconds × 1000, so
            // 185 seconds posts 185000 to the leaderboard for the current mode. After reporting,
            // the loop breaks and the coroutine ends.
            if (Victory)
            {
                // When not signed in, this asks GPServices to connect and checks the state again
                // at once. If sign-in has not finished at that moment, no score is posted.
                if (!Social.localUser.authenticated)
                {
                    GPServices.Instance.ConnectGooglePlayServices();
                    if (Social.localUser.authenticated)
                    {
                        if (ModeNumber == 1)
                        {
                            Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard01, success =>
                            {
                                if (!success)
                                    Debug.LogError("Error posting to GPServices.Instance.Leaderboard01");
                            });
                        }
                        if (ModeNumber == 2)
                        {
                            Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard02, success =>
                            {
                                if (!success)
                                    Debug.LogError("Error posting to GPServices.Instance.Leaderboard02");
                            });
                        }
                        if (ModeNumber == 3)
                        {
                            Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard03, success =>
                            {
                                if (!success)
                                    Debug.LogError("Error posting to GPServices.Instance.Leaderboard03");
                            });
                        }
                    }
                }
                else
                {
                    if (ModeNumber == 1)
                    {
                        Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard01, success =>
                        {
                            if (!success)
                                Debug.LogError("Error posting to GPServices.Instance.Leaderboard01");
                        });
                    }
                    if (ModeNumber == 2)
                    {
                        Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard02, success =>
                        {
                            if (!success)
                                Debug.LogError("Error posting to GPServices.Instance.Leaderboard02");
                        });
                    }
                    if (ModeNumber == 3)
                    {
                        Social.ReportScore((timer * 1000), GPServices.Instance.Leaderboard03, success =>
                        {
                            if (!success)
                                Debug.LogError("Error posting to GPServices.Instance.Leaderboard03");
                        });
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Checks the pick against the generated solution for the cell stored by BoardButtons. A
    /// correct pick fills, dims and locks the cell and counts it toward both tallies. A wrong pick
    /// costs one remaining mistake; with none left, the game ends and the game-over popup opens.
    /// </summary>
    public void NumberSelectButton(int buttonnumber)
    {
        if (buttonnumber == sudokuBoard.Board[TempNumberR, TempNumberC])
        {
            fields[TempNumberR][TempNumberC].text = buttonnumber.ToString();
            MarkUsedNumbers(buttonnumber);
            Image tempImage = FieldsBackground[TempNumberR][TempNumberC].GetComponent<Image>();
            Color tempColor = tempImage.color;
            tempColor.a = 0.2f;
            tempImage.color = tempColor;
            NumberSelect.SetActive(false);
            fields[TempNumberR][TempNumberC].transform.parent.GetComponent<Button>().enabled = false;
            NumberCompleted++;
        }
        else
        {
            if (MistakesRemainingInt > 0)
            {
                MistakesRemainingInt--;
                NumberSelect.SetActive(false);
            }
            else
            {
                NumberSelect.SetActive(false);
                GameOver = true;               
                Popup(4);
            }
        }
    }
    public void CloseNumberSelect()
    {
        NumberSelect.SetActive(false);
    }
    /// <summary>
    /// The button code holds the row in its tens digit and the column in its units digit. For
    /// example, 47 gives column 7 and row (47 − 7) × 0.1 = 4. Rounding removes float error such as
    /// 3.9999. Only code % 100 is used. No cell is picked while GameOver is set.
    /// </summary>
    public void BoardButtons(int boardbuttonnumber)
    {
        int tempC = boardbuttonnumber % 10;
        int tempR = (int)Mathf.Round((boardbuttonnumber % 100 - tempC) * 0.1f);
        if (!GameOver)
        {
            NumberSelect.SetActive(true);
            TempNumberR = tempR;
            TempNumberC = tempC;
        }
    }
    /// <summary>
    /// Each row array holds nine entries in column order; Start joins them into FieldsBackground.
    /// </summary>
    public GameObject[] R1;
    public GameObject[] R2;
    public GameObject[] R3;
    public GameObject[] R4;
    public GameObject[] R5;
    public GameObject[] R6;
    public GameObject[] R7;
    public GameObject[] R8;
    public GameObject[] R9;
    private GameObject[][] FieldsBackground;

    public GameObject[] HR1;
    public GameObject[] HR2;
    public GameObject[] HR3;
    public GameObject[] HR4;
    public GameObject[] HR5;
    public GameObject[] HR6;
    public GameObject[] HR7;
    public GameObject[] HR8;
    public GameObject[] HR9;
    private GameObject[][] FieldsHighlight;

    public InputField[] Row1;
    public InputField[] Row2;
    public InputField[] Row3;
    public InputField[] Row4;
    public InputField[] Row5;
    public InputField[] Row6;
    public InputField[] Row7;
    public InputField[] Row8;
    public InputField[] Row9;
    private SudokuBoard sudokuBoard;
    private int[,] puzzle;
    private InputField[][] fields;
    /// <summary>
    /// The text color for normal cells, with red channel 1, green 0 and blue 0.725. The red
    /// HighlightedColor marks digits while a bottom number is held.
    /// </summary>
    private Color NormalColor = new Color(1, 0, 0.725f, 1);
    private Color HighlightedColor = Color.red;
    /// <summary>
    /// Length in scaled seconds of the victory banner; reset to 5 for each new game.
    /// </summary>
    private float VictoryTimer = 5;
    /// <summary>
    /// Hides or shows the grid, timer and mistakes text so the background picture can be seen. The
    /// timer's active state decides which way it toggles.
    /// </summary>
    public void CompletedPictureButtonPress()
    {
        if(Timer.gameObject.activeSelf)
        {
            Timer.gameObject.SetActive(false);
            MistakesRemainingText.gameObject.SetActive(false);
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    fields[i][j].gameObject.SetActive(false);
                    FieldsBackground[i][j].SetActive(false);
                }
            }
        }
        else
        {
            Timer.gameObject.SetActive(true);
            MistakesRemainingText.gameObject.SetActive(true);
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    fields[i][j].gameObject.SetActive(true);
                    FieldsBackground[i][j].SetActive(true);
                }
            }
        }
    }
}
