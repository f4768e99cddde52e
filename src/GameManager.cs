/*
 * Keeps the runner's saved progress in PlayerPrefs and resets the per-run player state, and also
 * holds the shared data types and a few small scene behaviours. Every saved number goes through
 * PlayerPrefsX as an int array whose element 0 holds the value. Start loads or seeds the coin
 * total and then calls InitGameScore, which creates any missing record keys. GameInit and
 * RestartGame reset the run, and GameResultAction later feeds the run's numbers into SetGameScore
 * and the coin total. Elsewhere, a button filter throttles repeated clicks, a tutorial trigger
 * shows a hint once, and a door trigger plays a sound and an animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 主角数据定义
/// </summary>
public class Player
{
    /// <summary>
    /// Start sets TotalCoin from the saved coin entry only when that entry already exists; on a
    /// first run it stays 0 while GetPlayerTotalCoin reads the newly seeded default.
    /// </summary>
    public int TotalCoin;//玩家的总金币
    public int TotalScore;//玩家的总分数
    public int TotalMeter;//玩家的总里程数
    public int ResurrectionCount;//复活次数
    public int SmallBoostCount;//小加速的次数
    public int BigBoostCount;//大加速的次数
    public Character CurrentCharacter=Character.Boy_02;
}
public enum Character
{Boy_02,Boy_03,Boy_04,Boy_05,Boy_07};
/// <summary>
/// 游戏中可用的全局变量
/// </summary>
public  class GlobalVariables{
	/// <summary>
	/// These three strings are key names, not settings; SensitivityValue is the one that holds an
	/// actual value.
	/// </summary>
	public static string BGAudioVolume="BGAudioVolume";
	public static string EffectAudioVolume="EffectAudioVolume";
	/// <summary>
	/// Static fields keep their values across scene loads for as long as the app runs, and return
	/// to these initializers only when it restarts.
	/// </summary>
	public static bool IsRunAgain=false;//是否第一次进入游戏场景或者第一次结束游戏场景
	public static string Sensitivity="Sensitivity";
	public static float SensitivityValue=1.0f;
	public static bool IsReLoadScene=false;
	public static bool IsFirstLogin=true;//是否是第一次运行游戏
	public static bool IsShowStartGUI=true;//是否显示开始GUI标志
	/// <summary>
	/// Each of these strings is a PlayerPrefs key. Changing its text leaves data saved under the
	/// old name unreachable, and records start again from zero.
	/// </summary>
	public static string PlayerSelectedID="PlayerSelectedID";
	public static string PlayerBestScore = "PlayerBestScore";
	public static string PlayerMostCoins = "PlayerMostCoins";
	public static string PlayerFarthestDistance = "PlayerFarthestDistance";
	public static string PlayerTotalCoins = "PlayerTotalCoins";
	public static string PlayerTotalDistance = "PlayerTotalDistance";
	public static string PlayerTotalLap = "PlayerTotalLap";
}
/// <summary>
/// Because the class is Serializable, Unity shows and saves its public fields on GameManager;
/// fields marked NonSerialized are hidden and keep their initializers.
/// </summary>
[Serializable]
public class PlayerVar
{
    public AnimationClip RunAnimation;
    public AnimationClip JumpPoseAnimation;
    public AnimationClip GlideAnimation;
    public AnimationClip StandDeadAnimation;
    public AnimationClip RunDeadAnimation;
    public AnimationClip AttackAnimation;

    public int Life = 3;//存活的次数 遇到一个障碍物减一，为0括后gameover
    public int Lap = 1; //经过的道路数量，碰到转向标志Lap加一
    public float MoveSpeed = 11.0f;//奔跑的速度
    public float HorizontalSpeed = 15.0f;//左右切换道路的速度
    /// <summary>
    /// TurnVar is not marked Serializable, so Unity does not save this field; GameInit replaces it
    /// with a fresh instance on every run.
    /// </summary>
    public TurnVar TurnVar = new TurnVar();

    public JumpGlideVar JumpGlideVar = new JumpGlideVar();

    public CornerVariables CornerVariable = new CornerVariables();//转向变量
    public AccelerVar AccelerVar = new AccelerVar();//加速变量
    public SlowVar SlowVar = new SlowVar();//减速变量

    /// <summary>
    /// GameInit sets this to 100, so 10 applies only until the first GameInit.
    /// </summary>
    public int ScoreAddRate = 10;//得分增长率

    public MagnetVar MagnetVar = new MagnetVar();//磁铁变量

    public ProtectVar ProtectVar = new ProtectVar();//保护道具的变量

    /// <summary>
    /// GameInit writes this pair back to -50 and 2 on every run.
    /// </summary>
    [NonSerialized]
    public float LastAttackTime = -50.0f;//上一次攻击的时间
    [NonSerialized]
    public float AttackTimeOut = 2.0f;//攻击动画播放时间          
}
public enum PlayerTurnState { None, TurnLeft, TurnRight, Straight };
public class TurnVar
{
    public bool IsEnterReadyTurn = false;//进入转弯点
    public bool IsEnterTurn = false;//进入转弯的过渡阶段
    public PlayerTurnState CurrentTrunState = PlayerTurnState.None;
}
[Serializable]
public class JumpGlideVar
{
    public float Gravity = 20.0f;// The gravity for the character
    public float JumpHeight = 1.0f;//跳跃高度 1.0f约等于一个障碍物的高度
    public float GlideTimeout = 0.9f;

    [NonSerialized]
    public float LastGlideTime = -50.0f;//减速滑行最近的时间记录
    [NonSerialized]
    public float VerticalSpeed = 0.0f;//垂直方向的速度

    [NonSerialized]
    public bool JumpingReachedApex = false;//还未到达顶部

    public float JumpAnimationSpeed = 1.15f;//起跳动画速度
    public float GlideMaxAnimationSpeed = 1.0f;//滑行最大动画速度
    public float LandAnimationSpeed = 1.0f;//落地动画速度
}
[Serializable]
public class CornerVariables
{
    [NonSerialized]
    public bool IsEnterCorner = false;//是否进入转角
    [NonSerialized]
    public bool IsEndCorner = false;//是否结束转角

    [NonSerialized]
    public int CornerIndex = 0;//转角数组的下标
    [NonSerialized]
    public Vector3 CornerForward = Vector3.zero;//拐角处的方向
    [NonSerialized]
    public Vector3 CornerToOther = Vector3.zero;//拐角到其他位置的方向
    [NonSerialized]
    public Vector3 NewCornerMoveDirection = Vector3.zero; //新的拐角所在的方向
    /// <summary>
    /// This is the only field of CornerVariables that Unity saves; the rest are per-run state that
    /// a new instance clears.
    /// </summary>
    public float SmoothSpeed = 3.0f;//平滑速度

}
//加速变量
[Serializable]
public class AccelerVar
{
    [NonSerialized]
    public float LastAccelerMeters = -50.0f;//上一次加速时的行走路程
    [NonSerialized]
    public float AccelerMeters = 5.0f;//持续的里程数
    /// <summary>
    /// GameInit replaces the whole AccelerVar, so on each run this returns to 1.5 whatever the
    /// inspector held.
    /// </summary>
    public float AccelerRate = 1.5f;//加速比率
    [NonSerialized]
    public float CurrentAccelerRate = 1.0f;
}
//减速变量
[Serializable]
public class SlowVar
{
    [NonSerialized]
    public float LastSlowTime = -50.0f;//上一次减速的时间
    [NonSerialized]
    public float SlowTimeOut = 5.0f;//持续时间
    public float SlowRate = 0.5f;//减速比率
}
//磁铁道具变量
[Serializable]
public class MagnetVar
{
    [NonSerialized]
    public float MagnetTimeOut = 0.0f;//磁铁的持续时间
    [NonSerialized]
    public float LastMagnetTime = -50.0f;//最近吃磁铁的时间
}
//保护道具变量
[Serializable]
public class ProtectVar
{
    [NonSerialized]
    public float ProtectMeters = 0.0f;//护罩的持续公里数
    [NonSerialized]
    public float LastProtectMeters = -50.0f;//最近吃护罩的距离
}
[Serializable]
public class PlayerEffect
{
    public GameObject GlideSmook;
    public GameObject EatCoin;

    public GameObject PropMagnet;
    [NonSerialized]
    public bool MagnetBlinkState = false;
    public GameObject PropProtect;
    [NonSerialized]
    public bool ProtectBlinkState = false;
    public TrailRenderer PropRocket;
    [NonSerialized]
    public bool RocketBlinkState = false;
}
//游戏管理器_负责底层数据、各模块管理器协调工作
public  class GameManager:MonoBehaviour {

    /// <summary>
    /// The shop props 吸铁石..沙漏 use indices 0–3. InstantiatePlayer reads a character's purchase key
    /// at PropKey[3 + index], so characters from index 1 on need entries from index 4 on.
    /// </summary>
    public string[] PropKey;//已经购买的道具键
    [HideInInspector]
    public Player PlayerInfo = new Player();//主角信息
    public string PlayerCoinKey;
    public GameObject[] AllCharacter;//所有的主角对象
    [HideInInspector]
    public GameObject Player;
    public PlayerVar PlayerVarManager;//主角变量

    public GameAudioControler GameAudioManager;//声音控制器

    [SerializeField]
    private RoadManager m_RoadManager;//道路管理器
    public TestFingerEvent MobileInput;//手势输入类对象
    public GameGUIManager GUIManager;//GUI总管理类
    public PropManager m_PropManager;//道具管理类
    //道具
    public GameObject ItemJumpGold;
    public GameObject ItemLineGold;
    public GameObject ItemLeftGold;
    public GameObject ItemRightGold;
    public GameObject ItemAllGold;
    public GameObject ItemXGold;
    public GameObject ItemThreeLineGold;
    public GameObject ItemProtection;
    public GameObject ItemRocket;
    public GameObject ItemTimeFunnel;
    public GameObject ItemMagnet;
    public GameObject ItemRailingBarrier;//路障
    public GameObject ItemTeddyPanda;//熊猫
    public GameObject ItemDog;//狗
    public GameObject ItemCandy;//糖果
    public GameObject ItemCars;//汽车
    public GameObject ItemFish;//鱼
    public GameObject ItemPlice;//警察
    public GameObject ItemGrany;
    public GameObject ItemLeftBarrier;
    public GameObject ItemRightBarrier;
    public GameObject ItemNurse;//护士
    [HideInInspector]
    public List<GameObject> ItemRailingBarrierList = new List<GameObject>();//路障集合 
    [HideInInspector]
    public List<GameObject> ItemDogList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemCandyList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemCarsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemFishList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemPliceList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemGranyList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemLeftBarrierList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemRightBarrierList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemNurseList=new List<GameObject>();
    /// <summary>
    /// Set in the inspector; nothing shown here reads or changes it.
    /// </summary>
    public int BarrierCount;//单视角里的障碍数 

    
    [HideInInspector]
    public List<GameObject> ItemAllCoinsList = new List<GameObject>();//不同类型的金币集合
    [HideInInspector]
    public List<GameObject> ItemJumpCoinsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemLeftCoinsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemRightCoinsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemLineCoinsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemXCoinsList = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> ItemThreeLineCoinsList = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> ItemPandaList = new List<GameObject>();//熊猫障碍集合
    public int RecordLap;//记录出现障碍时的Lap

    /// <summary>
    /// Public flag that other components read and set; GameManager itself never changes it.
    /// </summary>
    public bool EatRocket = false;//当吃了火箭道具时，强制更新不在切换道路时需要出现的障碍

    public GameObject AllObjectItemParent;//所有对象的父节点


	/// <summary>
	/// The coin key is settled first so the GUI shows the right total, and InitGameScore runs last
	/// so that every record key exists before SetGameScore reads one.
	/// </summary>
	void Start () {

        if (PlayerPrefs.HasKey(PlayerCoinKey))
        {
            // Only element 0 of the saved array is used; an empty array would throw here.
            PlayerInfo.TotalCoin = PlayerPrefsX.GetIntArray(PlayerCoinKey)[0];
        }
        else
        {
            //加载默认玩家金币
            TextAsset xmlAsset=(TextAsset)Resources.Load("XML/DefaultPlayerConfig",typeof(TextAsset));
            // Any failure here is swallowed, such as a missing asset (null text), bad XML, a
            // missing attribute or a non-numeric value. No coin key is then written, and
            // GetPlayerTotalCoin returns 0.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlAsset.text);
                XmlNode root = xmlDoc.DocumentElement;
                // Each child element overwrites the same key, so the last one wins. With
                // defaultCoin values 100 then 200, the saved total is 200.
                foreach (XmlElement item in root)
                {
                    int defaultCoin = int.Parse(item.Attributes["defaultCoin"].Value);
                    PlayerPrefsX.SetIntArray(PlayerCoinKey, new int[] { defaultCoin });
                }
            }
            catch (Exception)
            {
            }
        }

        // Reads back through PlayerPrefs rather than PlayerInfo, so a freshly seeded default shows
        // up here.
        GUIManager.CoinTextShow(GetPlayerTotalCoin());
        // Keeps the screen on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        InitGameScore();

	}
    //每次进入游戏和退出游戏时调用
    public void CollectMemory()
    {
        //collect the garbage
        System.GC.Collect();
        // UnloadUnusedAssets starts an asynchronous operation that is not awaited, so unloading
        // may still be running when this method returns.
        Resources.UnloadUnusedAssets();
    }

    //设置玩家的总金币
    public void SetPlayerTotalCoin(int coin)
    {
        // Overwrites the stored total; callers add to it themselves, as GameResultAction does.
        PlayerPrefsX.SetIntArray(PlayerCoinKey, new int[] { coin });
    }
    //获得玩家的总金币
    public int GetPlayerTotalCoin()
    {
        int coin = 0;
        if (PlayerPrefs.HasKey(PlayerCoinKey))
        {
            coin = PlayerPrefsX.GetIntArray(PlayerCoinKey)[0];
        }
        return coin;
    }

    //创建玩家
    public GameObject InstantiatePlayer()
    {
        // The loop body returns on its first pass, so the loop only checks that AllCharacter is
        // not empty. The choice itself comes from the saved selection, not from the loop variable.
        foreach (GameObject item in AllCharacter)
        {
            
            int index = 0;
            if (PlayerPrefs.HasKey(GlobalVariables.PlayerSelectedID))
            {
                index = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerSelectedID)[0];
            }
            if (index==0)
            {
                Player = Instantiate(AllCharacter[index]) as GameObject;
            }
            else
            {
                // Example: a saved index of 2 checks PropKey[5]. If that purchase key is absent,
                // the default character at index 0 spawns. An index past the end of AllCharacter
                // or PropKey throws.
                if (PlayerPrefs.HasKey(PropKey[4 + index - 1]))
                    Player = Instantiate(AllCharacter[index]) as GameObject;
                else
                    Player = Instantiate(AllCharacter[0]) as GameObject;
            }
            
            // Renamed so other code can find the player by the name "Player".
            Player.name = "Player";
            return Player;
        }
        // Reached only when AllCharacter is empty.
        return null;
    }

    //游戏结果处理
    public IEnumerator GameResultAction(int score, int distance, int coin,int lap, float delaySeconds)
    {
        // The delay lets the death sequence play before the result screen appears.
        yield return new WaitForSeconds(delaySeconds);
        GlobalVariables.IsShowStartGUI = false;
        GUIManager.ShowGameResult();
        GUIManager.SetResultText(score, distance, coin, lap);
        // The result text uses the lap argument, but the records use PlayerVarManager.Lap.
        SetGameScore(score, distance, coin, PlayerVarManager.Lap);
        // The run's coins are added to the stored total only after the records are updated, and
        // the GUI is then refreshed from storage.
        SetPlayerTotalCoin(GetPlayerTotalCoin() + coin);
        GUIManager.CoinTextShow(GetPlayerTotalCoin());
    }

    //当玩家死亡并复活时，设置其处于可控制状态
    public IEnumerator PlayerResume(float delaySeconds, CharacterControl control)
    {
        // Control returns only after the delay; until then m_IsAlive keeps whatever value the
        // caller set.
        yield return new WaitForSeconds(delaySeconds);
        control.m_IsAlive = true;
    }


    //获得道具的持续时间
    public int GetPropTime(PropType type)
    {
        return m_PropManager.GetPropTime(type);
    }
    //获得游戏中最远距离、最大可吃金币数、最大总分
    public void InitGameScore()
    {


        // Reads each record or, when its key is missing, stores a single zero for it. After this
        // call every record key exists.
        int bestScore=0;
        
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerBestScore))
        {
             bestScore = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerBestScore)[0];
        }
        else
        {
            // new int[1] holds a single 0, so the first read returns 0.
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerBestScore, new int[1]);
        }

       
        int mostCoin = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerMostCoins))
        {
            mostCoin = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerMostCoins)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerMostCoins, new int[1]);
        }

        int farthestDistance = 0;

        if (PlayerPrefs.HasKey(GlobalVariables.PlayerFarthestDistance))
        {
            farthestDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerFarthestDistance)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerFarthestDistance, new int[1]);
        }

        int totalCoins = 0;
//获得累计的总金币数、总里程、总圈数
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalCoins))
        {
            totalCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalCoins)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalCoins, new int[1]);

        }
        int totalDistance = 0;

        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalDistance))
        {
            totalDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalDistance)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalDistance, new int[1]);

        }

        int totalLap = 0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalLap))
        {
            totalLap = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalLap)[0];
        }
        else
        {
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalLap, new int[1]);
        }

        // Pushes all six values to the GUI in one call.
        GUIManager.SetGameScore(bestScore, mostCoin, farthestDistance, totalCoins, totalDistance,totalLap);
    }
    //设置游戏中最远距离、最大可吃金币数、最大总分
    public void SetGameScore(int score, int distance, int coin,int lap)
    {
        // Each best value is rewritten only when the new run beats it. Equal values leave storage
        // untouched.
        int bestScore=0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerBestScore))
        {
            bestScore = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerBestScore)[0];
        }

        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerBestScore, new int[] { bestScore });
        }

        int mostCoin=0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerMostCoins))
        {
            mostCoin = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerMostCoins)[0];
        }

        if (coin > mostCoin)
        {
            mostCoin = coin;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerMostCoins, new int[] { mostCoin });
        }

        int farthestDistance=0;
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerFarthestDistance))
        {
            farthestDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerFarthestDistance)[0];
        }
        if (distance > farthestDistance)
        {
            farthestDistance = distance;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerFarthestDistance, new int[] { farthestDistance });
        }

        int mostLap=0;
        // The PlayerTotalLap key stores the highest lap of any run, not a running sum. For
        // example, runs of 3 and then 2 laps leave 3.
        if (PlayerPrefs.HasKey(GlobalVariables.PlayerTotalLap))
        {
            mostLap = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalLap)[0];
        }
        if (lap > mostLap)
        {
            mostLap = lap;
            PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalLap, new int[] { mostLap });
        }


        // These reads do not check HasKey; they depend on InitGameScore having created the total
        // keys, and a missing key would fail here.
        int totlalCoins = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalCoins)[0] + coin;
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalCoins, new int[] { totlalCoins });

        int totlalDistance = PlayerPrefsX.GetIntArray(GlobalVariables.PlayerTotalDistance)[0] + distance;
        PlayerPrefsX.SetIntArray(GlobalVariables.PlayerTotalDistance, new int[] { totlalDistance });

        // Sends the updated bests and totals so the GUI matches storage without a reload.
        GUIManager.SetGameScore(bestScore, mostCoin, farthestDistance, totlalCoins, totlalDistance,mostLap);

    }
    //游戏初始化
    public void GameInit()
    {
        // The HUD and roads are reset before any player exists, since the old player is destroyed
        // below.
        GUIManager.ShowGameScore(0);
        GUIManager.ShowGameGold(0); //金币
        m_RoadManager.InitRoads();
        GUIManager.CameraInit();

        //设定参数
        PlayerVarManager.MoveSpeed = 11.0f;
        PlayerVarManager.HorizontalSpeed = 15.0f;
        PlayerVarManager.LastAttackTime = -50.0f;
        PlayerVarManager.AttackTimeOut = 2.0f;

        // New instances bring back class defaults, so values set in the inspector for these groups
        // do not carry into a run.
        PlayerVarManager.JumpGlideVar = new JumpGlideVar();
        PlayerVarManager.CornerVariable = new CornerVariables();
        PlayerVarManager.AccelerVar = new AccelerVar();
        PlayerVarManager.SlowVar = new SlowVar();

        PlayerVarManager.ScoreAddRate = 100;
        PlayerVarManager.MagnetVar = new MagnetVar();
        PlayerVarManager.ProtectVar = new ProtectVar();
        PlayerVarManager.TurnVar = new TurnVar();
        // Needs a SmoothFollow component on the main camera, otherwise this line throws.
        Camera.main.GetComponent<SmoothFollow>().isJump = false;

        // Destroy takes effect at the end of the frame, so the field is cleared at once for the
        // null checks elsewhere, such as in NewPlayerGuide.
        if (Player != null)
        {
            Destroy(Player);
            Player = null;
        }

        GUIManager.BackGroundMusicInit();
    }

    /// <summary>
    /// Resets state before GUIManager.GameStart runs as a coroutine on this component.
    /// </summary>
    public void RestartGame()
    {
        GameInit();
        StartCoroutine(GUIManager.GameStart());
    }
}

/// <summary>
/// 游戏道具定义
/// </summary>
public enum PropType
{
    /** 跳跃 */
    JUMP,
    /** 不换道 */
    LINE,
    /** 切换到左侧道路 */
    LEFT,
    /** 切换到右侧道路 */
    RIGHT,
    /** 自动吃金币 */
    ALL,
    /** 分数加倍 */
    V2,
    /// <summary>
    /// THREE_LINE and the values after it have no comment; their names are all the code gives.
    /// </summary>
    THREE_LINE,
    /**
	 * 保护
	 */
    PROTECT,
    /**
     * 神速
     */
    ROCKET,

    /**
     * 时间漏斗
     */
    FUNNEL,

    MAGNET,

    // 商店里可购买的道具，值即PropKey和GamePropConfig的下标
    吸铁石 = 0,
    /// <summary>
    /// These four reuse the values 0–3 of JUMP–RIGHT, so comparisons and switches cannot tell, for
    /// example, 吸铁石 from JUMP, and ToString on such a value may give either name.
    /// </summary>
    火箭 = 1,
    保护罩 = 2,
    沙漏 = 3
};
/// <summary>
/// Plain data holder; the arrays are expected to line up by index.
/// </summary>
public class Prop
{
    public string Name;
    public int[] Time;
    public int[] Price;
    public string[] Info;
}

