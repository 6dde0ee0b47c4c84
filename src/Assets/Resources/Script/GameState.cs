//同 MJGameState (同一个状态值的另一个名字)
public enum GameState
{
    GAMESTATE_SUANFEN = (int)MJGameState.GAMESTATE_SUANFEN,
}
