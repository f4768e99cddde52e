/*
 * Fills one road segment with obstacles, coin patterns and power-up items, and empties it again
 * for reuse. SetProp picks a list of obstacle kinds from its type argument and shuffles it. It
 * then hands each entry to a placer, which borrows an inactive object from a GameManager pool,
 * activates it, parents it to a free point and records it in m_ObjectList. Per-kind point lists
 * mark taken points, and GetAvailablePoints subtracts them from the candidate arrays.
 * DestroyAllProp deactivates borrowed objects so the pools can reuse them, destroys instantiated
 * items and clears the point lists, so it should run before the segment is filled again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Road : MonoBehaviour {
	/// <summary>
	/// DestroyAllProp resets this to false.
	/// </summary>
	[HideInInspector]
    public bool IsEnter = false;
	public bool IsForest = false;
	public Transform[] StartRoadPoints;	// 直端路的起点，扭曲图片（Road1和Road2）
	public Transform[] TurnRoadPoints;	// 弯端路的起点，转弯图片（Road3和Road4）
	public Transform[] CornerRoadPoints;	// 路中间点的方向，转弯图片（Road5）
	public AllowTurnDirection CanTurnDirection = AllowTurnDirection.None;	// 可以转弯的图片
    // 金币最小个数
    public int MinGoldCount = 1;
    // 金币最大个数
    public int MaxGoldCount = 4;
	// 护栏最小个数
	public int MinRailBarrierCount = 1;
	// 护栏道具最大个数
	public int MaxRailBarrierCount = 1;
    // 左侧跳板数量
    public int MinLeftBarrierCount = 1;
    // 左侧跳板数量
    public int MaxLeftBarrierCount = 1;
    // 右侧跳板数量
    public int MinRightBarrierCount = 1;
    // 右侧跳板数量
    public int MaxRightBarrierCount = 1;
	// 警示牌道具最小个数
	public int MinPoliceBarrierCount = 1;
	// 警示牌道具最大个数
	public int MaxPoliceBarrierCount = 1;
	// 路障最小个数
	public int MinCarBarrierCount = 1;
	// 路障最大个数
	public int MaxCarBarrierCount = 1;
	// 糖果最小个数
	public int MinCandyBarrierCount = 1;
	// 糖果最大个数
	public int MaxCandyBarrierCount = 1;
	// 小鱼干最小个数
	public int MinFishBarrierCount = 1;
	// 小鱼干最大个数
	public int MaxFishBarrierCount = 1;
	// 奶奶最小个数
	public int MinGranyBarrierCount = 1;
	// 奶奶最大个数
	public int MaxGranyBarrierCount = 1;
	// 熊熊最小个数
	public int MinPandaBarrierCount = 1;
	// 熊熊最大个数
	public int MaxPandaBarrierCount = 1;
	// 警察狗最小个数
	public int MinDogBarrierCount = 1;
	// 警察狗最大个数
	public int MaxDogBarrierCount = 1;
	// 护士最小个数
	public int MinNurseCount = 4;
	// 护士最大个数
	public int MaxNurseCount = 6;

	// 吸铁石道具出现概率
	public int MagnetProbability = 80;
	// 火箭道具出现概率
	public int RockectProbability = 20;
	// 保护罩出现概率
	public int ProtectProbability = 20;
	// 沙漏出现概率
	public int TimeFunnelProbability = 20;
	// 双倍道具出现概率
	public int TeddyPandaProbability = 10;
    // 护士道具出现概率
    public int NurseProbability = 20;


	/// <summary>
	/// These lists record the points taken by each kind of placed object. The placers add a point
	/// only once, after a Contains check, and GetAvailablePoints removes those points from the
	/// candidates. DestroyAllProp clears the lists. The stand, left and right lists together bound
	/// the direct-barrier points, and the dog, granny, fish, candy and panda lists bound the avoid
	/// points.
	/// </summary>
	private List<GameObject> m_StandBarrierPointList = new List<GameObject>();
	private List<GameObject> m_DogBarrierPointList = new List<GameObject>();
	private List<GameObject> m_GrandyBarrierPointList = new List<GameObject>();
	private List<GameObject> m_FishBarrierPointList = new List<GameObject>();
	private List<GameObject> m_CandyBarrierPointList = new List<GameObject>();
	private List<GameObject> m_PandaBarrierPointList = new List<GameObject>();
	private List<GameObject> m_NurseBarrierPointList = new List<GameObject>();
	private List<GameObject> m_LeftBarrierPointList = new List<GameObject>();
	private List<GameObject> m_RightBarrierPointList = new List<GameObject>();
	private List<GameObject> m_PropPointList = new List<GameObject>();
	private List<GameObject> m_GoldPointList = new List<GameObject>();
	private List<GameObject> m_MoveBarrierPointList = new List<GameObject>();
	private List<GameObject> m_HallBarrierPointList = new List<GameObject>();
	/// <summary>
	/// These are the candidate placement points. AllPoints serves direct barriers and items,
	/// AvoidAllPoints serves avoid-type obstacles, and BounsAllPoints serves collectible coin
	/// patterns. SetProp places nothing unless both AllPoints and AvoidAllPoints are non-empty.
	/// </summary>
	public GameObject[] AllPoints = new GameObject[0];
	public GameObject[] AvoidAllPoints = new GameObject[0];
	public GameObject[] BounsAllPoints = new GameObject[0];

    /// <summary>
    /// Parent for the coins that CreateCubeGold lays out; when it is null, that method places
    /// nothing.
    /// </summary>
    public GameObject NursePoints = null;

	// 存放所有的障碍物对象
	private List<GameObject> m_ObjectList = new List<GameObject>();
	// 存放所有的终止销毁的障碍物对象
	private List<GameObject> m_DetroyObjectList = new List<GameObject>();

	// 存放障碍物类型
	private List<int> m_BarrierNum = new List<int>{
		(int)BarrierNames.Barrier_Candy,
		(int)BarrierNames.Barrier_Candy,
		(int)BarrierNames.Barrier_Candy,
		(int)BarrierNames.Barrier_Candy,
		(int)BarrierNames.Barrier_Police,
		(int)BarrierNames.Barrier_Police,
		(int)BarrierNames.Barrier_Right,
		(int)BarrierNames.Barrier_Right,
		(int)BarrierNames.Barrier_Left,
		(int)BarrierNames.Barrier_Left
	};
	// GameManager
	private GameManager m_GameManager;
	/// <summary>
	/// Local offset applied to the last direct barrier placed; its value persists between
	/// CreateBarrier calls.
	/// </summary>
	private Vector3 barrierOffset = Vector3.zero;

	//	 位置类型，靠左(-1)，中间(0)，靠右(1)
	int locationType;
	
	// 跳板前面的宽度
	int JumpBroadCount = 3;
	/// <summary>
	/// Every placer reads pools and lap data through m_GameManager, so SetProp must not run before
	/// this has found the GameManager on the main camera.
	/// </summary>
	void Awake() {
		m_GameManager = Camera.main.GetComponent<GameManager>();
	}
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// 设置障碍物
	/// </summary>
	/// <param name="type">Type.</param>
	public void SetProp (int type) {
		// Chooses the obstacle mix for this segment. Repeated entries weight a kind: in case 0,
		// four Candy entries allow up to four candy placements, against two each of Police, Right
		// and Left. A type not listed here keeps whatever list was set before, starting from the
		// field's default.
		switch(type) {
		case 0:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Police,
				(int)BarrierNames.Barrier_Police,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Left,
				(int)BarrierNames.Barrier_Left
			};
			break;
		case 1:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Dog,
				(int)BarrierNames.Barrier_Dog,
				(int)BarrierNames.Barrier_Dog,
				(int)BarrierNames.Barrier_Dog,
				(int)BarrierNames.Barrier_Teddy,
				(int)BarrierNames.Barrier_Teddy,
				(int)BarrierNames.Barrier_Teddy,
				(int)BarrierNames.Barrier_Teddy,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Left,
				(int)BarrierNames.Barrier_Left
			};
			break;
		case 2:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Fish,
				(int)BarrierNames.Barrier_Fish,
				(int)BarrierNames.Barrier_Fish,
				(int)BarrierNames.Barrier_Fish,
				(int)BarrierNames.Barrier_Sort,
				(int)BarrierNames.Barrier_Sort,
				(int)BarrierNames.Barrier_Sort,
				(int)BarrierNames.Barrier_Sort,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Left,
				(int)BarrierNames.Barrier_Left
			};
			break;
		case 3:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Cars,
				(int)BarrierNames.Barrier_Cars,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Left,
				(int)BarrierNames.Barrier_Left
			};
			break;
		// Case 4 builds the same list as case 3.
		case 4:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Granny,
				(int)BarrierNames.Barrier_Cars,
				(int)BarrierNames.Barrier_Cars,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Right,
				(int)BarrierNames.Barrier_Left,
				(int)BarrierNames.Barrier_Left
			};
			break;
		case 5:
			// Each collectible pattern is listed once, so a type-5 segment gets at most four
			// patterns.
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Token_Bonus_X,
				(int)BarrierNames.Barrier_Token_Circle,
				(int)BarrierNames.Barrier_Token_ThreeLine,
				(int)BarrierNames.Barrier_Token_Jump
			};
			break;
		// A single entry, which lays out the cube coins along NursePoints.
		case -1:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Bonus_Cube
			};
			break;
		// Candy only. The number of candies is still bounded by how many candy objects are
		// inactive in the pool and by the free avoid points.
		case -2:
			m_BarrierNum = new List<int>{
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy,
				(int)BarrierNames.Barrier_Candy
			};
			break;
		}

		// 随机打乱列表中的数值
		List<int> barrierLists = GetRandList(m_BarrierNum);
		
		// Without candidate points the placers would find nothing, so the whole segment is
		// skipped, items included. m_GoldPointList restarts here because the collectible placers
		// share it only within one SetProp call.
		if (AllPoints.Length > 0 && AvoidAllPoints.Length > 0) {
			// 初始化路障列表
			m_GoldPointList = new List<GameObject>();
			// Iterates the shuffled copy, so the kinds are tried in random order while
			// m_BarrierNum keeps its fixed order.
			for(int i = 0, j = barrierLists.Count; i < j ; i++) {
				// 放置在路面上，不能重合，路面上塞满了则放置在护栏上
				List<GameObject> list = new List<GameObject>();
				// The occupied lists are rebuilt on every pass because each placement adds to the
				// per-kind lists. list unites all direct-barrier points, and avoidlist unites the
				// avoid points of dog, granny, fish, candy and panda.
				list.AddRange(m_StandBarrierPointList);
				list.AddRange(m_RightBarrierPointList);
				list.AddRange(m_LeftBarrierPointList);
				List<GameObject> avoidlist = new List<GameObject>();
				avoidlist.AddRange(m_DogBarrierPointList);
				avoidlist.AddRange(m_GrandyBarrierPointList);
				avoidlist.AddRange(m_FishBarrierPointList);
				avoidlist.AddRange(m_CandyBarrierPointList);
				avoidlist.AddRange(m_PandaBarrierPointList);
				// 判断路面上放满了
				bool isRoadFull = list.Count >= AllPoints.Length;
				bool isAvoidFull = avoidlist.Count >= AvoidAllPoints.Length;
				// The loop stops only when both point sets are full. If just one is full, entries
				// of that group find no free point and their placer returns.
				if (isRoadFull && isAvoidFull) {
					break;
				}
				// Avoid kinds go to CreateAvoidBarrier with AvoidAllPoints, direct kinds go to
				// CreateBarrier with AllPoints, and collectible kinds go to their own pattern
				// methods on BounsAllPoints. Each placer returns without placing when its pool or
				// its points run out.
				switch(barrierLists[i]) {
				case (int)BarrierNames.Barrier_Dog:
					CreateAvoidBarrier(m_GameManager.ItemDogList, avoidlist, MinDogBarrierCount, MaxDogBarrierCount, (int)BarrierNames_Avoid.Barrier_Avoid_Dog, BarrierNames.Barrier_Dog);
					break;
				case (int)BarrierNames.Barrier_Granny:
					CreateAvoidBarrier(m_GameManager.ItemGranyList, avoidlist, MinGranyBarrierCount, MaxGranyBarrierCount, (int)BarrierNames_Avoid.Barrier_Avoid_Granny, BarrierNames.Barrier_Granny);
					break;
				case (int)BarrierNames.Barrier_Candy:
					CreateAvoidBarrier(m_GameManager.ItemCandyList, avoidlist, MinCandyBarrierCount, MaxCandyBarrierCount, (int)BarrierNames_Avoid.Barrier_Avoid_Candy, BarrierNames.Barrier_Candy);
					break;
				case (int)BarrierNames.Barrier_Fish:
					CreateAvoidBarrier(m_GameManager.ItemFishList, avoidlist, MinFishBarrierCount, MaxFishBarrierCount, (int)BarrierNames_Avoid.Barrier_Avoid_Fish, BarrierNames.Barrier_Fish);
					break;
				case (int)BarrierNames.Barrier_Teddy:
					CreateAvoidBarrier(m_GameManager.ItemPandaList, avoidlist, MinPandaBarrierCount, MaxPandaBarrierCount, (int)BarrierNames_Avoid.Barrier_Avoid_Teddy, BarrierNames.Barrier_Teddy);
					break;
                case (int)BarrierNames.Nurse:
					CreateAvoidBarrier(m_GameManager.ItemNurseList, avoidlist, MinPandaBarrierCount, MaxPandaBarrierCount, (int)BarrierNames_Avoid.Nurse, BarrierNames.Barrier_Dog);
                    break;
                case (int)BarrierNames.Barrier_Right:
					CreateBarrier(m_GameManager.ItemRightBarrierList, MinRightBarrierCount, MaxRightBarrierCount, (int)BarrierNames_Direct.Jump_Barrier_Right, list, BarrierNames.Barrier_Right);
					break;
				case (int)BarrierNames.Barrier_Left:
					CreateBarrier(m_GameManager.ItemLeftBarrierList, MinLeftBarrierCount, MaxLeftBarrierCount, (int)BarrierNames_Direct.Jump_Barrier_Left, list, BarrierNames.Barrier_Left);
					break;
				case (int)BarrierNames.Barrier_Sort:
					CreateBarrier(m_GameManager.ItemRailingBarrierList, MinRailBarrierCount, MaxRailBarrierCount, (int)BarrierNames_Direct.Barrier_Stand, list, BarrierNames.Barrier_Sort);
					break;
				case (int)BarrierNames.Barrier_Police:
					CreateBarrier(m_GameManager.ItemPliceList, MinPoliceBarrierCount, MaxPoliceBarrierCount, (int)BarrierNames_Direct.Barrier_Stand_Plus, list, BarrierNames.Barrier_Police);
					break;
				case (int)BarrierNames.Barrier_Cars:
					CreateBarrier(m_GameManager.ItemCarsList, MinCarBarrierCount, MaxCarBarrierCount, (int)BarrierNames_Direct.Barrier_Stand, list, BarrierNames.Barrier_Cars);
					break;
				case (int)BarrierNames.Barrier_Token_Bonus_X:
					CreateXGold();
					break;
				case (int)BarrierNames.Barrier_Token_Circle:
					CreateCircleGold();
					break;
				case (int)BarrierNames.Barrier_Token_ThreeLine:
					CreateThreeLineGold();
					break;
				case (int)BarrierNames.Barrier_Token_Jump:
					CreateJumpGold();
					break;
                case (int)BarrierNames.Bonus_Cube:
                    CreateCubeGold();
                    break;
				}
			}
			// 创建道具
			if (m_GameManager.GetPropTime(PropType.吸铁石) > 0) {
				CreateProp(m_GameManager.ItemMagnet, PropType.吸铁石, MagnetProbability);
			}
			if (m_GameManager.GetPropTime(PropType.保护罩) > 0) {
				CreateProp(m_GameManager.ItemProtection, PropType.保护罩, ProtectProbability);
			}
			if (m_GameManager.GetPropTime(PropType.火箭) > 0) {
				CreateProp(m_GameManager.ItemRocket, PropType.火箭, RockectProbability);
			}
			if (m_GameManager.GetPropTime(PropType.沙漏) > 0) {
				CreateProp(m_GameManager.ItemTimeFunnel, PropType.沙漏, TimeFunnelProbability);
			}
		}
	}

	/// <summary>
	/// 返回随机顺序的集合
	/// </summary>
	/// <returns>The rand list.</returns>
	private List<int> GetRandList(List<int> randList){
		// Builds a random permutation of randList without changing the input. Each pass moves one
		// random value from the working copy to the result. Remove drops the first equal value,
		// which is harmless with duplicates because equal values are interchangeable. Example:
		// {5,5,7} may yield {7,5,5}. An empty input gives an empty list.
		List<int> list = new List<int>();
		List<int> templist = new List<int>(randList);
		for(int i=templist.Count; i > 0; --i)
		{
			int index = UnityEngine.Random.Range(0, templist.Count);
			int temp = templist[index];
			list.Add(temp);
			templist.Remove(temp);
		}
		return list;
	}
	/// <summary>
	/// 销毁所有的障碍物
	/// </summary>
	public void DestroyAllProp() {
		// Borrowed pool objects go back under the shared parent and are deactivated, which is what
		// makes GetAvailableObjectList treat them as free again. Null entries are skipped.
		IsEnter = false;
		foreach(GameObject tempObject in m_ObjectList) {
			if (tempObject != null) {
				tempObject.transform.parent = m_GameManager.AllObjectItemParent.transform;
				tempObject.SetActiveRecursively(false);
			}
		}
		// 终了出路了，要销毁的对象集合
		foreach(GameObject tempObject in m_DetroyObjectList) {
			if (tempObject != null) {
				Destroy(tempObject);
			}
		}
		// 清空集合
		m_DetroyObjectList.Clear();
		// Clearing the point lists frees every point for the next SetProp. m_GoldPointList is not
		// cleared here; SetProp replaces it when placement starts.
		m_ObjectList.Clear();
		m_StandBarrierPointList.Clear();
		m_PropPointList.Clear();
		m_HallBarrierPointList.Clear();
		m_LeftBarrierPointList.Clear();
		m_RightBarrierPointList.Clear();
		m_DogBarrierPointList.Clear();
		m_GrandyBarrierPointList.Clear();
		m_CandyBarrierPointList.Clear();
		m_PandaBarrierPointList.Clear();
		m_FishBarrierPointList.Clear();
		m_NurseBarrierPointList.Clear();
	}
	
	/// <summary>
	/// 创建避让型的障碍
	/// </summary>
	/// <param name="ItemBarrier"></param>
	/// <param name="listAvoidBarrierPointList"></param>
	/// <param name="barrier_num"></param>
	/// <param name="type"></param>
	private void CreateAvoidBarrier(List<GameObject> ItemBarrier, List<GameObject> listAvoidBarrierPointList, int minCounts, int maxCounts, int type, BarrierNames barrierName) {
		// 第一关，出现一次，第二关后，出现两次
		int maxNum = 1;
		// 当前是第几关
		int p_lap = m_GameManager.PlayerVarManager.Lap;
        // Sets the cap per call. Dog, granny and candy allow one obstacle on lap 1 and two from
        // lap 2 on, while fish, teddy and nurse allow one. A lap below 1 keeps the starting cap of
        // 1.
        switch (type)
        {
            case (int)BarrierNames_Avoid.Barrier_Avoid_Dog:
                if (p_lap == 1)
                {
                    maxNum = 1;
                }
                else if (p_lap >= 2)
                {
                    maxNum = 2;
                }
                break;
            case (int)BarrierNames_Avoid.Barrier_Avoid_Granny:
                if (p_lap == 1)
                {
                    maxNum = 1;
                } else if (p_lap >= 2) {
                    maxNum = 2;
                }
                break;
            case (int)BarrierNames_Avoid.Barrier_Avoid_Candy:
                if (p_lap == 1) {
                    maxNum = 1;
                } else if (p_lap >= 2) {
                    maxNum = 2;
                }
                break;
            case (int)BarrierNames_Avoid.Barrier_Avoid_Fish:
                maxNum = 1;
                break;
            case (int)BarrierNames_Avoid.Barrier_Avoid_Teddy:
                maxNum = 1;
                break;
            case (int)BarrierNames_Avoid.Nurse: // 护士
                maxNum = 1;
                break;
        }
        // Only inactive pool objects are free. If none is free, or no avoid point is free, nothing
        // is placed.
        List<GameObject> availableBarrierLists = GetAvailableObjectList(ItemBarrier);
		if (availableBarrierLists.Count <= 0) {
			return;
		}
		// 障碍物放置的范围
		List<GameObject> availablePointLists = GetAvailablePoints(AvoidAllPoints, listAvoidBarrierPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}

		// The count is the smallest of the cap, the free objects and the free points. Example: cap
		// 2, 3 free objects and 1 free point give 1.
		int p_randomCount = GetMinValue(maxNum, availableBarrierLists.Count, availablePointLists.Count);
        //3.1修正,将在防止缺少障碍物的block无障碍物可放问题。
        if (availablePointLists.Count == 1 && maxNum==2&&availableBarrierLists.Count >= 2) {
            p_randomCount = 2;
        }
		// From lap 2 on, a count of 2 is kept only by chance. Random.Range(0, 101) yields 0 to
		// 100. On lap 2, values 70 to 100 keep it, 31 of 101 or about 31%. On lap 3, values 30 to
		// 100 keep it, 71 of 101 or about 70%. Past lap 3, a count of 2 stands.
		if (p_lap == 2) {
			if (p_randomCount == 2) {
				int p_randomValue = UnityEngine.Random.Range(0, 101);
				if (p_randomValue >= 70) {
					p_randomCount = 2;
				} else {
					p_randomCount = 1;
				}
			}
		} else if (p_lap == 3) {
			if (p_randomCount == 2) {
				int p_randomValue = UnityEngine.Random.Range(0, 101);
				if (p_randomValue >= 30) {
					p_randomCount = 2;
				} else {
					p_randomCount = 1;
				}
			}
		} else if (p_lap > 3) {
			if (p_randomCount == 2) { // 2张
				p_randomCount = 2;
			}
		}
		if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Teddy && p_lap > 3) {
			if (p_randomCount == 2) { // 2张
				p_randomCount = 2;
			}
		}
		// 如果只有两张区域的话，需要增加偏移量
		float floatdrift = 0;
		// Lateral shift added to every object of the kind. Dog moves 0.3 toward negative x and
		// teddy moves 0.7; the other kinds, nurse included, keep 0.
		switch(type) {
		case (int)BarrierNames_Avoid.Barrier_Avoid_Dog:
			floatdrift = -0.3f;
			break;
		case (int)BarrierNames_Avoid.Barrier_Avoid_Granny:
			floatdrift = 0;
			break;
		case (int)BarrierNames_Avoid.Barrier_Avoid_Candy:
			floatdrift = 0;
			break;
		case (int)BarrierNames_Avoid.Barrier_Avoid_Fish:
			floatdrift = 0;
			break;
		case (int)BarrierNames_Avoid.Barrier_Avoid_Teddy:
			floatdrift = -0.7f;
			break;
		}
		// randvalue is drawn when the first object is placed, then reused for the second object
		// and for choosing the coin side below.
		int randvalue = 0;
		// 最终设置的数量
		for(int i=0; i<p_randomCount; i++) {
			// 设置
			GameObject tempObject = availableBarrierLists[i];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			// All objects of this call share the first free avoid point and are told apart by
			// their lateral value.
			tempObject.transform.parent = availablePointLists[0].transform;
			float value = 0f;
			// With one object, the lane is -1, 0 or 1, each with a chance of 1/3.
			if (p_randomCount == 1) {
				randvalue = UnityEngine.Random.Range(0, 3);
				switch(randvalue) {
				case 0:
					// 位置：左边
					value = -1f;
					break;
				case 1:
					// 位置：中间
					value = 0f;
					break;
				case 2:
					// 位置：右边
					value = 1f;
					break;
				}
			}else if (p_randomCount == 2) {
				if (i == 0) {
					randvalue = UnityEngine.Random.Range(0, 3);
				}
				switch(randvalue) {
				case 0:
					if (i == 0) {
						// 位置：左边
						value = -1f;
					} else if (i == 1) {
						int temprand = UnityEngine.Random.Range(0, 2);
						if (temprand == 0) {
							value = -0.13f;
						} else if (temprand == 1) {
							value = 1f;
						}
					}
					break;
				case 1:
					if (i == 0) {
						// 位置：中间左侧
						value = -0.27f;
					} else if (i == 1) {
						// 位置：中间右侧
						value = 0.1f;
					}
					break;
				case 2:
					if (i == 0) {
						// 位置：右边
						value = 1f;
					} else if (i == 1) {
						int temprand = UnityEngine.Random.Range(0, 2);
						if (temprand == 0) {
							value = 0.13f;
						} else if (temprand == 1) {
							value = -1f;
						}
					}
					break;
				}
			}
			value = value + floatdrift; // 偏移
			// Candy uses the lateral value at height 30.4. Fish ignores it and sits either at x
			// 6.5 turned 180 degrees or at x -6.5 unturned, each half the time. Nurse and the
			// value 6 use fixed poses, and the remaining kinds stand at the lateral value at
			// height 0.5.
			if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Candy) {
				tempObject.transform.localPosition = new Vector3(value, 30.4f, 0);
				tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			} else if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Fish) {
				// 小鱼干随机放置在路的一侧
				int side = UnityEngine.Random.Range(0, 2);
				if (side == 0) {
					tempObject.transform.localPosition = new Vector3(6.5f, -0.3f, 0);
					tempObject.transform.localRotation = Quaternion.Euler(0, 180f, 0);
				} else if (side == 1) {
					tempObject.transform.localPosition = new Vector3(-6.5f, -0.3f, 0);
					tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
				}
			} else if (type == (int)BarrierNames_Avoid.Nurse) {
				// 护士放置的位置
				tempObject.transform.localPosition = new Vector3(-1.2f,0.2f,0);
				tempObject.transform.localRotation = Quaternion.Euler(0,90f,0);
			} else if (type == 6) {
				tempObject.transform.localPosition = new Vector3(0f,0f,0);
				tempObject.transform.localRotation = Quaternion.Euler(0,180f,0);
			} else {
				tempObject.transform.localPosition = new Vector3(value, 0.5f,0);
				tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
			// 添加到集合
			m_ObjectList.Add(tempObject);
			// 添加列表
			if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Dog) {
				if (!m_DogBarrierPointList.Contains(availablePointLists[0])) {
					m_DogBarrierPointList.Add(availablePointLists[0]);
				}
			} else if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Granny) {
				if (!m_GrandyBarrierPointList.Contains(availablePointLists[0])) {
					m_GrandyBarrierPointList.Add(availablePointLists[0]);
				}
			} else if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Candy) {
				if (!m_CandyBarrierPointList.Contains(availablePointLists[0])) {
					m_CandyBarrierPointList.Add(availablePointLists[0]);
				}
			} else if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Fish) {
				if (!m_FishBarrierPointList.Contains(availablePointLists[0])) {
					m_FishBarrierPointList.Add(availablePointLists[0]);
				}
			} else if (type == (int)BarrierNames_Avoid.Barrier_Avoid_Teddy) {
				if (!m_PandaBarrierPointList.Contains(availablePointLists[0])) {
					m_PandaBarrierPointList.Add(availablePointLists[0]);
				}
			} else if (type == (int)BarrierNames_Avoid.Nurse) {
                if (!m_NurseBarrierPointList.Contains(availablePointLists[0])) {
                    m_NurseBarrierPointList.Add(availablePointLists[0]);
                }
            }
			// Coins beside the obstacle appear only for dog, granny and candy, only when a single
			// obstacle was placed, and only when the draw is 30 or less (31 of 101). The lane draw
			// picks the side: lane -1 gives left coins, 0 gives the wide set and 1 gives right
			// coins.
			int goldRandomValue = UnityEngine.Random.Range(0, 101);
			// 出现金币的障碍物区域
			if (type != (int)BarrierNames_Avoid.Barrier_Avoid_Teddy && type != (int)BarrierNames_Avoid.Barrier_Avoid_Fish 
			    && type != (int)BarrierNames_Avoid.Nurse && p_randomCount == 1 && goldRandomValue <= 30) { // 只能是产出单个障碍物时候
				switch(randvalue) {
				case 0:
					// 金币产生位置：左侧
					CreateLeftGold(availablePointLists[0],type);
					break;
				case 1:
					// 金币产生位置：所有
					CreateAllGold(availablePointLists[0],type);
					break;
				case 2:
					// 金币产生位置：右侧
					CreateRightGold(availablePointLists[0],type);
					break;
				}
			}
			// A missing key also reads as 0, so a kind with no stored value gets a guide component
			// attached to this object.
			if (GetPlayerPrefsValue(barrierName.ToString()) == 0) { // 为0代表还没和防撞型障碍物发生过碰撞（每种只碰撞一次）
				NewPlayerGuide tempNewPlayerGuide = tempObject.AddComponent<NewPlayerGuide>();
				tempNewPlayerGuide.BarrierNamesKey = barrierName;
				tempNewPlayerGuide.BarrierDirectType = BarrierDirectTypes.Wave;
			}
		}
	}
	/// <summary>
	/// 创建立方体金币。
	/// </summary>
	void CreateCubeGold() {
        // Builds symmetric z slots 0, ±1 .. ±num, where num is MaxNurseCount rounded up to even
        // and then halved. Example: MaxNurseCount 6 (or 5) gives num 3 and slots
        // {0,1,-1,2,-2,3,-3}. That is seven entries, more than count can reach, so randSlotList[i]
        // stays in range. Multiplied by 7 at placement, they span z -21 to 21 with no two coins
        // sharing a slot.
        List<int> slotList = new List<int>();
        int numSpecial=0;
        if (MaxNurseCount % 2 == 0)
        {
            numSpecial = MaxNurseCount;
        }
        else
        {
            numSpecial = MaxNurseCount + 1;
        }
        int num = numSpecial / 2;
        slotList.Add(0);
        for (int i = 1; i <= num; i++)
        {
            slotList.Add(i);
            slotList.Add(-i);
        }
        // Random.Range with ints excludes its upper bound, so the defaults 4 and 6 give 4 or 5
        // coins, and MaxNurseCount itself is never reached.
        int count = UnityEngine.Random.Range(MinNurseCount, MaxNurseCount);
		// Returns when count is not positive, for example when both bounds are 0.
		if (count <= 0) {
			return;
		}
		
		// 获取内容物
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemThreeLineCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		
		// 出现金币的区域障碍物
		if (NursePoints == null) {
			return;
		}
        // The shuffled slots give the coins a random z order. Slot times 7 is the local z; for
        // example, slot -2 gives -14.
        List<int> randSlotList = GetRandList(slotList);
		for (int i = 0; i < count ; i++ ) {
			if (i >= 0 && i < availableCoinsLists.Count) {
				GameObject tempObject = availableCoinsLists[i];
				// 设置为可见
				tempObject.SetActiveRecursively(true);
				// 金币放置的父节点
				tempObject.transform.parent = NursePoints.transform;
                tempObject.transform.localPosition = new Vector3(1.06f, 0.4f, randSlotList[i]*7);
				tempObject.transform.localRotation = Quaternion.Euler(0, 180f, 0);
				m_ObjectList.Add(tempObject);
			}
		}
	}
	/// <summary>
	/// 创建道具
	/// </summary>
	/// <param name="propItem">Prop item.</param>
	/// <param name="propType">Prop type.</param>
	/// <param name="propProbability">Prop probability.</param>
	private void CreateProp(GameObject propItem, PropType propType, int propProbability) {
		// Random.Range(0, 100) yields 0 to 99 and the test is inclusive, so the chance is the
		// probability plus one percent. Magnet at 80 gives 81%, and a probability of 99 or more
		// always places.
		int value = UnityEngine.Random.Range(0, 100);
		if (value <= propProbability){
			// 对象池中不可用
			List<GameObject> p_usedPointLists = new List<GameObject>();
			p_usedPointLists.AddRange(m_PropPointList);
			List<GameObject> p_availablePointLists = GetAvailablePoints(AllPoints, p_usedPointLists);
			if (p_availablePointLists.Count <= 0) {
				return;
			}
			// The point is chosen at random among the free ones, unlike the barriers, which take
			// the first free point.
			int num = UnityEngine.Random.Range(0,p_availablePointLists.Count);
			GameObject itemObject = (GameObject)Object.Instantiate(propItem);
			itemObject.transform.parent = p_availablePointLists[num].transform;
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Together with the zeroing above, this leaves the item at local (0, -0.3, 5) on the
            // chosen point.
            itemObject.transform.localPosition = new Vector3(itemObject.transform.localPosition.x,
                itemObject.transform.localPosition.y - 0.3f, itemObject.transform.localPosition.z+5);
			// 终了所有的障碍物时候需要销毁该对象
			m_DetroyObjectList.Add(itemObject);
			// 添加到List
			if (!m_PropPointList.Contains(p_availablePointLists[num])) {
				m_PropPointList.Add(p_availablePointLists[num]);
			}
		}
	}

	/// <summary>
	/// 创建可销毁、不可避让类障碍物
	/// </summary>
	/// <param name="barrierObjectList"></param>
	/// <param name="minCounts"></param>
	/// <param name="maxCounts"></param>
	private void CreateBarrier(List<GameObject> itemList, int minBarrierCount, int maxBarrierCount, int type, List<GameObject> listBarrierPointList, BarrierNames barrierName) {
		// 销毁障碍物数量区间
		int barrierCount = UnityEngine.Random.Range(minBarrierCount, maxBarrierCount + 1);
		// Needs one inactive object from the pool and one free direct point. listBarrierPointList
		// is the union built in SetProp, so a direct barrier never takes a point that another
		// direct barrier already holds.
		List<GameObject> availableBarrierLists = GetAvailableObjectList(itemList);
		if (availableBarrierLists.Count <= 0) {
			return;
		}
		// 障碍物放置的范围
		List<GameObject> availablePointLists = GetAvailablePoints(AllPoints, listBarrierPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}
		// Runs a single pass, placing one barrier on the first free point in AllPoints order.
		for(int i=0; i<1; ++i) {
			if (availablePointLists.Count <= 0) {
				return;
			}
			GameObject tempObject = availableBarrierLists[i];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[i].transform;
			// 是否位于当前路段三个位置的跳板
			List<bool> jumpBroadLocation = new List<bool>{true,true,true};
			if (m_GameManager.PlayerVarManager.Lap == 2) {
				int randomLocation = UnityEngine.Random.Range (0, jumpBroadLocation.Count);
				switch (randomLocation) {

				case 0:
					jumpBroadLocation [0] = false;
					break;
				case 1:
					jumpBroadLocation [1] = false;
					break;

				case 2:
					jumpBroadLocation [2] = false;
					break;
				}
			} else if (m_GameManager.PlayerVarManager.Lap >= 3) {
				for (int index = 0; index < 2; index++) {
					
					int randomLocation = UnityEngine.Random.Range (0, jumpBroadLocation.Count);
					switch (randomLocation) {

					case 0:
						jumpBroadLocation [0] = false;
						break;
					case 1:
						jumpBroadLocation [1] = false;
						break;

					case 2:
						jumpBroadLocation [2] = false;
						break;
					}
				}
			}

			// Children named JumpBroad1 to JumpBroad3 are shown or hidden to match lanes 0 to 2.
			foreach(Transform child in tempObject.transform) {
				if (child.gameObject.name.Equals("JumpBroad1")) {
					child.gameObject.SetActiveRecursively(jumpBroadLocation [0]);
				}else if (child.gameObject.name.Equals ("JumpBroad2")) {
					child.gameObject.SetActiveRecursively(jumpBroadLocation [1]);
				}else if (child.gameObject.name.Equals ("JumpBroad3")) {
					child.gameObject.SetActiveRecursively (jumpBroadLocation [2]);
				}
			}

			// barrierOffset is a field, so a type that matches none of these branches keeps the
			// previous offset. The left board sits 4.68 back, and the right board is also shifted 1.5
			// sideways.
			if (type == (int)BarrierNames_Direct.Barrier_Stand_Plus) {
				barrierOffset = new Vector3(0, 0, 2.4f);
			} else if (type == (int)BarrierNames_Direct.Jump_Barrier_Left) {
				barrierOffset = new Vector3(0, 0, -4.68f);
			} else if (type == (int)BarrierNames_Direct.Jump_Barrier_Right) {
				barrierOffset = new Vector3(1.5f, 0, -4.68f);
			} else if (type == (int)BarrierNames_Direct.Barrier_Stand) {
				barrierOffset = Vector3.zero;
			}
			tempObject.transform.localPosition = barrierOffset;
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// 终了出路了，要销毁的对象集合
			m_ObjectList.Add(tempObject);

			// 当型直接应设置状态位致0，不应该让newplayerGuide判断
			int barrierDirectType = 0;
			// Stand types get a jump coin on an open lane when the draw is 50 or less (51 of 101).
			// Left and right boards get a line coin when it is 30 or less (31 of 101), at local x
			// 0.5 for left and -0.5 for right.
			int goldRandomValue = UnityEngine.Random.Range(0, 101);
			// 把障碍物添加到一个新的集合中，在进行随机筛选
			if (type == (int)BarrierNames_Direct.Barrier_Stand || type == (int)BarrierNames_Direct.Barrier_Stand_Plus) {
				if (!m_StandBarrierPointList.Contains(availablePointLists[i])) {
					m_StandBarrierPointList.Add(availablePointLists[i]);
				}
				// 有一半的可能性生成金币
				if (goldRandomValue <= 50) {
					CreateJumpGold(availablePointLists[i],jumpBroadLocation);
				}
			}
			else if (type == (int)BarrierNames_Direct.Jump_Barrier_Left) {
				if (!m_LeftBarrierPointList.Contains(availablePointLists[i])) {
					m_LeftBarrierPointList.Add(availablePointLists[i]);
				}
				// 生成金币
				if (goldRandomValue <= 30) {
					CreateLineGold(availablePointLists[i],0.5f);
				}
				// 换成sort新手引导
				barrierDirectType = 1;
			}
			else if (type == (int)BarrierNames_Direct.Jump_Barrier_Right) {
				if (!m_RightBarrierPointList.Contains(availablePointLists[i])) {
					m_RightBarrierPointList.Add(availablePointLists[i]);
				}
				// 生成金币
				if (goldRandomValue <= 30) {
					CreateLineGold(availablePointLists[i],-0.5f);
				}
				// 换成sort新手引导
				barrierDirectType = 1;
			}
			// Only left and right boards can carry a guide component, and only while the stored
			// value for their name is 0.
			if (barrierDirectType == 1) {
				if (GetPlayerPrefsValue(barrierName.ToString()) == 0) {
					NewPlayerGuide tempNewPlayerGuide = tempObject.AddComponent<NewPlayerGuide>();
					tempNewPlayerGuide.BarrierNamesKey = barrierName;
					tempNewPlayerGuide.BarrierDirectType = BarrierDirectTypes.Wave;
				}
			}
		}
	}
	
	/// <summary>
	/// 创建道路上的跳板金币（location movepath sort_barrier3）
	/// </summary>
	/// <param name="BarrierObject">Barrier object.</param>
	void CreateJumpGold(GameObject BarrierObject, List<bool> jumpBroadLocation) {
		// 获取可用的金币
		int currentPositionIndex = 0;
		int index = 0;

		List<int> tempIndexList = new List<int> ();

		// Collects the indexes of the open lanes. CreateBarrier closes at most two of the three,
		// so at least one index remains.
		for(int i=0 ; i<jumpBroadLocation.Count ; i++){
			if (jumpBroadLocation[i] == true) {
				tempIndexList.Add (i);
			}
		}

		// Picks one open lane at random and maps index 0, 1 or 2 to x -1, 0 or 1. Example: lanes
		// {true,false,true} give indexes {0,2}, and drawing 1 selects index 2, so x is 1.
		int randomIndex = UnityEngine.Random.Range (0, tempIndexList.Count);
		index = tempIndexList [randomIndex];

		switch (index) {
		case 0:
			currentPositionIndex = -1;
			break;
		case 1:
			currentPositionIndex = 0;
			break;
		case 2:
			currentPositionIndex = 1;
			break;
		}

		// If no jump coin is free, the lane choice is simply dropped.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemJumpCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}

		// 出现金币的区域障碍物
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		// 金币放置的父节点
		tempObject.transform.parent = BarrierObject.transform;
		// The coin is a child of the barrier, 1.1 ahead in local z and 0.2 below its origin.
		tempObject.transform.localPosition = new Vector3(currentPositionIndex , -0.2f, 1.1f);
		tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_ObjectList.Add(tempObject);
	}
	
	/// <summary>
	/// 创建随机直线型障碍物金币
	/// </summary>
	/// <param name="BarrierObject"></param>
	/// <param name="location"></param>
	void CreateLineGold(GameObject BarrierObject, float location) {
		// 获取可用的金币
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemLineCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		// 金币放置的父节点
		tempObject.transform.parent = BarrierObject.transform;
		tempObject.transform.localPosition = new Vector3(location, 0 ,-4.5f);
		tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		// The two assignments leave the coin at local (location, 0.5, -4.5) relative to the board.
		tempObject.transform.localPosition = new Vector3(tempObject.transform.localPosition.x,
	                                                   tempObject.transform.localPosition.y + 0.5f, tempObject.transform.localPosition.z);
		m_ObjectList.Add(tempObject);
	}
	
	/// <summary>
	/// 创建左侧的金币
	/// </summary>
	/// <param name="BarrierObject"></param>
	void CreateLeftGold(GameObject BarrierObject,int type) {
		// Takes the first free left coin. The offset depends on the avoid type number passed in. A
		// type outside 0 to 4 leaves the coin where reparenting put it, because setting the parent
		// keeps the world position, and its rotation is not reset.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemLeftCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		// 金币放置的父节点
		tempObject.transform.parent = BarrierObject.transform;
		// scale: 0.08-0.08-0.08, 1 ,-1 ,1; y = -0.3  
		switch(type) {
		case 0:
			tempObject.transform.localPosition = new Vector3(-0.5f, -0.3f, -1.5f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 1:
			tempObject.transform.localPosition = new Vector3(-0.6f, -0.3f, -1.7f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 2:
			tempObject.transform.localPosition = new Vector3(-0.7f, -0.3f, -1.36f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 3:
			tempObject.transform.localPosition = new Vector3(-0.7f, -0.3f, -1.4f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 4:
			tempObject.transform.localPosition = new Vector3(-0.5f, -0.3f, -1.56f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		}
		m_ObjectList.Add(tempObject);
	}
	
	/// <summary>
	/// 创建右侧的金币
	/// </summary>
	/// <param name="BarrierObject"></param>
	void CreateRightGold(GameObject BarrierObject,int type) {
		// Uses the same scheme as CreateLeftGold with the right-coin pool. The x offsets are
		// positive for types 0 to 3 and -0.5 for type 4.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemRightCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		// 金币放置的父节点
		tempObject.transform.parent = BarrierObject.transform;
		// position(0.08,-0.049,-0.051) scale:0.08-0.08-0.08, 1 ,-1 ,1; y = -0.3
		switch(type) {
		case 0:
			tempObject.transform.localPosition = new Vector3(0.8f,-0.3f,-1.5f);
			tempObject.transform.localRotation = Quaternion.Euler(0,0,0);
			break;
		case 1:
			tempObject.transform.localPosition = new Vector3(0.9f,-0.3f,-1.7f);
			tempObject.transform.localRotation = Quaternion.Euler(0,0,0);
			break;
		case 2:
			tempObject.transform.localPosition = new Vector3(0.65f,-0.3f,-1.36f);
			tempObject.transform.localRotation = Quaternion.Euler(0,0,0);
			break;
		case 3:
			tempObject.transform.localPosition = new Vector3(0.78f,-0.3f,-1.6f);
			tempObject.transform.localRotation = Quaternion.Euler(0,0,0);
			break;
		case 4:
			tempObject.transform.localPosition = new Vector3(-0.5f,-0.3f,-1.56f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		}
		m_ObjectList.Add(tempObject);
	}
	
	/// <summary>
	/// 创建双侧的金币
	/// </summary>
	/// <param name="BarrierObject"></param>
	void CreateAllGold(GameObject BarrierObject,int type) {
		// Uses the same scheme with the all-coins pool, which CreateCircleGold also draws from.
		// The offsets keep x near 0.6 and vary z by type.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemAllCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		// 金币放置的父节点
		tempObject.transform.parent = BarrierObject.transform;
		switch(type) {
		case 0:
			tempObject.transform.localPosition = new Vector3(0.6f, -0.3f, 0.16f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 1:
			tempObject.transform.localPosition = new Vector3(0.6f, -0.3f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 2:
			tempObject.transform.localPosition = new Vector3(0.6f, -0.3f, 0.07f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 3:
			tempObject.transform.localPosition = new Vector3(0.64f, -0.3f, -0.08f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case 4:
			tempObject.transform.localPosition = new Vector3(0.62f, -0.3f, 0.11f);
			tempObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		}
		m_ObjectList.Add(tempObject);
	}
	
	/// <summary>
	/// 创建收集品 X
	/// </summary>
	void CreateXGold() {
		// Each collectible pattern takes the first free coin of its pool and the first bonus point
		// not in m_GoldPointList. It then records that point, so the next pattern in the same
		// SetProp call goes elsewhere.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemXCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		// 障碍物放置的区间
		List<GameObject> availablePointLists = GetAvailablePoints(BounsAllPoints, m_GoldPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		tempObject.transform.parent = availablePointLists[0].transform;
		tempObject.transform.localPosition = new Vector3(0.26f, 0.4f, 0f);
		tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_ObjectList.Add(tempObject);
		if (!m_GoldPointList.Contains(availablePointLists[0])) {
			m_GoldPointList.Add(availablePointLists[0]);
		}
	}
	
	/// <summary>
	/// 创建收集品 ThreeLine
	/// </summary>
	void CreateThreeLineGold() {
		// Works like CreateXGold, using the three-line pool and an x offset of -1.1.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemThreeLineCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		// 障碍物放置的区间
		List<GameObject> availablePointLists = GetAvailablePoints(BounsAllPoints, m_GoldPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		tempObject.transform.parent = availablePointLists[0].transform;
		tempObject.transform.localPosition = new Vector3(-1.1f, 0.4f, 0f);
		tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_ObjectList.Add(tempObject);
		if (!m_GoldPointList.Contains(availablePointLists[0])) {
			m_GoldPointList.Add(availablePointLists[0]);
		}
	}
	
	/// <summary>
	/// 创建收集品Circle
	/// </summary>
	void CreateCircleGold() {
		// Uses the all-coins pool, so it competes with CreateAllGold for free objects.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemAllCoinsList);
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		// 障碍物放置的区间
		List<GameObject> availablePointLists = GetAvailablePoints(BounsAllPoints, m_GoldPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}
		GameObject tempObject = availableCoinsLists[0];
		// 设置为可见
		tempObject.SetActiveRecursively(true);
		tempObject.transform.parent = availablePointLists[0].transform;
		tempObject.transform.localPosition = new Vector3(0.6f, 0f, 0f);
		tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
		m_ObjectList.Add(tempObject);
		if (!m_GoldPointList.Contains(availablePointLists[0])) {
			m_GoldPointList.Add(availablePointLists[0]);
		}
	}
	
	/// <summary>
	/// 创建收集品Jump
	/// </summary>
	void CreateJumpGold() {
		// Needs a free railing barrier, at least one free jump coin and a free bonus point. The
		// number of free coins decides the layout.
		List<GameObject> availableCoinsLists = GetAvailableObjectList(m_GameManager.ItemJumpCoinsList);
		List<GameObject> availableBarrierLists = GetAvailableObjectList(m_GameManager.ItemRailingBarrierList);
		if (availableBarrierLists.Count <= 0) {
			return;
		}
		if (availableCoinsLists.Count <= 0) {
			return;
		}
		
		// 障碍物放置的区间
		List<GameObject> availablePointLists = GetAvailablePoints(BounsAllPoints, m_GoldPointList);
		if (availablePointLists.Count <= 0) {
			return;
		}
		int coinCounts = availableCoinsLists.Count;
		GameObject tempObject;
		// With one coin, it goes in the centre. SetActiveRecursively(true) has just shown every
		// child of the railing, and JumpBroad1 and JumpBroad3 are then hidden, so the middle board
		// stays under the coin.
		if (coinCounts == 1) {
			tempObject = availableCoinsLists[0];
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			// tempObject barrier
			tempObject = availableBarrierLists[0];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			// The railing sits 2.5 behind the coins. Its side pieces and pit model are hidden in
			// every layout.
			tempObject.transform.localPosition = new Vector3(0f, 0f, -2.5f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			foreach(Transform child in tempObject.transform) {
				if (child.gameObject.name.Equals("luzhang_L")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("pit_model")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("luzhang_R")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("JumpBroad1")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("JumpBroad3")) {
					child.gameObject.SetActiveRecursively(false);
				}
			}
			m_ObjectList.Add(tempObject);
		}else if (coinCounts == 2) {
			tempObject = availableCoinsLists[0];
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(-1, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			
			tempObject = availableCoinsLists[1];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(1, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			
			tempObject = availableBarrierLists[0];
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(0f, 0f, -2.5f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			foreach(Transform child in tempObject.transform) {
				if (child.gameObject.name.Equals("luzhang_L")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("pit_model")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("luzhang_R")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("JumpBroad")) {
					child.gameObject.SetActiveRecursively(false);
				}
			}
			m_ObjectList.Add(tempObject);
		}else if (coinCounts >= 3) {
			tempObject = availableCoinsLists[0];
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(-1, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			
			tempObject = availableCoinsLists[1];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(0, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			
			tempObject = availableCoinsLists[2];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(1, 0f, 0f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			m_ObjectList.Add(tempObject);
			
			tempObject = availableBarrierLists[0];
			// 设置为可见
			tempObject.SetActiveRecursively(true);
			tempObject.transform.parent = availablePointLists[0].transform;
			tempObject.transform.localPosition = new Vector3(0f, 0f, -2.5f);
			tempObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			foreach(Transform child in tempObject.transform) {
				if (child.gameObject.name.Equals("luzhang_L")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("pit_model")) {
					child.gameObject.SetActiveRecursively(false);
				} else if (child.gameObject.name.Equals("luzhang_R")) {
					child.gameObject.SetActiveRecursively(false);
				}
			}
			m_ObjectList.Add(tempObject);
		}
		// The bonus point is recorded whichever layout ran, so later patterns skip it.
		if (!m_GoldPointList.Contains(availablePointLists[0])) {
			m_GoldPointList.Add(availablePointLists[0]);
		}
	}
	
	/// <summary>
	/// 获取可用障碍物列表
	/// </summary>
	/// <param name="values">Values.</param>
	private List<GameObject> GetAvailableObjectList(List<GameObject> objList){
		// A pool object counts as free while it is inactive. The result keeps pool order, so
		// callers taking index 0 reuse the earliest free object.
		List<GameObject> availableList = new List<GameObject>();
		for (int i = 0; i < objList.Count; ++i) {
			if (objList[i].active == false) {
				availableList.Add(objList[i]);
			}
		}
		return availableList;
	}
	/// <summary>
	/// 取玩家数据值
	/// </summary>
	/// <returns>The player prefs value.</returns>
	/// <param name="barrierNames">Barrier names.</param>
	int GetPlayerPrefsValue(string barrierNames) {
		// Returns 0 when the key is missing. Otherwise it returns element 0 of the array that
		// PlayerPrefsX.GetIntArray returns for that key.
		int value = 0;
		if (PlayerPrefs.HasKey(barrierNames)) {
			value = PlayerPrefsX.GetIntArray(barrierNames)[0];
		}
		return value;
	}
	
	/// <summary>
	/// 去掉已经使用的放置点, 得到可用的放置防止点
	/// </summary>
	/// <returns>The available points.</returns>
	private List<GameObject> GetAvailablePoints(GameObject[] allPoints, List<GameObject> propPoints){
		// 获取障碍物放置的区间
		// 对象池中不可用
		List<GameObject> availablePointLists = new List<GameObject>(allPoints);
		for(int i=0;i < propPoints.Count;i++) {
			GameObject tempValue = availablePointLists.Find(delegate (GameObject item){
				return item.Equals(propPoints[i]);
			});
			availablePointLists.Remove(tempValue);
		}
		return availablePointLists;
	}

	/// <summary>
	/// Get the min value in three.
	/// </summary>
	/// <param name="p1">P1.</param> p1 预设每个地图显示防撞型障碍物个数
	/// <param name="p2">P2.</param>  防撞型障碍物个数
	/// <param name="p3">P3.</param>  防撞型点位个数
	private int GetMinValue(int p1,int p2, int p3) {
	    List<int> list = new List<int>();
        list.Add(p1);
        list.Add(p2);
        list.Add(p3);
        // Starts from p1 and keeps any smaller value among p2 and p3. Example: (2, 3, 1) gives 1,
        // and ties return the shared value.
        int val = p1;
        for (int i = 1; i < 3; i++) {
            if (list[i] < val) {
                val = list[i];
            }
        }
        return val;
	}
}

/// <summary>
/// 道路允许转弯的方向
/// </summary>
public enum AllowTurnDirection
{
	/// <summary>
	/// None is the default value of Road.CanTurnDirection.
	/// </summary>
	None,
	Left,
	Right
}