/// <summary>
/// Holds two inspector arrays and does nothing at runtime.
/// </summary>
public class MoveObject: MonoBehaviour
{
   public GameObject[] TeddyBarriers;
    public GameObject[] Nurses;

    void Start()
    {
    }
}

/// <summary>
/// nguiButton事件的监听
/// </summary>
public class NGUIButtonAction : MonoBehaviour
{
    /// <summary>
    /// When true only OnClick reacts, and when false only OnMouseDown does, so each instance
    /// follows exactly one input path.
    /// </summary>
    public bool NGUI_Button = true;//按钮是否是NGUI的
    public ButtonEvent OnActived;
    public ButtonEvent OnTriggerActivedAfter;//在执行其他事件后再执行
    public ButtonEvent OnQuickClick;//当快速点击时执行

    [HideInInspector]
    public bool CanQuickClick = true;//是否可快速点击
    /// <summary>
    /// A default DateTime has Year 1, which OnClick treats as no earlier accepted click.
    /// </summary>
    DateTime m_BeginTime;//上一次点击的时间
    [HideInInspector]
    public int IntervalSecond = 0;//快速点击的时间间隔

    /// <summary>
    /// OnClick comes as a message, not from a Unity callback of its own; throttling applies only
    /// when CanQuickClick is false.
    /// </summary>
    void OnClick()
    {
        if (!NGUI_Button)
            return;
        if (!CanQuickClick)//不能快速点击的情况下
        {
            if (m_BeginTime.Year != 1)
            {
                // The seconds are cut down to a whole number. With IntervalSecond 2, a click 1.9 s
                // later gives 1 and counts as a quick click, while one 2.3 s later gives 2 and
                // goes through.
                if ((int)(DateTime.Now - m_BeginTime).TotalSeconds < IntervalSecond)
                {
                    if (OnQuickClick != null)
                        OnQuickClick();
                    return;
                }
            }
            // The timer restarts only on an accepted click, so rejected quick clicks are measured
            // against the last accepted one.
            m_BeginTime = DateTime.Now;
        }
        // OnTriggerActivedAfter runs only when OnActived is set, and always after it.
        if (OnActived != null)
        {
            OnActived();
            if (OnTriggerActivedAfter != null)
                OnTriggerActivedAfter();
        }
    }

