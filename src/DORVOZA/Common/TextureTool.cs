/*
 * Texture helpers used for head images: one computes a size that fits within a maximum while
 * keeping the aspect ratio, and the other resamples a texture to a given size.
 */
using UnityEngine;

namespace DORVOZA.Common
{
    public static class TextureTool
    {
        public static Texture2D ScaleTexture(this Texture2D source, int targetWidth, int targetHeight)
        {
            // The result keeps the source format and has no mipmaps; GetPixelBilinear requires the
            // source texture to be readable.
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            float incX = (1.0f / targetWidth);
            float incY = (1.0f / targetHeight);
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    // Each target pixel samples the source bilinearly at normalized coordinates
                    // j/width and i/height, e.g. with width 64 column 32 reads the source at u =
                    // 0.5.
                    Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                    result.SetPixel(j, i, newColor);
                }
            }
            result.Apply();
            return result;
        }

        /// <summary>
        /// 计算头像要显示的尺寸
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <param name="newWidth"></param>
        /// <param name="newHeight"></param>
        public static void CalculationWidthAndHeight(int width, int height, int maxWidth, int maxHeight, out int newWidth, out int newHeight)
        {
            int tempWidth = width;
            int tempHeight = height;

            newWidth = tempWidth;
            newHeight = tempHeight;

            // Width is fitted first, then height, e.g. 100x300 within 64x64: width 64 gives height
            // 192, then height is capped at 64 and width becomes 21. Images already within the
            // maximum are never enlarged.
            if (tempWidth > maxWidth)
            {
                newWidth = maxWidth;
                newHeight = (int)(((float)newWidth * (float)tempHeight) / tempWidth);
            }

            if (newHeight > maxHeight)
            {
                newWidth = (int)((float)newWidth * (float)maxHeight / (float)newHeight);
                newHeight = maxHeight;
            }
        }

    }
}
