/*
 * Lays out tokens greedily into lines no wider than the bounds: each line takes its first token
 * unconditionally, then adds tokens while the running width fits, and a "\r\n" token ends the
 * line. Each line's token glyphs are merged into one array, with the glyph map's line height per
 * line plus line spacing between lines; with vertical clipping, a line that would pass the bounds'
 * height stops layout. Without a glyph map the result has no lines.
 */
using Evtero.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtero.TextUtils
{
    public class WrapTextFormater : ITextFormater
    {
        public TextBlockRenderParameters FormatLines(IList<string> tokens, GlyphMapRenderContext context, Size bounds, bool verticalClip)
        {
            TextBlockRenderParameters results = new TextBlockRenderParameters();
            List<TextLineRenderParameters> lines = new List<TextLineRenderParameters>();
            List<TextLineRenderParameters> sublines = new List<TextLineRenderParameters>();
            if (context._glyphMap != null)
            {
                int width = bounds.Width;
                int lineheight = context._glyphMap.LineHeight;
                int height = 0;
                int index = 0;
                string text;
                int strwidth;

                while (index < tokens.Count)
                {
                    sublines.Clear();
                    text = tokens[index];
                    strwidth = 0;
                             
                    var par = context.GetRenderParameters(text);
                    sublines.Add(par);
                    // The first token is always placed, so a token wider than the bounds still
                    // gets a line of its own and widens the result.
                    strwidth += par.Bounds.Width;                    

                    index++;

                    while (index < tokens.Count)
                    {                        
                        // The last token taken was a line break, so it closes this line.
                        if (text.Equals("\r\n"))
                        {
                            break;
                        }

                        text = tokens[index];
                        par = context.GetRenderParameters(text);

                        strwidth += par.Bounds.Width;
                        if (strwidth <= bounds.Width)
                        {
                            sublines.Add(par);
                            index++;                            
                        }
                        else
                        {                            
                            // A word that does not fit starts the next line; an overflowing line
                            // break is consumed so it does not open an empty line.
                            if (!text.Equals("\r\n"))
                            {
                                break;
                            }
                            else
                            {
                                index++;
                                break;
                            }
                        }
                    }

                    height += lineheight;

                    // The line that overflows is not added and layout stops.
                    if (height > bounds.Height && verticalClip)
                    {
                        break;
                    }                    

                    int numglyph = 0;
                    int namewidth = 0;
                    for (int i = 0; i < sublines.Count; i++)
                    {
                        par = sublines[i];
                        numglyph += par.Glyphs.Length;
                        namewidth += par.Bounds.Width;
                    }

                    // The result width is the larger of the bounds width and the widest line.
                    if (namewidth > width)
                        width = namewidth;

                    var glyphs = new GlyphRenderParameters[numglyph];

                    int k = 0;
                    for (int i = 0; i < sublines.Count; i++)
                    {
                        par = sublines[i];
                        for (int j = 0; j < par.Glyphs.Length; j++)
                            glyphs[k++] = par.Glyphs[j];
                    }

                    TextLineRenderParameters lineparams = new TextLineRenderParameters
                    {
                        Glyphs = glyphs,
                        Bounds = new Size(namewidth, lineheight),
                        Texture = context.GlyphMap.Texture,
                        LineAdvance = context._lineSpacing + lineheight
                    };

                    lines.Add(lineparams);
                    height += context._lineSpacing;
                }

                // Example: width 100, tokens "aa" 40, " " 10, "bbb" 60, line height 20, spacing 4:
                // "aa " fills 50, "bbb" would reach 110 so it wraps; height is 20+4+20+4 = 48,
                // width 100.
                results.Bounds = new Size(width, height);
            }           

            results.Lines = lines.ToArray();
           
            return results;
        }
    }
}