    /// <summary>
    /// Unity sends this for mouse presses on this object's collider, with no throttling.
    /// </summary>
    void OnMouseDown()
    {
        if (NGUI_Button)
            return;
        if (OnActived != null)
            OnActived();
    }

    public delegate void ButtonEvent();
}



/// <summary>
/// 游戏中新手指南的控制
/// </summary>
public class NewPlayerGuide : MonoBehaviour
{
    /// <summary>
    /// Its name, as text, is the PlayerPrefs key that records whether this hint was shown.
    /// </summary>
    public BarrierNames BarrierNamesKey;
    public BarrierDirectTypes BarrierDirectType;
    private GameObject m_GuiderGuiObject;//显示GUI的结构
    private GameManager m_GameManager;
	
    void Start()
    {
        // Expects GameManager on the main camera; without it the GUI lookups below throw.
        m_GameManager = Camera.main.GetComponent<GameManager>();


        if (BarrierDirectType == BarrierDirectTypes.Jump)
        {
            m_GuiderGuiObject = m_GameManager.GUIManager.GuiderJumpGUIObject;
        }
        else if (BarrierDirectType == BarrierDirectTypes.Glide)
        {
            m_GuiderGuiObject = m_GameManager.GUIManager.GuiderGlideGUIObject;
        }
        else if (BarrierDirectType == BarrierDirectTypes.Wave)
        {
            m_GuiderGuiObject = m_GameManager.GUIManager.GuiderWaveGUIObject;
        }
    }

