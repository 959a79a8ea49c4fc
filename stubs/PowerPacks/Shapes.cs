// Stand-in for Microsoft.VisualBasic.PowerPacks (stubs/PowerPacks), the Visual Basic Power Packs
// line and shape controls, not served. Plain: a ShapeContainer is a control that holds shapes and
// draws them on its Paint; a LineShape is a line from (X1, Y1) to (X2, Y2) in the container's
// coordinates. Only the members a form's designer code uses for a line are here.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape
    {
        public string Name { get; set; }

        public Color BorderColor { get; set; } = SystemColors.WindowText;

        internal abstract void Draw(Graphics graphics);
    }

    public class LineShape : Shape
    {
        public int X1 { get; set; }
        public int Y1 { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }

        internal override void Draw(Graphics graphics)
        {
            using (var pen = new Pen(BorderColor))
                graphics.DrawLine(pen, X1, Y1, X2, Y2);
        }
    }

    public class ShapeCollection
    {
        private readonly Control owner;
        internal readonly List<Shape> Items = new List<Shape>();

        internal ShapeCollection(Control owner)
        {
            this.owner = owner;
        }

        public void AddRange(Shape[] shapes)
        {
            Items.AddRange(shapes);
            owner.Invalidate();
        }
    }

    public class ShapeContainer : Control
    {
        public ShapeContainer()
        {
            Shapes = new ShapeCollection(this);
        }

        public ShapeCollection Shapes { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var shape in Shapes.Items)
                shape.Draw(e.Graphics);
        }
    }
}
