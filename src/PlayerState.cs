public enum PlayerState
{
	eRun,//正常移动
	eJump_1,//1段跳
	eJump_2,//2段跳
	eJump_3,//3段跳
    eJump_Monster,//怪物上跳跃
	eSlide,//滑行状态
	eStand,//站立状态
	eFly,//飞行



	eJumpFly,//跳转飞状态
	eGliding,//滑翔状态
	eDead,//死亡状态
	eMoveTo,//移动到下一个场景状态
    eFall,//摔倒状态
    eFallForce,//摔倒强制状态
    eTimetravel,
    eChaining,
    eClimbingWall,
    eRewardTime,
	/// <summary>
	/// Declared before eWait, so eWait is not below eMaX; a range check against eMaX excludes it.
	/// </summary>
	eMaX,
    eWait,//等待下一条路，路选择状态
    eRabbit,//兔子变身状态
}
