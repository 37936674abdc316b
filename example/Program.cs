using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using ImageProcess.Common;

// Makes a thumbnail, then describes the source and the target.
// Arguments: source path, target path, width, height, type.
public static class Program
{
    public static void Main(string[] args)
    {
        GenerateThumbnail.GenThumbnail(args[0], args[1], int.Parse(args[2]), int.Parse(args[3]), args[4],
            Color.White, InterpolationMode.HighQualityBicubic, ImageFormat.Jpeg);
        Describe(args[0]);
        Describe(args[1]);
    }

    static void Describe(string path)
    {
        Console.WriteLine("{0}: main name {1}, extension {2}, image {3}, {4}x{5}",
            ImageJudge.GetFileFullName(path), ImageJudge.GetFileMainName(path), ImageJudge.GetExtension(path),
            ImageJudge.IsImage(path), ImageJudge.GetImageWidth(path), ImageJudge.GetImageHeight(path));
    }
}
