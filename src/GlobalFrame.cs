/*
 * Command codes and packet types for the IPC link between the game and its hosting frame. Every
 * code is a ushort, and a message is told apart only by its main and sub code together, because
 * sub values repeat under different mains. Packet classes that implement IIPCPackage decode
 * themselves from an IPCPackageReader. They read fields with its BinaryReader in a fixed order and
 * skip padding so that offsets match the sender's layout, and their toPackageWritter returns null.
 * The other nested classes are plain field holders with no read logic.
 */
using UnityEngine;

public class GlobalFrame
{
	public GlobalFrame()
	{
	}

	public class IPC_SocketPacakge
	{
		GlobalDef.CMD_Command Command;
		byte[] cbBuffer;
	};

	//节点命令码
	public const ushort GS_FREE					=0;									//空闲状态
	public const ushort GS_PLAYING				=100;								//游戏状态

	/// <summary>
	/// Sub code 1 means send under IPC_MAIN_SOCKET but server info under IPC_MAIN_CONFIG, so a sub
	/// code must always be checked together with its main code.
	/// </summary>
	public const ushort IPC_MAIN_SOCKET							= 1;									//网络主命令
	public const ushort IPC_SUB_SOCKET_SEND						= 1;									//发送数据
	public const ushort IPC_SUB_SOCKET_RECV						= 2;									//接受数据

	//ipc主命令
	public const ushort IPC_MAIN_CONFIG							= 2;								//配置信息
	//ipc子命令
	public const ushort IPC_SUB_SERVER_INFO						= 1;								//房间信息

	public const ushort IPC_SUB_COLUMN_INFO						= 2;								//列表信息
	/// <summary>
	/// Shares the value 514 with SUB_GF_VERIFY_ACCOUNT further down, and IPC_MAIN_CONFIG shares 2
	/// with MDM_GF_VERIFY_ACCOUNT.
	/// </summary>
	public const ushort IPC_SUB_NEWS_PUBLISH_VERIFY_ACCOUNT		= 514;

	public const ushort IPC_MAIN_USER							= 3;									//用户信息
	public const ushort IPC_SUB_USER_COME						= 1;									//用户进入
	public const ushort IPC_SUB_USER_STATUS						= 2;									//用户状态
	public const ushort IPC_SUB_USER_SCORE						= 3;									//用户分数
	public const ushort IPC_SUB_GAME_START						= 4;									//游戏开始
	public const ushort IPC_SUB_GAME_FINISH						= 5;									//游戏结束
	public const ushort IPC_SUB_UPLOAD_FACE						= 6;									//上传头像
	public const ushort IPC_SUB_DOWNLOAD_FACE					= 7;									//下载头像
	public const ushort IPC_SUB_FRAME_MESSAGE					= 8;									//框架消息
	public const ushort IPC_SUB_UPDATE_EXP						= 9;									//更新经验
	public const ushort IPC_SUB_SEND_USER_RANK					= 10;									//刷新排行榜

	//控制命令
	public const ushort IPC_MAIN_CONTROL							= 4;								//控制命令
	public const ushort IPC_SUB_START_FINISH						= 1;									//启动完成
	public const ushort IPC_SUB_CLOSE_FRAME						= 2;									//关闭框架
	public const ushort IPC_SUB_JOIN_IN_GAME						= 3;									//加入游戏

	/// <summary>
	/// 0xffff is the largest ushort value, and it is used here as both the main and the sub code of
	/// the Unity transfer message.
	/// </summary>
	public const ushort IPC_UNITY_TRANSFER = 0xffff;
	public const ushort IPC_SUB_UNITY_INITIALIZED = 0xffff;

