using UnityEngine;

//8个button状态的情况
public enum PullarLayer_E
{
	/// <summary>
	/// Numbering starts at 1, so 0 is not a layer.
	/// </summary>
	OutLayer = 1, //外围
	MidLayer, //中间
	ThirdLayer,//最中间	
}

//圆形转盘的状态
public enum PullparState
{
	/// <summary>
	/// Idle is 0, so a default-initialised state reads as Idle.
	/// </summary>
	Idle = 0,//闲      打猎开始转
	Rotating,//转动    
	Stay_Showing,//亮起  由转变为亮时的亮光
	SmallGameRunning,//小游戏模式进行中  由亮变为灭时的灭光
}
