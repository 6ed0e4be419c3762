/*
 * Keeps a local cache of building data in PlayerPrefs: it seeds default values, sends building
 * query and upgrade requests to the game server, and copies the server's replies into the same
 * keys. InitBuildingsData, called through init, should run before anything reads these keys,
 * because it is what creates each key group when that group's state key is absent. Each Send
 * method fills one request struct, serializes it through NetCtrlGS and hands it to
 * GameController.send_net_msg; the matching reply later reaches default_msg_handler under the same
 * message id. The handler checks record counts against the buffer length, decodes fixed-size
 * records and overwrites the cached values. State keys start at -1 and then take the State value
 * from each reply, so a reader can tell the untouched default from a received answer. next_logic
 * logs and clears the now_reason code.
 */
using System;
using UnityEngine;
using NetCtrlGS = NetCtrlBase.NetCtrlGS;
using NetCtrl = NetCtrlBase.NetCtrl;

namespace GameCtrl
{
    /// <summary>
    ///  建築功能
    /// </summary>
    public class BuildingsS : SceenBase
    {
        /// <summary>
        /// Seeds eight key groups: tree, producer, training, stock, tree upgrade, production
        /// upgrade, all-buildings query and single-building query. Each group is guarded by HasKey
        /// on its own state key, so it is written only once per PlayerPrefs store and a later call
        /// never overwrites server data. Deleting just one state key makes that whole group fall
        /// back to defaults on the next call, while the other groups stay as they are.
        /// </summary>
        public void InitBuildingsData()
        {
			// 魔法樹----------
			if (!PlayerPrefs.HasKey("MyTreeState"))
			{
				// -1 is the default "no reply yet" value; the tree query case of
				// default_msg_handler later stores the server's State here, and only State 1 makes
				// it copy the rest of the reply.
				PlayerPrefs.SetInt("MyTreeState", -1);
				PlayerPrefs.SetInt("MyTreeLv", 1);
				PlayerPrefs.SetInt("MyTreeStyle", 1);
				PlayerPrefs.SetInt("MyTreeCxCell", 1);
				PlayerPrefs.SetInt("MyTreeCyCell", 1);
				PlayerPrefs.SetInt("MyTreeUGCoins", 0);
				PlayerPrefs.SetInt("MyTreeUGSupplies", 0);
                PlayerPrefs.SetInt("MyTreeUGTime", 10);
                // The item count is written first and then read back with GetInt to size the
                // arrays below, so changing this single 4 changes the length of every tree array
                // together.
                PlayerPrefs.SetInt("MyTreeItems", 4);

				// Placeholder names "aaa1" to "aaa4", one per item; the tree reply later replaces
				// them by position.
				string[] _myTreeName = new string[PlayerPrefs.GetInt("MyTreeItems")];
				int i;
				for (i = 0;i < _myTreeName.Length; i++)
				{
					_myTreeName[i] = "aaa" + (i+1);
				}
				// A failed save is only logged, and only in debug builds; setup carries on, and
				// because the state key is already set the group will not be seeded again on a
				// later call.
				if (!PlayerPrefsX.SetStringArray("MyTreeItemName", _myTreeName))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save names");
				}

				// A single ID array holding 1, 2, 3, 4 is saved under the ID key and then reused
				// for the fruits, supplies and times keys, so all four numeric tree arrays start
				// equal in length with the same values.
				int[] _myTreeID = new int[PlayerPrefs.GetInt("MyTreeItems")];
				for (i = 0;i < _myTreeID.Length; i++)
				{
					_myTreeID[i] = i+1;
				}
				if (!PlayerPrefsX.SetIntArray("MyTreeItemID", _myTreeID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save ID");
				}

				if (!PlayerPrefsX.SetIntArray("MyTreeItemProducedFruits", _myTreeID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save ProducedFruits");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyTreeItemNeedSupplies", _myTreeID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeedSupplies");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyTreeItemNeedTimes", _myTreeID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
				}
			}

			// 生產設備----------
			if (!PlayerPrefs.HasKey("MyProducerState"))
			{
				// Same pattern as the tree group: state -1, level and style 1, a 1-by-1 cell size,
				// zero upgrade coins and supplies, and an upgrade time of 10.
				PlayerPrefs.SetInt("MyProducerState", -1);
				PlayerPrefs.SetInt("MyProducerLv", 1);
				PlayerPrefs.SetInt("MyProducerStyle", 1);
				PlayerPrefs.SetInt("MyProducerCxCell", 1);
				PlayerPrefs.SetInt("MyProducerCyCell", 1);
				PlayerPrefs.SetInt("MyProducerUGCoins", 0);
				PlayerPrefs.SetInt("MyProducerUGSupplies", 0);
                PlayerPrefs.SetInt("MyProducerUGTime", 10);
                // Four placeholder producer items; as with the tree, this stored count sizes every
                // producer array seeded below.
                PlayerPrefs.SetInt("MyProducerItems", 4);
				
				string[] _myProducerName = new string[PlayerPrefs.GetInt("MyProducerItems")];
				int i;
				for (i = 0;i < _myProducerName.Length; i++)
				{
					_myProducerName[i] = "bbb" + (i+1);
				}
				if (!PlayerPrefsX.SetStringArray("MyProducerItemName", _myProducerName))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save names");
				}
				
				// The ID array 1 to 4 also seeds the Supplies, NeededCoins and NeedTimes keys, so
				// the four numeric producer arrays all start with the same values.
				int[] _myProducerID = new int[PlayerPrefs.GetInt("MyProducerItems")];
				for (i = 0;i < _myProducerID.Length; i++)
				{
					_myProducerID[i] = i+1;
				}
				if (!PlayerPrefsX.SetIntArray("MyProducerItemID", _myProducerID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save ID");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyProducerItemSupplies", _myProducerID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save Supplies");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyProducerItemNeededCoins", _myProducerID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeededCoins");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyProducerItemNeedTimes", _myProducerID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
				}
			}

			// 訓練設備----------
			if (!PlayerPrefs.HasKey("MyTrainingState"))
            {
				PlayerPrefs.SetInt("MyTrainingState", -1);
				PlayerPrefs.SetInt("MyTrainingLv", 1);
				PlayerPrefs.SetInt("MyTrainingStyle", 1);
				PlayerPrefs.SetInt("MyTrainingCxCell", 1);
				PlayerPrefs.SetInt("MyTrainingCyCell", 1);
				// Training also caches a soldier cap, defaulting to 0, and unlike the tree and
				// producer groups it starts its upgrade supplies at 10 rather than 0.
				PlayerPrefs.SetInt("MyTrainingMaxSoliders", 0);
				PlayerPrefs.SetInt("MyTrainingUGCoins", 0);
				PlayerPrefs.SetInt("MyTrainingUGSupplies", 10);
                PlayerPrefs.SetInt("MyTrainingUGTime", 10);
                PlayerPrefs.SetInt("MyTrainingItems", 4);

				string[] _myTrainingName = new string[PlayerPrefs.GetInt("MyTrainingItems")];
				int i;
				for (i = 0;i < _myTrainingName.Length; i++)
				{
					_myTrainingName[i] = "bbb" + (i+1);
				}
				if (!PlayerPrefsX.SetStringArray("MyTrainingItemName", _myTrainingName))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save names");
				}
				
				// One ID array 1 to 4 seeds the ID key and the four numeric training arrays that
				// follow, all of the same length.
				int[] _myTrainingID = new int[PlayerPrefs.GetInt("MyTrainingItems")];
				for (i = 0;i < _myTrainingID.Length; i++)
				{
					_myTrainingID[i] = i+1;
				}
				if (!PlayerPrefsX.SetIntArray("MyTrainingItemID", _myTrainingID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save ID");
				}

				if (!PlayerPrefsX.SetIntArray("MyTrainingItemProducedSoliders", _myTrainingID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save ProducedSoliders");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeededCoins", _myTrainingID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeededCoins");
				}

				if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeededSupplies", _myTrainingID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeededSupplies");
				}
				
				if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeedTimes", _myTrainingID))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
				}
			}
			
