using Xunit;
namespace Tests
{
    public class SmokeTests : TestBase
    {
        [Fact]
        public void Opens()
        {
            string html = Open();
            System.IO.File.WriteAllText("/tmp/page.html", html + new System.Web.HttpRequest("UID02205A.aspx", "http://127.0.0.1/UID02205A.aspx", "").FilePath);
            Assert.Equal("AR01000001", Field(html, "Txt_ARVHDTM_AR_NO"));
        }
    }
}
