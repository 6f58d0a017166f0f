/*
 * Singleton that sends lottery-ticket requests to the server and stores the parsed replies. Each
 * request is an IPCPackageWritter with the IPC_REQUEST_GAME main code and a caller-supplied or
 * fixed command, sent through GameKernalObjects.remoteConnection. readFromRewardData reads one
 * reward reply into the shared RewardData. It overwrites the per-round fields and adds to running
 * totals that persist until RewardData.clear. readLottery51 stores a single byte in lottery51Mark.
 */
using System.IO;
using UnityEngine;

public class LotteryTickeData
{
    private static LotteryTickeData c_instance;

    private RewardData m_rewardData;

    private int m_lottery51Mark;

    /// <summary>
    /// lottery51Mark starts at -1. readLottery51 stores a byte, which is 0 to 255, so -1 shows that
    /// no value has arrived yet.
    /// </summary>
    private LotteryTickeData()
	{
        m_rewardData = new RewardData();
        m_lottery51Mark = -1;
	}

    public static LotteryTickeData instance
    {
        get { return c_instance;}
    }

    public RewardData rewardData
    {
        get { return m_rewardData; }
    }

    public int lottery51Mark
    {
        get { return m_lottery51Mark; }
        set { m_lottery51Mark = value; }
    }

    /// <summary>
    /// The static constructor runs once before the type is first used, so instance is set before
    /// any caller can read it.
    /// </summary>
    static LotteryTickeData()
    {
        if (c_instance == null)
        {
           c_instance = new LotteryTickeData();
        }
    }

    public void askMessageFromServers(ushort command)
    {
        // Unlike applyRequest, this also marks the ticket behaviour as scraping before it sends.
        LotteryTicketBehaviour_mono.instance.IsScrapeing = true;
        IRemoteConnection remote = GameKernalObjects.remoteConnection;
        IPCPackageWritter wtitter = new IPCPackageWritter((ushort)m_ipcResProtocol.IPC_REQUEST_GAME, command);
        remote.sendRemotePackage(wtitter);
    }

    public  void applyRequest(ushort command)
    {
        IPCPackageWritter wtitter = new IPCPackageWritter((ushort)m_ipcResProtocol.IPC_REQUEST_GAME, command);
        GameKernalObjects.remoteConnection.sendRemotePackage(wtitter);
    }


    public  void readFromRewardData(IPCPackageReader pkg)
    {
        // Fields must be read in exactly this order and size: grade byte, factor float, currency
        // flag byte, amount uint32, equal-count byte, aim id byte, then six show-id bytes.
        BinaryReader reader = pkg.reader;
        m_rewardData.rewardGrade =  assessPrizeGrade(reader.ReadByte());
        m_rewardData.rewardFactor = reader.ReadSingle();
        // A flag of 1 means the amount is quan; any other value means money. The unused one is set
        // to 0, so only the matching running total grows.
        if (reader.ReadByte() == 1)
        {
            m_rewardData.rewardMoney = 0;
            m_rewardData.rewardQuan = (int)reader.ReadUInt32();
        }
        else
        {
            m_rewardData.rewardQuan = 0;
            m_rewardData.rewardMoney = (int)reader.ReadUInt32();
        }

        m_rewardData.rewardEqualNums = reader.ReadByte();
        m_rewardData.aimAnimalId = reader.ReadByte();
        for (int i = 0; i < 6; ++i)
        {
            m_rewardData.showAnimalIds[i] = reader.ReadByte();
        }

        // rewardTimes counts rounds with a non-zero equal count. Example for the totals below:
        // money 100 with factor 1.5 adds 150 to rewardTotalMoney, and the uint cast drops any
        // fraction.
        if (m_rewardData.rewardEqualNums > 0)
        {
            //获奖次数加1
            ++m_rewardData.rewardTimes;
        }

        //总金额 = 奖励金额 * 翻倍倍数
        m_rewardData.rewardTotalMoney += (uint)(m_rewardData.rewardMoney * m_rewardData.rewardFactor);

        //总饼干 = 奖励饼干总数（翻倍倍数固定为1，所以这里不必要加上翻倍倍数了）
        m_rewardData.rewardTotalQuan += (uint)m_rewardData.rewardQuan;
    }

