public static class HallConfig
{
    //安卓的 Java 类名
    public static string packageName = "com.liaoning.mahjong.MainActivity";
}
