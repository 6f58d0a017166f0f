/*
 * Handles one server message about the local player's payment-signing status. It reads a signed
 * flag and two fixed 64-byte text fields into the player's aliPayInfo, then refreshes the quick
 * level-up window's button state if that window exists.
 */
using UnityEngine;

public class SocketOtherProcessor : GameMessageProcessor
{
    public SocketOtherProcessor(GameStatics gameStatics)
        :base(99, gameStatics)
    {

    }

    protected override void init()
    {
        m_processTable.Add((ushort)2, new processIPCPackage(processAliPaySignInfo));
        
    }

    private void processAliPaySignInfo(ushort mainCmd, ushort subCmd, IPCPackageReader pkg)
    {
        Debug.Log("ali Sign Info");
        var reader = pkg.reader;
        PlayerInfo localPlayer = m_gameStatics.getLocalPlayer();
        if (localPlayer != null)
        {
            // Any nonzero byte counts as signed.
            localPlayer.aliPayInfo.bSigned = reader.ReadByte() == 0 ? false : true;

            // Both fields are fixed 64-byte blocks read in order; the sign number is decoded as
            // GB2312 and the user ID as UTF-8.
            byte[] outSignNo = reader.ReadBytes(64);
            Debug.Log(MemoryUtil.gb2312encoding.GetString(outSignNo));
            localPlayer.aliPayInfo.signNo = MemoryUtil.gb2312encoding.GetString(outSignNo);

            byte[] outAlipayUserID = reader.ReadBytes(64);
            Debug.Log(MemoryUtil.gb2312encoding.GetString(outAlipayUserID));
            localPlayer.aliPayInfo.alipayUserID = System.Text.Encoding.UTF8.GetString(outAlipayUserID);


            if ( null != GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow  )
            {
                string bindTip = string.Format("Log : OtherProcessor is return :bSigned = {0}, Log 1010 -- TL ", localPlayer.aliPayInfo.bSigned);
                Debug.Log(bindTip);
                Debug.Log("localPlayer.aliPayInfo.alipayUserID = " + localPlayer.aliPayInfo.alipayUserID);
                GameKernalObjects.s_guiImplMgr.m_quickLevelUpWindow.btnStateChange();
            }
        }
     }
}
