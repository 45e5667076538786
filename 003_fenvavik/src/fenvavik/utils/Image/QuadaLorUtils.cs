/*
 * Draws text into a rectangle with hand-made word wrapping, one measured line at a time, and
 * declares a bool-returning delegate named CancelGenerateThumb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Leadtools.ImageProcessing;
using System.Windows.Forms;
using Leadtools.ImageProcessing.Color;


namespace fenvavik.utils.Image
{
    public delegate bool CancelGenerateThumb();
    
        
    public class Utils
    {
        /// <summary>
        /// rect is a RectangleF struct, so moving it down for each drawn line leaves the caller's
        /// rectangle unchanged. Lines that don't fit the remaining height are dropped.
        /// </summary>
        public static void DrawStringWithNewLines(Graphics g, string s, Font f, Brush b, RectangleF rect, StringFormat sf)
        {
            // Height of one line of text at this width; any larger measurement means the built
            // string has wrapped.
            float fHeight = g.MeasureString("X", f, (int)rect.Width, sf).Height;
            System.Text.StringBuilder sb = new StringBuilder(256);
            // Normalizing to \n lets one Split handle both Environment.NewLine and bare line
            // feeds.
            string text = s.Replace(Environment.NewLine, "\n");

            foreach (string paragraph in text.Split('\n'))
            {
                string[] wordArray = paragraph.Split(' ');
                sb.Remove(0, sb.Length);
                int i = 0;
                while (i < wordArray.Length)
                {
                    int length = sb.Length;
                    // Empty entries come from repeated spaces, and each one keeps a single space.
                    if (wordArray[i] != "")
                        sb.Append(wordArray[i] + ' ');
                    else
                        sb.Append(' ');

                    // The word just added pushed the text past one line, so the line is broken
                    // before that word.
                    if (g.MeasureString(sb.ToString(), f, (int)rect.Width, sf).Height > fHeight)
                    {
                        if (rect.Height >= fHeight)
                        {
                            if (sb.ToString().IndexOf(System.Environment.NewLine) > 0)
                            {
                                sb.Insert(sb.ToString().IndexOf(System.Environment.NewLine), System.Environment.NewLine);
                            }
                            else
                            {
                                // A first word wider than the line stays alone on it.
                                sb.Insert(length > 0 ? length - 1 : sb.Length - 1, System.Environment.NewLine);
                            }
                            
                            g.DrawString(sb.ToString(0, sb.ToString().IndexOf(System.Environment.NewLine)), f, b, rect, sf);
                            // Each drawn line moves the drawing area down by one line height and
                            // shrinks it by the same amount.
                            rect.Y += fHeight;
                            rect.Height -= fHeight;
                            sb.Remove(0, sb.ToString().IndexOf(System.Environment.NewLine) + 2);
                        }
                        else
                        {
                            sb.Remove(length, sb.Length - length);
                            // There is no room left, so the last word is removed and the
                            // paragraph ends.
                            i = wordArray.Length;
                        }
                    }
                    i++;
                }
                // Draws whatever remains of the paragraph; an empty paragraph still takes up one
                // line of height.
                g.DrawString(sb.ToString(), f, b, rect, sf);
                rect.Y += fHeight;
                rect.Height -= fHeight;
            }
        }
    }
}
