using UnityEngine;

public struct WeibRewardItem
{
	public int ID;
	public int nums;
}

/// @brief 支持的微博分享类型
public enum enWeiboType
{
	WT_TENCENT = 0, // 腾讯微博
	WT_SINA, // 新浪微博
	/// <summary>
	/// WT_WEIBO_COUNT is the number of real types (2). Keep it last so it can serve as a loop
	/// bound.
	/// </summary>
	WT_WEIBO_COUNT // 不是微博，纯数字
};

/// @brief 执行微博操作的状态码
public enum enWeiboAction
{
	WB_ACTION_NONE = 0,
	WB_ACTION_SENDWEIBO = 1,
	WB_ACTION_AUTHORIZE = 2
};

/// @brief 操作微博结果返回码
public enum WB_Result
{
	WB_RESULT_SUCCESS = 0,//成功 
	WB_RESULT_FAIL = 1,//失败 
	WB_RESULT_NOHANDLER = 2,//暂无此类型微博句柄 
	WB_RESULT_WEIBOTYPE_FAIL = 3,//微博分享操作失败
	WB_RESULT_INIT_FAIL = 4,//初始化失败       
	WB_RESULT_PARAM_FAIL = 5, //参数错误           
	/// <summary>
	/// The values jump to 10, so do not use WB_Result to index an array.
	/// </summary>
	WB_RESULT_NEEDAUTHOR_FAIL = 10//需要授权错
};
