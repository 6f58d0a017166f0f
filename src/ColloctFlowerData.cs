/*
 * Keeps the flower-collection state read from server packets: task flowers, the 24-flower album,
 * medals, two collection tasks, rank, and reward items waiting to be shown. A single instance is
 * built by the static constructor and reached through instance. The init and gain methods each
 * read one packet layout from an IPCPackageReader, store the fields, and ask the UI singletons to
 * refresh or show rewards. Reward items from one packet share a random mark that is unique within
 * the pending list, and server reward strings are split into ID and count pairs. The small classes
 * and the struct at the end are the records these readers fill.
 */
using System;
using UnityEngine;
using System.IO;
using System.Collections.Generic;



public class ColloctFlowerData {
	/// <summary>
	/// Built once by the static constructor and returned by the instance property.
	/// </summary>
	private static ColloctFlowerData c_instance;

	private Dictionary<int, FlowerAchData>	m_flowerAchDic; //有下标的字典
	private List<FlowerTesk>				m_flowerTesk; //暂时先这么用，节省扩展余量
	private List<TeskFlowerData> m_teskFlower;
	private List<Medal> m_medalList;
	private List<cfRewardItem> m_cfReward; //临时存储这次收花任务的结算
	private int m_curRank;
	private int m_raiseRank;

	private ColloctFlowerData() {
		m_flowerAchDic = new Dictionary<int, FlowerAchData> ();
		m_flowerTesk = new List<FlowerTesk>();
		m_teskFlower = new List<TeskFlowerData> ();
		m_medalList = new List<Medal>();
		m_cfReward = new List<cfRewardItem> ();
		m_curRank = 0;
		m_raiseRank = 0;
	}

	/// <summary>
	/// Runs before the first use of the class, so instance is never null when read.
	/// </summary>
	static ColloctFlowerData() {
		if(null == c_instance) {
			c_instance = new ColloctFlowerData();
		}
	}
	//请求奖励 
	public void requestCFReward(int mark) {
		// Packs the reward request into a package and sends it through the game's remote
		// connection.
		IPCPackageWritter writter = new IPCPackageWritter(100, 1400);
		
		// Only the low byte of mark is sent: 256 would go out as 0.
		writter.write((byte)mark);

		GameKernalObjects.remoteConnection.sendRemotePackage(writter);
	}
	//收到之后
	// The packet: the task flowers, the album, the medal (u8), the two tasks, then the rank and its rise (u16 each).
	public void initColloctFlower(IPCPackageReader pkg) {
		// The reads must follow the packet's field order; any change here shifts every field after
		// it.
		BinaryReader br = pkg.reader;
		readTeskFlower(br);      
		readFlowerAchData(br);
		Medal medal = new Medal();
		medal.key = br.ReadByte();
		m_medalList.Add(medal);
		readFlowerTesk(br);
		m_curRank = br.ReadUInt16();
		m_raiseRank = br.ReadUInt16();
		// Before the window's panels are made the data is only kept; they show it when they are made.
		if(null != ColloctFlowerTeskDetail_mono.Instance) {
			ColloctFlowerTeskDetail_mono.Instance.appearCurTesk();
			ColloctFlowerTeskDetail_mono.Instance.appearLabelGroup();
			ColloctFlowerProgress_mono.Instance.refresh();
		}
	}

