/*
 * Builds an endless road from recycled pieces: Start indexes the prefab templates by name, reads
 * an ordered list of piece names from an XML resource, fills inactive item pools on the
 * GameManager and calls InitRoads. InitRoads parks every pooled piece off-field, puts the start
 * land at the origin and requests the first piece. Each SetNextRoad call takes the next name,
 * reuses an idle instance of it or creates one, attaches it at the exit of the last placed piece
 * and parks the oldest once more than three are live. The name list refills from a saved copy, so
 * the sequence loops.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Road manager.
/// 道路生成器
/// </summary>
public class RoadManager : MonoBehaviour 
{
    /// <summary>
    /// Prefab templates; each one's object name becomes its key in RoadsDic and must match the
    /// names in the XML list.
    /// </summary>
    public RoadSetting[] Roads;
    public Dictionary<string, RoadSetting> RoadsDic;
    /// <summary>
    /// Every piece instance ever created, serving as the pool that SetNextRoad searches by name and
    /// IsUsing.
    /// </summary>
    private List<RoadSetting> RoadsInstancedList = new List<RoadSetting>();
    /// <summary>
    /// 生成・消去しよう道リスト
    /// </summary>
    private List<GameObject> RoadObjectList;

    /// <summary>
    /// 道路结构表
    /// </summary>
    private List<string> RoadInstanceList;
    /// <summary>
    /// Full name sequence read once from XML; RoadInstanceList is a consumable copy of it, refilled
    /// whenever emptied.
    /// </summary>
    private List<string> RoadInstanceListSave;

	/// <summary>
	/// Taken from the main camera in Start; the road triggers reach the counters, GUI and audio
	/// through this field.
	/// </summary>
	public GameManager m_GameManager;

    void Start () {
		
		m_GameManager = Camera.main.GetComponent<GameManager>();
        RoadsDic = new Dictionary<string, RoadSetting>();
		
        foreach (RoadSetting road in Roads)
        {
            // Dictionary.Add throws on a duplicate key, so two templates with the same object name
            // stop Start here.
            RoadsDic.Add(road.name, road);
        }
		
	    // The order of names in this list is the order in which pieces are laid.
	    RoadInstanceListSave = GetRoadData("RoadSettings");//把道路结构表从XML中拿出来
		
		
		// Each pool object is instantiated, parented under AllObjectItemParent, deactivated and
		// added to its GameManager list: ten of each of these five kinds, fifteen of each of the
		// next five, twenty nurses and six of each coin kind.
		int directPoolSize = 10;
		for (int i = 0; i < directPoolSize; i++)
		{
			//铁马生成
			GameObject tempRailingBarrier = Instantiate(m_GameManager.ItemRailingBarrier) as GameObject;
			tempRailingBarrier.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempRailingBarrier.SetActiveRecursively(false);
			m_GameManager.ItemRailingBarrierList.Add(tempRailingBarrier);
			
			//車生成
			GameObject tempCars = Instantiate(m_GameManager.ItemCars) as GameObject;
			tempCars.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempCars.SetActiveRecursively(false);
			m_GameManager.ItemCarsList.Add(tempCars);
			
			//警察生成
			GameObject tempPlice = Instantiate(m_GameManager.ItemPlice) as GameObject;
			tempPlice.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempPlice.SetActiveRecursively(false);
			m_GameManager.ItemPliceList.Add(tempPlice);
			
			//左路障生成
			GameObject tempLeftBarrier = Instantiate(m_GameManager.ItemLeftBarrier) as GameObject;
			tempLeftBarrier.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempLeftBarrier.SetActiveRecursively(false);
			m_GameManager.ItemLeftBarrierList.Add(tempLeftBarrier);
			
			//右路障生成
			GameObject tempRightBarrier = Instantiate(m_GameManager.ItemRightBarrier) as GameObject;
			tempRightBarrier.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempRightBarrier.SetActiveRecursively(false);
			m_GameManager.ItemRightBarrierList.Add(tempRightBarrier);
			
		}
		
		
		
		int avoidPoolSize = 15;
		for (int j = 0; j < avoidPoolSize; j++)
		{
			//熊猫生成
			GameObject tempPanda = Instantiate(m_GameManager.ItemTeddyPanda) as GameObject;	
			tempPanda.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempPanda.SetActiveRecursively(false);
			m_GameManager.ItemPandaList.Add(tempPanda);
			
			//狗生成
			GameObject tempDog = Instantiate(m_GameManager.ItemDog) as GameObject;
			tempDog.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempDog.SetActiveRecursively(false);
			m_GameManager.ItemDogList.Add(tempDog);
			
			//糖果生成
			GameObject tempCandy = Instantiate(m_GameManager.ItemCandy) as GameObject;
			tempCandy.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempCandy.SetActiveRecursively(false);
			m_GameManager.ItemCandyList.Add(tempCandy);
			
			//鱼生成
			GameObject tempFish = Instantiate(m_GameManager.ItemFish) as GameObject;
			tempFish.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempFish.SetActiveRecursively(false);
			m_GameManager.ItemFishList.Add(tempFish);
			
			//奶奶生成
			GameObject tempGrany = Instantiate(m_GameManager.ItemGrany) as GameObject;
			tempGrany.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempGrany.SetActiveRecursively(false);
			m_GameManager.ItemGranyList.Add(tempGrany);
			
		}
		
		int nursePoolSize = 20;
		for (int j = 0; j < nursePoolSize; j++)
		{
			
			//护士生成
			GameObject tempNurse = Instantiate(m_GameManager.ItemNurse) as GameObject;
			tempNurse.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempNurse.SetActiveRecursively(false);
			m_GameManager.ItemNurseList.Add(tempNurse);
			
		}
		
		int coinPoolSize = 6;
		for (int j = 0; j < coinPoolSize; j++)
		{		
			
			//左向金生成
			GameObject tempLeftGold = Instantiate(m_GameManager.ItemLeftGold) as GameObject;
			tempLeftGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempLeftGold.SetActiveRecursively(false);
			m_GameManager.ItemLeftCoinsList.Add(tempLeftGold);
			
			//右向金生成
			GameObject tempRightGold = Instantiate(m_GameManager.ItemRightGold) as GameObject;
			tempRightGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempRightGold.SetActiveRecursively(false);
			m_GameManager.ItemRightCoinsList.Add(tempRightGold);
			
			//全金生成
			GameObject tempAllGold = Instantiate(m_GameManager.ItemAllGold) as GameObject;
			tempAllGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempAllGold.SetActiveRecursively(false);
			m_GameManager.ItemAllCoinsList.Add(tempAllGold);
			
			//一列金生成
			GameObject tempLineGold = Instantiate(m_GameManager.ItemLineGold) as GameObject;
			tempLineGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempLineGold.SetActiveRecursively(false);
			m_GameManager.ItemLineCoinsList.Add(tempLineGold);
			
			//跳跃金生成
			GameObject tempJumpGold = Instantiate(m_GameManager.ItemJumpGold) as GameObject;
			tempJumpGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempJumpGold.SetActiveRecursively(false);
			m_GameManager.ItemJumpCoinsList.Add(tempJumpGold);
			
			//X金生成
			GameObject tempXGold = Instantiate(m_GameManager.ItemXGold) as GameObject;
			tempXGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempXGold.SetActiveRecursively(false);
			m_GameManager.ItemXCoinsList.Add(tempXGold);
			
			//三列金生成
			GameObject tempThreeLineGold = Instantiate(m_GameManager.ItemThreeLineGold) as GameObject;
			tempThreeLineGold.transform.parent = m_GameManager.AllObjectItemParent.transform;
			tempThreeLineGold.SetActiveRecursively(false);
			m_GameManager.ItemThreeLineCoinsList.Add(tempThreeLineGold);
		
		}
		
        // Runs after RoadInstanceListSave is loaded, which the first SetNextRoad call reads.
        InitRoads();//道路の初期化
    }

    // setting
    public void InitRoads()
    {
        RoadInstanceList = new List<string>();
        // Copying keeps the saved sequence intact while SetNextRoad removes names from the working
        // list.
        RoadInstanceList.AddRange(RoadInstanceListSave);//道路插入構造表

        //  すべての道路のオフセットを2000の位置;
        //今まですべての道路に特効の表示を停止する;
        int instancedRoadsNum = RoadsInstancedList.Count;//生成している道路の数
        for (int i = 0; i < instancedRoadsNum; i++)
        {
            // Y 2000 is the parking spot for idle pieces; CreateRoad and the recycling step in
            // SetNextRoad use the same height.
            RoadsInstancedList[i].transform.position = new Vector3(0f, 2000f, 0f);//すべての道路を2000(Y軸に移動)
			RoadsInstancedList[i].transform.GetComponent<Road>().DestroyAllProp();
            RoadsInstancedList[i].IsUsing = false;//道が使われていないよ
        }

        //  初期位置は0,0,0;
        RoadObjectList = new List<GameObject>();
        // GameObject.Find returns only an active object with this exact name; it becomes the first
        // entry that the next piece attaches to.
        GameObject currentRoad = GameObject.Find("Land_Start_88");//ランドのゲームオブジェクトの取得
        currentRoad.transform.position = Vector3.zero;//テーマランドの初期座標値0.0.0に

        if (!RoadObjectList.Contains(currentRoad))//生成し道路リスト内のランドのゲームオブジェクトを含んでいない場合
        {
            RoadObjectList.Add(currentRoad);//テーマランドのゲームオブジェクトを追加する
        }

        // Enabling the Openthedoor state at full weight and time 0, sampling once and disabling it
        // again poses the door at the animation's first frame without letting it play.
        Animation doorAni = currentRoad.transform.FindChild("DoorOpen").animation;
        doorAni["Openthedoor"].enabled = true;
        doorAni["Openthedoor"].weight = 1;
        doorAni["Openthedoor"].normalizedTime = 0;
        doorAni.Sample();
        doorAni["Openthedoor"].enabled = false;
      currentRoad.GetComponent<Road>().SetProp(-2);
     //现在开始道路,生成下一个道路
     SetNextRoad(0);

    }

    /// <summary>
    /// 下一步生成の道路を设置 
    /// </summary>
    public void SetNextRoad(int type)
    {
        // Taken before RoadObjectList changes, so count - 1 indexes the last placed piece;
        // InitRoads guarantees at least one entry.
        int count =  RoadObjectList.Count;

        //もし構造リストが空の場合には、初期化を利用
        if (RoadInstanceList.Count <= 0)
        {
            // Refilling from the saved copy when the working list is used up makes the sequence
            // loop.
            RoadInstanceList = new List<string>();
            RoadInstanceList.AddRange(RoadInstanceListSave);//構造のリストの再編集
        }

        //前の道路オブジェクトの後ろに出現して、
        //结构のリストの中から最初の道路の名前
		Transform previousRoad = RoadObjectList[count - 1].transform;
        // The XML list must hold at least one name, since index 0 is read even right after a
        // refill.
        string name = RoadInstanceList[0];//名前リストの中から最初の道路の名前を得る
		GameObject nextRoad = null;

        

        //指定した名前属性と状況(IsUsing) 
        //何も使われていない道路を取得する
        RoadSetting nextRoadSetting = RoadsInstancedList.Find(item => item.name.Equals(name) && !item.IsUsing);
		
        // Unity's null test on the component: Find returns null when no idle instance of this name
        // exists.
        if (nextRoadSetting)
        {
            //何も使われていない道路のゲームオブジェクトを得る
            nextRoad = nextRoadSetting.gameObject;
        }
        else
        {
			
            //使われていない道路がない場合は新たな物を作る
            nextRoadSetting = CreateRoad(name);
            nextRoad = nextRoadSetting.gameObject;
            RoadsInstancedList.Add(nextRoadSetting);
        }
        // Marking it before the recycling step below keeps the pool search from handing out this
        // instance again while it is live.
        nextRoad.GetComponent<RoadSetting>().IsUsing = true;//道路を示している、使われるよ
		
		//構造リストの先頭の名前を削除する
        RoadInstanceList.RemoveAt(0);

        //前の道路の下に今生成している道路を繋げ
        nextRoad.transform.parent = previousRoad;

        //接続处は前の道路の下
        Quaternion rotation = new Quaternion();//道路の回転
        Vector3 position = Vector3.zero;

		RoadSetting previousRoadSetting = RoadObjectList[count - 1].GetComponent<RoadSetting>();
		int nextRoadSize = nextRoad.GetComponent<RoadSetting>().RoadSize;//生成された後、道路の大きさ-88の正方形
        // The join offset is the larger of the two sizes; with two 88 pieces the new one sits 88
        // units from the previous one's origin.
        int JoinSize = previousRoadSetting.RoadSize > nextRoadSize ? previousRoadSetting.RoadSize : nextRoadSize;
	

        // Offsets and rotations are in the previous piece's local space because the new piece is
        // its child here, so turns accumulate: after a piece already turned 90 degrees, another
        // Right adds a further 90.
        switch (previousRoadSetting.thisRoadDirection)
        {
			
			//生成の道路を前の道路に接続する
            //向前-生成した道路に接続
            //y軸は0
            //z軸の切片+結合サイズ
            //前方向の場合は、回転値が0だ
            case RoadDirection.Forward:
                position = new Vector3(0f, 0f, JoinSize);               
                rotation.eulerAngles = Vector3.zero;
                break;
			
			//向左-左に生成した道路に接続
			//x軸の切片-結合サイズ
			//y軸は0
			//左回転は270だ
            case RoadDirection.Left:
                position = new Vector3(-JoinSize, 0f, 0f);
                rotation.eulerAngles = new Vector3(0f,270f,0f);
                break;

			//向右-生成した道路を右に接続
			//x軸の切片+結合サイズ
			//y軸は0,
			//右回転は90だ
            case RoadDirection.Right:
                position = new Vector3(JoinSize, 0f, 0f);                
                rotation.eulerAngles = new Vector3(0f,90f,0f);
                break;
        }
		
        //决定生成の坐标と旋转值
        nextRoad.transform.localPosition = position;
        nextRoad.transform.localRotation = rotation;

        // Setting parent to null keeps the computed world position and rotation, so the piece no
        // longer follows the previous one when that one is parked.
        nextRoad.transform.parent = null;//生成した道路を親子関係を解く

        //生成した道路を追加する道路リスト
        RoadObjectList.Add(nextRoad);

        // The caller's type argument is handed to Road.SetProp on the new piece.
        nextRoad.GetComponent<Road>().SetProp(type);//生成の道の特有的な表示を設置

		// Keeps at most three pieces live: the oldest is parked at y 2000, stripped of props,
		// marked idle and dropped from the list, and AdunionIns.Instance.ShowBannerAdCs(7) is
		// called after each such recycle.
		count = RoadObjectList.Count;
		//アレイ中绝えず制御する道路の数量
		if (count > 3)
		{
			//道路リストの最初の道路の座標をフィールド外のX0,Y2000, Z0
			RoadObjectList[0].transform.position = new Vector3(0f, 2000f, 0f);
			//道路内の特有的な表示を消す
			RoadObjectList[0].GetComponent<Road>().DestroyAllProp();
			//道路が使われていないことを記録する
			RoadObjectList[0].GetComponent<RoadSetting>().IsUsing = false;
			//道路リストから削除する

			RoadObjectList.RemoveAt(0);
			//广告的表示
			AdunionIns.Instance.ShowBannerAdCs(7);
		}
    }
	
    	/// <summary>
    	/// 生成した道路を作る
   	 /// </summary>
    	private RoadSetting CreateRoad(string name)
    	{
        	// Throws KeyNotFoundException when the name has no template in RoadsDic.
        	GameObject o = Instantiate(RoadsDic[name].gameObject) as GameObject;
        	// The template must have a child named Parent, which receives a CombineChildren
        	// component.
        	o.transform.FindChild("Parent").gameObject.AddComponent<CombineChildren>();
        	// Renaming drops the (Clone) suffix Instantiate adds, so the name test in
        	// SetNextRoad's pool search matches this instance.
        	o.name = name;
        	o.transform.position = new Vector3(0f, 2000f, 0f);
        	return o.GetComponent<RoadSetting>();
    	}
	
    	/// <summary>
    	///  XMLファイルから道路のデータを取得し
    	/// </summary>
    	private List<string> GetRoadData(string xml)
    	{
        	List<string> result = new List<string>();
        	TextAsset xmlFile = (TextAsset)Resources.Load("XML/" + xml, typeof(TextAsset));

        	XmlDocument doc = new XmlDocument();
        	// With no resolver, external entities and DTDs referenced by the document are not
        	// fetched.
        	doc.XmlResolver = null;
        	doc.LoadXml(xmlFile.text);

        	// Each child element of the root adds its name attribute in document order, so every
        	// child must carry that attribute.
        	foreach (XmlElement xe in doc.DocumentElement)
        	{
            	result.Add(xe.Attributes["name"].Value);
        	}

        	return result;
    	}
}
