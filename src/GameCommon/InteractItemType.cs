/*
 * Names every kind of object a level can hold: coins, pet debris, organs, triggers, power-ups, and
 * missiles with their targets. Behaviours branch on an item's InnerData.type. The magnet pulls the
 * five FireCoinCollider kinds, the converter turns FireCoinCollider and FireCoinCollider4 into
 * FireCoinCollider1, and the player's missile destroys enemy_watermelon, enemy_eggplant and
 * GiantWatermelon.
 */
namespace GameCommon
{
    /// <summary>
    /// Level object kinds. InteractItem_Null is first, so an unset type loads no model.
    /// </summary>
    public enum InteractItemType
    {
        /// <summary>
        /// Values follow declaration order from 0, so this is the default of any unset field;
        /// inserting or moving a member shifts every later value.
        /// </summary>
        InteractItem_Null,
        // 金币与碎片
        FireCoinCollider, FireCoinCollider1, FireCoinCollider2, FireCoinCollider3, FireCoinCollider4, NewPetDebris,
        // 机关
        Organ6, Organ29, Organ30, Organ31, Organ35,
        // 触发器
        JumpThreeSprings, Inciner, Gravity, Climb, BlackHole, Chuansongdai, Dudai, SceneConvertTrigger, Camera,
        // 道具
        RabbitChange, ShieldSilver, TimeToFast, TimeToSlow, GiantBall, CoinConverter, PetCard,
        // 导弹与它的目标
        missile, enemy_watermelon, enemy_eggplant, GiantWatermelon,
        /// <summary>
        /// The magnet and coin converter test only the FireCoinCollider members, so items such as
        /// InteractItemType_Money or InteractItemType_Silver are never pulled or converted by them.
        /// </summary>
        InteractItemType_Jump, InteractItemType_Score, InteractItemType_Money, InteractItemType_Gem, InteractItemType_Shock,
        InteractItemType_Silver, InteractItemType_ClockReturn, InteractItemType_Pills, InteractItemType_Coil,
        InteractItemType_Shield, InteractItemType_Dream, InteractItemType_Time, InteractItemType_FullSpeed, InteractItemType_Magnetize,
        InteractItemType_Kettle, InteractItemType_LoongEgg, InteractItemType_StarMoon, InteractItemType_ElementMasterEgg, InteractItemType_SadMoon,
        InteractItemType_Monster, InteractItemType_MonsterZone, InteractItemType_Track_Missile, InteractItemType_Bomb, InteractItemType_Warn,
        InteractItemType_Missle, InteractItemType_Trap, InteractItemType_LaserabaTrap, InteractItemType_Beast,
        InteractItemType_LevelCancel, InteractItemType_LevelFinish, InteractItemType_Trans, InteractItemType_HarborZone, InteractItemType_HarborClip,
        InteractItemType_WarnZone, InteractItemType_CheckZone, InteractItemType_StarProduce, InteractItemType_DreamInspired, InteractItemType_StarKill,
        InteractItemType_AllSilver, InteractItemType_ActivityBlock, InteractItemType_FullScreenCoin, InteractItemType_SpeedUp, InteractItemType_SlowDown,
        InteractItemType_Pond, InteractItemType_Watercart,
    }
}
