/*
 * Receives the touch messages sent by interactive scene objects and passes them to the current
 * game mode. Both handlers drop the message while the player unit is in eMoveTo, or when the
 * current state is not a G_BaseMode. Otherwise, leaving an object goes to OutTriggerSomething,
 * while meeting one is routed by item type to one of four handlers; types outside these lists are
 * ignored.
 */
using UnityEngine;
using GameCommon;

public class ScenceInteractPlayerReceive : MonoBehaviour 
{
	/// <summary>
	/// Sent by ScenceInteractItem when a trigger or collision with this object ends.
	/// </summary>
	void OnFarawayScenceInteractItem(ScenceInteractItem scenceInteractItem)
	{
		InteractItemType type = scenceInteractItem.InnerData.type;
		// This object must carry a UnitBehaviour, whose current state decides whether the touch
		// counts.
		var pb = this.gameObject.GetComponent<UnitBehaviour>();
		// Touches are ignored while the player is in eMoveTo.
		if (pb.CurrentState == (long)PlayerState.eMoveTo) return;
		
		// The handler is taken from whichever state is current, so the same touch can be handled
		// differently in each mode.
		G_BaseMode state = (GameFlow.Instance.GetState(GameFlow.Instance.CurrentState)) as G_BaseMode;
		if (state == null) return;
		state.OutTriggerSomething(scenceInteractItem);
	}
	
	/// <summary>
	/// Unlike leaving, meeting an item is routed by its type, and an unlisted type reaches no
	/// handler.
	/// </summary>
	void OnMeetScenceInteractItem(ScenceInteractItem scenceInteractItem)
	{
		InteractItemType type = scenceInteractItem.InnerData.type;		
		var pb = this.gameObject.GetComponent<UnitBehaviour>();
		if (pb.CurrentState == (long)PlayerState.eMoveTo) return;		
		G_BaseMode state = (GameFlow.Instance.GetState(GameFlow.Instance.CurrentState)) as G_BaseMode;
		
		if (state == null) return ;
		switch (type)
		{
			// Money, score, gems, silver, the fire coin colliders and the other types in this
			// group go to OnGetPoint.
			case InteractItemType.InteractItemType_Jump:	case InteractItemType.InteractItemType_Score: case InteractItemType.InteractItemType_Money:
			case InteractItemType.InteractItemType_Gem:	case InteractItemType.InteractItemType_Shock:	case InteractItemType.InteractItemType_Silver:
			case InteractItemType.InteractItemType_ClockReturn: case InteractItemType.InteractItemType_Pills: case InteractItemType.InteractItemType_Coil:
			case InteractItemType.FireCoinCollider: case InteractItemType.FireCoinCollider1: case InteractItemType.FireCoinCollider2: case InteractItemType.FireCoinCollider3: case InteractItemType.FireCoinCollider4: case InteractItemType.NewPetDebris:
			state.OnGetPoint(scenceInteractItem);
			break;
			
			// Shield, time, magnetize, kettle, the eggs and the other types in this group go to
			// OnGetItem.
			case InteractItemType.InteractItemType_Shield:case InteractItemType.InteractItemType_Dream: case InteractItemType.InteractItemType_Time:
				case InteractItemType.InteractItemType_FullSpeed:case InteractItemType.InteractItemType_Magnetize: case InteractItemType.InteractItemType_Kettle:	
			case InteractItemType.InteractItemType_LoongEgg: case InteractItemType.InteractItemType_StarMoon: case InteractItemType.InteractItemType_ElementMasterEgg:
			case InteractItemType.RabbitChange: case InteractItemType.ShieldSilver: case InteractItemType.TimeToFast: case InteractItemType.TimeToSlow: case InteractItemType.GiantBall: case InteractItemType.CoinConverter: case InteractItemType.PetCard:
			case InteractItemType.InteractItemType_SadMoon:	state.OnGetItem(scenceInteractItem);
			break;
			
			// Monsters, missiles, bombs, traps and the Organ types go to OnMeetTrap.
			case InteractItemType.InteractItemType_Monster:case InteractItemType.InteractItemType_MonsterZone: 
			case InteractItemType.InteractItemType_Track_Missile:case InteractItemType.InteractItemType_Bomb:case InteractItemType.InteractItemType_Warn:
			case InteractItemType.Organ6: case InteractItemType.Organ29: case InteractItemType.Organ30: case InteractItemType.Organ31: case InteractItemType.Organ35:
			case InteractItemType.InteractItemType_Missle:case InteractItemType.InteractItemType_Trap:case InteractItemType.InteractItemType_LaserabaTrap:case InteractItemType.InteractItemType_Beast:		state.OnMeetTrap(scenceInteractItem);
			break;
			
			// Zones, level cancel and finish, transports, speed changes and the remaining scene
			// triggers go to OnTriggerSomething.
			case InteractItemType.InteractItemType_LevelCancel:	case InteractItemType.InteractItemType_LevelFinish:	case InteractItemType.InteractItemType_Trans:
			case InteractItemType.InteractItemType_HarborZone: case InteractItemType.InteractItemType_HarborClip:	case InteractItemType.InteractItemType_WarnZone:	case InteractItemType.InteractItemType_CheckZone:
			case InteractItemType.InteractItemType_StarProduce:case InteractItemType.InteractItemType_DreamInspired:	case InteractItemType.InteractItemType_StarKill: case InteractItemType.InteractItemType_AllSilver:
			case InteractItemType.InteractItemType_ActivityBlock:case InteractItemType.InteractItemType_FullScreenCoin:case InteractItemType.InteractItemType_SpeedUp:case InteractItemType.InteractItemType_SlowDown:
			case InteractItemType.JumpThreeSprings: case InteractItemType.Inciner: case InteractItemType.Gravity: case InteractItemType.Climb: case InteractItemType.BlackHole: case InteractItemType.Chuansongdai: case InteractItemType.Dudai: case InteractItemType.SceneConvertTrigger: case InteractItemType.Camera:
			case InteractItemType.InteractItemType_Pond:case InteractItemType.InteractItemType_Watercart:state.OnTriggerSomething(scenceInteractItem);	
			break;
		}
	}
}
