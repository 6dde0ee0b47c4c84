/*
 * Checks the mahjong rule helpers without the engine: hu detection on count arrays indexed by tile
 * value, the waits of a seven-pairs hand, and the naming and ordering of fan items taken from bit
 * masks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Builds a 54-slot count array, one slot per tile value, so every tile must be below 54.
    /// </summary>
    static sbyte[] Hand(params byte[] tiles)
    {
        sbyte[] cnt = new sbyte[54];
        foreach (byte t in tiles) cnt[t]++;
        return cnt;
    }

    [Theory]
    [InlineData(new byte[] { 1, 1, 1, 21, 22, 23, 24, 25, 26, 27, 28, 29, 5, 5 }, true)]   // 刻 + 三顺 + 将
    [InlineData(new byte[] { 1, 1, 1, 21, 22, 23, 24, 25, 26, 27, 28, 29, 5 }, false)]     // 少一张
    [InlineData(new byte[] { 1, 1, 1, 21, 22, 23, 24, 25, 26, 27, 28, 29, 5, 43 }, true)]  // 任意牌43补将
    public void Hu23333_ChecksMeldsAndPair(byte[] tiles, bool hu)
    {
        Assert.Equal(hu, new MJHelper().hu23333(Hand(tiles)));
    }

    [Fact]
    public void Djhupai_FindsSevenPairsWait()
    {
        List<byte> hand = new List<byte> { 1, 1, 2, 2, 3, 3, 21, 21, 22, 22, 23, 23, 25 };
        // Six pairs plus a single 25 leave 25 as the only wait.
        Assert.Equal(new List<byte> { 25 }, new MJHelper().djhupai(hand, 0));
    }

    [Fact]
    public void GetArr_NamesMaskedItemsSortedByFan()
    {
        List<sfItem> items = new List<sfItem>();
        new SuanfenRet().GetArr(items, SuanfenRet.HTY_QDUI | SuanfenRet.HTY_4GUI1, SuanfenRet.FIX_ZIMO | SuanfenRet.FIX_TIANHU);
        // The items come back in descending fan order, and the 0-fan item comes last.
        Assert.Equal(new[] { "天和:48", "七对:24", "自摸:2", "四归一:0" }, items.Select(i => i.name + ":" + i.fan));
    }
}