	public void gainCFReward(IPCPackageReader pkg) {
		BinaryReader br = pkg.reader; 
		// m_cfReward holds this reward's items until they are shown; it is emptied then.
		int mark = getRewardMark();
		// cfRewardItem is a struct, so the first Add stores a copy with ID 15000 and count 0; the
		// edits below then fill a second, separate entry.
		cfRewardItem second = new cfRewardItem();
		second.ID = 15000; //疑似ID，特殊
		second.Nums = 0;
		second.mark = mark;
		m_cfReward.Add(second);
		
		// Flag 1 means the next byte is added to 10000 (byte 5 gives 10005); otherwise the next
		// byte is used as the ID itself. Both branches read one ID byte.
		if(br.ReadByte() == 1) {
			second.ID = 10000 + br.ReadByte();
		} else {  //和一般id匹配
			second.ID = br.ReadByte();
		}
		
		second.Nums = br.ReadByte();
		second.mark = mark;
		m_cfReward.Add(second);

		
		// An optional length-prefixed string carries further rewards in the "ID:count" list form.
		if(br.ReadByte() == 1) {
			int len = br.ReadByte();
			string reward = MemoryUtil.readString(br, len);
			splitRewardString(reward, mark);
		}
		// Shows every pending item for this reward and then empties the list for the next one.
		ColloctFlowerReward_mono.instance.createColloctFlowerReward(m_cfReward);
		m_cfReward.Clear();
		// The task byte maps 1 to 'A' and anything else to 'B'; mark then holds that character's
		// code, 65 or 66, which compares equal to the char key.
		mark = (br.ReadByte() == 1) ? 'A' : 'B';
		
		// Only the matching task reads its description, limit and progress from the packet.
		for(int i = 0; i < m_flowerTesk.Count; ++i) {
			if(m_flowerTesk[i].key == mark) {
				int firstLen = (int)br.ReadByte();
				m_flowerTesk[i].describe = MemoryUtil.readString(br, firstLen);
				m_flowerTesk[i].toplimit = br.ReadByte();
				m_flowerTesk[i].progress = br.ReadByte();
                ColloctFlowerTeskDetail_mono.Instance.appearCurTesk();
			}
		}
	}
	//收花任务 进度的更新
	public void gainCFTeskProcessing(IPCPackageReader pkg) {
		BinaryReader br = pkg.reader;
		
		// Progress and completion bytes are read only when a task with this key exists; if none
		// matches they are left unread.
		char mark = br.ReadByte() == 1 ? 'A' : 'B';
		
		for(int i = 0; i < m_flowerTesk.Count; ++i) {
			if(mark == m_flowerTesk[i].key) {
				m_flowerTesk[i].progress = (int)br.ReadByte();
				m_flowerTesk[i].isComplete = (br.ReadByte() == 1) ? true : false;
				break;
			}
		}
		if(null != ColloctFlowerTeskDetail_mono.Instance) {
			ColloctFlowerTeskDetail_mono.Instance.appearCurTesk();
		}
	}
	//达到第二级
	public void gainCF2SReward(IPCPackageReader pkg) {		
		BinaryReader br = pkg.reader; 
		// Starts a new reward list whose first entry has ID 15001 and count 0, followed by the
		// items from the string. These items stay in m_cfReward after the method returns.
		m_cfReward.Clear();

		// Must run after the Clear so the new mark is checked against an empty list.
		int mark = getRewardMark();
		cfRewardItem second = new cfRewardItem();
		second.ID = 15001; //疑似ID，特殊
		second.Nums = 0;
		second.mark = mark;
		m_cfReward.Add(second);
		
		int len = br.ReadByte();
		string reward = MemoryUtil.readString(br, len);
		splitRewardString(reward, mark);
	}
	//达到第一名 前两名
	public void gainCFFront2SReward(IPCPackageReader pkg) {
		BinaryReader br = pkg.reader; 
		m_cfReward.Clear();
		int mark = getRewardMark();
		cfRewardItem second = new cfRewardItem();
		second.ID = 15002; //疑似ID，特殊
		second.Nums = 0;
		second.mark = mark;
		m_cfReward.Add(second);
		
		int len = br.ReadByte();
		string reward = MemoryUtil.readString(br, len);
		splitRewardString(reward, mark);
	}

	//达到最后2名
	public void gainCFTheEndReward(IPCPackageReader pkg) {
		BinaryReader br = pkg.reader; 
		m_cfReward.Clear();

		int mark = getRewardMark();
		cfRewardItem second = new cfRewardItem();
		second.ID = 15003; //疑似ID，特殊
		second.Nums = 0;
		second.mark = mark;
		m_cfReward.Add(second);
		
		int len = br.ReadByte();
		string reward = MemoryUtil.readString(br, len);
		splitRewardString(reward, mark);

	}