			// 倉庫設備----------
			if (!PlayerPrefs.HasKey("MyStockState"))
			{
				// The stock building is cached as single scalar keys with no arrays, matching a
				// reply that carries exactly one Name and UniID.
				PlayerPrefs.SetInt("MyStockState", -1);
				PlayerPrefs.SetInt("MyStockLv", 1);
				PlayerPrefs.SetInt("MyStockStyle", 1);
				PlayerPrefs.SetInt("MyStockCxCell", 1);
				PlayerPrefs.SetInt("MyStockCyCell", 1);
				PlayerPrefs.SetInt("MyStockMaxStocks", 0);
				PlayerPrefs.SetInt("MyStockUGCoins", 0);
				PlayerPrefs.SetInt("MyStockUGSupplies", 0);
				PlayerPrefs.SetInt("MyStockUGIrons", 0);
				PlayerPrefs.SetInt("MyStockUGTime", 10);
				PlayerPrefs.SetString("MyStockName", "StockName");
				PlayerPrefs.SetInt("MyStockID", 1);
			}

			// 魔法樹升級----------
			if (!PlayerPrefs.HasKey("MyTreeUPGState"))
			{
                // The tree upgrade group also creates MyCurCoins and MyCurSupplies; both upgrade
                // replies write into these two shared keys on success.
                PlayerPrefs.SetInt("MyTreeUPGState", -1);
                PlayerPrefs.SetInt("MyCurCoins", 0);
                PlayerPrefs.SetInt("MyCurSupplies", 0);
            }

			// 生產設備升級----------
			if (!PlayerPrefs.HasKey("MyProductionUPGState"))
			{
                // The production upgrade group owns only its state key and relies on the tree
                // upgrade group for the coin and supply keys.
                PlayerPrefs.SetInt("MyProductionUPGState", -1);
			}
						
