/*
 * Runs one level's HUD and outcome for a vehicle game. Awake reads the saved level and car indexes
 * from PlayerPrefs, activates only those entries of Levels and Cars, takes the level's start time
 * and moves the car to the StartPoint object. Start restores the audio settings and the best
 * score, then builds one radar icon per tagged target. Each Update counts the timer down, redraws
 * the gauges and the radar through drawTarget, counts passed targets, and shows the finish or lost
 * panel once the flags of AirPlaneControl, TriggerFinish or BodyTrigger are set. UI buttons call
 * the pause, resume, restart, menu and next-level methods, which swap panels and set
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class GameUI : MonoBehaviour
{

    /// <summary>
    /// Awake activates only the entry at the saved "Level" index. Each entry must carry a
    /// LevelSettings component, whose StartTime becomes gameTime.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Awake activates only the entry at the saved "Car" index and makes it CurrentVehicle. An
    /// index outside the array throws in Awake.
    /// </summary>
    public GameObject[] Cars;

    private GameObject CurrentVehicle, StartPoint;


    /// <summary>
    /// Only TimeMode and CollectMode are handled. Any other value skips radar icon creation,
    /// scoring and the level advance in NextLevel.
    /// </summary>
    public GameMode gameMode = GameMode.TimeMode;

    [System.Serializable]
    public class TimeModeSetting
    {
        public Text TargetsText;
        public StarTargets scoreTargetsPassed;
    }
    [System.Serializable]
    public class StarTargets
    {
        /// <summary>
        /// These are compared with the remaining gameTime at the finish, from Star3 down. With the
        /// defaults, 9 s left gives two stars, 7 s gives one, and 3 s gives none but is still
        /// saved.
        /// </summary>
        public int Star3 = 10, Star2 = 8, Star1 = 6, NoStar = 2;
    }
    public TimeModeSetting timeModeSetting;
    [System.Serializable]
    public class CollectModeSetting
    {

        /// <summary>
        /// The level counts as complete when passedStars equals maxStar and passedDiamonds equals
        /// maxDiamond. With maxDiamond left at 0, only stars are needed.
        /// </summary>
        public int maxStar = 10, maxDiamond;
        public Text starText, diamondText;
        public StarTime scoreTime;

        /// <summary>
        /// Runtime counters, raised only by drawTarget and capped there at the max values.
        /// </summary>
        [HideInInspector]
        public int passedStars, passedDiamonds;
    }


    public CollectModeSetting collectModeSetting;
    [System.Serializable]
    public class GamePanels //     مجموعه ای اW المان های رابط کاربر 
    {
        public Transform controlButtons, puasedPanel, lostPanel, FinishPanel, LoadingPanel, CocpitPanel;
    }



    public GamePanels gamePanels;
    [System.Serializable]
    public class RadarSetting
    {
        /// <summary>
        /// radar is the parent of the generated icons and radarPanel turns with the heading each
        /// frame. createTarget clones one of the prefabs per object found with tagFilter.
        /// </summary>
        public Transform radar;
        public Image radarPanel, TargetPerfab, StarPerfab, DiamondPerfab;
        public string tagFilter = "Target";
    }
    public RadarSetting radarSetting;
    /// <summary>
    /// Seconds left. Awake overwrites it with the level's StartTime and Update counts it down. At
    /// the finish it is the score.
    /// </summary>
    public float gameTime = 120f;
    public AudioSource Music;

    public Text speedtext, currentLevelText, gameTimeText;
    public GameObject finishTime;
    public Image timeArrow, speedArrow;
    public Button PauseButton;
    public Toggle audioToggle, musicToggle;
    public Image star1, star2, star3;

    /// <summary>
    /// Divides every radar offset in drawTarget. For example, ratio 2 halves each icon's distance
    /// from the radar centre.
    /// </summary>
    [HideInInspector]
    public float ratio = 1f;
    /// <summary>
    /// fixDegree scales the speed needle. maxDist is the ground distance beyond which icons are
    /// pinned to the radar rim.
    /// </summary>
    private float fixDegree = 5, maxDist = 600f;
    /// <summary>
    /// Points to the GameUI whose Awake ran last. Update reads gameTimeText through it.
    /// </summary>
    static public GameUI instanceGameUI;
    /// <summary>
    /// TargetList and TargetListObject are parallel lists: entry i in one is the radar icon for
    /// entry i in the other. createTarget appends to both together and Update reads them by the
    /// same index. Entries are never removed.
    /// </summary>
    List<Image> TargetList = new List<Image>();
    List<Transform> TargetListObject = new List<Transform>();

    public Text FinalTimeText, BestTimeText;
    /// <summary>
    /// Both best values are loaded in Start under a key suffixed with the level index. A missing
    /// key reads as 0, which Update treats as no record.
    /// </summary>
    private float TMbestScore;
    private float CMbestTime;
    private int levelLoaded;

    [HideInInspector]
    public float bX, bY;
    /// <summary>
    /// Rim position of an out-of-range icon, computed in drawTarget.
    /// </summary>
    private float bXOld, bYOld;
    [System.Serializable]
    public class StarTime
    {
        /// <summary>
        /// These are compared with the remaining gameTime at a CollectMode finish, from Star3 down.
        /// With the defaults, 35 s left gives two stars and 15 s stores 0 stars.
        /// </summary>
        public float Star3 = 40f, Star2 = 30f, Star1 = 20f, NoStar = 10;
    }
    /// <summary>
    /// Counts every icon created in Start, including entries whose objects were later destroyed.
    /// </summary>
    public int GetMaxTarget()
    {
        return TargetListObject.Count;
    }
    private int TMPassedTarget;

    /// <summary>
    /// Recounted from zero in every Update. Callers see the value from the last frame.
    /// </summary>
    private int PassedTarget;
    public int GetCurrentTarget()
    {
        return PassedTarget;
    }
    /// <summary>
    /// Valid only after Awake has assigned CurrentVehicle.
    /// </summary>
    public Transform GetCurrentVehicleTransform()
    {
        return CurrentVehicle.transform;
    }
    public GameObject GetCurrentVehicle()
    {
        return CurrentVehicle;
    }

    /// <summary>
    /// The inspector value serves as the fallback when no "Car" key is saved.
    /// </summary>
    public int currentCar;

    /// <summary>
    /// The stored flag is the inverse of the toggle: on saves 0 and off saves 1. Start treats 0,
    /// and a missing key, as audible.
    /// </summary>
    public void DisableAudioButton(Toggle toggle)
    {
        if (toggle.isOn)
        {
            AudioListener.volume = 1f;
            PlayerPrefs.SetInt("AudioActive", 0);
        }
        else
        {
            AudioListener.volume = 0f;
            PlayerPrefs.SetInt("AudioActive", 1);
        }

    }


    /// <summary>
    /// Uses the same inverted flag under "MusicActive", but mutes only the Music source and leaves
    /// global volume alone.
    /// </summary>
    public void DisableMusicButton(Toggle toggle)
    {
        if (toggle.isOn)
        {
            Music.mute = false;
            PlayerPrefs.SetInt("MusicActive", 0);
        }
        else
        {
            Music.mute = true;
            PlayerPrefs.SetInt("MusicActive", 1);
        }

    }

    /// <summary>
    /// Time.timeScale is global and survives scene loads. It must be reset to 1 before reloading,
    /// because pausing or finishing leaves it at 0.
    /// </summary>
    public void RestLevel()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevel);

    }
    /// <summary>
    /// Loads build scene 0, with timeScale reset for the same reason as in RestLevel.
    /// </summary>
    public void MenuLevel()
    {

        Time.timeScale = 1f;
        Application.LoadLevel(0);

    }
    /// <summary>
    /// With timeScale 0, Update keeps running but Time.deltaTime is 0, so the timer, the text fade
    /// and the needle jitter stop. The car's engine sound is cut by disabling its AudioSource.
    /// </summary>
    public void PuasedLevel()
    {


        GetCurrentVehicle().GetComponent<AudioSource>().enabled = false;
        gamePanels.puasedPanel.gameObject.SetActive(true);
        gamePanels.controlButtons.gameObject.SetActive(false);
        PauseButton.gameObject.SetActive(false);
        Time.timeScale = 0f;

    }
    /// <summary>
    /// Undoes PuasedLevel step by step.
    /// </summary>
    public void ResumeLevel()
    {

        GetCurrentVehicle().GetComponent<AudioSource>().enabled = true;

        gamePanels.puasedPanel.gameObject.SetActive(false);
        gamePanels.controlButtons.gameObject.SetActive(true);
        PauseButton.gameObject.SetActive(true);


        Time.timeScale = 1f;

    }
    /// <summary>
    /// Saves the next level index and reloads the same scene, so that Awake activates the next
    /// entry of Levels. With 5 levels, levelLoaded 3 saves 4 and reloads; levelLoaded 4 goes to
    /// scene 0.
    /// </summary>
    public void NextLevel()
    {

        AdmobAd.Instance().LoadInterstitialAd(false);

        gamePanels.LoadingPanel.gameObject.SetActive(true);
        Time.timeScale = 1f;

        if (levelLoaded < Levels.Length - 1)
        {
            if (gameMode == GameMode.TimeMode || gameMode == GameMode.CollectMode)
            {
                // Re-reads the saved index, keeping the current one if no key exists.
                levelLoaded = PlayerPrefs.GetInt("Level", levelLoaded);
                levelLoaded += 1;
                PlayerPrefs.SetInt("Level", levelLoaded);
                Application.LoadLevel(Application.loadedLevel);
            }

        }
        else
        {
            Application.LoadLevel(0);
        }

    }

    /// <summary>
    /// Level and car selection happens here, so Start and the first Update already see the active
    /// level, the chosen car and gameTime.
    /// </summary>
    void Awake()
    {
        instanceGameUI = this;
        // Defaults to 0 when no "Level" key exists.
        levelLoaded = PlayerPrefs.GetInt("Level", levelLoaded);
        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == levelLoaded)
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }
        }



        currentCar = PlayerPrefs.GetInt("Car", currentCar);
        for (int i = 0; i < Cars.Length; i++)
        {
            if (i == currentCar)
            {
                Cars[i].SetActive(true);
            }
            else
            {
                Cars[i].SetActive(false);
            }
        }
        CurrentVehicle = Cars[currentCar];


        // Throws if the active level has no LevelSettings.
        gameTime = Levels[levelLoaded].GetComponent<LevelSettings>().StartTime;
        // Shows the zero-based index, so the first level reads "LEVEL 0".
        currentLevelText.text = "LEVEL " + levelLoaded.ToString();

        // The tag lookups return only active objects. They come after level activation so that the
        // Finish and StartPoint objects inside the chosen level are found.
        finishObject = GameObject.FindGameObjectWithTag("Finish").GetComponent<TriggerFinish>();
        StartPoint = GameObject.FindGameObjectWithTag("StartPoint");
        CurrentVehicle.transform.rotation = StartPoint.transform.rotation;
        CurrentVehicle.transform.position = StartPoint.transform.position;

    }






    private float preSpeed, currSpeed;
    /// <summary>
    /// Runs after every Awake, so levelLoaded is already set for the per-level keys below.
    /// </summary>
    void Start()
    {

        gamePanels.LoadingPanel.gameObject.SetActive(false);
        if (gameMode == GameMode.TimeMode)
        {
            TMbestScore = PlayerPrefs.GetFloat("TMBestScore" + levelLoaded);

        }
        else if (gameMode == GameMode.CollectMode)
        {

            CMbestTime = PlayerPrefs.GetFloat("CMBestTime" + levelLoaded);
        }

        // A missing "AudioActive" key reads as 0, so audio and music start on by default.
        audioToggle.isOn = PlayerPrefs.GetInt("AudioActive") == 0;
        AudioListener.volume = PlayerPrefs.GetInt("AudioActive") == 0 ? 1f : 0f;

        musicToggle.isOn = PlayerPrefs.GetInt("MusicActive") == 0;
        Music.mute = PlayerPrefs.GetInt("MusicActive") != 0;

        createTarget(radarSetting.tagFilter);



    }

    /// <summary>
    /// In TimeMode every object with the tag gets an icon. In CollectMode only objects named
    /// exactly "Star" or "Diamond" get one, and all others are skipped. Icons are named by their
    /// index in the found array, so in CollectMode the names can skip numbers.
    /// </summary>
    void createTarget(string tagName)
    {
        GameObject[] Targets = GameObject.FindGameObjectsWithTag(tagName);
        for (int i = 0; i < Targets.Length; i++)
        {
            GameObject go = Targets[i];
            if (gameMode == GameMode.TimeMode)
            {
                Image target = Instantiate(radarSetting.TargetPerfab, Vector3.up, Quaternion.identity)as Image;
                target.name = i.ToString();
                TargetList.Add(target);
                TargetListObject.Add(go.transform);
                target.transform.SetParent(radarSetting.radar);
                target.transform.localScale = Vector3.one * 0.2f;
            }
            else if (gameMode == GameMode.CollectMode)
            {
                if (go.name == "Star")
                {
                    Image target = Instantiate(radarSetting.StarPerfab, Vector3.zero, Quaternion.identity)as Image;
                    target.name = i.ToString();
                    TargetList.Add(target);
                    TargetListObject.Add(go.transform);
                    target.transform.SetParent(radarSetting.radar);
                    target.transform.localScale = Vector3.one * 0.2f;


                }
                else if (go.name == "Diamond")
                {
                    Image target = Instantiate(radarSetting.DiamondPerfab, Vector3.zero, Quaternion.identity)as Image;
                    target.name = i.ToString();
                    TargetList.Add(target);
                    TargetListObject.Add(go.transform);
                    target.transform.SetParent(radarSetting.radar);
                    target.transform.localScale = Vector3.one * 0.2f;
                }
            }
        }
    }


    /// <summary>
    /// Places one radar icon relative to this object's transform, using ground distance and bearing
    /// on the XZ plane, turned by the current heading. Within maxDist the offset is Distance × 0.45
    /// / 0.93 × 0.15 ≈ 0.073 × Distance, divided by ratio. For example, 100 units maps to about 7.3
    /// and 600 to about 43.5, just inside the rim radius of 45 used beyond maxDist.
    /// </summary>
    void drawTarget(GameObject go, Image TargetRaw)
    {
        Vector3 v3Target = go.transform.position;
        Vector3 v3Player = this.transform.position;
        // Height is dropped so that only horizontal separation counts toward Distance and maxDist.
        v3Target.y = 0;
        v3Player.y = 0;
        float Distance = Vector3.Distance(v3Player, v3Target);


        float dX = this.transform.position.x - v3Target.x;
        float dY = this.transform.position.z - v3Target.z;

        float fixDegreeTo = Mathf.Atan2(dX, dY) * Mathf.Rad2Deg - 270f - this.transform.eulerAngles.y;

        float dXobject = Distance * Mathf.Cos(fixDegreeTo * Mathf.Deg2Rad) * 0.45f / 0.93f;
        float dYobject = Distance * Mathf.Sin(fixDegreeTo * Mathf.Deg2Rad) * 0.45f / 0.93f;


        dXobject *= 0.15f;
        dYobject *= 0.15f;

        if (Distance < maxDist)
        {
            // The sine component is negated because UI y grows upward.
            TargetRaw.rectTransform.anchoredPosition = new Vector2(dXobject / ratio, -dYobject / ratio);
            if (gameMode == GameMode.TimeMode)
            {
                if (go.GetComponent<TriggerTarget>().passed)
                {
                    TargetRaw.color = Color.green;
                }
                else if (!go.GetComponent<TriggerTarget>().passed)
                {
                    TargetRaw.color = Color.red;
                }
            }

            else
            {

                // TargetRaw.enabled works as a collected flag. Hiding the icon on the first pass
                // counts each pickup exactly once.
                if (go.GetComponent<TriggerTarget>().passed && TargetRaw.enabled)
                {
                    if (go.name == "Star" && collectModeSetting.passedStars < collectModeSetting.maxStar)
                    {
                        collectModeSetting.passedStars += 1;
                    }
                    if (go.name == "Diamond" && collectModeSetting.passedDiamonds < collectModeSetting.maxDiamond)
                    {
                        collectModeSetting.passedDiamonds += 1;
                    }

                    TargetRaw.enabled = false;
                }
            }

        }
        // At exactly maxDist neither branch runs, and the icon keeps its last position.
        if (Distance > maxDist)
        {
            if (gameMode == GameMode.TimeMode)
            {
                TargetRaw.color = Color.yellow;
            }

            bXOld = 45f * Mathf.Cos(fixDegreeTo * Mathf.Deg2Rad);
            bYOld = 45f * Mathf.Sin(fixDegreeTo * Mathf.Deg2Rad);
            TargetRaw.rectTransform.anchoredPosition = new Vector2(bXOld / ratio, -bYOld / ratio);
        }
    }


    private TriggerFinish finishObject;

    void Update()
    {

        instanceGameUI.gameTimeText.color = Color.Lerp(instanceGameUI.gameTimeText.color, Color.black, Time.deltaTime);

        // The FinishPanel check makes this block run once. The finish is scored only when
        // finishObject reports passed. gameFinish alone shows nothing here.
        if (AirPlaneControl.instanceAirPlaneControl.gameFinish && !gamePanels.FinishPanel.gameObject.activeSelf)
        {

            if (finishObject.GetPassed())
            {
                CurrentVehicle.GetComponent<AudioSource>().mute = true;


                #region TMstar
                if (gameMode == GameMode.TimeMode)
                {
                    // More time left is better. The record is overwritten when none exists or when
                    // it is not higher than this run's time.
                    if (TMbestScore == 0f || TMbestScore <= gameTime)
                    {
                        PlayerPrefs.SetFloat("TMBestScore" + levelLoaded, gameTime);
                        BestTimeText.text = "Best: " + gameTime.ToString("F2") + " s";
                    }
                    else
                    {
                        BestTimeText.text = "Best: " + TMbestScore.ToString("F2") + " s";
                    }
                    if (gameTime >= timeModeSetting.scoreTargetsPassed.Star3)
                    {
                        star1.color = Color.white;
                        star2.color = Color.white;
                        star3.color = Color.white;
                        // "LevelStar" stores the remaining time, not a star count.
                        PlayerPrefs.SetFloat("LevelStar" + levelLoaded, gameTime);
                    }
                    else if (gameTime < timeModeSetting.scoreTargetsPassed.Star3 && gameTime >= timeModeSetting.scoreTargetsPassed.Star2)
                    {
                        star1.color = Color.white;
                        star2.color = Color.white;
                        PlayerPrefs.SetFloat("LevelStar" + levelLoaded, gameTime);
                    }
                    else if (gameTime < timeModeSetting.scoreTargetsPassed.Star2 && gameTime >= timeModeSetting.scoreTargetsPassed.Star1)
                    {
                        star1.color = Color.white;
                        PlayerPrefs.SetFloat("LevelStar" + levelLoaded, gameTime);
                    }
                    else if (gameTime >= timeModeSetting.scoreTargetsPassed.NoStar)
                    {
                        PlayerPrefs.SetFloat("LevelStar" + levelLoaded, gameTime);
                    }
                    FinalTimeText.text = "Score: " + gameTime.ToString("F2") + " s";
                }
                #endregion

                #region CMstar
                else if (gameMode == GameMode.CollectMode)
                {
                    // A tie keeps the old record here, unlike the <= used in TimeMode.
                    if (CMbestTime == 0f || CMbestTime < gameTime)
                    {
                        PlayerPrefs.SetFloat("CMBestTime" + levelLoaded, gameTime);
                        BestTimeText.text = "Best: " + gameTime.ToString("F1");
                    }
                    else
                    {
                        BestTimeText.text = "Best: " + CMbestTime.ToString("F1");
                    }
                    if (gameTime >= collectModeSetting.scoreTime.Star3)
                    {


                        star1.color = Color.white;
                        star2.color = Color.white;
                        star3.color = Color.white;
                        // The star count is keyed by levelLoaded - 1, so finishing level 3 writes
                        // "CMLevelStar2".
                        PlayerPrefs.SetInt("CMLevelStar" + (levelLoaded - 1), 3);

                    }
                    else if (gameTime >= collectModeSetting.scoreTime.Star2)
                    {
                        star1.color = Color.white;
                        star2.color = Color.white;
                        PlayerPrefs.SetInt("CMLevelStar" + (levelLoaded - 1), 2);
                    }
                    else if (gameTime >= collectModeSetting.scoreTime.Star1)
                    {
                        star1.color = Color.white;
                        PlayerPrefs.SetInt("CMLevelStar" + (levelLoaded - 1), 1);
                    }
                    else if (gameTime >= collectModeSetting.scoreTime.NoStar)
                    {
                        PlayerPrefs.SetInt("CMLevelStar" + (levelLoaded - 1), 0);
                    }

                    // Keeps the highest level index finished in CollectMode.
                    if (PlayerPrefs.GetInt("currentCMLevel") < levelLoaded)
                    {
                        PlayerPrefs.SetInt("currentCMLevel", levelLoaded);
                    }
                    FinalTimeText.text = "Time: " + gameTime.ToString("F1");
                }
                #endregion
                gamePanels.FinishPanel.gameObject.SetActive(true);


                gamePanels.lostPanel.gameObject.SetActive(false);
                gamePanels.puasedPanel.gameObject.SetActive(false);
                gamePanels.controlButtons.gameObject.SetActive(false);
                PauseButton.gameObject.SetActive(false);
                gamePanels.CocpitPanel.gameObject.SetActive(false);

                Time.timeScale = 0f;
            }
        }

        #region lostpanel
        if (BodyTrigger.instanceBodyTrigger.GetLostBool() && !gamePanels.lostPanel.gameObject.activeSelf)
        {
            // This path does not touch timeScale, so the timer and the vehicle keep running behind
            // the lost panel.
            VehicleControl.instanceControl.transform.GetComponent<AudioSource>().loop = false;
            gamePanels.lostPanel.gameObject.SetActive(true);
            gamePanels.lostPanel.GetComponent<Animation>().Play("lostpanel");

            gamePanels.puasedPanel.gameObject.SetActive(false);
            gamePanels.controlButtons.gameObject.SetActive(false);
            gamePanels.CocpitPanel.gameObject.SetActive(false);

            PauseButton.gameObject.SetActive(false);

        }
        else if (gameTime == 0f && !gamePanels.lostPanel.gameObject.activeSelf)
        {
            // MoveTowards clamps exactly to 0, so this exact comparison becomes true once time
            // runs out. The activeSelf check shows the panel only once.
            VehicleControl.instanceControl.transform.GetComponent<AudioSource>().loop = false;
            gamePanels.lostPanel.gameObject.SetActive(true);
            gamePanels.lostPanel.GetComponent<Animation>().Play("lostpaneltime");

            gamePanels.puasedPanel.gameObject.SetActive(false);
            gamePanels.controlButtons.gameObject.SetActive(false);
            gamePanels.CocpitPanel.gameObject.SetActive(false);

            PauseButton.gameObject.SetActive(false);

        }
        #endregion lostpanel


        if (!AirPlaneControl.instanceAirPlaneControl.gameFinish)
        {
            // Counts down one second per second of scaled time and never goes below 0. It stops
            // once gameFinish is set.
            gameTime = Mathf.MoveTowards(gameTime, 0, (1f * Time.deltaTime));
        }

        // During the last ten seconds, the whole-second countdown and its sound are shown.
        if (gameTime < 10f)
        {
            finishTime.SetActive(true);
            finishTime.GetComponent<Text>().text = gameTime.ToString("F0");
            finishTime.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            finishTime.SetActive(false);
        }
        gameTimeText.text = gameTime.ToString("F0"); 
        // The hand makes one full turn per second of remaining time. At 12.25 s it points at 90
        // degrees.
        timeArrow.rectTransform.rotation = Quaternion.Euler(0f, 0f, gameTime * 360);
        radarSetting.radarPanel.rectTransform.rotation = Quaternion.Euler(0f, 0f, this.transform.eulerAngles.y - 180);
        // The needle angle is 30 − |speed| / 3.6 × fixDegree, plus a PingPong jitter between −2
        // and 2. For example, speed 72 gives −70 ± 2 degrees.
        speedArrow.rectTransform.rotation = Quaternion.Euler(0, 0, -Mathf.Abs(VehicleControl.instanceControl.speed) / 3.6f * fixDegree + (Mathf.PingPong(Time.time * 50, 4) - 2) + 30);


        #region target
        // Shows the rigidbody speed, truncated to a whole number.
        int speed = (int)CurrentVehicle.GetComponent<Rigidbody>().velocity.magnitude;
        speedtext.text = speed.ToString();
        PassedTarget = 0;
        for (int i = 0; i < TargetListObject.Count; i++)
        {
            if (TargetListObject[i] != null)
            {
                drawTarget(TargetListObject[i].gameObject, TargetList[i]);
                if (TargetListObject[i].GetComponent<TriggerTarget>().passed)
                {
                    PassedTarget += 1;
                }
            }
            else
            {
                // Only collected pickups are destroyed, so a destroyed entry counts as passed.
                PassedTarget += 1;
            }
        }
        if (gameMode == GameMode.TimeMode)
        {
            timeModeSetting.TargetsText.text = PassedTarget.ToString() + "/" + TargetListObject.Count.ToString();
            TMPassedTarget = PassedTarget;
        }
        else if (gameMode == GameMode.CollectMode)
        {
            // Setting gameFinish here is picked up by the finish check at the top of the next
            // Update. That check still requires finishObject to report passed.
            if (collectModeSetting.maxDiamond == collectModeSetting.passedDiamonds && collectModeSetting.maxStar == collectModeSetting.passedStars)
            {
                AirPlaneControl.instanceAirPlaneControl.gameFinish = true;

            }
            collectModeSetting.starText.text = collectModeSetting.passedStars.ToString() + "/" + collectModeSetting.maxStar.ToString();
            collectModeSetting.diamondText.text = collectModeSetting.passedDiamonds.ToString() + "/" + collectModeSetting.maxDiamond.ToString();
        }
        #endregion target


    }
}
