/*
 * Checks three helpers: text shortening with an ellipsis, Unix-millisecond conversion to local
 * time, and ConcurrentList behaviour after a failed remove on an empty list.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace GartaRio.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void ShortTextStaysAndLongTextIsCut()
        {
            Assert.Equal(@"C:\a.exe", Utils.Utils.formatFilePath(@"C:\a.exe", 10));
            // Ten characters are kept, five from the head ("C:\lo") and five from the tail
            // ("e.exe"), around the "...".
            Assert.Equal("C:\\lo...e.exe", Utils.Utils.formatFilePath("C:\\long\r\npath\\file.exe", 10));

            Assert.Equal("abc", Utils.Utils.formatStringSuffix("abc", 3));
            // Text at the limit stays whole, while "abcd" keeps three characters plus "...".
            Assert.Equal("abc...", Utils.Utils.formatStringSuffix("abcd", 3));
        }

        [Fact]
        public void TimestampsCountFromTheUtcEpoch()
        {
            // Mono takes the local zone from TZ; a zone other than UTC shows any offset.
            string zone = Environment.GetEnvironmentVariable("TZ");
            // Tokyo's nonzero offset makes a result left in UTC differ from the expected local
            // time.
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.Equal(DateTimeOffset.FromUnixTimeMilliseconds(1700000000000).LocalDateTime, Utils.Time.UnixTimeStampToDateTime(1700000000000));
            }
            finally
            {
                // Restoring TZ in finally keeps the zone for later tests even when the assert
                // fails.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void RemovingFromAnEmptyListLeavesItFreeForOtherThreads()
        {
            var list = new Utils.ConcurrentList<string>();
            Assert.Throws<ArgumentOutOfRangeException>(() => list.remove());
            // Wait returns false after 1000 ms, so this fails if the throwing remove left getSize
            // blocked.
            Assert.True(Task.Run(() => list.getSize()).Wait(1000));
        }
    }
}
