/*
 * Bridges the game to Android Java code through one persistent component. Awake looks up the
 * current Unity activity once, and other methods call named Java methods on it for ads,
 * interstitials, support, more games and quitting. Ad requests send an AndroidToolEnum value as a
 * decimal string. AdSuccessCallBack turns that string back into the key of the callback stored by
 * CallAdEvent and runs it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public enum AndroidToolEnum
{
    None,
    Resurgence,
}

public class AndroidTool : MonoBehaviour
{

    static string objName = "AndroidObj";

    private static AndroidTool _single;

    AndroidJavaClass jc;
    AndroidJavaObject jo;

    static string gameVideo1 = "GameVideo1";
    static string InsertScreen = "InsertScreen";

    private string evaluating = "EVALUATING";

    /// <summary>
    /// Keyed by each AndroidToolEnum value as an int. Awake puts null under every key so that
    /// RemoveEvent and AdSuccessCallBack find any enum value.
    /// </summary>
    private Dictionary<int, Delegate> actions;

    public static AndroidTool single
    {
        get
        {
            // Created on first access on a new GameObject named objName, and DontDestroyOnLoad
            // keeps it across scene loads.
            if (_single == null)
            {
                GameObject obj = new GameObject(objName);
                _single = obj.AddComponent<AndroidTool>();
                DontDestroyOnLoad(obj);
            }
            return _single;
        }
    }

    void Awake()
    {
        actions = new Dictionary<int, Delegate>() { };
        foreach (var item in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add((int)item, null);
        }

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo =jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary>
    /// Me后台调用的函数
    /// </summary>
    public delegate void AdCallBack();

    /// <summary>
    /// 绑定事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Replaces any earlier callback for this type rather than combining with it, then requests
        // the ad. For example, Resurgence goes to Java as "1".
        actions[(int)type] = callBack;
        Ad1Func(type);
    }

    /// <summary>
    /// 播放广告1
    /// </summary>
    /// <param name="i">广告类型</param>
    private void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}",i));
        jo.Call(gameVideo1, ((int)i).ToString());
    }

    public void InsertFunc()
    {
        Debug.Log("InsertFunc");
        jo.Call(InsertScreen);
    }

    #region 返回java后调用函数

    /// <summary>
    /// 广告1播放成功的回调，只能是String类型，必须包含在返回的安卓信息中;
    /// </summary>
    /// <param name="iStr">由于上方指定String类型，所以要解析成int类型</param>
    void AdSuccessCallBack(String iStr ="0")
    {
        // Text that is not a number makes int.Parse throw, and a number with no enum key throws on
        // the lookup.
        int num = int.Parse(iStr);
        if (actions[num] == null)
            throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)num));

        ((AdCallBack)actions[num])();
    }
    #endregion

    #region 返回java后调用函数
    /// <summary>
    /// 客服按钮
    /// </summary>
    public void KeFu()
    {
        Debug.Log("Kefu");
        jo.Call("KeFu");
    }

    /// <summary>
    /// 更多游戏按钮
    /// </summary>
    public void MoreGame()
    {
        Debug.Log("MoreGame");
        jo.Call("MoreGame");
    }

    /// <summary>
    /// 退出游戏按钮
    /// </summary>
    public void Quit()
    {
        Debug.Log("Quit");
        jo.Call("Quit");
    }
    #endregion

    #region 事件添加，移除等等
    /// <summary>
    /// 移除事件
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Delegate.Remove yields null when callBack was the only delegate, and AdSuccessCallBack
        // for that type then throws.
        actions[(int)type] = Delegate.Remove(actions[(int)type], callBack);
    }
    #endregion
}
