/*
 * Persistent menu singleton that survives scene loads, starts hidden, wires three child buttons,
 * and advances levels using the PlayerPrefs key "level". Starting runs startAction and hides the
 * buttons, NextLevel shows start and contact again, and revival goes through an AndroidTool ad
 * call whose callback restores the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenu : MonoBehaviour
{
    public static MainMenu instance;
    public System.Action startAction;
    Button startBtn;//开始按钮
    Button moreGamesBtn;//跟多游戏
    Button contactUsBtn;//联系我们
    /// <summary>
    /// 序列号缓存
    /// </summary>
    int chapingCache;
    /// <summary>
    /// 插屏序列号
    /// </summary>
    private int chapingIndex = 3;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 30;
        DontDestroyOnLoad(gameObject);
        instance = this;
        // The menu stays inactive until other code activates it.
        gameObject.SetActive(false);
        // Children must have exactly these names, or GetComponent is called on null.
        startBtn = transform.Find("StartBtn").GetComponent<Button>();
        moreGamesBtn = transform.Find("MoreGames").GetComponent<Button>();
        contactUsBtn = transform.Find("ContactUs").GetComponent<Button>();

        /***
         * 按钮点击事件
         */
        moreGamesBtn.onClick.AddListener(MoreGamesCallBack);
        contactUsBtn.onClick.AddListener(ContactUsCallBack);
        startBtn.onClick.AddListener(StartGame);

    }

    public void nextlevel()
    { 
        // Above 30 the counter keeps rising while the scene is random among build indices 1 to 30,
        // since the int Range max is exclusive: level 31 saves 32 and loads one of 1..30.
        if (PlayerPrefs.GetInt("level") > 30)//如果赛道是在全面随机赛道中,那么在那些关卡里随机
        {
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
            SceneManager.LoadScene(Random.Range(1, 31));
        }
        else
        {
            // Here the level follows the build index: from scene 5 it saves 6 and loads scene 6.
            PlayerPrefs.SetInt("level", SceneManager.GetActiveScene().buildIndex + 1);
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void restartlevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    //复活
    public void resurgence()
    {
        AndroidTool.single.CallAdEvent( AndroidToolEnum.Resurgence, ResurgenceSuccess);
    }

    //复活成功
    public void ResurgenceSuccess()
    {
        // Needs an object named "player" carrying both player and reached components.
        GameObject.Find("player").GetComponent<player>().regen();
        GameObject.Find("player").GetComponent<reached>().losspanel.SetActive(false);
        GameObject.Find("player").GetComponent<player>().spline.enabled = true;
        GameObject.Find("player").GetComponent<player>().cameraspline.enabled = true;
    }
    public void PrivacyPolicy()
    {


    }

    public void Ads()
    {

    }
    public void Vibrations()
    {
        Handheld.Vibrate();
    }
    public void StartGame()
    {
        // startAction must be assigned first; invoking null throws.
        startAction.Invoke();
        startBtn.gameObject.SetActive(false);
        moreGamesBtn.gameObject.SetActive(false);
        contactUsBtn.gameObject.SetActive(false);
    }
    public void NextLevel()
    {
        startBtn.gameObject.SetActive(true);
        // More games stays hidden after a level.
        moreGamesBtn.gameObject.SetActive(false);
        contactUsBtn.gameObject.SetActive(true);
    }
    private void MoreGamesCallBack() {
        AndroidTool.single.MoreGame();
    }
    private void ContactUsCallBack()
    {
        AndroidTool.single.KeFu();        
    }
}
