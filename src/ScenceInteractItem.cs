/*
 * Represents one interactive scene object: it builds the object's model and trigger collider from
 * its InteractItem data and reports touches to the touching object by message. Assigning InnerData
 * places the object at worldPos, applies rotation and scale, and requests the configured model;
 * SetCollider then adds a trigger collider sized from the model's bounds and moves the object to
 * the npc layer. On trigger or collision enter, CalcSide records the touched face before
 * OnMeetScenceInteractItem is sent, so receivers can read touchSide.
 */
using UnityEngine;
using System;
using GameCommon;

public class ScenceInteractItem : MonoBehaviour
{
	public SceneRoot sRoot;

	public Action DoLoad;

	public int id;

	[SerializeField][HideInInspector]
	private InteractItem _data = new InteractItem();

	public Vector3 colliderSize = Vector3.one;
	/// <summary>
	/// World position applied by the InnerData setter; it must be assigned before InnerData, or the
	/// object is moved to zero.
	/// </summary>
	public Vector3 worldPos = Vector3.zero;

	public enum TouchSide
	{
		None,
		Up,
		Down,
		Forward,
		Back,
		Right,
		Left,
	}

	public TouchSide touchSide;
	/// <summary>
	/// Picks the face by comparing the other object's normalized local direction against cone
	/// thresholds derived from the collider proportions. With colliderSize y = 1 and z = 1, atan(1)
	/// is 45 degrees, so the Up threshold is 0.707 and any direction within 45 degrees of local up
	/// counts as Up. Monsters lower that threshold by 0.08, which widens the Up and Down cones.
	/// Faces are tested in the order Up, Down, Forward, Back, Right, Left; if none passes,
	/// touchSide keeps its previous value.
	/// </summary>
	void CalcSide(Transform other)
	{		
		Vector3 pos =  transform.InverseTransformPoint(other.position + Vector3.up * 0.3f).normalized;		
		float angleUD = Mathf.Cos(Mathf.Atan(colliderSize.z / colliderSize.y));
		angleUD = InnerData.type == InteractItemType.InteractItemType_Monster && angleUD > 0.08f ? angleUD - 0.08f : angleUD;
		float angleFB = Mathf.Cos (Mathf.Atan(colliderSize.y/colliderSize.z));
		float angleRL = Mathf.Cos (Mathf.Atan(colliderSize.x/colliderSize.y));
		// matan(x/y):z轴顺时针旋转的角度, matan(y/x):z轴逆时针旋转的角度, matan(z/x):y轴逆时针旋转的角度, 把用到的算出来方便后面进行比较
		
		if (Vector3.Dot(pos, Vector3.up) > angleUD)	touchSide = TouchSide.Up;
		else if (Vector3.Dot (pos, Vector3.down) > angleUD)	touchSide = TouchSide.Down;
		else if (Vector3.Dot (pos, Vector3.forward) > angleFB) 	touchSide = TouchSide.Forward;
		else if (Vector3.Dot (pos, Vector3.back) > angleFB)		touchSide = TouchSide.Back;
		else if (Vector3.Dot (pos, Vector3.right) > angleRL)	touchSide = TouchSide.Right;
		else if (Vector3.Dot (pos, Vector3.left) > angleRL)	touchSide = TouchSide.Left;
	}

	public InteractItem InnerData
	{
		get	{ return _data;	}
		set
		{
			_data = value;
			if (this.transform == null) return;

			this.transform.position = worldPos;
			this.transform.localRotation = Quaternion.Euler(Helper.ToUnityVector3(_data.rotation));
			this.transform.localScale = Helper.ToUnityVector3(_data.scale);
			
			if (Application.isEditor) this.name = _data.displayName == string.Empty ? "[No Name]" : _data.displayName;
			
			// 物件本身属性修改
			InteractConfig cfg = ScenceInteractObjectManager.Instance.GetObjectConfig(_data.type);
			// The model name is the entry at index modelId in the type's config list. A missing
			// config or an index at or past the list count gives an empty name, and the object
			// then gets a collider without a model.
			string modelName = cfg != null ? _data.modelId < cfg.resList.Count ? cfg.resList[_data.modelId] : string.Empty : string.Empty;
			if (!string.IsNullOrEmpty(modelName) && _data.type != InteractItemType.InteractItem_Null)
			{								
				InteractAssetManager.Instance.CreateItem(modelName, 
				(GameObject obj)=>
				{
					if (obj != null)
					{
						GameObject childObj = AssetLoader.AttachObject(obj, this.gameObject, false); // 模型以子对象形式存在
						SetCollider(childObj);
					}						
				});
			}
			else
			{
				SetCollider(null, true);
			}
		}
	}
	
	// 修改交互物的类型
	public void ChangeItemType(InteractItemType itemType, int modelId = -1)
	{
		// Children are removed first, then every component except this one and the Transform, so
		// the old model, colliders and controllers are gone before the new data rebuilds them.
		for (int i = transform.childCount - 1; i >= 0; --i)	DestroyImmediate(transform.GetChild(i).gameObject);
		var cps = this.gameObject.GetComponents<UnityEngine.Component>();
		foreach (var c in cps)
		{
			if (c.GetType() != typeof(ScenceInteractItem) && c.GetType() != typeof(Transform))
				DestroyImmediate(c);
		}	
		
		InteractItem item = new InteractItem();
		item.type = itemType;
		item.modelId = modelId == -1 ? InnerData.modelId : modelId;
		item.displayName = "金币";
		item.position = InnerData.position;
		item.rotation = InnerData.rotation;
		item.scale = InnerData.scale;
		item.AddParam<IIParam_Collider>();
		// Assigning InnerData runs the setter again, which requests the new model and collider.
		InnerData = item;
	}
	
