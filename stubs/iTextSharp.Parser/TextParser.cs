// Stand-in for iTextSharp 5's text parser, namespace iTextSharp.text.pdf.parser
// (stubs/iTextSharp.Parser). The LGPL iTextSharp port (4.1.6 API) has no parser: the page is
// copied out of the port's PdfReader into a one-page PDF in memory and its letters, with their
// positions in PDF user space (points, origin bottom-left), are read by PdfPig. Only the members
// the product calls are here: PdfTextExtractor.GetTextFromPage with a strategy,
// LocationTextExtractionStrategy, FilteredTextRenderListener, RegionTextRenderFilter,
// PdfReaderContentParser.ProcessContent and TextMarginFinder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.util;

namespace iTextSharp.text.pdf.parser
{
    public interface ITextExtractionStrategy
    {
        string GetResultantText();
    }

    /// <summary>What the parser hands each letter to.</summary>
    internal interface ITextListener
    {
        void RenderText(TextChunk chunk);
    }

    /// <summary>One letter of the page: its baseline, its box from descent to ascent, in points.</summary>
    internal sealed class TextChunk
    {
        internal string Text;
        internal double StartX, StartY, EndX, EndY;
        internal double Llx, Lly, Urx, Ury;
        internal double SpaceWidth;

        /// <summary>
        /// Copies page pageNumber of the reader into a one-page PDF in memory (the reader stays
        /// usable and may be closed by its owner afterwards) and reads its letters with PdfPig.
        /// </summary>
        internal static List<TextChunk> ReadPage(PdfReader reader, int pageNumber)
        {
            byte[] onePage;
            using (var stream = new MemoryStream())
            {
                var document = new Document(reader.GetPageSizeWithRotation(pageNumber));
                var copy = new PdfCopy(document, stream);
                document.Open();
                copy.AddPage(copy.GetImportedPage(reader, pageNumber));
                copy.FreeReader(reader);
                document.Close();
                onePage = stream.ToArray();
            }
            // PdfPig gives positions as the page is shown (cropped and turned): with no crop box,
            // no rotation and a media box from 0,0 they are the user space positions.
            var copied = new PdfReader(onePage);
            var page = copied.GetPageN(1);
            var media = copied.GetPageSize(1);
            page.Remove(PdfName.Rotate);
            page.Remove(PdfName.Cropbox);
            page.Put(PdfName.Mediabox, new PdfArray(new[] { 0f, 0f, Math.Max(media.Right, 1f), Math.Max(media.Top, 1f) }));
            using (var stream = new MemoryStream())
            {
                new PdfStamper(copied, stream).Close();
                onePage = stream.ToArray();
            }
            copied.Close();

            var chunks = new List<TextChunk>();
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(onePage))
            {
                foreach (var letter in pdf.GetPage(1).Letters)
                {
                    if (string.IsNullOrEmpty(letter.Value)) continue;
                    var box = letter.GlyphRectangleLoose;
                    double[] xs = { box.TopLeft.X, box.TopRight.X, box.BottomLeft.X, box.BottomRight.X };
                    double[] ys = { box.TopLeft.Y, box.TopRight.Y, box.BottomLeft.Y, box.BottomRight.Y };
                    double size = letter.PointSize > 0 ? letter.PointSize : letter.FontSize;
                    chunks.Add(new TextChunk
                    {
                        Text = letter.Value,
                        StartX = letter.StartBaseLine.X,
                        StartY = letter.StartBaseLine.Y,
                        EndX = letter.EndBaseLine.X,
                        EndY = letter.EndBaseLine.Y,
                        Llx = xs.Min(), Lly = ys.Min(), Urx = xs.Max(), Ury = ys.Max(),
                        // About the width of a space in common fonts (0.25 to 0.28 em).
                        SpaceWidth = size * 0.27
                    });
                }
            }
            return chunks;
        }