    /// <summary>
    /// 汇报刮完了 , 来获取下一个甲种
    /// </summary>
	public void reportScrapeEnd()
    {
        IRemoteConnection remote = GameKernalObjects.remoteConnection;
        // Sends only the two codes, with no payload.
        IPCPackageWritter wtitter = new IPCPackageWritter((ushort)m_ipcResProtocol.IPC_REQUEST_GAME, (ushort)m_ipcReqProtocol.OPENING_END);
        remote.sendRemotePackage(wtitter);
    }

    private  RewardType assessPrizeGrade(int bonusId)
    {
        // SMALL is the starting value, so any id outside 0 to 8 is also graded SMALL.
        RewardType prizeType = RewardType.SMALL;
        switch (bonusId)
        {
            //未中奖
            case 0:
                prizeType = RewardType.NOREREWARD;
                break;

            //小奖
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
                prizeType = RewardType.SMALL;
                break;

            //普奖
            case 6:
                prizeType = RewardType.GENERAL;
                break;

            //大奖
            case 7:
                prizeType = RewardType.BEST;
                break;

			case 8:
				prizeType = RewardType.RUHUA37;
				break;
        }
        return prizeType;
    }

    /// <summary>
    /// 解析41命令中的51号甲种（显示用）
    /// </summary>
    /// <param name="pkg"></param>
    public void readLottery51(IPCPackageReader pkg)
    {
        BinaryReader reader = pkg.reader;
        m_lottery51Mark = reader.ReadByte();
        Debug.Log("log : readLottery51 51mark = " + m_lottery51Mark + " --TL");
    }
}

/// <summary>
/// Holds one round's reward result plus running counters (rewardTimes, rewardTotalMoney,
/// rewardTotalQuan); among the shown code only clear() resets the counters.
/// </summary>
public class RewardData
{
    public RewardType rewardGrade;
    public float rewardFactor;
    public int rewardEqualNums;
    public int rewardTimes;
    public int rewardMoney;
    public uint rewardTotalMoney;
    public int rewardQuan;
    public uint rewardTotalQuan;
    public int aimAnimalId;
    public int[] showAnimalIds;

    public RewardData()
    {
        rewardGrade = RewardType.NOREREWARD;
        rewardFactor = 0;
        rewardEqualNums = 0;
        rewardTimes = 0;
        rewardMoney = 0;
        rewardTotalMoney = 0;
        rewardQuan = 0;
        rewardTotalQuan = 0;
        aimAnimalId = 0;
        // Six entries, matching the six bytes that readFromRewardData reads.
        showAnimalIds = new int[6];
    }

    public void clear()
    {
        rewardGrade = RewardType.NOREREWARD;
        rewardFactor = 0;
        rewardEqualNums = 0;
        rewardTimes = 0;
        rewardMoney = 0;
        rewardTotalMoney = 0;
        rewardQuan = 0;
        rewardTotalQuan = 0;
        aimAnimalId = 0;
        for (int i = 0; i < 6; ++i)
        {
            showAnimalIds[i] = 0;
        }
    }

    public override string ToString()
    {
        // Debug text with the per-round fields only; totals and quan are not included.
        string result = string.Format("获奖等级 = {0},倍率 = {1},与目标相同的个数 = {2},一次获奖金额 = {3},左边动物iD = {4},右边动物ID = {5},{6},{7},{8},{9},{10}",
            rewardGrade.ToString(),
            rewardFactor,
            rewardEqualNums,
            rewardMoney,
            aimAnimalId,
            showAnimalIds[0], showAnimalIds[1],showAnimalIds[2],showAnimalIds[3],showAnimalIds[4],showAnimalIds[5]);
        return result;
    }
}