	//IPC数据包处理
	public class IPC_GF_ServerInfo : IIPCPackage
	{
		public uint dwUserID;							//进入房间玩家的ID
		public ushort wTableID;							//房间桌子ID
		public ushort wChairID;							//房间椅子ID
		public ushort wKindID;							//游戏ID
		public ushort wServerID;						//房间ID
		public ushort wGameGenre;						//游戏类型，单机/网络
		public ushort wChairCount;						//桌子椅子数
		public byte cbHideUserInfo;						//是否隐藏玩家信息
		public uint dwVideoAddr;						//玩家视频
		public string szKindName;						//游戏名称
		public string szServerName;						//房间名称

		public IPC_GF_ServerInfo()
		{
		}

		#region IIPCPackage Members

		/// <summary>
		/// No writer is built for this packet type, so callers get null and the type can only be
		/// filled through readFrom.
		/// </summary>
		public IPCPackageWritter toPackageWritter(ushort ipcMainCmd, ushort ipcSubCmd) {
			return null;
		}

		/// <summary>
		/// Offsets follow from the reads: a uint at 0 and six ushorts end at 16, and the hide flag
		/// byte sits at 16. After the padding, dwVideoAddr sits at 20 to 24, and the two names
		/// follow it.
		/// </summary>
		public void readFrom(IPCPackageReader reader) {
			System.IO.BinaryReader r = reader.reader;
			this.dwUserID = r.ReadUInt32();
			this.wTableID = r.ReadUInt16();
			this.wChairID = r.ReadUInt16();
			this.wKindID = r.ReadUInt16();
			this.wServerID = r.ReadUInt16();
			this.wGameGenre = r.ReadUInt16();
			this.wChairCount = r.ReadUInt16();
			this.cbHideUserInfo = r.ReadByte();
			// After the single byte the stream is at 17. Moving forward 3 puts dwVideoAddr at 20,
			// and without the skip every later field would be read three bytes early.
			r.BaseStream.Position += 3;//过滤3字节
			this.dwVideoAddr = r.ReadUInt32();
			// Each name is read through MemoryUtil.readString with a fixed size of 32, so the
			// second name starts at a fixed offset whatever the length of the first.
			this.szKindName = MemoryUtil.readString( r, 32 );
			this.szServerName = MemoryUtil.readString( r, 32 );
		}

		/// <summary>
		/// Builds a one-line text dump of the decoded fields.
		/// </summary>
		public override string ToString() {
			return string.Format("[IPC_GF_ServerInfo] userid:{0}, tableid:{1}, chairid:{2}, kindid:{3}, " +
													"serverid:{4}, gameGenre:{5}, chaircount:{6}, hideuserinfo:{7}, kindname:{8}, " +
													"servername:{9}",
						this.dwUserID, this.wTableID, this.wChairID, this.wKindID, this.wServerID, this.wGameGenre, this.wChairCount,
						this.cbHideUserInfo, this.szKindName, this.szServerName );
		}

		#endregion
	};

	//用户头像
	public class IPC_UserFace
	{
		public uint dwUserID;							//用户标识
		public uint dwFaceSize;							//头像大小
		public byte[] FaceData;							//头像数据
	};

	//用户状态
	public class IPC_UserStatus: IIPCPackage
	{
		public uint dwUserID;							//用户标识
		public ushort wNetDelay;						//网络延时
		public byte cbUserStatus;						//玩家状态
		
		#region IIPCPackage Members

		public IPCPackageWritter toPackageWritter(ushort ipcMainCmd, ushort ipcSubCmd) {
			return null;
		}

		/// <summary>
		/// Reads 4, then 2, then 1 byte in the declared order, and does not skip anything after the
		/// status byte.
		/// </summary>
		public void readFrom(IPCPackageReader reader) {
			System.IO.BinaryReader r = reader.reader;
			this.dwUserID = r.ReadUInt32();
			this.wNetDelay = r.ReadUInt16();
			this.cbUserStatus = r.ReadByte();
		}

		#endregion
	};

	//用户分数
	public class IPC_UserScore: IIPCPackage
	{
		public uint dwUserID;							//用户标识
		public GlobalDef.tagUserScore UserScore;				//用户分数

		#region IIPCPackage Members