	//颜色的确认
	private void getFlowerColor(FlowerAchData flower) {
		// Unowned flowers are black. Owned odd keys get a fixed colour. Owned even keys take a
		// colour from the current room score, and any room score not listed stays black.
		Color color = Color.black;
		if(flower.isOwn) {
			if(flower.key % 2 == 0) {
				switch(ColloctFlower_mono.instance.roomScore) {
					//黄金级 初级
					case RoomScore.Ten_Room:
						color = new Color(0.81176469f, 0.81960785f, 0.827451f);
					break;
					//铂金
					case RoomScore.TwoThousand_Room:
						color = new Color(0.79607844f, 0.5176471f,0.27058825f);
					break;
					//钻石级
					case RoomScore.TenThousand_Room:
						color = new Color(0.98039216f, 0.8509804f, 0.31764707f);
					break;
				}
			} else if(flower.key % 2 == 1) {
				color = new Color(0.9866667f, 0.2627451f, 0.34509805f, 1f);
			} 
		}
		
		flower.color = color;
	}

	//获取开奖标记
	private int getRewardMark() {
		// Draws a mark from 1 to 199, since Random.Range with ints excludes the upper bound. It
		// repeats until no pending reward item already uses that mark.
		int mark = 0;
		while(true) {
			mark = UnityEngine.Random.Range(1, 200);
			
			bool same = false;
			
			for(int i = 0; i < m_cfReward.Count; ++i) {
				if(mark == m_cfReward[i].mark) {
					same = true;
					break;
				}
			}
			
			if(!same) {
				break;
			}
		}
		return mark;
	}

	//奖励转化 字符串转化 16:5，11:3
	private void splitRewardString(string reward , int mark) {
		// Both ASCII and full-width commas and colons are separators, so "16:5，11:3" gives items
		// (16, 5) and (11, 3), each tagged with mark.
		string[] temp = reward.Split(',', '，');
		for(int i = 0; i < temp.Length; ++i) {
			string[] item = temp[i].Split(':', '：');
			// A piece without exactly one colon, such as the empty one left by a trailing comma,
			// is logged and skipped.
			if(2 == item.Length) {
				cfRewardItem sec = new cfRewardItem();
				// A failed parse is logged, but the item is still added with 0 in that field,
				// because TryParse sets its out value to 0 on failure.
				if(!Int32.TryParse(item[0], out sec.ID)) {
					Debug.LogError("Error : colloct flower :int.TryParse() Error! Error 231 --TL");
				}
				if(!Int32.TryParse(item[1], out sec.Nums)) {
					Debug.LogError("Error : colloct flower : int.TryParse() Error! Error 232 --TL");
				}
				sec.mark = mark;
				
				m_cfReward.Add(sec);
			} else {
				Debug.LogError("Error : colloct flower : rewardstring split Error! Error 230 --TL");
			}
		}
	}

	//获取总价值
	public int getTeskFlowerTotalValue() {
		// Sums worth over all task flowers; it is 0 when there are none.
		int test = 0;
		foreach(TeskFlowerData flower in m_teskFlower) {
			test += flower.flowerAttribute.worth;
		}
		
		return test;
	}

