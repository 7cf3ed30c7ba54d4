// Stand-in for the host client's SDK: messages between the host and its plug-ins.
using System;

namespace VideoOS.Platform.Messaging
{
    public delegate object MessageReceiver(Message message, FQID destination, FQID sender);

    public class Message
    {
        public string MessageId { get; }
        public object Data { get; }

        public Message(string messageId, object data = null)
        {
            MessageId = messageId;
            Data = data;
        }
    }

    public class MessageIdFilter
    {
        public string MessageId { get; }

        public MessageIdFilter(string messageId)
        {
            MessageId = messageId;
        }
    }

    public static class MessageId
    {
        public static class System
        {
            public const string ModeChangedIndication = "System.ModeChangedIndication";
        }

        public static class SmartClient
        {
            public const string ThemeChangedIndication = "SmartClient.ThemeChangedIndication";
            public const string SelectedCameraChangedIndication = "SmartClient.SelectedCameraChangedIndication";
        }
    }

    public class PlaybackCommandData
    {
        public string Command { get; set; }
        public DateTime DateTime { get; set; }
    }
}
