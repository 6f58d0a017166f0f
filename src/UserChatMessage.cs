/*
 * Holds one chat message read from binary: an Int32 channel type, then the sender name and the
 * content, read with sizes 32 and 256.
 */
using System.IO;

public class UserChatMessage
{
    public int channelType;			//渠道类型
    public string senderName;			//发送者名字
    public string content;				//发送内容
	
	public UserChatMessage()
	{
    }
	
    public void read(BinaryReader reader)
    {
       	channelType = reader.ReadInt32();
		senderName = MemoryUtil.readString(reader,32);
		content = MemoryUtil.readString(reader,256);
    }
}
