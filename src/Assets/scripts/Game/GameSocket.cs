namespace ClientSocket.GameNet
{
    public class GameSocket
    {
    }
}