	//获得花之后
	public void changFlowerAchData(int flowerID, int addNums) {
		// Searches by flower key (101 to 124), not by dictionary index; an unknown ID changes
		// nothing.
		for(int i= 0; i < m_flowerAchDic.Count; ++i) {
			if(flowerID == m_flowerAchDic[i].key) {
				m_flowerAchDic[i].getFlowerNum += addNums;

				if(!m_flowerAchDic[i].isOwn) {
					m_flowerAchDic[i].isOwn = true;
				}
				
				// The colour is recomputed because owning the flower changes it from black.
				getFlowerColor(m_flowerAchDic[i]);
				break;
			}
		}
	}
	//数据
	public char getFlowerTeskKey(int flowerID) {
		foreach(TeskFlowerData data in m_teskFlower) {
			if(flowerID == data.flowerKey) {
				return data.teskKey;
			}
		}
		
		// '0' means the flower is in neither task.
		return '0';
	}
	//特殊花 具体的花的结构 序号，名字，点赞数,是否拥有，花的颜色
	//心中的花
	// Per flower, keys 101 to 124: u8 owned (1), u16 count.
	public void readFlowerAchData(BinaryReader br) {
		m_flowerAchDic.Clear();
		// Always replaces the album with exactly 24 entries, with dictionary keys 0 to 23, which
		// the page drawing code depends on.
		for(int i = 0; i < 24; ++i) {				
			FlowerAchData flower = new FlowerAchData();
			flower.key = 101 + i;
			flower.flowerAttribute = colloctFlowerString.instance.getFlowerAttribute(flower.key);
			flower.isOwn = (br.ReadByte() == 1) ? true : false;
			flower.getFlowerNum = br.ReadUInt16();
			getFlowerColor(flower);
			m_flowerAchDic.Add(i, flower);
		}
	}
	//特殊花,花的序号，得到的数量，所属组
	// u8 count, then per flower: u16 key, u16 count needed, u8 task (1 'A', else 'B').
	public void readTeskFlower(BinaryReader br) {
		m_teskFlower.Clear();
		TeskFlowerData flowerData = null;
		// The first byte is the number of task flowers that follow; 0 leaves the list empty.
		for(int i = br.ReadByte(); i > 0; --i) {
			flowerData = new TeskFlowerData();
			flowerData.flowerKey = br.ReadUInt16();
			flowerData.getNum = br.ReadUInt16();
			flowerData.teskKey = br.ReadByte() == 1 ? 'A' : 'B';
			
			flowerData.flowerAttribute = colloctFlowerString.instance.getFlowerAttribute(flowerData.flowerKey);
			
			m_teskFlower.Add(flowerData);
		}
	}
	//收花任务 描述，需要的量，当前的量
	// Tasks 'A' and 'B': u8 amount needed, u8 progress.
	public void readFlowerTesk(BinaryReader br) {
		m_flowerTesk.Clear();
		// The task descriptions come from the string table; only the limit and progress are read
		// from the packet.
		char[] key = new char[]{'A' , 'B'};
		for(int i = 0; i < 2; ++i) {
			FlowerTesk flowerTesk = new FlowerTesk();
			flowerTesk.key = key[i];
			flowerTesk.describe = colloctFlowerString.instance.getFlowerTeskDescribe(key[i]);
			flowerTesk.toplimit = br.ReadByte();
			flowerTesk.progress = br.ReadByte();
			m_flowerTesk.Add(flowerTesk);
		}
	}

	//the assistment function
	public FlowerAchData seekAchDic(GameObject target) {
		// Returns the album entry whose drawn sprite is target, or null if no drawn flower
		// matches.
		for(int i = 0; i < m_flowerAchDic.Count; ++i) {
			if(target == m_flowerAchDic[i].flowerObj) {
				return m_flowerAchDic[i];
			}
		}
		return null;
	}
	//访问属性
	public static ColloctFlowerData instance {
		get {
			return c_instance;
		}
	}
	
	public Dictionary<int, FlowerAchData> flowerAchDic {
		get {
			return m_flowerAchDic;
		}
	}
	
	public List<FlowerTesk> flowerTesk {
		get {
			return m_flowerTesk;
		}
	}

	public List<TeskFlowerData> teskFlower {
		get {
			return m_teskFlower;
		}
	}

	public int curRank {
		get {
			return m_curRank;
		}
	}

	public int raiseRank {
		get {
			return m_raiseRank;
		}
	}
}

//-------------------------------------------

public class FlowerAttribute{ //这是表中的属性
	public int key;
	public int grade;
	public int worth;
	public int integral;
	public int upGradeKey;
	public int upGradeNum;
	public List<string> spriteName;
	public string name;
	public string describe;
	
	public FlowerAttribute() {
		key = 0;
		grade = 0;
		worth = 0;
		integral = 0;
		upGradeKey = 0;
		upGradeNum = 0;

		spriteName = new List<string>();
		name = string.Empty;
		describe = string.Empty;
	} 
}
//花朵属性
public class FlowerAchData {
	/// <summary>
	/// Album keys run from 101 to 124. Even keys draw with the "_S" name and take a room-score
	/// colour.
	/// </summary>
	public int key;
	
