/*
 * Loads the prop table from an XML resource, keeps each prop's level in PlayerPrefs under
 * GameManager.PropKey, and pushes prices and progress to the GUI. Indices 0 to 3 are upgradable
 * props with levels 0 to 5. Indices 4 to 7 are props bought once. Start must load the config and
 * find GameManager before PropInfoInit, because PropInfoInit reads both.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class PropManager : MonoBehaviour {
    public GameGUIManager m_GUIManager;
    private GameManager m_GameManager;
    public List<Prop> GamePropConfig;

	// Use this for initialization
	void Start () {
        GamePropConfig = GetPropsConfig("PropsConfig");
        m_GameManager = Camera.mainCamera.GetComponent<GameManager>();
        PropInfoInit();
	}
	
	public void PropInfoInit()
	{
		// Each level is the first element of its stored int array. A level below 5 shows
		// Price[level] and a bar of 0.2 per level; for example, level 3 shows Price[3] and 0.6.
		// Level 5 shows "MAX".
		for(int i=0; i<4; i++){
		
			int allLevel  = 0;
			int price = 0;
			if( PlayerPrefs.HasKey( m_GameManager.PropKey[ i ])){
				allLevel = PlayerPrefsX.GetIntArray( m_GameManager.PropKey[i] )[0];
                if (allLevel < 5)
                {
                    price = GamePropConfig[i].Price[allLevel];
                }
			}else{
				price = GamePropConfig[i].Price[0];
			}
            if (allLevel < 5)
            {
                m_GUIManager.SetNormalPropStatus(i, 0.2f*allLevel, price.ToString(), allLevel == 0 ? false : true, GamePropConfig);
            }
            else
            {
                m_GUIManager.SetNormalPropStatus(i, 0.2f * allLevel, "MAX", allLevel == 0 ? false : true, GamePropConfig);
            }
		}
		for(int i=4;i<=7;i++)
        {
			m_GUIManager.SetPlayerPropStatus(i, GamePropConfig);
		}
	}
	public void BuyNormalPropsAction(int propID)
	{
        bool result = false;
        int level = 0;
        bool isFirst = false;
        int price = 0;
        int coinTotal = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PlayerCoinKey))
        {
            coinTotal = m_GameManager.GetPlayerTotalCoin();
        }
        // This first check compares the coins against the level-0 price before the stored level is
        // read. With fewer coins than that, nothing is written.
        price = GamePropConfig[propID].Price[level];
        if (coinTotal < price) return;
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propID]))
        {
            level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propID])[0];
            // The bound of 4 keeps Price[level] in range. At level 5, result stays false and the
            // level is written back unchanged.
            if (level <= 4)
            {
                price = GamePropConfig[propID].Price[level];
                if (coinTotal >= price)
                {
                    level++;
                    result = true;
                }
            }
        }else{
			price = GamePropConfig[propID].Price[level];
			isFirst = true;
			result = true;
            level = 1;
		}
        
        // The level is saved before any charge. For example, with a stored level of 2, Price[2] =
        // 300 and 500 coins, the level becomes 3 and the coins drop to 200.
        PlayerPrefsX.SetIntArray(m_GameManager.PropKey[propID], new int[] { level });
        if (result && coinTotal >= price) {
			coinTotal -= price;
			
			m_GameManager.SetPlayerTotalCoin( coinTotal );
			m_GUIManager.CoinTextShow( coinTotal );
		}
		

        // The next price shown is Price[level]. isFirst is true only when the key did not exist
        // before this purchase.
        if (level < 5)
        {
            price = GamePropConfig[propID].Price[level];
            m_GUIManager.SetNormalPropStatus(propID, 0.2f * level, price.ToString(), isFirst, GamePropConfig);
        }
        else 
        {
            m_GUIManager.SetNormalPropStatus(propID, 0.2f * level, "MAX", isFirst, GamePropConfig);
        }
	}
	public void BuyPlayerPropsAction(int propID)
	{
		int coinTotal = 0;
		if( PlayerPrefs.HasKey( m_GameManager.PlayerCoinKey ) ){
			coinTotal = m_GameManager.GetPlayerTotalCoin();
		}
		int price = GamePropConfig[ propID ].Price[ 0 ];
		// A player prop can be bought only if it has no key yet; buying it stores level 1 and
		// charges Price[0].
		if( !PlayerPrefs.HasKey( m_GameManager.PropKey[propID] ) && coinTotal >= price ){
			coinTotal -= price;
			PlayerPrefsX.SetIntArray( m_GameManager.PropKey[propID], new int[]{1} );
			m_GameManager.SetPlayerTotalCoin(coinTotal);
			m_GUIManager.CoinTextShow( coinTotal );
			m_GUIManager.SetPlayerPropStatus(propID, GamePropConfig);
		}
	}
	List<Prop> GetPropsConfig(string xml)
	{
        List<Prop> ret = new List<Prop>();
        // The resource comes from Resources/XML/<name>. Each child of the root element becomes one
        // Prop, and the element order sets the prop index used everywhere else.
        TextAsset xmlcontent = (TextAsset)Resources.Load("XML/"+xml, typeof(TextAsset));
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops the XML parser from fetching external resources.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlcontent.text);
         foreach (XmlElement node in xmlDoc.DocumentElement)
          {
             Prop tempProp = new Prop();
             tempProp.Name = node.Attributes["name"].Value;

             // The time and price attributes must each hold at least five '|'-separated integers;
             // fewer entries, or a non-numeric one, throws.
             string[] timeItem = node.Attributes["time"].Value.Split('|');
             tempProp.Time = new int[5];
             for (int j = 0; j < 5; j++) {
                 tempProp.Time[j] = int.Parse(timeItem[j]);
             }
             string[] priceItem = node.Attributes["price"].Value.Split('|');
             tempProp.Price = new int[5];
             for (int j = 0; j < 5; j++)
             {
                 tempProp.Price[j] = int.Parse(priceItem[j]);
             }
             
             tempProp.Info = new string[2];
             tempProp.Info[0] = node.Attributes["info0"].Value;
             tempProp.Info[1] = node.Attributes["info1"].Value;
             ret.Add(tempProp);
          }
          return ret;
	}
	public int GetPropTime(PropType type)
	{
		
		// The PropType value doubles as the config and key index. A stored level from 1 to 5
		// returns Time[level - 1], so level 3 reads Time[2]. A prop that was never bought returns
		// 0.
		int propid = (int)type;
		int time = 0;
        if (PlayerPrefs.HasKey(m_GameManager.PropKey[propid]))
        {
            
            int level = PlayerPrefsX.GetIntArray(m_GameManager.PropKey[propid])[0];
            time = GamePropConfig[propid].Time[level - 1];
        }
		return time ;
	}
}
