/*
 * Fills a region of same-colored pixels in a texture with a new color, using a scanline flood
 * fill. FloodFillQueueLinear copies the pixels, records the start pixel's color, and calls
 * LinearFill to fill the start row's run. Each filled run goes into a FloodFillRangeQueue. The
 * main loop dequeues runs and calls LinearFill on matching pixels just above and below, which
 * queues more runs, until the queue is empty. Then the pixels are written back. The fields hold
 * this state between the two methods, so LinearFill only works during a fill.
 */
using UnityEngine;

public class FloodFill
{
   private FloodFillRangeQueue ranges;

   public struct FloodFillRange
   {
      public int StartX;
      public int EndX;
      public int Y;

        public FloodFillRange(int startX, int endX, int y)
        {
            StartX = startX;
            EndX = endX;
            Y = y;
        }
   }

   private int w;
   private int h;
   private Color[] colors;
   private Color refCol;
   private Color aFillColor;

    //use an array with the same dimensions as the image
    //it is used to check each pixel before coloring when checking above/below
    private bool[] pixelsChecked;


   public FloodFill()
   {
    }

   public void FloodFillQueueLinear(Texture2D aTex, int aX, int aY, Color FillColor)
   {
      System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
      stopWatch.Start();
      w = aTex.width;
      h = aTex.height;

      aFillColor = FillColor;

      colors = aTex.GetPixels();

      //color we want to replace
      refCol = colors[aX + aY * w];

      pixelsChecked = new bool[colors.Length];
      // The starting capacity only guesses the queue size; the queue grows if needed. For a 100×60
      // texture it is (160/2)*5 = 400.
      ranges = new FloodFillRangeQueue((w + h) / 2 * 5);

      LinearFill(aX, aY);
      while (ranges.Count > 0)
      {
          Debug.Log("ranges.count " + ranges.Count);
         FloodFillRange range = ranges.Dequeue();
         int upY = range.Y + 1, downY = range.Y - 1;
         // These are indexes of the pixels directly above and below the run's first pixel. They
         // step right together with i at the end of each pass.
         int upIdx = (w * (range.Y + 1)) + range.StartX;
         int downIdx = (w * (range.Y - 1)) + range.StartX;
         for (int i = range.StartX; i <= range.EndX; i++)
         {
            {
               var C = colors[i + range.Y * w];
               Debug.Log("range.Y/pixelsChecked[upPxIdx]/C==refCol? " + range.Y + " / " + (range.Y > 0 && !pixelsChecked[downIdx]) + " / " + (C == refCol)); 
                    Debug.Log("C/refCol " + C + " / " + refCol);
                    // A pixel is filled only if it is in bounds, unvisited and still the reference
                    // color. LinearFill marks the whole run it fills, so later i values in that
                    // run fail the check and are skipped.
                    if (range.Y > 0 && (!pixelsChecked[downIdx]) && colors[downIdx] == refCol)
               {
                  LinearFill(i, downY);
                  Debug.Log("ranges.count after linearfill 1" + ranges.Count);
               }
               if (range.Y < (h-1) && (!pixelsChecked[upIdx]) && colors[upIdx] == refCol)
               {
                  LinearFill(i, upY);
                  Debug.Log("ranges.count after linearfill 2" + ranges.Count);
               }
            }
            upIdx++; downIdx++;
         }
      }

      // The fill takes effect only here, when the whole array is written back. As with any
      // SetPixels, Apply is needed before the change shows on screen.
      aTex.SetPixels(colors);

      stopWatch.Stop();
      UnityEngine.Debug.Log(string.Format("FloodFillQueueLinear took {0} ms to complete", stopWatch.ElapsedMilliseconds));

   }

	/// <summary>
	/// Fills the horizontal run of reference-colored pixels through (x, y) and queues it. For
	/// example, if the reference color covers x=3..6 and x is 5, the left walk fills 5, 4 and 3 and
	/// stops at 2, giving firstX=3. The right walk fills 5 and 6 and stops at 7, giving lastX=6,
	/// and the range (3, 6, y) is queued.
	/// </summary>
	public void LinearFill(int x, int y)
   {
      //find left end of segment
      int firstX = x, tmpIndx = (w * y) + x;
      while (true)
      {
         colors[tmpIndx] = aFillColor;
         pixelsChecked[tmpIndx] = true;
         firstX -= 1; tmpIndx -= 1;
         if (firstX < 0 || pixelsChecked[tmpIndx] || colors[tmpIndx] != refCol)
         {
            break;
         }
      }
      // The walk stops one step past the run, so the step is undone here; lastX is corrected the
      // same way below.
      firstX +=1;

      //find right end of segment
      int lastX = x;
      tmpIndx = (w * y) + x;
      while (true)
      {
         colors[tmpIndx] = aFillColor;
         pixelsChecked[tmpIndx] = true;
            lastX += 1; tmpIndx += 1;
         if (lastX >= w || pixelsChecked[tmpIndx] || colors[tmpIndx] != refCol)
         {
            break;
         }
      }
      lastX -=1;
      ranges.Enqueue(new FloodFillRange(firstX, lastX, y));
   }
}
