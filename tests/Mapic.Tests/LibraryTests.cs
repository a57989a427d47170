/*
 * Calls the upload, posting and helper classes directly, with requests going through the default
 * proxy that the StandIn fixture points at its local server. The tests check that uploaded
 * pictures come back unchanged, that bad accounts are refused, and that the encoder and MT give
 * fixed results.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using MapicLib;
using Xunit;

namespace Mapic.Tests
{
    public class LibraryTests : IClassFixture<StandIn>
    {
        /// <summary>
        /// Builds a 20x10 picture with one red pixel at (3,4); AssertSamePicture decodes the
        /// downloaded bytes and checks that size and that pixel, so any resize or lossy change
        /// fails the test.
        /// </summary>
        static Bitmap Picture()
        {
            Bitmap bmp = new Bitmap(20, 10);
            bmp.SetPixel(3, 4, Color.Red);
            return bmp;
        }

        static void AssertSamePicture(byte[] png)
        {
            using (Bitmap got = new Bitmap(new MemoryStream(png)))
            {
                Assert.Equal(new Size(20, 10), got.Size);
                Assert.Equal(Color.Red.ToArgb(), got.GetPixel(3, 4).ToArgb());
            }
        }

        [Fact]
        public void TwitPicAndYFrogUploadGiveTheImageBack()
        {
            string twitpic = new TwitPic("mapic", "mapicpass").UploadImage(Picture(), "地図", "map1");
            Assert.StartsWith("http://twitpic.com/", twitpic);
            AssertSamePicture(StandIn.Get(twitpic));
            string yfrog = new YFrog("mapic", "mapicpass").UploadImage(Picture(), "", "map2", "key");
            Assert.StartsWith("http://yfrog.com/", yfrog);
            AssertSamePicture(StandIn.Get(yfrog));
            // A wrong password makes TwitPic return an empty string rather than throw.
            Assert.Equal("", new TwitPic("mapic", "wrong").UploadImage(Picture(), "", "map3"));
        }

        [Fact]
        public void PhotoZoChecksTheAccountAndPostsTheImage()
        {
            Assert.True(new PhotoZo("mapic", "mapicpass").AccessNOP());
            // PhotoZo, by contrast, raises WebException for a wrong password.
            Assert.Throws<WebException>(() => new PhotoZo("mapic", "wrong").AccessNOP());
            string file = Path.Combine(Path.GetTempPath(), "photozo_test.png");
            Picture().Save(file, ImageFormat.Png);
            Dictionary<string, string> param = new Dictionary<string, string>();
            param["photo_title"] = "map";
            // The returned photo page, fetched back, must hold the saved file byte for byte.
            string url = new PhotoZo("mapic", "mapicpass").PostImage(file, "1", param);
            Assert.StartsWith("http://photozou.jp/photo/show/", url);
            Assert.Equal(File.ReadAllBytes(file), StandIn.Get(url));
        }

        [Fact]
        public void TwitterPostIsListedAndLongMessagesRefused()
        {
            Twitter tw = new Twitter("mapic", "mapicpass");
            Assert.True(tw.Post("dungeon floor 3 done"));
            // A post appears in both timelines as "user > text", and a search capped at five hits
            // finds only this one.
            Assert.Contains("mapic > dungeon floor 3 done", tw.GetUserTimeLine());
            Assert.Contains("mapic > dungeon floor 3 done", tw.GetPublicTimeLine());
            Assert.Equal(new[] { "mapic > dungeon floor 3 done" }, tw.SearchMessage("floor 3", 5));
            // A message of 141 characters is refused, and Post returns false.
            Assert.False(tw.Post(new string('a', 141)));
        }

        [Fact]
        public void StringEncodeRoundTripsAndMTGivesTheReferenceOutputs()
        {
            byte[] data = new StringEncode(1234).Encode("マップ map");
            // The first Decode gets a copy, so the second call receives the bytes exactly as
            // Encode produced them. That second call passes key 1234 as an argument to an object
            // built with 99, and the argument wins.
            Assert.Equal("マップ map", new StringEncode(1234).Decode((byte[])data.Clone()));
            Assert.Equal("マップ map", new StringEncode(99).Decode(data, 1234));
            MT mt = new MT();
            // A newly built MT must give these five values, in this order.
            Assert.Equal(new uint[] { 3499211612, 581869302, 3890346734, 3586334585, 545404204 },
                new[] { mt.NextUint(), mt.NextUint(), mt.NextUint(), mt.NextUint(), mt.NextUint() });
        }
    }
}
