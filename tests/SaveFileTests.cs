using System.IO;
using ArchiveDef;
using ProtoBuf;
using Xunit;

public class SaveFileTests
{
    [Fact]
    public void GoldChangeIsWrittenAndReadBack()
    {
        Game.Fresh();
        Assert.True(PlayerSys.Instance.ChangeGold(120));

        Archive written;
        using (FileStream file = File.OpenRead(Game.SaveFile))
            written = Serializer.Deserialize<Archive>(file);
        Assert.Equal(120, written.DataList[0].Gold);

        ArchiveManager.Instance.ReloadArchive();
        Assert.Equal(120, ArchiveManager.Instance.GetArchiveData().Gold);
    }
}
