/*
 * Loads an image, works out a target canvas size and the rectangle to draw into from the resize
 * mode in type, draws the scaled image onto a canvas filled with clr, and saves it in imgfmt. If
 * the source cannot be loaded it returns without writing anything, and save errors are silently
 * ignored.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

public class GenerateThumbnail
{

    public static void GenThumbnail(string pathImageFrom, string pathImageTo, int argwidth, int argheight, string type, Color clr, InterpolationMode mod,ImageFormat imgfmt)
    {
        
        Image objImages = null;
        try
        {
            objImages = Image.FromFile(pathImageFrom);
        }
        catch
        { }

        if (objImages == null)
        {
            return;
        }

        int dw = argwidth;  //縮圖寬度
        int dh = argheight;  //縮圖高度
        int w = objImages.Width;  //原圖寬度
        int h = objImages.Height;  //原圖高度
        int tow = dw;  //期望縮圖寬度
        int toh = dh;  //期望縮圖高度
        // X and Y offset the drawn image inside the canvas, and only FIXSIZE changes them; any
        // other type value leaves every size unchanged, so the image is stretched to argwidth by
        // argheight.
        int X = 0, Y = 0;

        switch (type)
        {
            case "FIXSIZE":  //指定縮圖大小
                // Compares aspect ratios by cross-multiplying, then scales with integer division:
                // for 400x200 into 100x100, 100*400 > 100*200, so toh = 200*100/400 = 50 and Y =
                // (100-50)/2 = 25, centering a 100x50 image.
                if (toh * w > tow * h)
                {
                    toh = h * dw / w;  //定寬等比例縮高
                    Y = (dh - toh) / 2;  //剩餘部分上下均分
                }
                else
                {
                    tow = w * dh / h;  //定高等比例縮寬
                    X = (dw - tow) / 2;  //剩餘部分左右均分
                }
                break;
            case "FIXWIDTH":  //指定縮圖寬.依原圖等比例
                dh = h * dw / w;
                toh = dh;
                break;
            case "FIXHEIGHT":  //指定縮圖高.依原圖等比例
                dw = w * dh / h;
                tow = dw;
                break;
            // Scales the same way as FIXSIZE, but the canvas shrinks to the scaled image instead,
            // so there is no padding and no offset.
            case "INSIZE":  //原圖不超過縮圖大小.不放大縮圖.
                if (toh * w > tow * h)
                {
                    toh = h * dw / w;  //定寬等比例縮高
                    dh = toh;  //縮圖按比例
                }
                else
                {
                    tow = w * dh / h;  //定高等比例縮寬
                    dw = tow;  //縮圖按比例
                }
                break;
        }



        //新建縮圖實例
        Bitmap bp = null;
        Graphics g = null;
        try
        {
            bp = new Bitmap(dw, dh);
            g = Graphics.FromImage(bp);
            g.Clear(clr);
            g.InterpolationMode = mod;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.DrawImage(objImages, new Rectangle(X, Y, tow, toh),
            new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
            try
            {
                bp.Save(pathImageTo, imgfmt);
            }
            catch
            {  }
        }
        finally
        {
            // The source image keeps its file locked until disposed, so this must run even when
            // drawing throws or the save fails.
            objImages.Dispose();
            if (bp != null)
                bp.Dispose();
            if (g != null)
                g.Dispose();
        }
    }

}