	public void SetCollider(GameObject go, bool noModel = false)
	{
		// Returns when a model was expected but none arrived. With noModel set, the collider is
		// sized from empty bounds located at the world origin.
		if (go == null && noModel == false) return;
		
		var pCollider = _data.GetParam<IIParam_Collider>();
	
		if (pCollider == null) return ;
		Bounds b = go ? Helper.GetBounds(go) : new Bounds();
		
		// 如果参数的型态是none的话，说明是刚刚使用的时候，创建的基本碰撞体
		IIParam_Collider.ColliderType colliderType = pCollider.colliderType == IIParam_Collider.ColliderType.None 
			? IIParam_Collider.ColliderType.Box : pCollider.colliderType;
		

		switch (colliderType)
		{
			case IIParam_Collider.ColliderType.Mesh:
				MeshCollider mc = this.gameObject.AddComponent<MeshCollider>();
				mc.isTrigger = true;
				break;
			default:
				{
					Vector3 center = b.center;
					// Model bounds are in world space, so size is divided by lossyScale and the
					// center is turned into local space: bounds 2 wide under a scale of 2 give a
					// local width of 1.
					Vector3 size = new Vector3(b.size.x / transform.lossyScale.x, b.size.y / transform.lossyScale.y, b.size.z / transform.lossyScale.z);
					center = transform.InverseTransformPoint(center);					
					if (colliderType == IIParam_Collider.ColliderType.Box)
					{
						BoxCollider bc = this.gameObject.AddComponent<BoxCollider>();	
						if (pCollider.customSize) 
						{
							bc.center = Helper.ToUnityVector3(pCollider.center); bc.size = Helper.ToUnityVector3(pCollider.size);
							colliderSize = bc.size;
						}
						else
						{
							bc.center = center; bc.size = size;
							// 修复因为参数没有配置,钱的长宽高为0
							if (bc.size.x < 0.01f)
							{
								bc.size = new Vector3(0.5f, bc.size.y, bc.size.z);
							}
							
							// colliderSize feeds CalcSide and holds the computed size, without the
							// 0.5 widening applied to the box.
							colliderSize = size;
						}
						bc.isTrigger = true;
					}
					else if (colliderType == IIParam_Collider.ColliderType.Sphere) 
					{
						SphereCollider sc = this.gameObject.AddComponent<SphereCollider>();
						if (pCollider.customSize) 
						{
							sc.center = Helper.ToUnityVector3(pCollider.center);
							sc.radius = pCollider.radius;
						}
						else 
						{
							sc.center = center;
							// The radius is half the bounds diagonal, so the sphere encloses the
							// whole box.
							sc.radius = size.magnitude / 2f;
						}						
						sc.isTrigger = true;
					}		
					break;
				}
		}
		
		// 碰撞体创建后，设置交互物的层		
		NGUITools.SetLayer(this.gameObject, (int)VLayer.npc);
	}
	
	public void InteractWith(GameObject go)
	{
		if (go != null)
		{
			go.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The item reacts only when it has no data or its mode is Physical or TriggerAndPhysical.
		if (this.InnerData == null || this.InnerData.mode == InteractItem.InteractModel.Physical
			|| this.InnerData.mode == InteractItem.InteractModel.TriggerAndPhysical)
		{
			CalcSide(other.transform);
			other.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (this.InnerData == null || this.InnerData.mode == InteractItem.InteractModel.Physical			
				|| this.InnerData.mode == InteractItem.InteractModel.TriggerAndPhysical)
		{
			other.SendMessage("OnFarawayScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (this.InnerData == null || this.InnerData.mode == InteractItem.InteractModel.Physical			
				|| this.InnerData.mode == InteractItem.InteractModel.TriggerAndPhysical)
		{
			CalcSide(other.transform);
			other.gameObject.SendMessage("OnMeetScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		if (this.InnerData == null || this.InnerData.mode == InteractItem.InteractModel.Physical
				|| this.InnerData.mode == InteractItem.InteractModel.TriggerAndPhysical)
		{
			other.gameObject.SendMessage("OnFarawayScenceInteractItem", this, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Looks for ground below pos by casting 50 units down from 3 units above it; if the first hit
	/// is this item itself, a second cast continues down from the hit point. pos is changed only
	/// when true is returned.
	/// </summary>
	public bool FallToEarth(ref Vector3 pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(pos + Vector3.up * 3f, -Vector3.up, out hit, 50f))
		{
			if (hit.transform == this.transform)
			{			
				if (Physics.Raycast(hit.point, -Vector3.up, out hit, 50f))
				{
					pos = hit.point;
					return true;
				}
				else
				{
					return false;
				}			
			}
			else
			{
				pos = hit.point;
				return true;
			}
		}
		
		return false;
	}
	
	// 在选中某个交互物时会被调用
	void OnDrawGizmosSelected()
	{
		if (UnityEngine.Application.isEditor)
		{			
			var pMove = _data.GetParam<IIParam_Move>();
			if (pMove != null && pMove.points.Count > 1)
			{
				iTween.DrawPath(Helper.ToWorldPoints(transform,Helper.ToUnityVector3List(pMove.points)).ToArray(), Color.black);	
			}			
		}		
	}	
}
