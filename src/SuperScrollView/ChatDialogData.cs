using UnityEngine;

namespace SuperScrollView
{
    public enum MsgTypeEnum
    {
        PIC_MSG,
        SRT_MSG,
    }
    public class PersonInfo
    {
        public int mId;
        public string mName;
        public string mHeadIcon;
    }

    /// <summary>
    /// Which content field holds the message depends on mMsgType: mSrtMsg for SRT_MSG,
    /// mPicMsgSpriteName for PIC_MSG.
    /// </summary>
    public class ChatMsg
    {
        //who sent out this msg
        public int mPersonId;
        //msg type
        public MsgTypeEnum mMsgType;
        //content of string msg
        public string mSrtMsg;
        //content of picture msg. we record the sprite name here
        public string mPicMsgSpriteName;
    }
}