			// 查詢我的所有設備資訊----------
			if (!PlayerPrefs.HasKey("MyQueryAllBuildInfoState"))
			{
                // Default totals are zero, but MyAllBuildings is set to 4, and that value sizes
                // the eleven parallel arrays seeded below.
                PlayerPrefs.SetInt("MyQueryAllBuildInfoState", -1);
                PlayerPrefs.SetInt("MyPLUniID", 0);
                PlayerPrefs.SetInt("MyQueryFmBuildingNo", 0);
                PlayerPrefs.SetInt("MyQueryBuildings", 0);
                PlayerPrefs.SetInt("MyAllBuildings", 4);

				// Index i of each of the eleven arrays describes the same building, so they must
				// stay parallel; here all of them are saved from this one array holding 1 to 4.
				int[] _BuildType = new int[PlayerPrefs.GetInt("MyAllBuildings")];
				int i;
				for (i = 0;i < _BuildType.Length; i++)
				{
					_BuildType[i] = i+1;
				}
				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildType", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save BuildType");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingUniID", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save UniID");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingCellPosX", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save CellPosX");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingCellPosY", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save CellPosY");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingcxCell", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save cxCell");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingcyCell", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save cyCell");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildState", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save BuildState");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingLevel", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save Level");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildDirection", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save BuildDirection");
				}

				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingTime2Built", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save Time2Built");
				}
			
				if (!PlayerPrefsX.SetIntArray("MyQueryBuildingTime2Producted", _BuildType))
				{
					if (Debug.isDebugBuild) Debug.Log("Can't save Time2Producted");
				}
			}

			// 查詢單一設備資訊----------
			if (!PlayerPrefs.HasKey("MyQuerySingleBuildInfoState"))
			{
                // The single-building cache is one set of scalar keys set to zero; each
                // single-building reply overwrites all of them at once.
                PlayerPrefs.SetInt("MyQuerySingleBuildInfoState", -1);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoPLUniID", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoUniID", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoCellPosX", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoCellPosY", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoBuildState", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoLevel", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoBuildDirection", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoTime2Built", 0);
				PlayerPrefs.SetInt("MyQuerySingleBuildInfoTime2Producted", 0);
			}
		}
		
		//--------------------------------------
		/// <summary>
		/// 功能初始化
		/// </summary>
		/// <returns></returns>
		public int init()
		{
			// Only seeds defaults; the return value is always 0.
			InitBuildingsData();

			return 0;
		}
		
		/// <summary>
		/// 有訊息來的進入點
		/// </summary>
		/// <param name="pdata"></param>
		/// <returns></returns>
		public int default_msg_handler(int msg_id, UInt32 data_len, Byte[] pdata)
		{
			// _index and _membass are shared scratch variables used by the cases below; any msg_id
			// without a case falls through untouched, and the method returns 0 whatever happens.
			int _index = 0;
			int _membass = 0;
			int _MyAllBuildings = 0;
			
			switch(msg_id)
			{
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_ALL_BUILDING_INFO: //查詢所有建築設施
				{
					// As this case reads it, the reply is a 12-byte header followed by nBuildings
					// records of 44 bytes each; the header is decoded from the start of pdata.
					NetCtrlBase.GS_LB_QUERY_ALL_BUILDING_INFO_R RData = NetCtrlGS.GS_LB_QUERY_ALL_BUILDING_INFO_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_ALL_BUILDING_INFO-PLUniID:" + RData.PLUniID 
					                                  +" ,FmBuildingNo: " + RData.FmBuildingNo  
					                                  +" ,nBuildings:" + RData.nBuildings);

					// Rejects the reply before any key is written. Example: a 100-byte buffer
					// allows (100-12)/44 = 2 records, so nBuildings 3 is refused; for a buffer
					// shorter than the header, integer division truncates toward zero, so -12/44
					// is 0 and only nBuildings 0 passes. The last test keeps FmBuildingNo +
					// nBuildings from passing int.MaxValue and wrapping negative.
					if (RData.FmBuildingNo < 0 || RData.nBuildings < 0
					    || RData.nBuildings > (pdata.Length - 12) / 44
					    || RData.FmBuildingNo > int.MaxValue - RData.nBuildings)
					{
						if (Debug.isDebugBuild) Debug.Log("**Building list Fail!!");
						break;
					}
					
					// The state becomes 1 only after the reply has passed validation, unlike the
					// other query cases, which store whatever State the server sends.
					PlayerPrefs.SetInt("MyQueryAllBuildInfoState", 1);
					PlayerPrefs.SetInt( "MyPLUniID", (int)RData.PLUniID);
					PlayerPrefs.SetInt("MyQueryFmBuildingNo", RData.FmBuildingNo);
					PlayerPrefs.SetInt("MyQueryBuildings", RData.nBuildings);

					// FmBuildingNo is the first slot this reply fills, so one reply may cover only
					// part of the list. Example: FmBuildingNo 3 and nBuildings 2 give a total of
					// 5; slots 3 and 4 are written, and slots 0 to 2 keep whatever earlier replies
					// stored.
					_MyAllBuildings = RData.FmBuildingNo + RData.nBuildings;
					PlayerPrefs.SetInt("MyAllBuildings", _MyAllBuildings);
					if (Debug.isDebugBuild) Debug.Log("MyAllBuildings :" + _MyAllBuildings);

					// With a total of zero no array is read or written, so the arrays keep their
					// previous contents even though MyAllBuildings is now 0.
					if (_MyAllBuildings == 0)
						break;

					// The current cached arrays are loaded so that slots outside this reply's
					// range survive the save below.
					int[] _BuildType = PlayerPrefsX.GetIntArray("MyQueryBuildingBuildType");
					int[] _UniID = PlayerPrefsX.GetIntArray("MyQueryBuildingUniID");
					int[] _CellPosX = PlayerPrefsX.GetIntArray("MyQueryBuildingCellPosX");
					int[] _CellPosY = PlayerPrefsX.GetIntArray("MyQueryBuildingCellPosY");
					int[] _cxCell = PlayerPrefsX.GetIntArray("MyQueryBuildingcxCell");
					int[] _cyCell = PlayerPrefsX.GetIntArray("MyQueryBuildingcyCell");
					int[] _BuildState = PlayerPrefsX.GetIntArray("MyQueryBuildingBuildState");
					int[] _Level = PlayerPrefsX.GetIntArray("MyQueryBuildingLevel");
					int[] _BuildDirection = PlayerPrefsX.GetIntArray("MyQueryBuildingBuildDirection");
					int[] _Time2Built = PlayerPrefsX.GetIntArray("MyQueryBuildingTime2Built");
					int[] _Time2Producted = PlayerPrefsX.GetIntArray("MyQueryBuildingTime2Producted");

					// EnsureLength only grows an array, so after a reply that lowers the total,
					// the arrays can be longer than MyAllBuildings; the stored count, not the
					// array length, tells how many slots are current.
					_BuildType = EnsureLength(_BuildType, _MyAllBuildings);
					_UniID = EnsureLength(_UniID, _MyAllBuildings);
					_CellPosX = EnsureLength(_CellPosX, _MyAllBuildings);
					_CellPosY = EnsureLength(_CellPosY, _MyAllBuildings);
					_cxCell = EnsureLength(_cxCell, _MyAllBuildings);
					_cyCell = EnsureLength(_cyCell, _MyAllBuildings);
					_BuildState = EnsureLength(_BuildState, _MyAllBuildings);
					_Level = EnsureLength(_Level, _MyAllBuildings);
					_BuildDirection = EnsureLength(_BuildDirection, _MyAllBuildings);
					_Time2Built = EnsureLength(_Time2Built, _MyAllBuildings);
					_Time2Producted = EnsureLength(_Time2Producted, _MyAllBuildings);

					// _index counts the records in this reply, and _membass shifts them into the
					// cached arrays; validation ensures _index + _membass stays below the total,
					// which EnsureLength has made no larger than each array's length.
					for (_index = 0, _membass = RData.FmBuildingNo; 
					     _index < RData.nBuildings; _index+=1)
					{
						// Record i begins at byte 12 + i*44. Example: the third record (i = 2)
						// covers bytes 100 to 143. The earlier count check guarantees 12 +
						// nBuildings*44 does not exceed pdata.Length.
						NetCtrlBase.BUILD_INFO _build_info = NetCtrlGS.BUILD_INFO2Struct(NetCtrl.GetMoveBufferData(pdata, (12+(_index*44)), 44));
						if (Debug.isDebugBuild) Debug.Log("build_info" + "-x:" + _index + " ,UniID:" + _build_info.UniID +" ,BuildDirection:" + _build_info.BuildDirection +" ,BuildState: " + _build_info.BuildState +" ,BuildType:" + _build_info.BuildType +" ,CellPosX:" + _build_info.CellPosX +" ,CellPosY:" + _build_info.CellPosY
						                                  +" ,cxCell:" + _build_info.cxCell +" ,cyCell:" + _build_info.cyCell +" ,Level:" + _build_info.Level +" ,Time2Built:" + _build_info.Time2Built
						                                  +" ,Time2Producted:" + _build_info.Time2Producted);

						// BuildType, UniID, BuildState and BuildDirection are cast to int because
						// PlayerPrefsX stores int arrays; the remaining fields are assigned
						// directly.
						_BuildType[_index + _membass] = (int)_build_info.BuildType;
						_UniID[_index + _membass] = (int)_build_info.UniID;
						_CellPosX[_index + _membass] = _build_info.CellPosX;
						_CellPosY[_index + _membass] = _build_info.CellPosY;
						_cxCell[_index + _membass] = _build_info.cxCell;
						_cyCell[_index + _membass] = _build_info.cyCell;
						_BuildState[_index + _membass] = (int)_build_info.BuildState;
						_Level[_index + _membass] = _build_info.Level;
						_BuildDirection[_index + _membass] = (int)_build_info.BuildDirection;
						_Time2Built[_index + _membass] = _build_info.Time2Built;
						_Time2Producted[_index + _membass] = _build_info.Time2Producted;
					}

					// All eleven arrays are saved one after another, and a failed save neither
					// stops the others nor undoes them.
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildType", _BuildType))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save BuildType");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingUniID", _UniID))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save UniID");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingCellPosX", _CellPosX))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save CellPosX");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingCellPosY", _CellPosY))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save CellPosY");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingcxCell", _cxCell))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save cxCell");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingcyCell", _cyCell))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save cyCell");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildState", _BuildState))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save BuildState");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingLevel", _Level))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save Level");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingBuildDirection", _BuildDirection))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save BuildDirection");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingTime2Built", _Time2Built))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save Time2Built");
					}
					if (!PlayerPrefsX.SetIntArray("MyQueryBuildingTime2Producted", _Time2Producted))
					{
						if (Debug.isDebugBuild) Debug.Log("Can't save Time2Producted");
					}
				}
					break;

				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_SINGLE_BUILDING_INFO: //查詢個別建築設施
				{
					// This reply has no record list, so it is decoded whole with no length check,
					// and every field, State included, goes straight into the single-building
					// keys.
					NetCtrlBase.GS_LB_QUERY_SINGLE_BUILDING_INFO_R RData = NetCtrlGS.GS_LB_QUERY_SINGLE_BUILDING_INFO_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_SINGLE_BUILDING_INFO");
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoState", RData.State);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoPLUniID", (int)RData.PLUniID);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoUniID", (int)RData.UniID);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoCellPosX", RData.CellPosX);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoCellPosY", RData.CellPosY);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoBuildState", (int)RData.BuildState);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoLevel", RData.Level);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoBuildDirection", (int)RData.BuildDirection);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoTime2Built", RData.Time2Built);
					PlayerPrefs.SetInt("MyQuerySingleBuildInfoTime2Producted",RData.Time2Producted);
				}
					break;
				
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_MAGIC_TREE: //查詢魔法樹
				{
					// The tree reply as read here has a 28-byte header followed by nItems records
					// of 48 bytes each.
					NetCtrlBase.GS_LB_QUERY_BUILDING_MAGIC_TREE_R RData = NetCtrlGS.GS_LB_QUERY_BUILDING_MAGIC_TREE_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_MAGIC_TREE -state:" + RData.State 
					                                  + " x:" + RData.cxCell 
					                                  +" ,y:" + RData.cyCell 
					                                  +" ,nUpGradeCoins:" + RData.nUpGradeCoins 
					                                  +" ,nUpGradeSupplies:" + RData.nUpGradeSupplies 
					                                  +" ,nUpGradeTime:" + RData.nUpGradeTime);

					// The state is stored before the check below, so if the check fails,
					// MyTreeState still holds the server's State while the other tree keys keep
					// their previous values.
					PlayerPrefs.SetInt("MyTreeState", RData.State);
					// Accepts only State 1 and an item count that fits the buffer. Example: a
					// 220-byte reply allows (220-28)/48 = 4 items.
					if (RData.State == 1 && RData.nItems >= 0 && RData.nItems <= (pdata.Length - 28) / 48)
					{
						PlayerPrefs.SetInt("MyTreeCxCell", RData.cxCell);
						PlayerPrefs.SetInt("MyTreeCyCell", RData.cyCell);
						PlayerPrefs.SetInt("MyTreeUGCoins", RData.nUpGradeCoins);
						PlayerPrefs.SetInt("MyTreeUGSupplies", RData.nUpGradeSupplies);
						PlayerPrefs.SetInt("MyTreeUGTime", RData.nUpGradeTime);
						PlayerPrefs.SetInt("MyTreeItems", RData.nItems);
						
						string[] _myTreeName = PlayerPrefsX.GetStringArray("MyTreeItemName");
						int[] _myTreeID = PlayerPrefsX.GetIntArray("MyTreeItemID");
						int[] _myTreeProducedFruits = PlayerPrefsX.GetIntArray("MyTreeItemProducedFruits");					
						int[] _myTreeNeedSupplies = PlayerPrefsX.GetIntArray("MyTreeItemNeedSupplies");	
						int[] _myTreeNeedTimes = PlayerPrefsX.GetIntArray("MyTreeItemNeedTimes");	
						// The arrays are grown but never shrunk. If nItems drops from 4 to 2, the
						// arrays stay 4 long with the old entries at indexes 2 and 3, and
						// MyTreeItems gives the current count.
						_myTreeName = EnsureLength(_myTreeName, RData.nItems);
						_myTreeID = EnsureLength(_myTreeID, RData.nItems);
						_myTreeProducedFruits = EnsureLength(_myTreeProducedFruits, RData.nItems);
						_myTreeNeedSupplies = EnsureLength(_myTreeNeedSupplies, RData.nItems);
						_myTreeNeedTimes = EnsureLength(_myTreeNeedTimes, RData.nItems);
						// Items are written from index 0 each time, so every tree reply replaces
						// the list from the front, unlike the all-buildings case, which writes at
						// an offset.
						for (_index = 0; _index < RData.nItems; _index+=1)
						{
							// Item i begins at byte 28 + i*48; for example, i = 3 covers bytes 172
							// to 219, which is the last full item in a 220-byte reply.
							NetCtrlBase.BUILDING_MAGIC_TREE_INFO _build_info = NetCtrlGS.BUILDING_MAGIC_TREE_INFO2Struct(NetCtrl.GetMoveBufferData(pdata, (28+(_index*48)), 48));
							if (Debug.isDebugBuild) Debug.Log("item:" + _index +" ,Name:" + _build_info.Name +" ,UniID:" + _build_info.UniID
							                                  + " ,nProducedFruits:" + _build_info.nProducedFruits 
							                                  +" ,nNeededSupplies:" + _build_info.nNeededSupplies 
							                                  +" ,nNeededTimes:" + _build_info.nNeededTimes);
							
							_myTreeName[_index] = _build_info.Name;
							_myTreeID[_index] = (int)_build_info.UniID;
							_myTreeProducedFruits[_index] = _build_info.nProducedFruits;
							_myTreeNeedSupplies[_index] = _build_info.nNeededSupplies;
							_myTreeNeedTimes[_index] = _build_info.nNeededTimes;
						}

						// Each of the five arrays is saved on its own; a failure is logged in
						// debug builds and the rest are still saved.
						if (!PlayerPrefsX.SetStringArray("MyTreeItemName", _myTreeName))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save names");
						}
						if (!PlayerPrefsX.SetIntArray("MyTreeItemID", _myTreeID))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save ID");
						}
						if (!PlayerPrefsX.SetIntArray("MyTreeItemProducedFruits", _myTreeProducedFruits))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save ProducedFruits");
						}
						if (!PlayerPrefsX.SetIntArray("MyTreeItemNeedSupplies", _myTreeNeedSupplies))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeedSupplies");
						}
						if (!PlayerPrefsX.SetIntArray("MyTreeItemNeedTimes", _myTreeNeedTimes))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
						}
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Tree Fail!!");
					}
				}
					break;
				
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_PRODUCER: //查詢生產設備
				{
					// The producer reply uses the same layout as the tree reply: a 28-byte header
					// followed by 48-byte items.
					NetCtrlBase.GS_LB_QUERY_BUILDING_PRODUCER_R RData = NetCtrlGS.GS_LB_QUERY_BUILDING_PRODUCER_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_PRODUCER -state:" + RData.State 
					                                  + " x:" + RData.cxCell 
					                                  +" ,y:" + RData.cyCell 
					                                  +" ,nUpGradeCoins:" + RData.nUpGradeCoins 
					                                  +" ,nUpGradeSupplies:" + RData.nUpGradeSupplies 
					                                  +" ,nUpGradeTime:" + RData.nUpGradeTime
					                                  + " ,MyProducerItems:" + RData.nItems);
		
					// As with the tree, the state is stored before validation, so a failed check
					// leaves the state updated and the other producer keys unchanged.
					PlayerPrefs.SetInt("MyProducerState", RData.State);
					// Same acceptance rule as the tree: a 124-byte reply allows (124-28)/48 = 2
					// items.
					if (RData.State == 1 && RData.nItems >= 0 && RData.nItems <= (pdata.Length - 28) / 48)
					{
						PlayerPrefs.SetInt("MyProducerCxCell", RData.cxCell);
						PlayerPrefs.SetInt("MyProducerCyCell", RData.cyCell);
						PlayerPrefs.SetInt("MyProducerUGCoins", RData.nUpGradeCoins);
						PlayerPrefs.SetInt("MyProducerUGSupplies", RData.nUpGradeSupplies);
						PlayerPrefs.SetInt("MyProducerUGTime", RData.nUpGradeTime);
						PlayerPrefs.SetInt("MyProducerItems", RData.nItems);

						string[] _myProducerName = PlayerPrefsX.GetStringArray("MyProducerItemName");
						int[] _myProducerID = PlayerPrefsX.GetIntArray("MyProducerItemID");
						int[] _myProducerSupplies = PlayerPrefsX.GetIntArray("MyProducerItemSupplies");					
						int[] _myProducerNeededCoins = PlayerPrefsX.GetIntArray("MyProducerItemNeededCoins");	
						int[] _myProducerNeedTimes = PlayerPrefsX.GetIntArray("MyProducerItemNeedTimes");	
						_myProducerName = EnsureLength(_myProducerName, RData.nItems);
						_myProducerID = EnsureLength(_myProducerID, RData.nItems);
						_myProducerSupplies = EnsureLength(_myProducerSupplies, RData.nItems);
						_myProducerNeededCoins = EnsureLength(_myProducerNeededCoins, RData.nItems);
						_myProducerNeedTimes = EnsureLength(_myProducerNeedTimes, RData.nItems);
						for (_index = 0; _index < RData.nItems; _index+=1)
						{
							// Item i begins at byte 28 + i*48; its nProducedSupplies is stored
							// under the key MyProducerItemSupplies.
							NetCtrlBase.BUILDING_PRODUCER_INFO _build_info = NetCtrlGS.BUILDING_PRODUCER_INFO2Struct(NetCtrl.GetMoveBufferData(pdata, (28+(_index*48)), 48));
							
							_myProducerName[_index] = _build_info.Name;
							_myProducerID[_index] = (int)_build_info.UniID;
							_myProducerSupplies[_index] = _build_info.nProducedSupplies;
							_myProducerNeededCoins[_index] = _build_info.nNeededCoins;
							_myProducerNeedTimes[_index] = _build_info.nNeededTimes;
						}

						if (!PlayerPrefsX.SetStringArray("MyProducerItemName", _myProducerName))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save names");
						}
						if (!PlayerPrefsX.SetIntArray("MyProducerItemID", _myProducerID))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save ID");
						}
						if (!PlayerPrefsX.SetIntArray("MyProducerItemSupplies", _myProducerSupplies))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save Supplies");
						}
						if (!PlayerPrefsX.SetIntArray("MyProducerItemNeededCoins", _myProducerNeededCoins))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeededCoins");
						}
						if (!PlayerPrefsX.SetIntArray("MyProducerItemNeedTimes", _myProducerNeedTimes))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
						}
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Producer Fail!!");
					}
				}
					break;
				
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_TRAINING: //查詢訓練設備
				{
					// The training reply has a 32-byte header and larger 52-byte items, one more
					// field per item than the tree or producer items.
					NetCtrlBase.GS_LB_QUERY_BUILDING_TRAINING_R RData = NetCtrlGS.GS_LB_QUERY_BUILDING_TRAINING_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_TRAINING -state:" + RData.State 
					                                  + " x:" + RData.cxCell 
					                                  +" ,y:" + RData.cyCell  
					                                  +" ,nMaxSoliders:" + RData.nMaxSoliders  
					                                  +" ,nUpGradeCoins:" + RData.nUpGradeCoins 
					                                  +" ,nUpGradeSupplies:" + RData.nUpGradeSupplies 
					                                  +" ,nUpGradeTime:" + RData.nUpGradeTime
					                                  + " ,MyTrainingItems:" + RData.nItems);
					
					PlayerPrefs.SetInt("MyTrainingState", RData.State);
					// Example: a 240-byte reply allows (240-32)/52 = 4 items; a negative nItems or
					// a State other than 1 takes the else branch after the state has already been
					// stored.
					if (RData.State == 1 && RData.nItems >= 0 && RData.nItems <= (pdata.Length - 32) / 52)
					{
						PlayerPrefs.SetInt("MyTrainingCxCell", RData.cxCell);
						PlayerPrefs.SetInt("MyTrainingCyCell", RData.cyCell);
						PlayerPrefs.SetInt("MyTrainingMaxSoliders", RData.nMaxSoliders);
						PlayerPrefs.SetInt("MyTrainingUGCoins", RData.nUpGradeCoins);
						PlayerPrefs.SetInt("MyTrainingUGSupplies", RData.nUpGradeSupplies);
						PlayerPrefs.SetInt("MyTrainingUGTime", RData.nUpGradeTime);
						PlayerPrefs.SetInt("MyTrainingItems", RData.nItems);

						string[] _myTrainingName = PlayerPrefsX.GetStringArray("MyTrainingItemName");
						int[] _myTrainingID = PlayerPrefsX.GetIntArray("MyTrainingItemID");
						int[] _myTrainingProducedSoliders = PlayerPrefsX.GetIntArray("MyTrainingItemProducedSoliders");		
						int[] _myTrainingNeededCoins = PlayerPrefsX.GetIntArray("MyTrainingItemNeededCoins");	
						int[] _myTrainingNeededSupplies = PlayerPrefsX.GetIntArray("MyTrainingItemNeededSupplies");	
						int[] _myTrainingNeedTimes = PlayerPrefsX.GetIntArray("MyTrainingItemNeedTimes");	
						_myTrainingName = EnsureLength(_myTrainingName, RData.nItems);
						_myTrainingID = EnsureLength(_myTrainingID, RData.nItems);
						_myTrainingProducedSoliders = EnsureLength(_myTrainingProducedSoliders, RData.nItems);
						_myTrainingNeededCoins = EnsureLength(_myTrainingNeededCoins, RData.nItems);
						_myTrainingNeededSupplies = EnsureLength(_myTrainingNeededSupplies, RData.nItems);
						_myTrainingNeedTimes = EnsureLength(_myTrainingNeedTimes, RData.nItems);
						for (_index = 0; _index < RData.nItems; _index+=1)
						{
							// Item i begins at byte 32 + i*52; for example, i = 1 covers bytes 84
							// to 135.
							NetCtrlBase.BUILDING_TRAINING_INFO _build_info = NetCtrlGS.BUILDING_TRAINING_INFO2Struct(NetCtrl.GetMoveBufferData(pdata, (32+(_index*52)), 52));
							
							_myTrainingName[_index] = _build_info.Name;
							_myTrainingID[_index] = (int)_build_info.UniID;
							_myTrainingProducedSoliders[_index] = _build_info.nProducedSoliders;
							_myTrainingNeededCoins[_index] = _build_info.nNeededCoins;
							_myTrainingNeededSupplies[_index] = _build_info.nNeededSupplies;
							_myTrainingNeedTimes[_index] = _build_info.nNeededTimes;
						}

						if (!PlayerPrefsX.SetStringArray("MyTrainingItemName", _myTrainingName))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save names");
						}
						if (!PlayerPrefsX.SetIntArray("MyTrainingItemID", _myTrainingID))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save ID");
						}
						if (!PlayerPrefsX.SetIntArray("MyTrainingItemProducedSoliders", _myTrainingProducedSoliders))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save ProducedSoliders");
						}
						if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeededCoins", _myTrainingNeededCoins))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeededCoins");
						}
						if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeededSupplies", _myTrainingNeededSupplies))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeededSupplies");
						}
						if (!PlayerPrefsX.SetIntArray("MyTrainingItemNeedTimes", _myTrainingNeedTimes))
						{
							if (Debug.isDebugBuild) Debug.Log("Can't save NeedTimes");
						}
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Fail!!");
					}
				}
					break;
				
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_RD: //查詢研究設備
				{
					// For this message the reply is not decoded and no key is written; only a
					// debug log is made.
					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_RD");
				}
					break;
				
				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_STOCK: //查詢倉庫設備
				{
					// The stock reply describes a single building with no item list, so it is
					// decoded without a count check.
					NetCtrlBase.GS_LB_QUERY_BUILDING_STOCK_R RData = NetCtrlGS.GS_LB_QUERY_BUILDING_STOCK_R2Struct(pdata);

					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_STOCK -state:" + RData.State 
					                                  + " x:" + RData.cxCell 
					                                  +" ,y:" + RData.cyCell  
					                                  +" ,nMaxStocks:" + RData.nMaxStocks  
					                                  +" ,nUpGradeCoins:" + RData.nUpGradeCoins 
					                                  +" ,nUpGradeSupplies:" + RData.nUpGradeSupplies);

					if (Debug.isDebugBuild) Debug.Log(" ,nUpGradeIrons:" + RData.nUpGradeIrons 
					                                  +" ,nUpGradeTime:" + RData.nUpGradeTime
					                                  +" ,Name:" + RData.Name
					                                  +" ,ID:" + RData.UniID);
					
					// The server's State is stored first; the remaining stock keys change only
					// when it equals 1.
					PlayerPrefs.SetInt("MyStockState", RData.State);
					if (RData.State == 1)
					{
						PlayerPrefs.SetInt("MyStockState", 1);
						PlayerPrefs.SetInt("MyStockCxCell", RData.cxCell);
						PlayerPrefs.SetInt("MyStockCyCell", RData.cyCell);
						PlayerPrefs.SetInt("MyStockMaxStocks", RData.nMaxStocks);
						PlayerPrefs.SetInt("MyStockUGCoins", RData.nUpGradeCoins);
						PlayerPrefs.SetInt("MyStockUGSupplies", RData.nUpGradeSupplies);
						PlayerPrefs.SetInt("MyStockUGIrons", RData.nUpGradeIrons);
						PlayerPrefs.SetInt("MyStockUGTime", RData.nUpGradeTime);
						// The name string from the reply is stored as is, replacing the
						// "StockName" default.
						PlayerPrefs.SetString("MyStockName", RData.Name);
						PlayerPrefs.SetInt("MyStockID", (int)RData.UniID);
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Fail!!");
					}
				}
					break;

				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_DECORATION: //查詢裝飾建築
				{
					// Like the research case, this message only produces a debug log.
					if (Debug.isDebugBuild) Debug.Log("GS_LB_QUERY_BUILDING_DECORATION");
				}
					break;

				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_UPGRADE_BUILDING_MAGIC_TREE: //魔法樹升級
				{
					// On success the reply carries the coin and supply balances that are then
					// cached.
					NetCtrlBase.GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R RData = NetCtrlGS.GS_LB_UPGRADE_BUILDING_MAGIC_TREE_R2Struct(pdata);
					if (Debug.isDebugBuild) Debug.Log("GS_LB_UPGRADE_BUILDING_MAGIC_TREE-state:" + RData.State +" ,nCurCoins:" + RData.nCurCoins +" ,nCurSupplies: " + RData.nCurSupplies);

					PlayerPrefs.SetInt("MyTreeUPGState", RData.State);
					if (RData.State == 1)
					{
						// MyCurCoins and MyCurSupplies are shared with the production upgrade
						// case, so whichever successful upgrade reply arrives last decides their
						// values.
						PlayerPrefs.SetInt("MyCurCoins", RData.nCurCoins);
						PlayerPrefs.SetInt("MyCurSupplies", RData.nCurSupplies);
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Fail!!");
					}
				}
					break;

				case (int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_UPGRADE_BUILDING_PRODUCTION: //生產設備升級
				{
					NetCtrlBase.GS_LB_UPGRADE_BUILDING_PRODUCTION_R RData = NetCtrlGS.GS_LB_UPGRADE_BUILDING_PRODUCTION_R2Struct(pdata);
					if (Debug.isDebugBuild) Debug.Log("GS_LB_UPGRADE_BUILDING_PRODUCTION-state:" + RData.State +" ,nCurCoins:" + RData.nCurCoins +" ,nCurSupplies: " + RData.nCurSupplies);

					// The state is stored whatever its value; the balances change only when it is
					// 1.
					PlayerPrefs.SetInt("MyProductionUPGState", RData.State);
					if (RData.State == 1)
					{
						PlayerPrefs.SetInt("MyCurCoins", RData.nCurCoins);
						PlayerPrefs.SetInt("MyCurSupplies", RData.nCurSupplies);
					}
					else
					{
						if (Debug.isDebugBuild) Debug.Log("**Fail!!");
					}
				}
					break;
			}

			return 0;
		}

		/// <summary>
		/// Returns an array at least len long: null becomes an empty array first, and a shorter
		/// array is replaced by a resized one whose new slots hold the default value (0 for int,
		/// null for string). Example: a 4-element array with len 6 comes back with 6 elements, the
		/// last two being 0. An array that is already long enough, or any len of zero or less, is
		/// returned as it was.
		/// </summary>
		private static T[] EnsureLength<T>(T[] arr, int len)
		{
			if (arr == null)
				arr = new T[0];
			if (arr.Length < len)
				Array.Resize(ref arr, len);
			return arr;
		}

		//--------------------------------------
		//TW:查詢我的所有設備資訊
		//CN:查詢我的所有設施資料
		//JP:施設情報の照会
		//EN:query information on all my buildings
		public bool SendToQueryAllBuildInfoData(UInt32 plunild)
		{		
			// The try block covers building, serializing and sending the request; any exception is
			// logged in debug builds and gives false. A true result only means no exception was
			// thrown; the answer arrives later through default_msg_handler.
			try
			{
				// The struct is declared without new, so C# requires every field to be assigned
				// before it is passed on; a field added to the struct must also be set here.
				NetCtrlBase.GS_LB_QUERY_ALL_BUILDING_INFO_S _client_GS_LB_QUERY_ALL_BUILDING_INFO_S;
				_client_GS_LB_QUERY_ALL_BUILDING_INFO_S.PLUniID = plunild;
				// The length argument 4 matches the single UInt32 value placed in the request.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_ALL_BUILDING_INFO, 4, NetCtrlGS.GS_LB_QUERY_ALL_BUILDING_INFO_S2Byte(_client_GS_LB_QUERY_ALL_BUILDING_INFO_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQueryAllBuildInfoData fail. " + ex.ToString());
				return false;}

			return true;
		}

		//--------------------------------------
		//TW:查詢單一建築物
		//CN:查询单一设施
		//JP:施設を一つ見つけて見ます
		//EN:to see a facility
		public bool SendToQuerySingleBuildInfoData(UInt32 plunild, UInt32 unild, int xpos, int ypos)
		{		
			try
			{
				// All four fields must be assigned before use because the struct is declared
				// without new.
				NetCtrlBase.GS_LB_QUERY_SINGLE_BUILDING_INFO_S _client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S;
				_client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S.PLUniID = plunild;
				_client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S.UniID = unild;
				_client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S.CellPosX = xpos;
				_client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S.CellPosY = ypos;
				// The length argument 16 matches the four 4-byte values copied in: two UInt32 IDs
				// and two int cell positions.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_SINGLE_BUILDING_INFO, 16, NetCtrlGS.GS_LB_QUERY_SINGLE_BUILDING_INFO_S2Byte(_client_GS_LB_QUERY_SINGLE_BUILDING_INFO_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQuerySingleBuildInfoData fail. " + ex.ToString());
				return false;}

			return true;
		}
		
		//--------------------------------------
		//TW:查詢魔法樹資訊
		//CN:查詢魔法樹資料
		//EN:information on magic tree
		public bool SendToQueryTreeData(int istyle, int ilv)
		{		
			try
			{
				// The four query-by-style-and-level senders share this shape, and each one's reply
				// is handled by its own case in default_msg_handler.
				NetCtrlBase.GS_LB_QUERY_BUILDING_MAGIC_TREE_S _client_GS_LB_QUERY_BUILDING_MAGIC_TREE_S;
				_client_GS_LB_QUERY_BUILDING_MAGIC_TREE_S.Style = istyle;
				_client_GS_LB_QUERY_BUILDING_MAGIC_TREE_S.Level = ilv;
				// Style and Level are each assigned an int, and the length argument 8 matches
				// those two 4-byte values.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_MAGIC_TREE, 8, NetCtrlGS.GS_LB_QUERY_BUILDING_MAGIC_TREE_S2Byte(_client_GS_LB_QUERY_BUILDING_MAGIC_TREE_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQueryTreeData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:查詢生產設備資訊
		//JP:生産設備情報の照会
		//EN:production equipment information
		public bool SendToQueryProducerData(int istyle, int ilv)
		{		
			try
			{
				NetCtrlBase.GS_LB_QUERY_BUILDING_PRODUCER_S _client_GS_LB_QUERY_BUILDING_PRODUCER_S;
				_client_GS_LB_QUERY_BUILDING_PRODUCER_S.Style = istyle;
				_client_GS_LB_QUERY_BUILDING_PRODUCER_S.Level = ilv;
				// The producer query sends the same 8-byte style-and-level payload under its own
				// message id.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_PRODUCER, 8, NetCtrlGS.GS_LB_QUERY_BUILDING_PRODUCER_S2Byte(_client_GS_LB_QUERY_BUILDING_PRODUCER_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQueryProducerData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:查詢訓練設備資訊
		//CN:查詢訓練設備資料
		//JP:訓練設備情報の照会
		//EN:training facilities information
		public bool SendToQueryTrainingData(int istyle, int ilv)
		{		
			try
			{
				NetCtrlBase.GS_LB_QUERY_BUILDING_TRAINING_S _client_GS_LB_QUERY_BUILDING_TRAINING_S;
				_client_GS_LB_QUERY_BUILDING_TRAINING_S.Style = istyle;
				_client_GS_LB_QUERY_BUILDING_TRAINING_S.Level = ilv;
				// The training query sends the same 8-byte style-and-level payload; its reply is
				// parsed with the 32-byte header and 52-byte item layout.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_TRAINING, 8, NetCtrlGS.GS_LB_QUERY_BUILDING_TRAINING_S2Byte(_client_GS_LB_QUERY_BUILDING_TRAINING_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQueryTrainingData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:查詢倉庫資訊
		//JP:倉庫情報の照会
		//EN:warehouse query
		public bool SendToQueryStockData(int istyle, int ilv)
		{		
			try
			{
				NetCtrlBase.GS_LB_QUERY_BUILDING_STOCK_S _client_GS_LB_QUERY_BUILDING_STOCK_S;
				_client_GS_LB_QUERY_BUILDING_STOCK_S.Style = istyle;
				_client_GS_LB_QUERY_BUILDING_STOCK_S.Level = ilv;
				// The stock query sends the same 8-byte payload; its reply fills the scalar
				// MyStock keys.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_QUERY_BUILDING_STOCK, 8, NetCtrlGS.GS_LB_QUERY_BUILDING_STOCK_S2Byte(_client_GS_LB_QUERY_BUILDING_STOCK_S));
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToQueryStockData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:魔法樹升級
		//JP:魔法樹をアップグレード
		//EN:magic tree upgrade
		public bool SendToUPGradeTreeData()
		{		
			try
			{
				// This overload is called with only a message id and no payload; the reply case
				// writes MyTreeUPGState and, on success, the shared coin and supply keys.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_UPGRADE_BUILDING_MAGIC_TREE);
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToUPGradeTreeData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:生產設備升級
		//JP:生産設備をアップグレード
		//EN:production equipment upgrade
		public bool SendToUPGradeProductionData()
		{		
			try
			{
				// Sent with no payload; the reply case writes MyProductionUPGState and, on
				// success, the same shared balance keys as the tree upgrade.
				GameController.send_net_msg((int)NetCtrlBase.GS_LB_MESSAGE.GS_LB_UPGRADE_BUILDING_PRODUCTION);
			}catch (Exception ex) {
				if (Debug.isDebugBuild) Debug.Log("*Error : SendToUPGradeProductionData fail. " + ex.ToString());
				return false;}
			
			return true;
		}

		//--------------------------------------
		//TW:在這功能做的主要邏輯處理---
		//CN:在這个功能做的主要逻辑处理---
		//JP:この機能を.........
		//EN:Function in these main logic processing -----
		public int next_logic()
		{
			// now_reason belongs to the base class SceenBase; -1 means no code is waiting to be
			// handled.
			if (now_reason != -1)
			{
				// Codes 0 to 3 each log a fixed message in debug builds: an improper connection
				// sequence, success, server maintenance, and a duplicate login. Any other value is
				// cleared without a log.
				switch (now_reason)
				{
					case 0:
						if (Debug.isDebugBuild) Debug.Log("Buildings-未經由合法的連線過程");
						break;
					case 1:
						if (Debug.isDebugBuild) Debug.Log("Buildings-成功");
						break;
					case 2:
						if (Debug.isDebugBuild) Debug.Log("Buildings-主機維護中無法登入");
						break;
					case 3:
						if (Debug.isDebugBuild) Debug.Log("Buildings-帳號重覆登入");
						break;
				}
				// Resetting to -1 means each code is logged only once, until something sets
				// now_reason again.
				now_reason = -1;
			}
			
			return 0;
		}
	}
}
