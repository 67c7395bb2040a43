using System.IO;
using TORTEZA.NSFWriter;
using Xunit;

namespace NSFWriterTests
{
    public class StartTests
    {
        [Fact]
        public void CreateWriterMakesTheMailFileAndRefusesANullPath()
        {
            using (WriterRun run = new WriterRun())
            {
                Assert.StartsWith("database copied from mail85.ntf", run.Text());
                Assert.Contains("title Mail", run.Text());
            }
            NSFWriterException exception = Assert.Throws<NSFWriterException>(() => WriterRun.Start(null));
            Assert.Equal(NSFErrorCode.PathNull.ToString(), exception.Message);
        }
    }
}
