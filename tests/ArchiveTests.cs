using System.IO;
using JalvaTor.Carnet.manager;
using JalvaTor.Carnet.models;
using JalvaTor.Framework.manager;
using Xunit;

namespace Carnet.Tests
{
    [Collection("database")]
    public class ArchiveTests
    {
        public ArchiveTests(TestDatabase db)
        {
        }

        [Fact]
        public void ArchiveIsNamedAndRestoresTheDatabase()
        {
            string folder = Path.Combine(Path.GetTempPath(), "carnet-archive");
            Directory.CreateDirectory(folder);
            string exitArchive = ArchiveManager.Instance.CreateArchive(folder, "CARNET_007_03.zip");
            Assert.Equal(Path.Combine(folder, "CARNET_007_03.zip"), exitArchive);
            string archive = ArchiveManager.Instance.CreateArchive(folder, "CARNET");
            Assert.Matches(@"CARNET_\d{8}_\d{6}\.zip$", archive);

            Holder later = HolderManager.Instance.createModel(new Holder { Title = "После архива" });
            ArchiveManager.Instance.RestoreFromArchive(archive);

            Assert.Null(HolderManager.Instance.findModelById(later.Id));
        }
    }
}
