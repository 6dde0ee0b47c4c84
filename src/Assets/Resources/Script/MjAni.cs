//Majiang.PlayAni 的动画
public enum MjAni
{
    mjNextAni,      //牌尾的下一张
    mjTurnOverAni,  //翻牌
}