	public FlowerAttribute flowerAttribute;

	public bool isOwn;
	public int getFlowerNum;

	public GameObject flowerObj;
	public UILabel numLabel;
	public GameObject attributePlane; 
	
	public Color color;

	public FlowerAchData() {
		flowerAttribute = null;
		getFlowerNum = 0;
		// Defaults to owned and white; readFlowerAchData overwrites both from the packet.
		isOwn = true;
		flowerObj = null;
		attributePlane = null;
		color = Color.white;
	}

	public override string ToString() {
		return string.Format("[FlowerAchData] :: key = {0},isOwn = {1},getFlowerNum = {2}",
		                     this.key, this.isOwn, this.getFlowerNum);
	}
}

//特殊花属性
public class TeskFlowerData {
	public int flowerKey;  //标识服
	public int getNum; //客户端使用，需要的数量
	/// <summary>
	/// Set to 'A' when the packet byte is 1, otherwise 'B'.
	/// </summary>
	public char teskKey; //'A' | 'B'
	
	public FlowerAttribute flowerAttribute; //具体属性 可查

	//温度板暂用 以后可能删除
	public GameObject obj;
	public GameObject plane;

	public TeskFlowerData() {
		flowerKey = 0;
		getNum = 0;
		teskKey = 'A';
		
		flowerAttribute = null;

		obj = null;
		plane = null;
	}
	
	public override string ToString() {
		return string.Format("[TeskFlowerData] :: flowerKey = {0},getNum = {1},teskKey = {2}",
		                     this.flowerKey, this.getNum, this.teskKey);
	}
}

//收花任务内容
public class FlowerTesk {
	public char key;
	public int toplimit;  //最高要求
	public int progress;
	public bool isComplete;
	public string describe;
	public UILabel describeLabel;

	public FlowerTesk() {
		key = 'A';
		progress = 0;
		toplimit = 0;
		isComplete = false;
		describe = string.Empty;
		describeLabel = null;
	}
	
	public override string ToString() {
		return string.Format("[FlowerTesk] :: key = {0},describe = {1},toplimit = {2},progress = {3},isComplete = {4}",
		                     key, describe, toplimit, progress, isComplete);
	}
}

//收花排行
public class FlowerRankData {
	public string playerRank;
	public string playerName;
	public string commonNum;
	public string highGradeNum;
	public string totalValue;

	//保存原始数据
	public string data;

	public FlowerRankData() {
		playerRank = string.Empty;
		playerName = string.Empty;
		commonNum = string.Empty;
		highGradeNum = string.Empty;
		totalValue = string.Empty;
		data = string.Empty;
	}
}

public class FlowerHonorRankData {
	public string playerRank;
	public string playerName;
	public string totalValue;
	public string honorName;

	public FlowerHonorRankData() {
		playerRank = string.Empty;
		playerName = string.Empty;
		totalValue = string.Empty;
		honorName = string.Empty;
	}
}

//收花任务礼物盒
public class GiftBoxData {
	public GameObject giftBox;
	public bool isOpen;

	//开奖标记
	public int mark1;
	public int mark2;
	public GiftBoxData() {}

}

//勋章
public class Medal {
	public int key;
	public string name;
	public int grade;
	public int num;
	public string attribute;
	public string picName;
	public GameObject obj;
	
	public Medal() {
		key = 0;
		name = string.Empty;
		grade = 0;
		num = 0;
		attribute = string.Empty;
		picName = string.Empty;
		obj = null;
	}
	
	public override string ToString() {
		return string.Format("[Medal] :: key = {0},grade = {2},num = {3},attribute = {4}",
		                     key, name, grade, num, attribute);
	}
}

//方便管理分阶段发奖
public struct cfRewardItem {
	/// <summary>
	/// Because this is a struct, adding it to a list stores a copy, and later edits to the local
	/// variable do not change entries already added.
	/// </summary>
	public int ID;
	public int Nums;
	
	public int mark;
	
	public override string ToString ()
	{
		return string.Format ("[cfRewardItem] :: ID = {0},Nums = {1},mark = {2}", ID, Nums, mark);
	}
}
