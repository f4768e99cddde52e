/*
 * Moves one character along the laid roads: each frame it takes at most one swipe from the
 * camera's TestFingerEvent and turns it into a lane change, a turn, a jump or a glide, then
 * advances along the current road's centre line at MoveSpeed scaled by the rocket and slow-down
 * rates, and refreshes the prop effects and the score, coin and meter labels. Trigger contacts
 * switch the current road, eat coins or hit barriers; a hit costs a life and hands what follows to
 * GameManager coroutines. Turn, jump and prop state lives in GameManager.PlayerVarManager, while
 * the road, direction and height are kept here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 角色类型，死亡音效按类型选择
/// </summary>
public enum CharacterTypes { Boy, Girl, Uncle, Cat, Robot };

/// <summary>
/// 主角控制：沿道路奔跑，滑动换道、跳跃、滑行、转弯，吃金币和道具，撞到障碍物
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public CharacterTypes CharacterType;
    public PlayerEffect PlayerEffect = new PlayerEffect();//主角身上的特效
    /// <summary>
    /// Compared with the straight-line distance from each coin to the character, in world units.
    /// </summary>
    public float MagnetDistance = 5.0f;//磁铁吸金币的距离
    public float ResumeDelay = 1.0f;//撞到障碍物后恢复控制的时间
    public float DeadDelay = 2.0f;//死亡后显示结果的时间
    public float EatCoinEffectTime = 0.3f;//吃金币特效的显示时间

    [HideInInspector]
    public GameManager m_GameManager;
    [HideInInspector]
    public bool m_IsAlive = false;//是否处于可控制状态
    [HideInInspector]
    public float CurrentScores = 0;
    [HideInInspector]
    public float CurrentMeters = 0;
    [HideInInspector]
    public int CurrentCoins = 0;
    [HideInInspector]
    public int Lane = 0;//所在的位置，靠左(-1)，中间(0)，靠右(1)

    private Road m_CurrentRoad;//当前所在的道路
    private bool m_Turned = false;//在当前道路上是否已经转过弯
    private Vector3 m_MoveDirection;//奔跑方向
    /// <summary>
    /// Run places the character at m_LinePoint + m_MoveDirection * along + right * lateral, with
    /// along and lateral measured from this point.
    /// </summary>
    private Vector3 m_LinePoint;//道路中线上的一点，y为地面高度
    private float m_Height = 0;//离地高度
    private bool m_IsJumping = false;
    private bool m_IsGliding = false;
    /// <summary>
    /// Starts far in the past so the coin effect counts as expired from the first frame.
    /// </summary>
    private float m_LastEatCoinTime = -50.0f;
    private BoxCollider m_Collider;
    private Vector3 m_ColliderCenter;
    private Vector3 m_ColliderSize;

    void Awake()
    {
        m_GameManager = Camera.main.GetComponent<GameManager>();
        m_Collider = GetComponent<BoxCollider>();
        // The original box is kept so EndGlide can restore it after Glide halves it.
        m_ColliderCenter = m_Collider.center;
        m_ColliderSize = m_Collider.size;
    }

    void Start()
    {
        m_MoveDirection = transform.forward;
        m_LinePoint = transform.position;
        m_IsAlive = true;
        // 丢掉开跑之前的滑动
        m_GameManager.MobileInput.TakeSlide();
        ShowObject(PlayerEffect.GlideSmook, false);
        ShowObject(PlayerEffect.EatCoin, false);
        PlayAnimation(m_GameManager.PlayerVarManager.RunAnimation);
        m_GameManager.CollectMemory();
    }

    public bool IsAlive()
    {
        return m_IsAlive;
    }

    void Update()
    {
        // The swipe is taken before the control check, so one made while stunned or dead is
        // dropped instead of being applied once control returns.
        TestFingerEvent.SlideDirection slide = m_GameManager.MobileInput.TakeSlide();
        if (!m_IsAlive)
            return;
        PlayerVar playerVar = m_GameManager.PlayerVarManager;
        ReadSlide(slide, playerVar);
        UpdateJumpGlide(playerVar.JumpGlideVar);

        // 火箭加速，时间漏斗减速
        playerVar.AccelerVar.CurrentAccelerRate = IsRocket() ? playerVar.AccelerVar.AccelerRate : 1.0f;
        // With, say, MoveSpeed 10 and AccelerRate 2 the rocket gives 20; a SlowRate of 0.5 during
        // a slow-down then brings it back to 10.
        float speed = playerVar.MoveSpeed * playerVar.AccelerVar.CurrentAccelerRate;
        if (IsSlowDown())
            speed *= playerVar.SlowVar.SlowRate;
        Run(speed * Time.deltaTime, playerVar);

        UpdateEffects();
        m_GameManager.GUIManager.ShowGameScore((int)CurrentScores);
        m_GameManager.GUIManager.ShowGameGold(CurrentCoins);
        m_GameManager.GUIManager.ShowGameMeter(CurrentMeters);
    }

    //左右滑动换道或者转弯，上滑跳跃，下滑滑行
    void ReadSlide(TestFingerEvent.SlideDirection slide, PlayerVar playerVar)
    {
        switch (slide)
        {
            case TestFingerEvent.SlideDirection.Left:
                // A left swipe turns when the road allows it; otherwise it changes lane, and at
                // Lane -1 it does nothing.
                if (CanTurn(AllowTurnDirection.Left, playerVar.TurnVar))
                    ReadyTurn(PlayerTurnState.TurnLeft, playerVar.TurnVar);
                else if (Lane > -1)
                    Lane--;
                break;
            case TestFingerEvent.SlideDirection.Right:
                if (CanTurn(AllowTurnDirection.Right, playerVar.TurnVar))
                    ReadyTurn(PlayerTurnState.TurnRight, playerVar.TurnVar);
                else if (Lane < 1)
                    Lane++;
                break;
            case TestFingerEvent.SlideDirection.Up:
                Jump(playerVar.JumpGlideVar);
                break;
            case TestFingerEvent.SlideDirection.Down:
                Glide(playerVar.JumpGlideVar);
                break;
        }
    }

    bool CanTurn(AllowTurnDirection direction, TurnVar turnVar)
    {
        // A turn needs a turning road entered, no turn already committed on it, and the road's
        // turn direction equal to the swipe's.
        return turnVar.IsEnterReadyTurn && !turnVar.IsEnterTurn && m_CurrentRoad.CanTurnDirection == direction;
    }

    //转弯在道路的拐角处进行
    void ReadyTurn(PlayerTurnState state, TurnVar turnVar)
    {
        // Only commits the turn; Run makes it when the character reaches the corner.
        turnVar.IsEnterTurn = true;
        turnVar.CurrentTrunState = state;
    }

    //沿着道路前进distance，同时向所在的位置平移
    void Run(float distance, PlayerVar playerVar)
    {
        Vector3 right = Vector3.Cross(Vector3.up, m_MoveDirection);
        Vector3 offset = transform.position - m_LinePoint;
        float along = Vector3.Dot(offset, m_MoveDirection) + distance;
        // Along grows by this frame's distance while lateral moves toward Lane at HorizontalSpeed
        // per second: at 5 per second and 1/30 s frames it moves about 0.17 a frame, so a full
        // lane change takes 6 frames.
        float lateral = Mathf.MoveTowards(Vector3.Dot(offset, right), Lane, playerVar.HorizontalSpeed * Time.deltaTime);

        // 转弯道路的拐角在道路中心，拐角之后只有墙，没有路
        if (m_CurrentRoad != null && m_CurrentRoad.CanTurnDirection != AllowTurnDirection.None && !m_Turned)
        {
            // EnterRoad puts m_LinePoint at the road's centre, so the corner is at along = 0 and,
            // with RoadSize 88, the end is at along = 44.
            float corner = Vector3.Dot(m_CurrentRoad.transform.position - m_LinePoint, m_MoveDirection);
            float end = corner + m_CurrentRoad.GetComponent<RoadSetting>().RoadSize / 2;
            TurnVar turnVar = playerVar.TurnVar;
            if (turnVar.IsEnterTurn && along >= corner)
            {
                m_LinePoint = m_CurrentRoad.transform.position;
                // Turning left rotates the direction -90 degrees about y, right +90; along
                // restarts at 0 from the corner, lateral keeps its value against the new right
                // vector, and m_Turned stops this block for the rest of the road.
                m_MoveDirection = Quaternion.Euler(0, turnVar.CurrentTrunState == PlayerTurnState.TurnLeft ? -90f : 90f, 0) * m_MoveDirection;
                right = Vector3.Cross(Vector3.up, m_MoveDirection);
                along = 0;
                m_Turned = true;
                turnVar.IsEnterReadyTurn = false;
                turnVar.IsEnterTurn = false;
                turnVar.CurrentTrunState = PlayerTurnState.Straight;
            }
            else if (along > end)
            {
                // Without a turn the character stops at the road's end, and the overshoot is taken
                // off distance so meters and score do not grow: along 45 against an end of 44
                // removes 1.
                distance -= along - end;
                along = end;
            }
        }

        Vector3 position = m_LinePoint + m_MoveDirection * along + right * lateral;
        // Height is measured from the road's ground height, kept in m_LinePoint.y.
        position.y = m_LinePoint.y + m_Height;
        transform.position = position;
        transform.rotation = Quaternion.LookRotation(m_MoveDirection);

        CurrentMeters += distance;
        // Score grows by ScoreAddRate per meter run.
        CurrentScores += distance * playerVar.ScoreAddRate;
    }

    void Jump(JumpGlideVar jumpVar)
    {
        // A second jump in the air is ignored; a jump during a glide ends the glide first.
        if (m_IsJumping)
            return;
        if (m_IsGliding)
            EndGlide();
        m_IsJumping = true;
        jumpVar.JumpingReachedApex = false;
        // 以这个速度起跳，重力下刚好升到JumpHeight
        jumpVar.VerticalSpeed = Mathf.Sqrt(2 * jumpVar.JumpHeight * jumpVar.Gravity);
        PlayAnimation(m_GameManager.PlayerVarManager.JumpPoseAnimation);
        m_GameManager.GameAudioManager.PlayJumpSound();
        Camera.main.GetComponent<SmoothFollow>().isJump = true;
    }

    void Glide(JumpGlideVar jumpVar)
    {
        // No glide starts during a jump or during another glide.
        if (m_IsJumping || m_IsGliding)
            return;
        m_IsGliding = true;
        jumpVar.LastGlideTime = Time.time;
        // 碰撞体高度减半，底部不变，高的障碍物从头上过去
        m_Collider.size = new Vector3(m_ColliderSize.x, m_ColliderSize.y / 2, m_ColliderSize.z);
        // With the 1.5-high box centred at 0.75, gliding leaves a 0.75-high box centred at 0.375,
        // still starting at 0.
        m_Collider.center = new Vector3(m_ColliderCenter.x, m_ColliderCenter.y - m_ColliderSize.y / 4, m_ColliderCenter.z);
        ShowObject(PlayerEffect.GlideSmook, true);
        PlayAnimation(m_GameManager.PlayerVarManager.GlideAnimation);
        m_GameManager.GameAudioManager.PlayGlideSound(jumpVar.GlideTimeout);
    }

    void EndGlide()
    {
        m_IsGliding = false;
        m_Collider.size = m_ColliderSize;
        m_Collider.center = m_ColliderCenter;
        ShowObject(PlayerEffect.GlideSmook, false);
        PlayAnimation(m_GameManager.PlayerVarManager.RunAnimation);
    }

    void UpdateJumpGlide(JumpGlideVar jumpVar)
    {
        if (m_IsJumping)
        {
            // Height moves by the current speed first and the speed then drops by Gravity per
            // second, so the character rises until the speed reaches 0 and falls after; landing
            // clamps height and speed to 0.
            m_Height += jumpVar.VerticalSpeed * Time.deltaTime;
            jumpVar.VerticalSpeed -= jumpVar.Gravity * Time.deltaTime;
            if (jumpVar.VerticalSpeed <= 0)
                jumpVar.JumpingReachedApex = true;
            // 落地
            if (m_Height <= 0)
            {
                m_Height = 0;
                jumpVar.VerticalSpeed = 0;
                m_IsJumping = false;
                Camera.main.GetComponent<SmoothFollow>().isJump = false;
                PlayAnimation(m_GameManager.PlayerVarManager.RunAnimation);
            }
        }
        // A glide lasts GlideTimeout seconds from its start, checked once a frame.
        if (m_IsGliding && Time.time - jumpVar.LastGlideTime >= jumpVar.GlideTimeout)
            EndGlide();
    }

    void OnTriggerEnter(Collider other)
    {
        // Road triggers are handled before the control check, so the current road stays right
        // while stunned or dead.
        RoadAttribute roadAttribute = other.GetComponent<RoadAttribute>();
        if (roadAttribute != null)
        {
            EnterRoad(roadAttribute.RoadMain);
            return;
        }
        if (!m_IsAlive)
            return;
        if (other.tag == "Coin")
            EatCoin(other.gameObject);
        else if (other.tag == "Barrier")
            HitBarrier();
    }

    //进入新的道路，沿它的中线奔跑
    void EnterRoad(Road road)
    {
        // Entering the same road again changes nothing, so its turn state is not reset mid-road.
        if (road == m_CurrentRoad)
            return;
        m_CurrentRoad = road;
        road.IsEnter = true;
        m_Turned = false;
        m_LinePoint = road.transform.position;
        TurnVar turnVar = m_GameManager.PlayerVarManager.TurnVar;
        // Only a turning road makes a turn possible; the turn state starts as None rather than
        // Straight.
        turnVar.IsEnterReadyTurn = road.CanTurnDirection != AllowTurnDirection.None;
        turnVar.IsEnterTurn = false;
        turnVar.CurrentTrunState = PlayerTurnState.None;
    }

    void EatCoin(GameObject coin)
    {
        // The coin is deactivated so it cannot be eaten twice, and the magnet loop skips inactive
        // coins.
        coin.SetActiveRecursively(false);
        CurrentCoins++;
        ShowObject(PlayerEffect.EatCoin, true);
        m_LastEatCoinTime = Time.time;
        m_GameManager.GameAudioManager.PlayHitGoldSound();
        m_GameManager.GUIManager.ShowGameGold(CurrentCoins);
    }

    void HitBarrier()
    {
        PlayerVar playerVar = m_GameManager.PlayerVarManager;
        // 有护罩或者火箭时不受影响
        if (IsProtected() || IsRocket())
            return;
        // Every unprotected hit takes a life and control; with lives left,
        // GameManager.PlayerResume is started with ResumeDelay.
        playerVar.Life--;
        m_IsAlive = false;
        if (playerVar.Life > 0)
        {
            // 硬直一段时间后恢复控制
            m_GameManager.StartCoroutine(m_GameManager.PlayerResume(ResumeDelay, this));
            return;
        }
        // 死亡：落到地面，播放死亡动画和音效，死亡过程结束后显示结果
        transform.position = new Vector3(transform.position.x, m_LinePoint.y, transform.position.z);
        PlayAnimation(playerVar.RunDeadAnimation);
        m_GameManager.GameAudioManager.PlayDeathSound(CharacterType);
        m_GameManager.CollectMemory();
        // Score and meters are truncated to whole numbers for the result.
        m_GameManager.StartCoroutine(m_GameManager.GameResultAction((int)CurrentScores, (int)CurrentMeters, CurrentCoins, playerVar.Lap, DeadDelay));
    }

    //磁铁：持续若干秒
    public void EatMagnet()
    {
        MagnetVar magnetVar = m_GameManager.PlayerVarManager.MagnetVar;
        // Magnet and time funnel last seconds counted from Time.time; protection and rocket last
        // meters counted from CurrentMeters. Each Is check below compares the elapsed amount with
        // that length.
        magnetVar.MagnetTimeOut = m_GameManager.GetPropTime(PropType.吸铁石);
        magnetVar.LastMagnetTime = Time.time;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }

    //护罩：持续若干米
    public void EatProtection()
    {
        ProtectVar protectVar = m_GameManager.PlayerVarManager.ProtectVar;
        protectVar.ProtectMeters = m_GameManager.GetPropTime(PropType.保护罩);
        protectVar.LastProtectMeters = CurrentMeters;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }

    //火箭：持续若干米
    public void EatRocket()
    {
        AccelerVar accelerVar = m_GameManager.PlayerVarManager.AccelerVar;
        accelerVar.AccelerMeters = m_GameManager.GetPropTime(PropType.火箭);
        // A rocket length of 300 taken at 1000 meters stays on until CurrentMeters reaches 1300.
        accelerVar.LastAccelerMeters = CurrentMeters;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }

    //时间漏斗：持续若干秒
    public void EatTimeFunnel()
    {
        SlowVar slowVar = m_GameManager.PlayerVarManager.SlowVar;
        slowVar.SlowTimeOut = m_GameManager.GetPropTime(PropType.沙漏);
        slowVar.LastSlowTime = Time.time;
        m_GameManager.GameAudioManager.PlayHitPropSound();
    }

    bool IsMagnet()
    {
        MagnetVar magnetVar = m_GameManager.PlayerVarManager.MagnetVar;
        return Time.time - magnetVar.LastMagnetTime < magnetVar.MagnetTimeOut;
    }

    bool IsProtected()
    {
        ProtectVar protectVar = m_GameManager.PlayerVarManager.ProtectVar;
        return CurrentMeters - protectVar.LastProtectMeters < protectVar.ProtectMeters;
    }

    bool IsRocket()
    {
        AccelerVar accelerVar = m_GameManager.PlayerVarManager.AccelerVar;
        return CurrentMeters - accelerVar.LastAccelerMeters < accelerVar.AccelerMeters;
    }

    bool IsSlowDown()
    {
        SlowVar slowVar = m_GameManager.PlayerVarManager.SlowVar;
        return Time.time - slowVar.LastSlowTime < slowVar.SlowTimeOut;
    }

    //道具特效在道具持续期间显示，磁铁持续期间吸取附近的金币
    void UpdateEffects()
    {
        ShowObject(PlayerEffect.PropMagnet, IsMagnet());
        ShowObject(PlayerEffect.PropProtect, IsProtected());
        // The rocket trail is switched by enabling its renderer, not by activating an object.
        if (PlayerEffect.PropRocket != null)
            PlayerEffect.PropRocket.enabled = IsRocket();
        // The coin effect hides once EatCoinEffectTime has passed since the last coin.
        if (Time.time - m_LastEatCoinTime > EatCoinEffectTime)
            ShowObject(PlayerEffect.EatCoin, false);
        if (!IsMagnet())
            return;
        // The magnet searches all seven pooled coin lists, skipping inactive groups, and eats each
        // active Coin-tagged child nearer than MagnetDistance.
        List<GameObject>[] coinLists = {
            m_GameManager.ItemAllCoinsList, m_GameManager.ItemJumpCoinsList, m_GameManager.ItemLeftCoinsList,
            m_GameManager.ItemRightCoinsList, m_GameManager.ItemLineCoinsList, m_GameManager.ItemXCoinsList,
            m_GameManager.ItemThreeLineCoinsList };
        foreach (List<GameObject> coinList in coinLists)
        {
            foreach (GameObject coins in coinList)
            {
                if (!coins.active)
                    continue;
                foreach (Transform coin in coins.transform)
                {
                    if (coin.gameObject.active && coin.tag == "Coin"
                        && (coin.position - transform.position).magnitude < MagnetDistance)
                        EatCoin(coin.gameObject);
                }
            }
        }
    }

    void ShowObject(GameObject effect, bool show)
    {
        // Null effects are allowed, and SetActiveRecursively runs only when the state would
        // change.
        if (effect != null && effect.active != show)
            effect.SetActiveRecursively(show);
    }

    void PlayAnimation(AnimationClip clip)
    {
        // Clips are played by name, so each must have been added to the Animation under its own
        // name, as Scene.Animated does.
        if (clip != null && animation != null)
            animation.Play(clip.name);
    }
}
