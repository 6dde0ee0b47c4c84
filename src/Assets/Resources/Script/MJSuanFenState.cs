//算分结束时的状态(MessageLogic.G_SuanFenOverState)
public enum MJSuanFenState
{
    SUANFEN_DESKISNOTME = 1,    //桌子不是自己的
}
