using Xunit;

namespace GartaRio.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ShortTextStaysAndLongTextIsCut()
        {
            Assert.Equal(@"C:\a.exe", Utils.Utils.formatFilePath(@"C:\a.exe", 10));
            Assert.Equal("C:\\lo...e.exe", Utils.Utils.formatFilePath("C:\\long\r\npath\\file.exe", 10));

            Assert.Equal("abc", Utils.Utils.formatStringSuffix("abc", 3));
            Assert.Equal("abc...", Utils.Utils.formatStringSuffix("abcd", 3));
        }
    }
}