        internal static ITextListener AsListener(object listener)
        {
            var textListener = listener as ITextListener;
            if (textListener == null)
                throw new ArgumentException("Listener not supported by this parser: " + listener);
            return textListener;
        }
    }

    public abstract class RenderFilter
    {
        internal abstract bool AllowText(TextChunk chunk);
    }

    /// <summary>Lets through the text whose baseline touches the region.</summary>
    public class RegionTextRenderFilter : RenderFilter
    {
        private readonly RectangleJ filterRect;

        public RegionTextRenderFilter(RectangleJ filterRect)
        {
            this.filterRect = filterRect;
        }

        public RegionTextRenderFilter(Rectangle filterRect)
            : this(new RectangleJ(filterRect.Left, filterRect.Bottom, filterRect.Width, filterRect.Height))
        {
        }

        internal override bool AllowText(TextChunk chunk)
        {
            return filterRect.IntersectsLine(chunk.StartX, chunk.StartY, chunk.EndX, chunk.EndY);
        }
    }

    /// <summary>Hands on to the strategy only the text that every filter lets through.</summary>
    public class FilteredTextRenderListener : ITextExtractionStrategy, ITextListener
    {
        private readonly ITextExtractionStrategy strategy;
        private readonly RenderFilter[] filters;

        public FilteredTextRenderListener(ITextExtractionStrategy strategy, params RenderFilter[] filters)
        {
            this.strategy = strategy;
            this.filters = filters;
        }

        void ITextListener.RenderText(TextChunk chunk)
        {
            if (filters.All(f => f.AllowText(chunk)))
                TextChunk.AsListener(strategy).RenderText(chunk);
        }

        public string GetResultantText()
        {
            return strategy.GetResultantText();
        }
    }

    /// <summary>
    /// Rebuilds the text from the letters' positions: letters on one baseline (within a point) make
    /// a line, lines go top to bottom and letters left to right (along the text's direction), a
    /// space is put where the gap is wider than half a space, and "\n" between lines.
    /// </summary>
    public class LocationTextExtractionStrategy : ITextExtractionStrategy, ITextListener
    {
        private const double LineTolerance = 1.0;
        private readonly List<TextChunk> chunks = new List<TextChunk>();

        void ITextListener.RenderText(TextChunk chunk)
        {
            chunks.Add(chunk);
        }

        public string GetResultantText()
        {
            var placed = chunks.Select(c => new Placed(c))
                .OrderBy(p => p.Orientation).ThenBy(p => p.Perpendicular).ToList();

            var lines = new List<List<Placed>>();
            foreach (var p in placed)
            {
                var line = lines.Count > 0 ? lines[lines.Count - 1] : null;
                if (line == null || line[0].Orientation != p.Orientation || p.Perpendicular - line[0].Perpendicular > LineTolerance)
                    lines.Add(line = new List<Placed>());
                line.Add(p);
            }

            var sb = new StringBuilder();
            foreach (var line in lines)
            {
                if (sb.Length > 0) sb.Append('\n');
                Placed last = null;
                foreach (var p in line.OrderBy(p => p.Start))
                {
                    if (last != null && p.Start - last.End > p.Chunk.SpaceWidth / 2
                        && !p.Chunk.Text.StartsWith(" ") && !last.Chunk.Text.EndsWith(" "))
                        sb.Append(' ');
                    sb.Append(p.Chunk.Text);
                    last = p;
                }
            }
            return sb.ToString();
        }

        private sealed class Placed
        {
            internal readonly TextChunk Chunk;
            internal readonly int Orientation;
            // Distance across the direction of the text (-y for horizontal text), and along it.
            internal readonly double Perpendicular, Start, End;

            internal Placed(TextChunk c)
            {
                double dx = c.EndX - c.StartX, dy = c.EndY - c.StartY, length = Math.Sqrt(dx * dx + dy * dy);
                double ox = length > 1e-6 ? dx / length : 1, oy = length > 1e-6 ? dy / length : 0;
                Chunk = c;
                double angle = Math.Atan2(oy, ox);
                // -180 and 180 degrees are one direction.
                Orientation = (int)Math.Round((angle < -Math.PI + 1e-6 ? Math.PI : angle) * 1000);
                Perpendicular = c.StartX * oy - c.StartY * ox;
                Start = c.StartX * ox + c.StartY * oy;
                End = c.EndX * ox + c.EndY * oy;
            }
        }
    }

    /// <summary>Finds the smallest rectangle around all the text of a page, in points.</summary>
    public class TextMarginFinder : ITextListener
    {
        private bool found;
        private double llx, lly, urx, ury;

        void ITextListener.RenderText(TextChunk chunk)
        {
            llx = found ? Math.Min(llx, chunk.Llx) : chunk.Llx;
            lly = found ? Math.Min(lly, chunk.Lly) : chunk.Lly;
            urx = found ? Math.Max(urx, chunk.Urx) : chunk.Urx;
            ury = found ? Math.Max(ury, chunk.Ury) : chunk.Ury;
            found = true;
        }

        public float GetLlx() { return Margin(llx); }
        public float GetLly() { return Margin(lly); }
        public float GetUrx() { return Margin(urx); }
        public float GetUry() { return Margin(ury); }

        private float Margin(double value)
        {
            if (!found) throw new InvalidOperationException("No text was found on the page.");
            return (float)value;
        }
    }

    public class PdfReaderContentParser
    {
        private readonly PdfReader reader;

        public PdfReaderContentParser(PdfReader reader)
        {
            this.reader = reader;
        }

        public E ProcessContent<E>(int pageNumber, E renderListener)
        {
            var listener = TextChunk.AsListener(renderListener);
            foreach (var chunk in TextChunk.ReadPage(reader, pageNumber))
                listener.RenderText(chunk);
            return renderListener;
        }
    }

    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            return new PdfReaderContentParser(reader).ProcessContent(pageNumber, strategy).GetResultantText();
        }
    }
}