		public IPCPackageWritter toPackageWritter(ushort ipcMainCmd, ushort ipcSubCmd) {
			return null;
		}

		public void readFrom(IPCPackageReader pkg) {
			// A fresh tagUserScore is created on each read, so values from an earlier decode are
			// not carried over.
			this.UserScore = new GlobalDef.tagUserScore();
			System.IO.BinaryReader r = pkg.reader;
			this.dwUserID = r.ReadUInt32();
			// Discards 4 bytes after the user ID, so the score data starts 8 bytes into the
			// packet.
			r.ReadInt32();//AlignBit
			// Passes the whole package on, so the score decodes itself through the package's
			// reader, following the 8 bytes read here.
			this.UserScore.readFrom( pkg );
		}

		public override string ToString() {
			return string.Format("[dwUserID={0}, UserScore={1}]", this.dwUserID, this.UserScore.ToString() );
		}

		#endregion

	};

	public class IPC_UpdateUserExp : IIPCPackage {
		public ushort wChairID;							//椅子号
		public uint dwGameLevel;					//用户等级

		#region IIPCPackage Members

		public IPCPackageWritter toPackageWritter(ushort ipcMainCmd, ushort ipcSubCmd) {
			return null;
		}

		public void readFrom(IPCPackageReader pkg) {
			System.IO.BinaryReader r = pkg.reader;
			this.wChairID = r.ReadUInt16();
            // Discards the 2 bytes after the chair ID, so dwGameLevel is read from offset 4 rather
            // than 2.
            r.ReadInt16();
			this.dwGameLevel = r.ReadUInt32();
		}

		public override string ToString() {
			return string.Format("[wChairID={0}, dwGameLevel={1}]", this.wChairID, this.dwGameLevel );
		}

		#endregion
	};

	//加入游戏数据包
	public class IPC_JoinInGame
	{
		public ushort wTableID;							//桌子号码
		public ushort wChairID;							//椅子号码
	};

	//GF_INFO 信息
	public class CMD_GF_Info
	{
		public byte bAllowLookon;						//允许旁观
	}

	//GF_OPTION 配置命令
	public class CMD_GF_Option
	{
		public byte bGameStatus;						//游戏状态
		public byte bAllowLookon;						//允许旁观
	}

	//CMD_GF_LookonControl 旁观控制
	public class CMD_GF_LookonControl
	{
		public uint dwUserID;						//旁观用户
		public byte bAllowLookon;					//允许旁观				
	};

	//CMD_GF_KickTableUser 请离出table	
	public class CMD_GF_KickTableUser
	{
		public uint dwUserID;						//请离用户
	};

	//CMD_GF_UserChat 用户聊天消息
	public class CMD_GF_UserChat
	{
		//聊天属性
		public ushort wChatLength;					//信息长度
		public uint crFontColor;					//信息颜色

		//目标用户
		public uint dwSendUserID;					//发送用户
		public uint dwTargetUserID;					//目标用户

		//聊天内容
		public string szChatMessage;			//聊天信息			
	};

	//CMD_GF_Gift 礼物赠送包
	//CMD_GF_GiftNotify包
	public class CMD_GF_Gift
	{
		//基本属性
		public uint dwSendUserID; //发送用户
		public uint dwRcvUserID; //接收用户
		public ushort wGiftID; //礼物ID
	}
	/// <summary>
	/// Same three fields as CMD_GF_Gift.
	/// </summary>
	public class CMD_GF_GiftNotify
	{
		//基本属性
		public uint dwSendUserID; //发送用户
		public uint dwRcvUserID; //接收用户
		public ushort wGiftID; //礼物ID
	}

	//CMD_GF_OffLine
	public class CMD_GF_OffLine
	{
		public ushort wUserChairID;
		public bool bOffLineFlag;
		public uint dwCountDownTime;
	}

	//CMD_GF_GlobalChat
	public class CMD_GF_GlobalChat
	{
		public ushort wMessageType;
		public ushort wChatLength;							//消息长度
		public uint crFontColor;							//消息颜色
		public string szSendUserNickName;				//发送玩家昵称
		public string szChatMessage;						//聊天信息			
	};

