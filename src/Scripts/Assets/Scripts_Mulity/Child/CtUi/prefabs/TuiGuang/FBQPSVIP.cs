/// <summary>
/// 棋牌室 VIP: 按序号显示一页
/// </summary>
public class FBQPSVIP : LeiDaUp
{
}
