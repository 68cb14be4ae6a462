public enum UIEventType
{
    /// <summary>
    /// Zero is explicit so an unset value reads as Unknown.
    /// </summary>
    Unknown = 0,
	UIMenuPart ,// 主从界面，0:移除界面，其他：添加需要的部件
	UISelPetPart,//选择界面 0：移除界面，其他：添加需要的部件
	UIPetDrawUI ,//抽取界面 0：移除界面，其他：添加需要的部件
	UITaskPart ,//任务界面 0：移除界面，其他：添加需要的部件
	UIShowTip ,//提示 0：不显示，其他：显示需要的提示
    UIChangeRotate ,//界面方向  0：竖，其他：横
    OnShowUI ,// 显示界面
    OnCloseUI ,//关闭界面
	PlayerJump ,//播放跳动
	PlayerSlide ,// 播放滑铲
    UIGuideFinger ,//引导
    ShowPoints, //矫正分数
    ShowDisctance, //矫正距离
    ShowSkillTransform, //技能切换动画
    ShowSkillSheild, // 无敌状态技能
    /// <summary>
    /// Shares the on/off comment with StopCDProgress below.
    /// </summary>
    StartCDProgress, 
    StopCDProgress, // 开启、关闭技能CD信息
    DisableMainSkill, // 禁用技能
    ShowPauseBtn, // 暂停两侧的Alpha
    AudioRolePauseBtn, // 音乐暂停按钮
    UIProgress,
    UpdataCoinData,
    UnlockRole, // 解锁角色
    UnlockPet, // 解锁宠物
    BuyResult, // 商店买东西结果
    FitBuyFirstTime, // 适合你首次购买处理
    BBTUpLevel, // 跑男升级
    ZZGUpLevel, //增幅升级
    ZZGBuy, // 购买增幅主宠
    ShowAchieve, // 显示成就相关信息
    ShowFPS,//显示FPS
    ShowMainTips,//显示主界面提示
    ShowLogoEffect,//显示主界面Logo
    ShowRewardProgress,//显示奖励进度
    QualityChanged,//通知画质变更事件
    IsPlayCartoon,
    OnButtonClick, //点击按钮统一管理
    /// <summary>
    /// Must stay last; its value equals the number of members before it, usable to size per-event
    /// tables.
    /// </summary>
    UIEventTypeCount
}
