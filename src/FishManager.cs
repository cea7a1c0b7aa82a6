/*
 * Drives a fishing-stage game session from one singleton. On start it either seeds first-run data
 * into PlayerPrefs or reloads the saved stage, store, spin timer and tasks, then takes task and
 * boss progress back from InitManager. When the game state becomes Playing, a coroutine spawns
 * fish groups for the current stage at random spawn points. Once Update finds no fish tagged hard
 * or easy while checkFish is set, it scrolls the stage background away; after a delay it advances
 * and saves the stage index and switches music. Kills reported through the UpdateTask methods and
 * UpdateBossProcess raise capped progress counters and re-save JSON snapshots, while daily tasks
 * carry a date stamp and a countdown to midnight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unicorn;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text;

/// <summary>
/// Other code reaches this component through FishManager.Instance, from the ManualSingletonMono
/// base. The task update methods below also read currentGun through that same instance.
/// </summary>
public class FishManager : ManualSingletonMono<FishManager>
{

    [Header("List fish in Stage")]
    public List<ListStage> fishOfStageList;
    [Header("System Create")]
    public GameObject[] btnSimple;
    public Transform[] contentPnl;
    [Header("Store Base Data")]
    public List<WeaponItem> listWeapon;
    public List<FairyItem> listFairy;
    public int coinWhenStart;
    public int diamondWhenStart;
    public int crackWhenStart;
    [Header("Boss Task Process")]
    public List<BossProcess> bossList;
    public ListBossProcess saveBossList;
    public List<GameObject> currentTaskBossList;
    [Header("Time DailySpin")]
    public TimeCounter timeCounter = new TimeCounter();
    [Header("List Task")]
    public TaskList taskSystem;
    public List<Task> taskList;
    public List<Task> currentTaskListSaved;
    public TaskList savedTaskMain;
    public List<GameObject> currentTaskList;
    public GameObject staticPos;
    /// <summary>
    /// RespawnFish never uses the same point twice in a row unless only one point exists, in which
    /// case it always uses index 0.
    /// </summary>
    public GameObject[] listPlaceForRespawn;
    [Header("Background Controller")]
    public GameObject limitPlace;
    public GameObject[] backGround;
    public Sprite[] backGroundImg;
    public float timeStart;
    public float timeRespawn;
    public float maxRotate;
    public float minRotate;
    [Header("BackGround")]
    public float speedMoveBG;
    public float timeBackGroundChange;
    [HideInInspector]
    public bool checkFish = false;
    [Header("GunInfo")]
    public int currentGun;
    public int currentFairyInUse;
    private ListWeaponData tempListWeapon;
    /// <summary>
    /// Current stage index into backGround, fishOfStageList and SoundManager's background music
    /// list. SaveMap persists it.
    /// </summary>
    public int numStage;
    private Quaternion max;
    private Quaternion min;
    private Vector3 oldBGPosition;
    private int maxStage;
    private bool created = false;
    public int bossId;
    [HideInInspector]
    public bool isBossAppear;
    /// <summary>
    /// Of the many DelayBackGroundChange coroutines started during one scroll, only the first to
    /// finish may increment numStage; this flag guards that. MoveBackGround resets it when the
    /// loading popup first opens.
    /// </summary>
    private bool checkMove = false;
    /// <summary>
    /// Set by CheckTime when a saved daily task is outdated, and read and cleared by
    /// CheckTaskSaved.
    /// </summary>
    private bool createdNewTask = false;
    [HideInInspector]
    public bool stopCreate = false;
    /// <summary>
    /// True from the first MoveBackGround frame until the first DelayBackGroundChange finishes. It
    /// keeps the popup from opening twice and makes RespawnFish restart its group order.
    /// </summary>
    public bool showLoadingMap = false;
    [Header("Time Controller")]
    public int hoursTime;
    public int minsTime;
    public int secondsTime;
    /// <summary>
    /// Seconds left on the daily spin. Update counts it down while stop is false.
    /// </summary>
    public float timeSpinDaily;
    string timeStringDaily;
    [Header("Saved String")]
    [SerializeField] string textSave;
    [SerializeField] string textDailySave;
    [SerializeField] string textBossProcess;
    [HideInInspector]
    public int readyFairy;
    /// <summary>
    /// When true, every running CountDown loop exits at its next check. CreateNewTask sets it back
    /// to false.
    /// </summary>
    bool countDown;
    bool dealTime;
    /// <summary>
    /// Keeps CallRepawnFish from starting a second RespawnFish coroutine, and respawnFish keeps the
    /// running one for StopRepawnFish.
    /// </summary>
    bool isSpawningEnemy = false;
    Coroutine respawnFish;
    /// <summary>
    /// Start resets this to 0, then both branches of ReadDataWhenStart set it to 1. CreateNewTask
    /// grants the daily gift only when it is non-zero.
    /// </summary>
    int firstTime;
    string weaponDataJson;
    string fairyDataJson;
    private int posQuest;
    private string KEY_TUTORIAL = "KEY_TUTORIAL";

    private void OnEnable()
    {
        GameManager.GameStateChanged += OnGameStateChanged;
    }

    private void OnDisable()
    {
        GameManager.GameStateChanged -= OnGameStateChanged;
    }

    /// <summary>
    /// RespawnFish loops only while PlayerController.Instance.start is true, so the flag must be
    /// set before the coroutine starts.
    /// </summary>
    private void OnGameStateChanged(GameState newState, GameState oldState)
    {
        if (newState == GameState.Playing)
        {
            PlayerController.Instance.start = true;
            CallRepawnFish();
        }
    }

    void Start()
    {
        firstTime = 0;
        maxStage = fishOfStageList.Count;
        // Captured before ReadDataWhenStart loads the saved stage, so this is the position of the
        // background at numStage's serialized value. ResetBackGround later returns every
        // background here.
        oldBGPosition = backGround[numStage].transform.position;

        // On a first run this writes the fairy JSON that CountReadyFairy reads, so it must run
        // first.
        ReadDataWhenStart();
        LanguageManager.instance.CheckLanguage();
        CountReadyFairy();
    }

    /// <summary>
    /// While stop is false, Update counts timeSpinDaily down. Once the countdown ends and stop is
    /// set, typeSpin becomes add and stays add.
    /// </summary>
    public bool stop;
    public int minuteSpin, secondSpin;
    public type typeSpin;
    

    void Update()
    {
        if (!stop)
        {
            typeSpin = type.none;
            timeSpinDaily -= Time.deltaTime;
            // The cast applies before the division, so 125.7 seconds gives minuteSpin 2 and
            // secondSpin 5.
            minuteSpin = (int)timeSpinDaily / 60;
            secondSpin = (int)timeSpinDaily % 60;

            // Both parts reach 0 once less than one second remains (0.9 gives 0 and 0). Nothing in
            // Update clears stop again.
            if (secondSpin <= 0 && minuteSpin <= 0)
            {
                typeSpin = type.add;
                stop = true;
            }
        }

        // This tag search runs every frame while checkFish is set. MoveBackGround is called on
        // each frame with no fish of either tag, which is what keeps the background scrolling.
        if (checkFish && GameObject.FindGameObjectWithTag(Tags.HARDFISH) == null && GameObject.FindGameObjectWithTag(Tags.EASYFISH) == null)
        {
            MoveBackGround(numStage);
        }
    }

    #region DAILY SPIN TIME

    /// <summary>
    /// Loads timeCounter from the JSON that SaveTimeCounterDailySpin writes under the same key. A
    /// first run saves it before anything reads it, and this is called only on later runs.
    /// </summary>
    void ReadTimeCounterDailySpin()
    {
        timeCounter = new TimeCounter();
        timeCounter = JsonUtility.FromJson<TimeCounter>(PlayerPrefs.GetString("TimerDailySpin"));
    }

    public void SaveTimeCounterDailySpin()
    {
        PlayerPrefs.SetString("TimerDailySpin", JsonUtility.ToJson(timeCounter));
    }
    #endregion

    #region TASK
    /// <summary>
    /// Counts a kill of fish idFish toward every boss requirement with that id, capped at
    /// requirementFish, then recomputes each boss's state. Once any boss is COMPLETED nothing
    /// changes here until ClearOtherRequireBoss resets progress. Example: a requirement at 3 of 5
    /// becomes 4, and one at 5 of 5 stays at 5.
    /// </summary>
    public void UpdateBossProcess(int idFish)
    {
        if (!CheckStateOfBoss())
        {
            foreach (BossProcess bossProcess in bossList)
            {
                for (int i = 0; i < bossProcess.listBossRequire.Count; i++)
                {
                    if (bossProcess.listBossRequire[i].id == idFish)
                    {
                        if (bossProcess.listBossRequire[i].percentDone + 1 <= bossProcess.listBossRequire[i].requirementFish)
                        {
                            bossProcess.listBossRequire[i].percentDone++;
                        }
                    }
                    // The state is recomputed after each requirement, so it reflects the whole
                    // boss by the end of the inner loop. A boss with no requirements never enters
                    // the loop and keeps its previous state.
                    if (CheckAllRepuire(bossProcess.id))
                    {
                        bossProcess.stateTask = State.COMPLETED;
                    }
                    else
                    {
                        bossProcess.stateTask = State.UNCOMPLETED;
                    }
                }
            }
            SaveBossTask();
        }
    }
    /// <summary>
    /// Afterwards CheckStateOfBoss returns false, which lets UpdateBossProcess count again. Bosses
    /// with no requirements keep their state.
    /// </summary>
    public void ClearOtherRequireBoss()   //  dung de clear yeu cau cua cac boss khac  neu 1 con boss da roi
    {
        foreach (BossProcess bossProcess in bossList)
        {
            foreach (BossRequire bossRequire in bossProcess.listBossRequire)
            {
                bossRequire.percentDone = 0;
                bossProcess.stateTask = State.UNCOMPLETED;
            }
        }
        SaveBossTask();
    }
    /// <summary>
    /// True when at least one boss is COMPLETED. UpdateBossProcess uses this to stop counting.
    /// </summary>
    public bool CheckStateOfBoss()
    {
        int completedBosses = 0;
        for (int i = 0; i < bossList.Count; i++)
        {
            if (bossList[i].stateTask == State.COMPLETED)
            {
                completedBosses++;
            }
        }
        if (completedBosses == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True when every requirement of bossList[idBoss] has percentDone at or above requirementFish;
    /// a boss with no requirements counts as done. idBoss is a list index, so an id outside the
    /// list throws.
    /// </summary>
    public bool CheckAllRepuire(int idBoss)
    {
        int unmetRequirements = 0;
        for (int i = 0; i < bossList[idBoss].listBossRequire.Count; i++)
        {
            if (bossList[idBoss].listBossRequire[i].percentDone < bossList[idBoss].listBossRequire[i].requirementFish)
            {
                unmetRequirements++;
            }
        }

        if (unmetRequirements > 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Writes a JSON snapshot of bossList under KEY_BOSSREQUIRE. ReadBossTask reads progress back
    /// through InitManager rather than from this key directly.
    /// </summary>
    public void SaveBossTask()
    {
        saveBossList = new ListBossProcess();
        saveBossList.listProcess = new List<BossProcess>();

        foreach (BossProcess bossProcess in bossList)
        {
            saveBossList.listProcess.Add(bossProcess);
        }
        textBossProcess = JsonUtility.ToJson(saveBossList);
        PlayerPrefs.SetString(KEY.KEY_BOSSREQUIRE, textBossProcess);
    }
    /// <summary>
    /// Rebuilds bossList from the JSON string InitManager supplies, so that data replaces the
    /// inspector list.
    /// </summary>
    public void ReadBossTask()
    {
        textBossProcess = InitManager.Instance.CheckKeyBossList;
        saveBossList = new ListBossProcess();
        saveBossList = JsonUtility.FromJson<ListBossProcess>(textBossProcess);
        bossList = new List<BossProcess>();
        foreach (BossProcess bossProcess in saveBossList.listProcess)
        {
            bossList.Add(bossProcess);
        }
    }
    /// <summary>
    /// Adds one UI row per requirement of boss id under contentPanel. Each row shows the fish name
    /// and sprite looked up by requirement id and progress as done/required, for example 4/10. Rows
    /// are kept in currentTaskBossList.
    /// </summary>
    public void CreateBossTask(GameObject board, Transform contentPanel, int id)
    {
        GameObject processObj;
        BossTask bossProcess;

        for (int i = 0; i < bossList[id].listBossRequire.Count; i++)
        {
            processObj = Instantiate(board, contentPanel);
            bossProcess = processObj.GetComponent<BossTask>();

            bossProcess.nameFishTxt.text = TextManager.instance.fish[bossList[id].listBossRequire[i].id];
            bossProcess.imgFish.sprite = SpriteManager.Instance.listFish[bossList[id].listBossRequire[i].id];
            bossProcess.percentDone.text = bossList[id].listBossRequire[i].percentDone + "/" + bossList[id].listBossRequire[i].requirementFish;
            currentTaskBossList.Add(processObj);
        }
        SaveBossTask();
    }

    /// <summary>
    /// Builds one row per main task in taskSystem. Only COMPLETED tasks get a reward button;
    /// clicking it pays numCoin, marks the task REWARDED and saves the main list, so that task gets
    /// no button on the next build.
    /// </summary>
    public void CreateTaskMain(GameObject board, Transform contentPanel, List<GameObject> list)
    {
        foreach (Task task in taskSystem.taskList)
        {
            GameObject taskObj = Instantiate(board, contentPanel);
            SimpleTask script = taskObj.GetComponent<SimpleTask>();

            script.txtLabelReward.text = TextManager.instance.questReward;

            script.infoMainTxt.text = TextManager.instance.questMainList[task.id] + "";

            script.fishImg.sprite = SpriteManager.Instance.listQuestMain[task.id];

            // The float cast keeps the fraction: 3 of 10 done fills 0.3 rather than 0.
            script.percentImg.fillAmount = (float)task.percentDone / task.requirementFish;

            script.percentTxt.text = task.percentDone + "/" + task.requirementFish;
            script.coinTxt.text = task.numCoin + "";
            script.timeTxt.gameObject.SetActive(false);

            if (LanguageManager.instance.language == LANGUAGE.ENGLISH)
            {
                script.txtProcessLabel.text = "Process";
            }
            else
            {
                script.txtProcessLabel.text = "Tiến độ";
            }

            script.rewardBtn.transform.GetChild(0).GetComponent<Text>().text = "Reward";

            if (task.stateTask != State.COMPLETED)
            {
                script.rewardBtn.gameObject.SetActive(false);
            }
            else
            {
                script.rewardBtn.gameObject.SetActive(true);
            }

            // The lambda captures this iteration's task and script, so each button pays out its
            // own task.
            script.rewardBtn.onClick.AddListener(() =>
            {
                script.rewardBtn.gameObject.SetActive(false);
                UIManager.Instance.ButtonClickSound();
                CoinManager.Instance.AddCoins(task.numCoin);
                UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins + "";
                task.stateTask = State.REWARDED;
                SaveAllTask();
            });
            list.Add(taskObj);
        }
    }
    /// <summary>
    /// Builds one row per current daily task. Unlike main-task rows, the timer stays visible and
    /// can count down to midnight, and ids of 15 or more show a star. The whole list is saved again
    /// at the end.
    /// </summary>
    public void CreateTask(GameObject board, Transform contentPanel, List<GameObject> list)
    {
        foreach (Task task in currentTaskListSaved)
        {
            GameObject taskObj = Instantiate(board, contentPanel);
            SimpleTask script = taskObj.GetComponent<SimpleTask>();

            script.txtLabelReward.text = TextManager.instance.questReward;

            script.fishImg.sprite = SpriteManager.Instance.listQuestDaily[task.id];

            script.infoMainTxt.text = TextManager.instance.questDailyList[task.id];

            script.percentImg.fillAmount = (float)task.percentDone / task.requirementFish;

            script.percentTxt.text = task.percentDone + "/" + task.requirementFish;

            if (LanguageManager.instance.language == LANGUAGE.ENGLISH)
            {
                script.txtProcessLabel.text = "Process";
            }
            else
            {
                script.txtProcessLabel.text = "Tiến độ";
            }

            script.coinTxt.text = task.numCoin + "";

            if (task.id >= 15)
            {
                script.starObj.SetActive(true);
            }

            // A task whose day, hour and minute stamps are all 0 gets no countdown. Otherwise
            // CheckTime refreshes hoursTime, minsTime and secondsTime, but only for a task dated
            // today; other dates leave the values from the previous call.
            if (!(task.day == 0 && task.numHour == 0 && task.numMinute == 0))
            {
                CheckTime(task);

                StartCoroutine(CountDown(task, script.timeTxt, hoursTime, minsTime, secondsTime));
            }

            script.rewardBtn.onClick.AddListener(() =>
            {
                UIManager.Instance.ButtonClickSound();

                CoinManager.Instance.AddCoins(task.numCoin);

                UIManager.Instance.coinTxt.text = CoinManager.Instance.Coins + "";

                task.stateTask = State.REWARDED;
                SaveTask();
                script.rewardBtn.gameObject.SetActive(false);
            });

            // Only COMPLETED tasks show the button, so REWARDED tasks stay hidden.
            if (task.stateTask != State.COMPLETED)
            {
                script.rewardBtn.gameObject.SetActive(false);
            }
            else
            {
                script.rewardBtn.gameObject.SetActive(true);
            }

            list.Add(taskObj);
        }

        SaveTask();
    }
    /// <summary>
    /// Draws five distinct indices from taskList by retrying duplicates, so taskList needs at least
    /// five entries or this loop never ends.
    /// </summary>
    public void CreateNewTask()
    {
        List<int> randomNumber = new List<int>();

        int pickedCount = 0;

        while (pickedCount < 5)
        {
            int value = UnityEngine.Random.Range(0, taskList.Count);

            if (randomNumber.Count == 0)
            {
                randomNumber.Add(value);
                pickedCount++;
            }
            else
            {
                bool alreadyPicked = false;
                for (int j = 0; j < randomNumber.Count; j++)
                {
                    if (value == randomNumber[j])
                    {
                        alreadyPicked = true;
                    }
                }

                if (!alreadyPicked)
                {
                    randomNumber.Add(value);
                    pickedCount++;
                }
            }
        }

        // Every task in the pool, chosen or not, is stamped with the current date and time.
        // CheckTime later compares the day, month and year with today.
        for (int i = 0; i < taskList.Count; i++)
        {
            taskList[i].day = System.DateTime.Now.Day;
            taskList[i].month = System.DateTime.Now.Month;
            taskList[i].year = System.DateTime.Now.Year;
            taskList[i].numHour = System.DateTime.Now.Hour;
            taskList[i].numMinute = System.DateTime.Now.Minute;
            taskList[i].numSecond = System.DateTime.Now.Second;
        }

        // The chosen entries are the same Task objects as in taskList, so the stamps above carry
        // into currentTaskListSaved.
        currentTaskListSaved = new List<Task>();

        for (int i = 0; i < randomNumber.Count; i++)
        {
            currentTaskListSaved.Add(taskList[randomNumber[i]]);
        }

        Debug.Log("This is first time_____________" + firstTime);

        // ReadDataWhenStart sets firstTime to 1 in both branches before calling here, so a draw
        // made through it sets numDailyGift to 1 and saves the main task list.
        if (firstTime != 0)
        {
            Debug.Log("Added");
            taskSystem.numDailyGift = 1;
            SaveAllTask();
        }
        
        // Clearing dealTime lets the countdowns for the new tasks run.
        dealTime = false;
           

        SaveTask();
    }

    /// <summary>
    /// Stops every running CountDown at its next one-second check.
    /// </summary>
    public void SetDealTime()
    {
        dealTime = true;
    }

    /// <summary>
    /// Once a second, shows hour, min and second as HH H:MM:SS, so 5, 3, 9 shows as 05H:03:09. It
    /// then steps back one second, borrowing so that 0 seconds becomes 59 with one less minute, and
    /// 0 minutes becomes 59 with one less hour. The loop ends when dealTime is set, the text object
    /// is destroyed, or hour drops below 0 after 00H:00:00 is shown.
    /// </summary>
    IEnumerator CountDown(Task task, Text timeTxt, int hour, int min, int second)
    {
        GameObject timeObj = timeTxt.gameObject;

        while (!dealTime && timeObj != null && hour >= 0)
        {
            yield return new WaitForSeconds(1f);

            // A destroyed Unity object compares equal to null, so a closed panel stops the update
            // before the text is touched.
            if (timeObj != null)
            {
                // The saved values are the ones being shown, so after 00H:00:00 the task stores
                // zeros, which CheckTime treats as an expired day. Each running countdown writes
                // PlayerPrefs through SaveTask once a second.
                task.numHour = hour;
                task.numMinute = min;
                task.numSecond = second;
                SaveTask();
                string time = string.Empty;
                if (hour < 10)
                {

                    time += "0" + hour + "H:";
                }
                else
                {
                    time += hour + "H:";
                }

                if (min < 10)
                {
                    time += "0" + min + ":";
                }
                else
                {
                    time += min + ":";
                }

                if (second < 10)
                {
                    time += "0" + second;
                }
                else
                {
                    time += second;
                }

                timeTxt.text = time;

                second--;


                if (second < 0)
                {
                    second = 59;

                    min--;

                    if (min < 0)
                    {
                        min = 59;

                        hour--;
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// For a task dated today, computes the time left until midnight into hoursTime, minsTime and
    /// secondsTime. It sets createdNewTask if that task's saved countdown is all zeros, and also
    /// when the date is not today.
    /// </summary>
    private void CheckTime(Task task)
    {
        
        int day = System.DateTime.Now.Day;
        int month = System.DateTime.Now.Month;
        int year = System.DateTime.Now.Year;

        // Any difference in day sets the flag, as does an earlier year or month. A later year or
        // month with the same day matches neither branch and changes nothing.
        if (task.year < year || task.month < month || task.day < day || task.day > day)
        {
            createdNewTask = true;
            
        }
        else if (task.year == year && task.month == month && task.day == day)
        {
            int hour = System.DateTime.Now.Hour;
            int min = System.DateTime.Now.Minute;
            int sec = System.DateTime.Now.Second;

            // Milliseconds since midnight: at 18:30:15 this is 66,615,000. The int products stay
            // within range because hour is at most 23.
            double million = hour * 60 * 60 * 1000 + min * 60 * 1000 + sec * 1000;

            ChangeMillionSecondsToHour(million);

            if (task.numHour == 0 && task.numMinute == 0 && task.numSecond == 0)
            {
                createdNewTask = true;
                
            }
        }
    }

    /// <summary>
    /// Checks saved daily tasks until one is found outdated, then draws a new set once.
    /// </summary>
    private void CheckTaskSaved()
    {
        createdNewTask = false;

        for (int i = 0; i < currentTaskListSaved.Count; i++)
        {
            if (!createdNewTask)
            {
                CheckTime(currentTaskListSaved[i]);
            }
        }

        if (createdNewTask)
        {
            CreateNewTask();
            createdNewTask = false;
        }
    }

    /// <summary>
    /// Scratch values used only by ChangeMillionSecondsToHour.
    /// </summary>
    double maxMillion, lessMillion, hour, less, minute, lessMore, sec;

    /// <summary>
    /// Splits the milliseconds left in a 24-hour day into whole hours, minutes and seconds.
    /// Example: 66,615,000 elapsed leaves 19,785,000, which is 5 hours; the remaining 1,785,000 is
    /// 29 minutes, and 45,000 is 45 seconds, giving 5:29:45.
    /// </summary>
    private void ChangeMillionSecondsToHour(double million)
    {
        maxMillion = 86400000f; //  24h in millionseconds

        lessMillion = maxMillion - million;

        hour = lessMillion / 3600000f;

        less = lessMillion % 3600000f;

        minute = less / 60000;

        lessMore = less % 60000;

        sec = lessMore / 1000;

        hoursTime = (int)hour;

        minsTime = (int)minute;

        secondsTime = (int)sec;
    }
    public void RemoveTaskOnBoard()
    {
        // Iterates over a copy because removing from currentTaskList inside its own foreach would
        // throw.
        foreach (GameObject go in new List<GameObject>(currentTaskList))
        {
            currentTaskList.Remove(go);
            Destroy(go);
        }
    }

    /// <summary>
    /// Adds one kill to each daily task with this id that is not COMPLETED, capped at
    /// requirementFish; gunRequire tasks count only while currentGun equals idGunRequire. A task
    /// reaching its requirement becomes COMPLETED. A REWARDED task already has percentDone equal to
    /// requirementFish, so the cap leaves it unchanged.
    /// </summary>
    public void UpdateTaskDaily(int id)
    {
        int count = currentTaskListSaved.Count;

        for (int i = 0; i < count; i++)
        {
            if (currentTaskListSaved[i].id == id)
            {
                if (currentTaskListSaved[i].stateTask != State.COMPLETED)
                {
                    if (currentTaskListSaved[i].gunRequire)
                    {
                        if (currentTaskListSaved[i].idGunRequire == FishManager.Instance.currentGun)
                        {
                            if (currentTaskListSaved[i].percentDone + 1 <= currentTaskListSaved[i].requirementFish)
                            {
                                currentTaskListSaved[i].percentDone += 1;
                                if (currentTaskListSaved[i].percentDone == currentTaskListSaved[i].requirementFish)
                                {
                                    currentTaskListSaved[i].stateTask = State.COMPLETED;
                                }
                                else
                                {
                                    currentTaskListSaved[i].stateTask = State.UNCOMPLETED;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (currentTaskListSaved[i].percentDone + 1 <= currentTaskListSaved[i].requirementFish)
                        {
                            currentTaskListSaved[i].percentDone += 1;
                            if (currentTaskListSaved[i].percentDone == currentTaskListSaved[i].requirementFish)
                            {
                                currentTaskListSaved[i].stateTask = State.COMPLETED;
                            }
                            else
                            {
                                currentTaskListSaved[i].stateTask = State.UNCOMPLETED;
                            }
                        }
                    }
                }                
            }
        }
        SaveTask();
    }

    /// <summary>
    /// Same counting rules as UpdateTaskDaily but without saving, so a later SaveTask call is
    /// needed to persist the change.
    /// </summary>
    public void UpdateTask(int id)
    {
        foreach (Task task in currentTaskListSaved)
        {
            if (task.id == id)
            {
                if (task.stateTask != State.COMPLETED)
                {
                    if (task.gunRequire)
                    {
                        if (task.idGunRequire == FishManager.Instance.currentGun)
                        {
                            if (task.percentDone + 1 <= task.requirementFish)
                            {
                                task.percentDone++;
                                if (task.percentDone == task.requirementFish)
                                {
                                    task.stateTask = State.COMPLETED;
                                }
                                else
                                {
                                    task.stateTask = State.UNCOMPLETED;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (task.percentDone + 1 <= task.requirementFish)
                        {
                            task.percentDone++;
                            if (task.percentDone == task.requirementFish)
                            {
                                task.stateTask = State.COMPLETED;
                            }
                            else
                            {
                                task.stateTask = State.UNCOMPLETED;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the same counting rules to the main tasks in taskSystem for each id in the array,
    /// then saves them. An id listed twice counts twice.
    /// </summary>
    public void UpdateTaskStory(int[] id)
    {
        for (int i = 0; i < id.Length; i++)
        {
            for (int j = 0; j < taskSystem.taskList.Count; j++)
            {
                if (taskSystem.taskList[j].id == id[i])
                {
                    if (taskSystem.taskList[j].stateTask != State.COMPLETED)
                    {
                        if (taskSystem.taskList[j].gunRequire)
                        {
                            if (taskSystem.taskList[j].idGunRequire == FishManager.Instance.currentGun)
                            {
                                if (taskSystem.taskList[j].percentDone + 1 <= taskSystem.taskList[j].requirementFish)
                                {
                                    taskSystem.taskList[j].percentDone += 1;
                                    if (taskSystem.taskList[j].percentDone == taskSystem.taskList[j].requirementFish)
                                    {
                                        taskSystem.taskList[j].stateTask = State.COMPLETED;
                                    }
                                    else
                                    {
                                        taskSystem.taskList[j].stateTask = State.UNCOMPLETED;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (taskSystem.taskList[j].percentDone + 1 <= taskSystem.taskList[j].requirementFish)
                            {
                                taskSystem.taskList[j].percentDone += 1;
                                if (taskSystem.taskList[j].percentDone == taskSystem.taskList[j].requirementFish)
                                {
                                    taskSystem.taskList[j].stateTask = State.COMPLETED;
                                }
                                else
                                {
                                    taskSystem.taskList[j].stateTask = State.UNCOMPLETED;
                                }
                            }
                        }                        
                    }                    
                }
            }
        }

        SaveAllTask();
    }

    /// <summary>
    /// Array form of UpdateTaskDaily, saved once at the end. An id listed twice counts twice.
    /// </summary>
    public void UpdateTaskDaily(int[] id)
    {
        for (int i = 0; i < id.Length; i++)
        {
            Debug.Log("Task " + i);

            for (int j = 0; j < currentTaskListSaved.Count; j++)
            {
                if (currentTaskListSaved[j].id == id[i])
                {
                    if (currentTaskListSaved[j].stateTask != State.COMPLETED)
                    {
                        if (currentTaskListSaved[j].gunRequire)
                        {
                            if (currentTaskListSaved[j].idGunRequire == FishManager.Instance.currentGun)
                            {
                                if (currentTaskListSaved[j].percentDone + 1 <= currentTaskListSaved[j].requirementFish)
                                {
                                    currentTaskListSaved[j].percentDone += 1;
                                    if (currentTaskListSaved[j].percentDone == currentTaskListSaved[j].requirementFish)
                                    {
                                        currentTaskListSaved[j].stateTask = State.COMPLETED;
                                    }
                                    else
                                    {
                                        currentTaskListSaved[j].stateTask = State.UNCOMPLETED;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (currentTaskListSaved[j].percentDone + 1 <= currentTaskListSaved[j].requirementFish)
                            {
                                currentTaskListSaved[j].percentDone += 1;
                                if (currentTaskListSaved[j].percentDone == currentTaskListSaved[j].requirementFish)
                                {
                                    currentTaskListSaved[j].stateTask = State.COMPLETED;
                                }
                                else
                                {
                                    currentTaskListSaved[j].stateTask = State.UNCOMPLETED;
                                }
                            }
                        }                        
                    }
                }
            }
        }
        SaveTask();
    }

    /// <summary>
    /// Writes the current daily tasks as JSON under KEY_TASK. CountDown calls this every second,
    /// and daily reward buttons call it after each payout.
    /// </summary>
    public void SaveTask()
    {
        savedTaskMain = new TaskList();
        savedTaskMain.taskList = new List<Task>();

        for (int i = 0; i < currentTaskListSaved.Count; i++)
        {
            savedTaskMain.taskList.Add(currentTaskListSaved[i]);
        }

        textDailySave = JsonUtility.ToJson(savedTaskMain);
        PlayerPrefs.SetString(KEY.KEY_TASK, textDailySave);
    }

    public void OnApplicationQuit()
    {
        // Uses the same timeStringDaily key that ReadDataWhenStart reads back.
        PlayerPrefs.SetFloat(timeStringDaily, timeSpinDaily);
    }

    /// <summary>
    /// Saves the main task list, including numDailyGift, under KEY_ALLTASK.
    /// </summary>
    public void SaveAllTask()
    {
        textSave = JsonUtility.ToJson(taskSystem);
        PlayerPrefs.SetString(KEY.KEY_ALLTASK, textSave);
    }
    #endregion TASK

    #region POS

    public void SaveMap()
    {
        PlayerPrefs.SetInt(KEY.KEY_STAGE, numStage);
    }

    public void ReadMap()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a missing stage loads as the first
        // one.
        numStage = PlayerPrefs.GetInt(KEY.KEY_STAGE);
    }
    #endregion POS

    #region DATA

    /// <summary>
    /// A missing KEY_FIRST or a value of 0 means a first run. The inspector data is then saved as
    /// the starting state, a daily task set is drawn, the spin timer starts at 3600 seconds and the
    /// spin TimeCounter at 10 minutes. Otherwise the saved store, stage, background layout and
    /// timers are loaded. Both paths then reload tasks and boss progress through InitManager.
    /// </summary>
    public void ReadDataWhenStart()
    {
        if (PlayerPrefs.GetInt(KEY.KEY_FIRST) == 0 || PlayerPrefs.HasKey(KEY.KEY_FIRST) == false)
        {
            numStage = 0;
            firstTime = 1;
            SaveAllTask();
            CreateNewTask();
            SaveTask();
            SaveBossTask();
            CreateBaseDataForStore();
            PlayerPrefs.SetInt(KEY.KEY_FIRST, firstTime);
            SaveMap();
            timeSpinDaily = 3600f;
            stop = false;
            PlayerPrefs.SetInt(KEY_TUTORIAL, 0);
            PlayerPrefs.SetFloat(timeStringDaily, timeSpinDaily);
            timeCounter = new TimeCounter();
            timeCounter.hour = 0;
            timeCounter.minute = 10;
            timeCounter.second = 0;
            SaveTimeCounterDailySpin();
        }
        else
        {
            firstTime = 1;
            ReadStoreData();
            ReadMap();
            SetupBackground();
            ReadTimeCounterDailySpin();
            timeSpinDaily = PlayerPrefs.GetFloat(timeStringDaily);

            // When no spin time is left, stop is not changed here.
            if (timeSpinDaily > 0f) stop = false;
        }
        ReadTask();
        ReadBossTask();
    }

    /// <summary>
    /// Loads main and daily tasks from the strings InitManager supplies and copies the daily ones
    /// into currentTaskListSaved. CheckTaskSaved may then replace them at once if their day has
    /// passed.
    /// </summary>
    public void ReadTask()
    {
        textSave = InitManager.Instance.CheckKeyAllList;
        taskSystem = new TaskList();
        taskSystem = JsonUtility.FromJson<TaskList>(textSave);

        textDailySave = InitManager.Instance.CheckKeyDailyList;
        savedTaskMain = new TaskList();
        savedTaskMain = JsonUtility.FromJson<TaskList>(textDailySave);

        currentTaskListSaved = new List<Task>();
        for (int i = 0; i < savedTaskMain.taskList.Count; i++)
        {
            currentTaskListSaved.Add(savedTaskMain.taskList[i]);
        }

        CheckTaskSaved();
    }

    #endregion DATA

    #region BG

    /// <summary>
    /// Returns every background to the position captured in Start and hides its wave. Used when the
    /// stage index wraps back to 0.
    /// </summary>
    private void ResetBackGround()
    {
        foreach (GameObject bg in backGround)
        {
            bg.transform.position = oldBGPosition;
            bg.GetComponent<BackGroundController>().waveObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called every frame while the stage is cleared. The first call opens the loading popup and
    /// resets checkMove. Each frame that the scroll continues moves the background left and starts
    /// another DelayBackGroundChange; only the first of these to finish advances the stage.
    /// </summary>
    private void MoveBackGround(int id)
    {
        UIManager.Instance.backBtn.interactable = false;
        if (!showLoadingMap)
        {
            PopupManager.Instance.ShowPopup(PopupType.LoadingMap);
            showLoadingMap = true;
            checkMove = false;
        }

        // Both sides are floored before the division, so this compares whole X positions: 12.7 and
        // 12.2 both give 12, and the scroll stops.
        if((Mathf.Floor(backGround[id].transform.position.x)/100) != (Mathf.Floor(limitPlace.transform.position.x)/100))
        {
            backGround[id].GetComponent<BackGroundController>().waveObject.SetActive(true);
            backGround[id].transform.Translate(Vector2.left * speedMoveBG * Time.deltaTime);              
            StartCoroutine(DelayBackGroundChange());
        }        
    }

    /// <summary>
    /// Places the backgrounds of stages before the saved one at the limit position, so loading at
    /// stage 2 shows backgrounds 0 and 1 already scrolled away.
    /// </summary>
    private void SetupBackground()
    {
        for (int i = 0; i < numStage; i++)
        {
            backGround[i].transform.position = limitPlace.transform.position;
        }
    }
    /// <summary>
    /// Runs after timeBackGroundChange seconds and hides the popup if it is still shown. It
    /// advances numStage once per transition, wrapping to 0 and resetting the backgrounds after the
    /// last stage, then saves the stage and plays its music. Clearing checkFish stops Update from
    /// calling MoveBackGround, and clearing stopCreate lets spawning resume.
    /// </summary>
    IEnumerator DelayBackGroundChange()
    {
        yield return new WaitForSeconds(timeBackGroundChange);
        UIManager.Instance.mapValueImg.fillAmount = 0;
        if (showLoadingMap)
        {            
            showLoadingMap = false;
            PopupManager.Instance.HidePopup();
            UIManager.Instance.backBtn.interactable = true;
        }
        if (!checkMove)
        {
            numStage++;
            checkMove = true;
            
            if (numStage == backGround.Length)
            {
                numStage = 0;
                ResetBackGround();
            }
            SaveMap();
            SoundManager.Instance.StopMusic();
            SoundManager.Instance.PlayMusic(SoundManager.Instance.listSoundBg[numStage], true);
        }

        checkFish = false;
        stopCreate = false;
        created = false;        
    }
    #endregion BG

    public void CallRepawnFish()
    {
        if (!isSpawningEnemy)
        {
            respawnFish = StartCoroutine(RespawnFish());
            isSpawningEnemy = true;
        }
        

    }

    /// <summary>
    /// Clearing the flag lets a later CallRepawnFish start a fresh coroutine.
    /// </summary>
    public void StopRepawnFish()
    {
        if (isSpawningEnemy)
        {
            StopCoroutine(respawnFish);
            isSpawningEnemy = false;
        }

    }
    /// <summary>
    /// Loops while PlayerController.Instance.start is true. Each round, unless stopCreate is set,
    /// it spawns the stage's current group at one spawn point, 0.2 seconds apart, then moves the
    /// group counter on cyclically. It then waits timeRespawn, and that wait also runs while the
    /// game is paused.
    /// </summary>
    IEnumerator RespawnFish()
    {
        int oldPos = 0;
        int numFish = 0;

        while (PlayerController.Instance.start)
        {
            
            if (!stopCreate)
            {
                if (!UIManager.Instance.isPaused)
                {
                    int place = UnityEngine.Random.Range(0, listPlaceForRespawn.Length);
                    // A repeat of the previous point moves to the next one, wrapping: with four
                    // points, a repeat of 3 becomes 0. oldPos starts at 0, so the first round also
                    // avoids point 0 when more than one point exists.
                    if (place == oldPos)
                    {
                        if ((place + 1) == listPlaceForRespawn.Length)
                        {
                            place = 0;
                        }
                        else
                        {
                            place++;
                        }
                    }

                    oldPos = place;

                    for (int i = 0; i < fishOfStageList[numStage].fishList[numFish].amountFish; i++)
                    {
                        FactoryController.Instance.enemyFactory.SpawnEnemy(fishOfStageList[numStage].fishList[numFish].idFish, listPlaceForRespawn[place].transform);
                        yield return new WaitForSeconds(.2f);
                    }

                    numFish++;
                    if(numFish == fishOfStageList[numStage].fishList.Count)
                    {
                        numFish = 0;
                    }

                }

                
                yield return new WaitForSeconds(timeRespawn);
            }
            
            // A stage change restarts the group order, so the new stage begins with its first
            // group.
            if (showLoadingMap)
            {
                numFish = 0;
            }

            // Yielding each pass keeps the loop from spinning within one frame while stopCreate is
            // true.
            yield return null;
        }
        
        yield return null;
    }

    #region DATA WEAPON AND FAIRY

    /// <summary>
    /// Replaces listWeapon with the weapon list saved under WEAPONLIST. Fairy data is read
    /// separately by CountReadyFairy.
    /// </summary>
    public void ReadStoreData()
    {
        weaponDataJson = PlayerPrefs.GetString(STOREDATA.WEAPONLIST);
        tempListWeapon = new ListWeaponData();
        tempListWeapon = JsonUtility.FromJson<ListWeaponData>(weaponDataJson);
        listWeapon = tempListWeapon.listWeaponItem;
    }
    /// <summary>
    /// Saves the inspector weapon and fairy lists as the first-run store data. The local
    /// tempListWeapon hides the field of the same name.
    /// </summary>
    public void CreateBaseDataForStore()
    {
        //  weapon data
        ListWeaponData tempListWeapon = new ListWeaponData();
        tempListWeapon.listWeaponItem = listWeapon;
        weaponDataJson = JsonUtility.ToJson(tempListWeapon);
        PlayerPrefs.SetString(STOREDATA.WEAPONLIST, weaponDataJson);

        //  fairy data
        ListFairyData tempListFairy = new ListFairyData();
        tempListFairy.listFairyItem = listFairy;
        fairyDataJson = JsonUtility.ToJson(tempListFairy);
        PlayerPrefs.SetString(STOREDATA.FAIRYLIST, fairyDataJson);
    }

    public void CreateDataFairy()
    {
        // Writes 0 to twelve fixed keys, one for each index from 0 to 11.
        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.SetInt(FAIRYKEY.FAIRY + i, 0);  // 0 is not create yet  // 1 is created obj
        }
    }

    /// <summary>
    /// Counts the fairies with readyStatus true in the saved fairy JSON. Each count is added to
    /// readyFairy's current value, which this method does not reset.
    /// </summary>
    public void CountReadyFairy()
    {
        string fairyDataJson = PlayerPrefs.GetString(STOREDATA.FAIRYLIST);
        ListFairyData tempListFairy = new ListFairyData();
        tempListFairy = JsonUtility.FromJson<ListFairyData>(fairyDataJson);

        for (int i = 0; i < tempListFairy.listFairyItem.Count; i++)
        {
            if (tempListFairy.listFairyItem[i].readyStatus)
            {
                readyFairy++;
            }
        }
    }


    #endregion
}
