/*
 * Checks that AppSettings.UrlExists is false for null, empty and blank URLs, and that
 * SerializationHelper reads the Url element of a WebScanner file into ServiceUrl and gives
 * settings without a URL once the file is gone.
 */
using System.IO;
using WebScanner.Utils;
using Xunit;

public class SettingsTests
{
    [Theory]
    [InlineData(null, false)]
    [InlineData("", false)]
    [InlineData("  ", false)]
    [InlineData("http://host.test/scan", true)]
    public void UrlExistsOnlyForANonBlankUrl(string url, bool exists) => Assert.Equal(exists, new AppSettings(url).UrlExists);

    [Fact]
    public void GetDataReadsTheFileOrGivesADefault()
    {
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "<WebScanner><Url>http://host.test/scan</Url></WebScanner>");
        Assert.Equal("http://host.test/scan", SerializationHelper<AppSettings>.GetData(path).ServiceUrl);
        File.Delete(path);
        Assert.False(SerializationHelper<AppSettings>.GetData(path).UrlExists);
    }
}
