/*
 * Runs the death and results screens. On death it shows a revive offer: a one-time ad revive if an
 * ad is ready, otherwise a gem revive whose price grows with each use. After a pause it freezes
 * the game. On the final screen it stores the best results in PlayerPrefs as JSON, sends
 * leaderboard and analytics data, and reveals each result on real-time delays because time is
 * frozen. The bests are loaded in Awake and handed to the record elements, which decide whether
 * each result is a new high score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOverController : MonoBehaviour
{
    public Animator animUIGameover;
    public PopUpController popUpController;
    public GameObject uiReviveGem;
    public GameObject uiReviveAds;
    public Text gemText;
    public UIRecordElement ExpRecorder;
    public UIRecordElement TimeRecorder;
    public UIRecordElement KillRecorder;
    public UIRecordElement ComboRecorder;
    public Image avatar;

    private float timeRecord;
    private GameWaveController waveController;
    private ComboViewer comboViewer;
    private RewardPlayerController rewardController;
    private RecordingData recordingData;
    /// <summary>
    /// The price doubles per gem revive and also scales by the revive count: 0 revives cost 1, then
    /// 4, 12, 32.
    /// </summary>
    private int costReviveGem
    {
        get
        {
            return (int)Mathf.Pow(2, timeReviveGem) * (timeReviveGem + 1);
        }
    }
    private bool isFirstTimeRevive;
    private int timeReviveGem;
    private readonly string keyRecordingData = "Recorder";
    private readonly string msgErrorAdsNetWork = "You can not to connect to the network. Please try it again.";
    private readonly string msgDontEnoughGem = "You don't enough gem to revive !";

    private void Awake()
    {
        comboViewer = FindObjectOfType<ComboViewer>();
        rewardController = FindObjectOfType<RewardPlayerController>();
        waveController = FindObjectOfType<GameWaveController>();

        LoadRecordingData();
        ExpRecorder.IntialHighestValue(recordingData.exp);
        KillRecorder.IntialHighestValue(recordingData.numberKill);
        ComboRecorder.IntialHighestValue(recordingData.combo);

    }

    /// <summary>
    /// Each enable resets the ad offer and the gem price to their starting state.
    /// </summary>
    private void OnEnable()
    {
        isFirstTimeRevive = true;
        timeReviveGem = 0;
    }

    /// <summary>
    /// Time.deltaTime is zero while timeScale is 0, so frozen periods are not counted toward play
    /// time.
    /// </summary>
    private void Update()
    {
        timeRecord += Time.deltaTime;
    }

    #region ======================Game Over Life Cycle
    public void ShowReviveGameOver()
    {
        StartCoroutine(CoroutineWaitForShowReviveUI(1f));
        var turn = waveController.CurrentTurn;
        // The key is the action's string form, an underscore and the turn padded to two digits, so
        // turn 3 ends in "_03". The value is the number of gem revives so far.
        AnalysisCollectionExtension.RegistData(AnalysisCommonAction.DEAD_MAP.ToString() + "_" + turn.ToString("00"), timeReviveGem);
    }

    IEnumerator CoroutineWaitForShowReviveUI(float timeWait)
    {
        animUIGameover.gameObject.SetActive(true);
        uiReviveAds.SetActive(false);
        uiReviveGem.SetActive(false);
        // With the non-short-circuit &, the ad check runs even when the ad revive has already been
        // used.
        if (isFirstTimeRevive & ServiceManagerExtension.CheckAdsVideoReally())
        {
            isFirstTimeRevive = false;
            uiReviveAds.SetActive(true);
        }
        else
        {
            uiReviveGem.SetActive(true);
            gemText.text = costReviveGem.ToString();
        }


        // This wait uses scaled time, so it runs before the game is frozen on the next line.
        yield return new WaitForSeconds(timeWait);
        Time.timeScale = 0;
        AudioManager.Instance.GameplaySound.PlaySoundGameOver();
        animUIGameover.SetTrigger("PlayerDead");
    }

    public void ReviveGemProcess()
    {
        if (GameManager.Instance.CurrentGem >= costReviveGem)
        {
            animUIGameover.SetBool("PlayerDead", false);
            // The charge uses the current price, and only then is the counter raised, so the next
            // gem revive costs more.
            ProcessRevive(costReviveGem);
            timeReviveGem++;
        }
        else
        {
            popUpController.InitilaMessage(msgDontEnoughGem);
        }
    }
    void ProcessRevive(int costGem)
    {
        GameManager.Instance.ResumeGame();
        animUIGameover.SetBool("PlayerDead", false);
        // A negative amount is posted to take the gems away.
        this.PostEvent(EventID.GEM_ADD, -costGem);
        rewardController.RevivePlayer();
    }

    public void AdsReviveProcess()
    {
        ServiceManagerExtension.ShowRewardAds();
        // The revive runs right after the ad call returns, with no gem cost.
        ProcessRevive(0);
    }
    #endregion

    #region ====================Show State
    public void ShowStatic()
    {
        GameManager.Instance.CallEndGame();
        animUIGameover.SetTrigger("Static");
        AudioManager.Instance.GameplaySound.PlaySoundPanelAppear();
        StartCoroutine(ShowRecording());

        ServiceManagerExtension.PostDataLeaderboard(this.recordingData);
        ServiceManagerExtension.EndGame();

        var turn = waveController.CurrentTurn;
        AnalysisCollectionExtension.RegistData(AnalysisCommonAction.END_MAP, turn);
        AnalysisCollectionExtension.RegistData(AnalysisCommonAction.REVIVE_TIME, timeReviveGem);
        AnalysisCollectionExtension.RegistData(AnalysisCommonAction.TIME_PLAY, (int)timeRecord);
        AnalysisCollectionExtension.PostAnalysis();
    }

    public void RankButtonProcess()
    {
        ServiceManagerExtension.ShowLeaderBoard();
    }

    /// <summary>
    /// The results appear one at a time at 0.4 s intervals of real time, because time is frozen at
    /// this point.
    /// </summary>
    IEnumerator ShowRecording()
    {
        avatar.sprite = FindObjectOfType<UIGameplayController>().GetAvatarImage();
        RecordingData record = recordingData;
        recordingData.combo = comboViewer.MaxCombo;
        recordingData.numberKill = rewardController.TotalZombieKill;
        recordingData.exp = rewardController.TotalExp;
        // Saved before display, keeping the better of the loaded record and this run; the record
        // checks compare against the values loaded in Awake.
        record.combo = Mathf.Max(record.combo, recordingData.combo);
        record.numberKill = Mathf.Max(record.numberKill, recordingData.numberKill);
        record.exp = Mathf.Max(record.exp, recordingData.exp);
        SaveRecordingData(record);
        // This flag is shared by reference across the three numeric records, so any one of them
        // can set it. Time uses the string overload and never counts as a record.
        bool getHighScore = false;
        yield return WaitForRealSeconds(0.4f);
        ExpRecorder.Display(recordingData.exp, ref getHighScore);
        yield return WaitForRealSeconds(0.4f);
        TimeRecorder.Display(GetStringTime(timeRecord));
        yield return WaitForRealSeconds(0.4f);
        KillRecorder.Display(recordingData.numberKill, ref getHighScore);
        yield return WaitForRealSeconds(0.4f);
        ComboRecorder.Display(recordingData.combo, ref getHighScore);
        yield return WaitForRealSeconds(0.4f);
        if (getHighScore)
        {
            animUIGameover.SetTrigger("HighScore");
        }
        animUIGameover.SetTrigger("ButtonAppear");
    }

    /// <summary>
    /// Example: 125.7 seconds gives "02:05". Minutes past 99 print with more digits.
    /// </summary>
    string GetStringTime(float timeRecord)
    {
        var m = (int)Mathf.Floor(timeRecord / 60);
        var s = (int)(timeRecord % 60);
        return m.ToString("00") + ":" + s.ToString("00");
    }

    void SaveRecordingData(RecordingData recordingData)
    {
        PlayerPrefs.SetString(keyRecordingData, JsonUtility.ToJson(recordingData));
    }

    void LoadRecordingData()
    {
        // On the first run an empty record is saved at once, so the key exists from then on.
        if (!PlayerPrefs.HasKey(keyRecordingData))
        {
            recordingData = new RecordingData();
            SaveRecordingData(recordingData);
        }
        else
        {
            recordingData = JsonUtility.FromJson<RecordingData>(PlayerPrefs.GetString(keyRecordingData));
        }
    }

    /// <summary>
    /// This waits on realtimeSinceStartup, so it still progresses while timeScale is 0.
    /// </summary>
    IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }

}
#endregion
