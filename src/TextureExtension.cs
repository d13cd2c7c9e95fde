using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

// My extensions for Texture2D 
public static class TextureExtension
{
    /// <summary>
    /// Coordinates are held as short; the int constructor casts, so positions must stay within 0 to
    /// 32767.
    /// </summary>
    public struct Point
    {
        public short x;
        public short y;

        public Point(short aX, short aY)
        {
            x = aX;
            y = aY;
        }

        public Point(int aX, int aY) : this((short) aX, (short) aY)
        {
        }
    }

    /// <summary>
    ///     Flood fills the are sourounding x,y with the color <paramref name="aFillColor" />
    /// </summary>
    /// <param name="aTex">The Texture2D on which to operate (Texture must be marked as isReadable!)</param>
    /// <param name="aX">x Position</param>
    /// <param name="aY">y Position</param>
    /// <param name="aFillColor">Replacement color</param>
    public static void FloodFillArea(this Texture2D aTex, int aX, int aY, Color aFillColor)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();

    int w = aTex.width;
    int h = aTex.height;
    // GetPixels needs a readable texture; edits stay in this copy until SetPixels, and Apply is
    // still needed to upload them.
    Color[] colors = aTex.GetPixels();
    // Pixels are row-major: index = x + y*w, e.g. x 3, y 2 on a 1280-wide texture gives 2563.
    Color targetColor = colors[aX + (aY*w)];
    Queue<Point> pixels = new Queue<Point>();

    pixels.Enqueue(new Point(aX, aY));

    // Scanline fill: each dequeued pixel is extended right then left along its row, queuing
    // matching pixels directly above and below.
    while(pixels.Count > 0) {
        Point currentPixel = pixels.Dequeue(); // take a pixel from the queue

        // If the target already equals the fill colour, the first check breaks and nothing
        // changes.
        for (int x = currentPixel.x; x < w; x++) { 
            
            Color C = colors[x + (currentPixel.y * w)]; // get the pixel color

            // find the extremes of the area
            if (C != targetColor || C == aFillColor) break;

            colors[x + (currentPixel.y * w)] = aFillColor; // fill the current pixel

            // Add the neighbour pixels to the queue (don't add if already filled)
            if (currentPixel.y + 1 < h) {
                // Adding w reaches the same x one row higher (y+1); subtracting w reaches y-1.
                C = colors[x + (currentPixel.y * w) + w];
                // A pixel can be queued more than once; later copies stop at once since it then
                // holds the fill colour.
                if (C == targetColor && C != aFillColor) pixels.Enqueue(new Point(x, currentPixel.y + 1));
            }
            if (currentPixel.y - 1 >= 0) {
                C = colors[x + (currentPixel.y*w) - w];
                if (C == targetColor && C != aFillColor) pixels.Enqueue(new Point(x, currentPixel.y - 1));
            }
        } // loop for each pixel from the current one to the image end

        // Starts at x-1 because the rightward pass already filled the dequeued pixel.
        for (int x = currentPixel.x - 1; x >= 0; x--) { // same thing as upon, but for left-side pixels
            Color C = colors[x + (currentPixel.y*w)];
            if (C != targetColor || C == aFillColor) break;
            colors[x + (currentPixel.y * w)] = aFillColor;
            if (currentPixel.y + 1 < h) {
                C = colors[x + (currentPixel.y * w) + w];
                if (C == targetColor && C != aFillColor) pixels.Enqueue(new Point(x, currentPixel.y + 1));
            }
            if (currentPixel.y - 1 >= 0) {
                C = colors[x + (currentPixel.y * w) - w];
                if (C == targetColor && C != aFillColor) pixels.Enqueue(new Point(x, currentPixel.y - 1));
            }
        }
    }
    // all done - apply our changed colors to the texture
    aTex.SetPixels(colors);

        sw.Stop();
        UnityEngine.Debug.Log(string.Format("FloodFillArea took {0} ms to complete", sw.ElapsedMilliseconds));
    }

    /// <summary>
    ///     Flood fills the are sourounding x,y with the color <paramref name="aFillColor" /> until a line of color
    ///     <paramref name="aBorderColor" /> is encountered
    /// </summary>
    /// <param name="aTex">The Texture2D on which to operate (Texture must be marked as isReadable!)</param>
    /// <param name="aX">x Position</param>
    /// <param name="aY">y Position</param>
    /// <param name="aFillColor">Replacement color</param>
    /// <param name="aBorderColor">The color of the border that marks the region, that needs filling</param>
    public static void FloodFillBorder(this Texture2D aTex, int aX, int aY, Color aFillColor, Color aBorderColor)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();

        int w = aTex.width;
        int h = aTex.height;
        // Here only aBorderColor stops the fill, so pixels of any other colour inside the border
        // are overwritten.
        Color[] colors = aTex.GetPixels();

        //check which pixels are filled
        byte[] flooded = new byte[colors.Length];

        Queue<Point> pixels = new Queue<Point>();

        //start at initial coordinates
        pixels.Enqueue(new Point(aX, aY));

        // The flooded flags mark visited pixels, so the fill ends even when aFillColor matches
        // colours already in the area.
        while(pixels.Count > 0)
        {
            Point currentPixel = pixels.Dequeue(); // take a pixel from the queue

            for(int x = currentPixel.x; x < w; x++)
            { // loop for each pixel from the current one to the image end

                // if already filled or color is aBorderColor, move on
                if (flooded[x + (currentPixel.y * w)] > 0 || colors[x + (currentPixel.y*w)] == aBorderColor) break;

                // fill the color in
                colors[x + (currentPixel.y * w)] = aFillColor; 

                //mark as filled
                flooded[x + (currentPixel.y * w)] = 1; 

                // judge if the filling is finished, if not, the points above and below will be filled
                if (currentPixel.y + 1 < h && flooded[x + (currentPixel.y * w) + w] == 0 && colors[x + (currentPixel.y * w) + w] != aBorderColor)
                {
                    // Duplicates may be queued; the flooded check ends them at once.
                    pixels.Enqueue(new Point(x, currentPixel.y + 1));
                }

                if (currentPixel.y - 1 >= 0 && flooded[x + (currentPixel.y * w) - w] == 0 && colors[x + (currentPixel.y * w) - w] != aBorderColor)
                {
                    pixels.Enqueue(new Point(x, currentPixel.y - 1));
                }
            }
        
        //same thing as upon, but for left-side pixels
        for (int x = currentPixel.x - 1; x >= 0; x--)
        {
		    if (flooded[x + (currentPixel.y*w)] > 0 || colors[x + (currentPixel.y*w)] == aBorderColor) break;
            colors[x + (currentPixel.y * w)] = aFillColor;
            flooded[x + (currentPixel.y * w)] = 1;
            if (currentPixel.y + 1 < h && flooded[x + (currentPixel.y * w) + w] == 0 && colors[x + (currentPixel.y * w) + w] != aBorderColor)
            {
                pixels.Enqueue(new Point(x, currentPixel.y + 1));
            }
            if (currentPixel.y - 1 >= 0 && flooded[x + (currentPixel.y * w) - w] == 0 && colors[x + (currentPixel.y * w) - w] != aBorderColor)
            {
                pixels.Enqueue(new Point(x, currentPixel.y - 1));
            }
        }
        }
        // all done - apply our changed colors to the texture
        aTex.SetPixels(colors);

        sw.Stop();
        UnityEngine.Debug.Log(string.Format("FloodFillBorder took {0} ms to complete", sw.ElapsedMilliseconds));
    }
}
