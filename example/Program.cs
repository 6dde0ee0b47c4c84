// The start: does the host's part (written by the issue of the start).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