    //获得引导变量的值，表示是否已经显示过
    private int GetPlayerPrefsValue(string barrierNames)
    {
        if (PlayerPrefs.HasKey(barrierNames))
        {
            return PlayerPrefsX.GetIntArray(barrierNames)[0];
        }
        else
        {
            return 0;
        }
    }
    //设置引导变量的值
    private void SetPlayerPrefsValue(string barrierName, int value)
    {
        PlayerPrefsX.SetIntArray(barrierName, new int[] { value });
    }
    Vector3 playerForward;
    Vector3 guideForward;
    Vector3 toOther;
    float dotValue;
    void Update()
    {
        // Checks only every fifth frame to cut per-frame work, so reactions can lag by up to four
        // frames.
        if (Time.frameCount % 5==0)
        {
            if (m_GameManager.Player != null && m_GameManager.Player.GetComponent<CharacterControl>().IsAlive())
            {
                // Once the key holds 1 this hint never shows again, even across runs.
                if (GetPlayerPrefsValue(BarrierNamesKey.ToString()) == 0)
                {
                    // 当距离小于25
                    if ((m_GameManager.Player.transform.position - this.transform.position).magnitude < 25)
                    {
                        playerForward = m_GameManager.Player.transform.TransformDirection(Vector3.forward);
                        guideForward = transform.TransformDirection(Vector3.forward);
                        // Both are unit vectors, so a difference above 0.1 means the player faces
                        // another way, for example after a turn. An open hint is then closed and
                        // marked as shown.
                        if ((playerForward - guideForward).magnitude > 0.1f)//方向不一致时
                        {
                            if (m_GuiderGuiObject != null)
                            {
                                if (m_GuiderGuiObject.active)
                                {
                                    m_GuiderGuiObject.SetActiveRecursively(false);
                                    SetPlayerPrefsValue(BarrierNamesKey.ToString(), 1);
                                }
                            }
                            return;
                        }
                        // Player position minus hint position, projected on the player's forward:
                        // a negative value means the hint lies ahead and a positive one means it
                        // has been passed.
                        toOther = m_GameManager.Player.transform.position - this.transform.position;
                        dotValue = Vector3.Dot(playerForward, toOther);
                        // Between -0.1 and 0 the display is left as it is, which stops it
                        // flickering at the crossing point.
                        if (m_GuiderGuiObject != null && dotValue < -0.1f)
                        {
                            ShowOrHideGuider(m_GuiderGuiObject, true);
                            m_GuiderGuiObject.animation.wrapMode = WrapMode.Loop; 
                        }
                        if (m_GuiderGuiObject != null && dotValue > 0)
                        {
                            ShowOrHideGuider(m_GuiderGuiObject, false);
                        }
                        // Once the player is more than 2 units past the hint it is marked as
                        // shown.
                        if (m_GuiderGuiObject != null && dotValue > 2.0f)//越过障碍物后不再显示指引
                        {
                            SetPlayerPrefsValue(BarrierNamesKey.ToString(), 1);
                        }
                    }
                }
            }
            else//死了或者是非正常运行控制状态时
            {
                // While the player is missing or dead, an open hint is closed but not marked, so
                // it can show again.
                if (m_GuiderGuiObject != null)
                {
                    if (m_GuiderGuiObject.active)
                    {
                        m_GuiderGuiObject.SetActiveRecursively(false);
                    }
                }
            }
        }
    }
    //显示或者影藏指引
    private void ShowOrHideGuider(GameObject guiderGuiObject, bool showOrHide)
    {
        // Checks the active state first, so nothing is toggled when it already matches.
        if (showOrHide)//希望是显示
        {
            if (!guiderGuiObject.active)
            {
                guiderGuiObject.SetActiveRecursively(true);
            }
        }
        else
        {
            if (guiderGuiObject.active)
            {
                guiderGuiObject.SetActiveRecursively(false);
            }
        }
    }
}
    /// <summary>
    /// These names are used as PlayerPrefs keys, so renaming a member resets that hint to unshown.
    /// </summary>
    public enum BarrierNames
    {
        JumpFrame,
        JumpFront,
        JumpLeft,
        JumpRight,
        GlideLowCars,
        WaveChatir1,
        WaveChatir2,
        wave3,
        WaveWarming,
        WaveWarming2,
        WaveWarming3,
        WaveWarming4,
        GotoNextGuider,
        Barrier_Candy,
        Barrier_Police,
        Barrier_Right,
        Barrier_Left,
        Barrier_Dog,
        Barrier_Teddy,
        Barrier_Fish,
        Barrier_Sort,
        Barrier_Granny,
        Barrier_Cars,
        Barrier_Token_Bonus_X,
        Barrier_Token_Circle,
        Barrier_Token_ThreeLine,
        Barrier_Token_Jump,
        Bonus_Cube,
        Nurse,
    };

    //避让型障碍物（换道躲开）
    public enum BarrierNames_Avoid
    {
        Barrier_Avoid_Dog,
        Barrier_Avoid_Granny,
        Barrier_Avoid_Candy,
        Barrier_Avoid_Fish,
        Barrier_Avoid_Teddy,
        Nurse,
    };

    //直接型障碍物（跳过或者滑过）
    public enum BarrierNames_Direct
    {
        Barrier_Stand,
        Barrier_Stand_Plus,
        Jump_Barrier_Left,
        Jump_Barrier_Right,
    };

    /// <summary>
    /// NewPlayerGuide.Start picks a GUI object for each of these three values.
    /// </summary>
    public enum BarrierDirectTypes
    {
        Jump,
        Glide,
        Wave,
    };

//电梯门开时的脚本控制
public class OpenDoorTrigger : MonoBehaviour 
{
    public Animation DoorAni;
    public GameAudioControler AudioControler;
	void Start () 
    {

	}

    /// <summary>
    /// Any collider entering fires this. Swapping the shared clip stops whatever PublicAudio was
    /// playing.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        AudioControler.PublicAudio.clip = AudioControler.OpenDoor;
        AudioControler.PublicAudio.Play();
        DoorAni.Play();
    }

}
