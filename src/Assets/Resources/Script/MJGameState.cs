//牌桌状态(DeskData.CurrGameState), 和 GameState 是同一个值
public enum MJGameState
{
    GAMESTATE_BEGIN = 0,
    GAMESTATE_START = 1,
    GAMESTATE_PLAYING = 2,
    GAMESTATE_SUANFEN = 3,
}
