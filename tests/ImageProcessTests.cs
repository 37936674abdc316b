/*
 * Tests thumbnail generation and image-file inspection against real files written to a fresh
 * temporary directory. xUnit builds a new instance of the class for each test, so every test gets
 * its own directory, and Dispose removes it afterwards. Picture and Text write a one-colour PNG or
 * a plain text file there. Thumbnail runs GenThumbnail into a 100x100 PNG on a blue background and
 * loads the result, so the tests can check its size and pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using ImageProcess.Common;
using Xunit;

public class ImageProcessTests : IDisposable
{
    /// <summary>
    /// The GUID name keeps instances from sharing a directory, so files with the same name in
    /// different tests never collide.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose()
    {
        // The recursive delete also removes every picture, text file and thumbnail the helpers
        // wrote.
        Directory.Delete(dir, true);
    }

    // Draws a width x height picture of one colour as a PNG under the given file name.
    string Picture(string name, int width, int height, Color colour)
    {
        string path = Path.Combine(dir, name);
        using (Bitmap bitmap = new Bitmap(width, height))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(colour);
            bitmap.Save(path, ImageFormat.Png);
        }
        return path;
    }

    string Text(string name)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, "not a picture");
        return path;
    }

    Bitmap Thumbnail(string source, string type)
    {
        string target = Path.Combine(dir, "thumb.png");
        GenerateThumbnail.GenThumbnail(source, target, 100, 100, type, Color.Blue, InterpolationMode.HighQualityBicubic, ImageFormat.Png);
        // The Bitmap holds the file open until it is disposed, which is why each caller wraps it
        // in using.
        return new Bitmap(target);
    }

    /// <summary>
    /// For a 400x200 source in a 100x100 box, FIXWIDTH keeps width 100 and scales the height to
    /// 200*100/400 = 50. FIXHEIGHT gives 400*100/200 = 200 wide. INSIZE shrinks the longer side to
    /// 100.
    /// </summary>
    [Theory]
    [InlineData(400, 200, "FIXSIZE", 100, 100)]
    [InlineData(400, 200, "FIXWIDTH", 100, 50)]
    [InlineData(400, 200, "FIXHEIGHT", 200, 100)]
    [InlineData(400, 200, "INSIZE", 100, 50)]
    [InlineData(200, 400, "INSIZE", 50, 100)]
    [InlineData(400, 200, "STRETCH", 100, 100)]
    public void ThumbnailSizeFollowsType(int width, int height, string type, int expectedWidth, int expectedHeight)
    {
        using (Bitmap thumb = Thumbnail(Picture("source.png", width, height, Color.Red), type))
            Assert.Equal(new Size(expectedWidth, expectedHeight), thumb.Size);
    }

    [Fact]
    public void FixSizeLetterboxesAndUnknownTypeStretches()
    {
        using (Bitmap thumb = Thumbnail(Picture("wide.png", 400, 200, Color.Red), "FIXSIZE"))
        {
            // The 400x200 source scaled to 100x50 is expected to leave blue background above and
            // below it, with red at the middle row.
            Assert.Equal(Color.Blue.ToArgb(), thumb.GetPixel(50, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(50, 50).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), thumb.GetPixel(50, 99).ToArgb());
        }
        // A tall 200x400 source under STRETCH should fill the whole 100x100 thumbnail, with no
        // background bands.
        using (Bitmap thumb = Thumbnail(Picture("tall.png", 200, 400, Color.Red), "STRETCH"))
        {
            // Bicubic drawing blends the outermost pixels slightly with the background, so look one in.
            Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(1, 1).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), thumb.GetPixel(98, 98).ToArgb());
        }
    }

    [Fact]
    public void UnreadableSourceWritesNoFile()
    {
        string target = Path.Combine(dir, "thumb.png");
        GenerateThumbnail.GenThumbnail(Text("text.png"), target, 100, 100, "FIXSIZE", Color.Blue, InterpolationMode.HighQualityBicubic, ImageFormat.Png);
        // Text saved under a .png name cannot be decoded, so no target file is expected.
        Assert.False(File.Exists(target));
    }

    [Fact]
    public void IsImageNeedsKnownExtensionAndDecodableFile()
    {
        Assert.True(ImageJudge.IsImage(Picture("a.png", 4, 4, Color.Red)));
        // The file decodes as a PNG, but the .jpeg extension alone makes IsImage return false.
        Assert.False(ImageJudge.IsImage(Picture("a.jpeg", 4, 4, Color.Red)));
        Assert.False(ImageJudge.IsImage(Text("text.jpg")));
    }

    [Fact]
    public void ImageSizeOfPictureAndNonPicture()
    {
        string picture = Picture("a.png", 30, 20, Color.Red);
        Assert.Equal(new Size(30, 20), ImageJudge.GetImageSize(picture));
        Assert.Equal(30, ImageJudge.GetImageWidth(picture));
        Assert.Equal(20, ImageJudge.GetImageHeight(picture));
        // A file that cannot be decoded yields a 0x0 size rather than an exception.
        Assert.Equal(new Size(0, 0), ImageJudge.GetImageSize(Text("text.jpg")));
    }

    [Fact]
    public void PathIsTakenApartAtBackslashesAndDots()
    {
        string path = @"C:\pics\a.b.jpg";
        // Only the last dot counts. "a.b.jpg" gives ".jpg" and a main name of "a.b", while a name
        // without a dot gives an empty extension and stays whole.
        Assert.Equal(".jpg", ImageJudge.GetExtension(path));
        Assert.Equal("a.b.jpg", ImageJudge.GetFileFullName(path));
        Assert.Equal("a.b", ImageJudge.GetFileMainName(path));
        Assert.Equal("", ImageJudge.GetExtension("noextension"));
        Assert.Equal("noextension", ImageJudge.GetFileMainName(@"C:\pics\noextension"));
    }
}
