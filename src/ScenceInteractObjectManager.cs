/*
 * Spawns and recycles the interactive objects of a scene around the local player. A
 * Load_Interact_Objects event starts AddObjects, which creates one game object per cached item.
 * Missiles, and every item outside endless mode, are built at once; the rest wait in readyQueue
 * with a deferred DoLoad. In endless and travel modes, Update loads the head of readyQueue once
 * the player is within forwardMax of it, and destroys the head of doneQueue once the player is
 * more than backMax past it. Instance stays null until Start has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

[RequireComponent(typeof(DontDestroy))]
public class ScenceInteractObjectManager : MonoBehaviour 
{
	#region public method / property
	private static ScenceInteractObjectManager _Instance = null;	
	public static ScenceInteractObjectManager Instance {get{return _Instance;}}
	public const int forwardMax = 12;
	private int backMax = 10;
	
#endregion

	#region WorkSpace in Manager =================================================
	private static int _Guid = 0;
	// Cache
	public List<DataOwner_InteractItem> _DataCache = new List<DataOwner_InteractItem>();

	private List<InteractConfig> _InteractDefines = new List<InteractConfig>();
	private Queue<ScenceInteractItem> readyQueue = new Queue<ScenceInteractItem>();	
	private Queue<ScenceInteractItem> doneQueue = new Queue<ScenceInteractItem>();

	private GameObject allRoot ;
	
	private Transform mTrans;
	public Transform cachedTransform
	{
		get
		{
			// A destroyed player object compares equal to null in Unity, so after the player is
			// replaced the transform is fetched again from the new one.
			if (mTrans == null) mTrans = GameFlow.Instance.LocalPlayerObj.transform;
			return mTrans;
		}
	}
	#endregion
	
		#region Monobehavior Method
	
	void Start()
	{
		ScenceInteractObjectManager._Instance = this;
		_DataCache.Add(new DataOwner_InteractItem());
		_InteractDefines = DataFileManager.Instance.GetData<InteractConfig>("InteractConfig");		
		GlobalEvent.Instance.Subscribe("Load_Interact_Objects", OnEvent);
	}
	
	void OnDestroy()
	{
		GlobalEvent.Instance.Unsubscribe("Load_Interact_Objects", OnEvent);
	}

	
	void OnEvent(string eventId, object para)
	{		
		if (eventId == "Load_Interact_Objects")		StartCoroutine("AddObjects",para as SceneRoot);
	}
	
	void Update ()
	{
		if (!GameFlow.Instance.LocalPlayerObj) return;
		if (GameFlow.Instance.CurrentState == (long)GameState.EndlessMode || GameFlow.Instance.CurrentState == (long)GameState.TravelMode)
		{
			if (readyQueue.Count != 0) // 追加实例化
			{
				ScenceInteractItem item = readyQueue.Peek();
				// At most one item loads per frame, and only the queue head is tested, so items
				// load in the order they were queued. With the player at z 100, an item at z 111
				// loads because 11 < 12.
				if (((item.worldPos.z - this.cachedTransform.position.z) < forwardMax))
				{
					item.DoLoad();
				}					
			}
			
			if (doneQueue.Count != 0) 		
			{
				ScenceInteractItem item = doneQueue.Peek();			
				// An item already destroyed elsewhere compares equal to null and is simply
				// dropped.
				if (item == null)	doneQueue.Dequeue();
				else if ((this.cachedTransform.position.z - item.worldPos.z) > backMax)
				{		
					// With the player at z 100, an item at z 89 is destroyed because 100 - 89 = 11
					// > 10.
					Destroy(item.gameObject);				
					doneQueue.Dequeue();
				}
			}
		}
	}
	#endregion
	
	public void Clear()	//LevelClear时被回收，重置状态	
	{
		readyQueue.Clear();
		doneQueue.Clear();		
		// Only queued items live under allRoot; items parented to a scene root are not destroyed
		// here.
		Destroy(allRoot);
	}	
	
	IEnumerator AddObjects(SceneRoot sRoot)
	{
		yield return null;
		// Ids restart at 1 for each loaded scene, since AddObject pre-increments the counter.
		_Guid = 0;
		string fileName = "InteractObjects_" + sRoot.ResName;
		// 寻找对应config表
		DataOwner_InteractItem iiContainer = _DataCache.Find(
			(DataOwner_InteractItem ii)=>{ return ii.resName == fileName;});		
		// 添加交互物
		foreach (DataOwner_InteractItem.InteractItemWrapper item in iiContainer.items)
		{
			AddObject(item.GetII(), sRoot);
		}	
		
		// Sent once every item has been created or queued, not after the queued items have loaded.
		GlobalEvent.Instance.Notify("Event_Load_Scene_Ok_G", null);
	}
	
	private void AddObject(InteractItem ii, SceneRoot sRoot)
	{
		if (sRoot == null)	return;		
		if (allRoot == null) 	allRoot = new GameObject("_ScenceInteractObjects");		
		GameObject go = new GameObject("[Interact Item]");		
		ScenceInteractItem item = go.AddComponent<ScenceInteractItem>();		
		item.id = ++ScenceInteractObjectManager._Guid;
		item.sRoot = sRoot;
		
		if (ii.type == InteractItemType.InteractItemType_Missle || GameFlow.Instance.CurrentState != (long)GameState.EndlessMode)// 导弹直接加，比赛模式全加载
		{
			// worldPos is set before InnerData because the setter moves the object to it.
			go.transform.parent = sRoot.transform;						
			item.worldPos = sRoot.transform.TransformPoint(Helper.ToUnityVector3(ii.position));
			item.InnerData = ii;				
			ConfigMode(item);
		}
		else
		{
			go.transform.parent = allRoot.transform;		
			item.worldPos = sRoot.transform.TransformPoint(Helper.ToUnityVector3(ii.position));		
			// DoLoad dequeues the head of readyQueue, which is this item because Update only calls
			// DoLoad on the peeked head; the item then moves to doneQueue for later destruction.
			item.DoLoad = () =>{
				item.InnerData = ii;				
				ConfigMode(item);
				doneQueue.Enqueue(readyQueue.Dequeue());
			};
			readyQueue.Enqueue(item);
		}
	}

	public InteractConfig GetObjectConfig(InteractItemType t)
	{
		// Returns null when no config matches the type; ScenceInteractItem then builds a collider
		// without a model.
		return _InteractDefines.Find((InteractConfig c) => {return c.type == t;});
		
	}
	
	void ConfigMode(ScenceInteractItem item)
	{
		if (item == null) return;		
		InteractItemType type = item.InnerData.type;
		// Types not listed, including jump, money and score, get no controller component.
		switch (type)
		{		
		case InteractItemType.InteractItemType_Track_Missile:					
			item.gameObject.AddComponent<MissileControl>();
			break;
		case InteractItemType.InteractItemType_Bomb:						
			item.gameObject.AddComponent<MissileControl>();
			break;
		case InteractItemType.InteractItemType_ActivityBlock:	
			item.gameObject.AddComponent<ActivityBlockControl>();
			break;			
			case InteractItemType.InteractItemType_MonsterZone:case InteractItemType.InteractItemType_Monster:
			item.gameObject.AddComponent<MonsterControl>();
			break;					
		case InteractItemType.InteractItemType_Jump:case InteractItemType.InteractItemType_Money:case InteractItemType.InteractItemType_Score:
			break;
			
		case InteractItemType.InteractItemType_Pond:							
			item.gameObject.AddComponent<PondingControl>();
			break;			
		case InteractItemType.InteractItemType_Watercart:							
			item.gameObject.AddComponent<WatercartControl>();
			break;			
		case InteractItemType.InteractItemType_Trans:						
			item.gameObject.AddComponent<TransportControl>();
			break;
		default:
			break;
		}
	}
	
	public List<ScenceInteractItem> GetItemsByType(InteractItemType type, SceneRoot root = null)
	{
		List<ScenceInteractItem> objects = new List<ScenceInteractItem>();	
		return objects;
	}
	
	public ScenceInteractItem CreatItem(InteractItemType itemType, Vector3 worldPos, int modelId = -1)
	{
		var item = (new GameObject("CreatItem")).AddComponent<ScenceInteractItem>();		
		InteractItem newItem = new InteractItem();
		newItem.type = itemType;
		newItem.modelId = modelId == -1 ? 0 : modelId;
		newItem.position = new InteractVector3<float>(0, 0, 0);
		newItem.rotation = new InteractVector3<float>(0, 0, 0);
		newItem.scale = new InteractVector3<float>(1, 1, 1);
		newItem.AddParam<IIParam_Collider>();
		// The setter moves the object to its default worldPos of zero, so the real position is
		// applied right after.
		item.InnerData = newItem;
		item.transform.position = worldPos;
		
		if (itemType == InteractItemType.InteractItemType_WarnZone)
		{
			// Warn zones replace the computed box with a thin 20 by 20 by 0.2 wall.
			item.gameObject.GetComponent<BoxCollider>().size = new Vector3(20, 20, 0.2f);
		}
		
		return item;
	}
	
	/// <summary>
	/// 随即创建交互物
	/// currently able:Shield Silver Time Kettle Gem
	/// </summary>
	/// <returns>
	/// The create item.
	/// </returns>
	public ScenceInteractItem CreateRandomItem(Vector3 startPos)
	{
		ScenceInteractItem item = null;		
		// The integer upper bound is exclusive, so i is 0 to 4, which picks one of five item types
		// with equal chance. Each item is placed 0.8 units below startPos.
		int i = UnityEngine.Random.Range(0,5);
		switch(i) 
		{
		    case 0:
				 item = CreatItem(InteractItemType.InteractItemType_Shield, startPos - new Vector3(0,0.8f,0));
		        break;
		    case 1:
				item = CreatItem(InteractItemType.InteractItemType_Silver, startPos - new Vector3(0,0.8f,0));
				break;
			case 2:
				item = CreatItem(InteractItemType.InteractItemType_Time, startPos - new Vector3(0,0.8f,0));
		        break;        
			case 3:
				item = CreatItem(InteractItemType.InteractItemType_Kettle, startPos - new Vector3(0,0.8f,0));
		        break;       
			case 4:
				item = CreatItem(InteractItemType.InteractItemType_Gem, startPos - new Vector3(0,0.8f,0));
		        break;
			default:
				break;		
		}
		
		return item;	
	}
	
	#region Helper For Intact Item Rank
	public class ZOrderComparer : IComparer<InteractItem> 
	{
        /// <summary>
        /// Orders items by ascending position z.
        /// </summary>
        public int Compare(InteractItem x, InteractItem y) 
		{
			float position1 = x.position.z;
			float position2 = y.position.z;
			if (position1 > position2) 	return 1;
			if (position1 < position2) 	return -1;
            return 0;
        }
    }	
	#endregion
}
