//4_13 第一个字节
public enum BuhuaArg
{
    SEND = 0,   //继续补花
    NOTIFY = 1, //告诉后台自己补花完成
}
