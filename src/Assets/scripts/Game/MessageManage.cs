/*
 * Holds the single shared GameSocket, stamps cmd and scmd onto outgoing messages and sends their
 * frames. A send before Connect is logged and dropped rather than throwing.
 */
using ClientSocket.GameNet;
using UnityEngine;

public static class MessageManage
{
    public static GameSocket Socket;

    /// <summary>连接游戏服务器 (地址取自 GameConfig)</summary>
    public static void Connect()
    {
        Socket = new GameSocket();
        Socket.Connect(GameConfig.GameServerHost, GameConfig.GameServerPort);
    }

    public static void InitMessageHead(MessageDate d, byte cmd, byte scmd)
    {
        d.MessageCmd = cmd;
        d.MessageSCmd = scmd;
    }

    public static void SendMessage(MessageDate d)
    {
        if (Socket == null)
        {
            Debug.LogWarning("MessageManage: not connected, " + d.MessageCmd + "-" + d.MessageSCmd + " dropped");
            return;
        }
        Socket.Send(d.ToFrame());
    }
}