	/// <summary>
	/// Same value as IPC_MAIN_CONFIG.
	/// </summary>
	public const ushort MDM_GF_VERIFY_ACCOUNT = 2;
	#region 视界
	public const ushort SUB_GF_VERIFY_ACCOUNT					= 514;
	#endregion

	public const ushort MDM_GR_OTHER = 99;
	
	/// <summary>
	/// Main command MDM_GR_OTHER groups these two subs: 1 requests the signing info and 2 carries
	/// the reply.
	/// </summary>
	public const ushort SUB_GR_QUERY_ALIPAY_SIGNINFO = 1;	//请求签约信息[GFframe--->GFlogic]
	public const ushort SUB_GR_ALIPAY_SIGNINFO = 2;			//响应签约信息[GFlogic--->GFframe--->GFclient]
	
	public class CMD_GR_AlipaySignInfo
	{
		public bool bSigned;
		public string signNo;
		public string alipayUserID;
		
		/// <summary>
		/// Starts as unsigned, with both strings null until a reply fills them.
		/// </summary>
		public CMD_GR_AlipaySignInfo()
		{
			bSigned = false;
			signNo = null;
			alipayUserID = null;
		}
	}
	
	//CMD_GF_Message 系统消息
	public class CMD_GF_Message
	{
		public ushort wMessageType;								//信息类型
		public ushort wMessageLength;							//信息长度
		public string szContent;					//消息内容
	}

	// 消息类型掩码
	public const ushort SMT_INFO = 0x0001;
	/// @brief 弹出
	public const ushort SMT_EJECT = 0x0002;
	/// @brief 广播
	public const ushort SMT_GLOBAL = 0x0004;
	/// @brief 关闭
	public const ushort SMT_CLOSE_GAME = 0x1000;
	/// <summary>
	/// Each SMT value is a separate bit, so flags can be combined and tested with bitwise AND. For
	/// example, SMT_EJECT | SMT_GLOBAL gives 0x0006.
	/// </summary>
	public const ushort SMT_EJECT_IE = 0x2000;

	//房间命令
	public const ushort MDM_GF_GAME = 100;//游戏命令
	/// <summary>
	/// Sub codes under these mains are grouped by hundreds: 1 to 7 for frame control, 100 and 101
	/// for setup, 200 for chat, 300 for system messages, and 400 and 401 for gifts and marquee
	/// chat.
	/// </summary>
	public const ushort MDM_GF_FRAME = 101;//框架命令

	//框架命令
	public const ushort SUB_GF_INTO					= 1;									//框架登陆
	public const ushort SUB_GF_USER_READY			= 2;									//用户同意
	public const ushort SUB_GF_LOOKON_CONTROL		= 3;									//旁观控制
	public const ushort SUB_GF_KICK_TABLE_USER		= 4;									//踢出桌子
	public const ushort SUB_GF_USER_COMPLAIN		= 5;									//用户投诉
	public const ushort SUB_GF_AWARD_AMOUNT			= 6;									//用户加分
	public const ushort SUB_GF_USER_OFFLINE      = 7;                                  //用户断线

	//配置命令
	public const ushort SUB_GF_OPTION				= 100;									//游戏配置
	public const ushort SUB_GF_SCENE				= 101;									//场景信息

	//聊天命令
	public const ushort SUB_GF_USER_CHAT			= 200;									//用户聊天

	//系统消息
	public const ushort SUB_GF_MESSAGE				= 300;									//系统消息

	//礼物消息
	public const ushort SUB_GF_GIFT					= 400;									//用户礼物
	/// <summary>
	/// Sits next to SUB_GF_GIFT at 401, and its payload is CMD_GF_GlobalChat, which adds a message
	/// type and a sender nickname to the chat text.
	/// </summary>
	public const ushort SUB_GF_GLOBAL_CHAT			= 401;									//跑马灯聊天
}
