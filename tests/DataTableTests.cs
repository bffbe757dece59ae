/*
 * Checks the level and skin tables as BinDataReader loads them from the shipped data, and checks
 * the tabtoy DataReader on byte streams built by the helpers at the end. Str, Header and Row write
 * the length-prefixed pieces of a table file, and Bytes collects what a callback writes into an
 * array. The lookup tests also check the Log text collected by TestHost.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DataBase;
using tabtoy;
using Xunit;

/// <summary>The data tables: the level and skin tables load from the shipped data; the tabtoy reader's rules.</summary>
public class DataTableTests : TestHost
{
    [Fact]
    public void LevelTableLoadsItsThreeRowsOnceForListAndLookup()
    {
        var rows = BinDataReader.Instance.GetLevelConfigList();

        Assert.Equal(new[] { (1, "Lv_1", 100, false, 1, 3), (2, "Lv_2", 150, false, 2, 4), (3, "Lv_3", 200, true, 1, 5) },
            rows.Select(r => (r.ID, r.MapID, r.EnemyLifeValue, r.isBossLevel, r.MaxIndex, r.EnemiesCount)));
        // rows[1] is the row with ID 2, so the list and the lookup must hand out the very same
        // object, not a second load.
        Assert.Same(rows[1], BinDataReader.Instance.GetLevelConfigData(2));
        Assert.Empty(Log);
    }

    [Fact]
    public void UnknownLevelIdGivesNullAndOneErrorLine()
    {
        Assert.Null(BinDataReader.Instance.GetLevelConfigData(99));
        Assert.Equal(new[] { "tabtoy [Error] GetLevelConfigByID failed, ID: 99" }, LogLines());
    }

    [Fact]
    public void SkinTableRowsNameTheirPrefabAndPictureAndUnknownSkinIdGivesNull()
    {
        var rows = BinDataReader.Instance.GetSkinConfigList();

        Assert.Equal(new[] { (1, "Skin_1", "经典", "默认皮肤", 0, "skin_1", 0), (2, "Skin_2", "火焰", "进10球解锁", 10, "skin_2", 100) },
            rows.Select(r => (r.SkinId, r.SkinPrefbPath, r.SkinName, r.Introduction, r.Condition, r.SkinPicPath, r.Prices)));
        foreach (var row in rows)
        {
            // Each row's paths must resolve under Resources. The stub names an asset after its
            // file, so the loaded asset's name equals the path.
            Assert.Equal(row.SkinPrefbPath, ResManager.Instance.LoadSkin(row.SkinPrefbPath)?.name);
            Assert.Equal(row.SkinPicPath, ResManager.Instance.LoadImg(row.SkinPicPath)?.name);
        }
        Assert.Null(BinDataReader.Instance.GetSkinConfigData(3));
        Assert.Equal(new[] { "tabtoy [Error] GetSkinConfigBySkinId failed, SkinId: 3" }, LogLines());
    }

    [Fact]
    public void RowEndsAtItsLengthAndUnknownTagsArePassedOver()
    {
        var reader = Reader(w =>
        {
            Header(w, "TABTOY");
            Row(w, f => { f.Write(65536); f.Write(7); });
            w.Write(65538); w.Write(999); // after the first row's end: not its EnemyLifeValue
            Row(w, f =>
            {
                f.Write(65536); f.Write(8);
                // The long and the "skipped" string are absent from the expected tuple, so the
                // reader must step over both to reach the last field.
                f.Write((2 << 16) | 9); f.Write(123456789012L);
                f.Write(393217); Str(f, "Lv_8");
                f.Write((6 << 16) | 8); Str(f, "skipped");
                f.Write(65541); f.Write(6);
            });
        });
        Assert.True(reader.ReadHeader());

        var table = new DataConfig_LevelConfig();
        DataConfig_LevelConfig.Deserialize(table, reader);

        Assert.Equal(new[] { (7, "", 0, 0), (8, "Lv_8", 0, 6) },
            table.LevelConfig.Select(r => (r.ID, r.MapID, r.EnemyLifeValue, r.EnemiesCount)));
    }

    [Fact]
    public void HeaderThatIsNotTabtoysOrIsCutShortIsRefused()
    {
        Assert.False(Reader(w => Header(w, "TABTOX")).ReadHeader());
        // A bare tag string with no int after it, so the header is cut short.
        Assert.False(Reader(w => Str(w, "TABTOY")).ReadHeader());
    }

    string[] LogLines() => Log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

    static DataReader Reader(Action<BinaryWriter> write) => new DataReader(new MemoryStream(Bytes(write)));

    static byte[] Bytes(Action<BinaryWriter> write)
    {
        var ms = new MemoryStream();
        // Disposing the writer flushes it first. MemoryStream.ToArray still works after the stream
        // is closed.
        using (var w = new BinaryWriter(ms)) write(w);
        return ms.ToArray();
    }

    static void Str(BinaryWriter w, string s)
    {
        byte[] b = Encoding.UTF8.GetBytes(s);
        w.Write(b.Length);
        w.Write(b);
    }

    static void Header(BinaryWriter w, string tag)
    {
        Str(w, tag);
        w.Write(1);
    }

    static void Row(BinaryWriter w, Action<BinaryWriter> fields)
    {
        // The fields go to their own buffer first so the row can be prefixed with its byte length,
        // which lets the reader stop at the row's end.
        byte[] b = Bytes(fields);
        w.Write(655360);
        w.Write(b.Length);
        w.Write(b);
    }
}
